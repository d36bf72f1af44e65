/*
 * Every `times` (90) Update calls, cross-fades the jugador_tunel object into a dribble and queues
 * a sprint, logging RESET when the frame counter wraps.
 */
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;
[Serializable]
public class frame_07 : MonoBehaviour
{
	public double conterFrames;
	
	public double times;
	
	public GameObject jugador_tunel;
	
	public bool bolPase;
	
	public virtual void Start()
	{
		jugador_tunel = GameObject.Find("jugador_tunel");
		times = 90;
	}
	
	public virtual void Update()
	{
		// Holds only when conterFrames is 0, at start or right after a wrap.
		if (conterFrames >= 0 && conterFrames < 1)
		{
			jugador_tunel.animation.CrossFade("Dribling_baix");
			jugador_tunel.animation.CrossFadeQueued("Correr_sprint");
		}
		conterFrames += 1;
		if (conterFrames >= times)
		{
			conterFrames = 0;
			Debug.Log("RESET");
		}
	}
}
