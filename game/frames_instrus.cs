/*
 * Plays the clip named Str on its own object, jumps to `times` seconds and sets the speed to zero,
 * freezing that pose.
 */
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;
[Serializable]
public class frames_instrus : MonoBehaviour
{
	public GameObject obj;
	
	public double times;
	
	public string Str;
	
	public virtual void Start()
	{
		obj = this.gameObject;
		obj.animation.Play(Str);
		obj.animation[Str].time = (float)times;
		obj.animation[Str].speed = 0;
	}
}
