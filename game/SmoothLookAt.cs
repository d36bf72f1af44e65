using System;
using UnityEngine;

/// <summary>
/// While enabled and given a target, turns the object smoothly each frame to face it.
/// </summary>
[Serializable]
public class SmoothLookAt : MonoBehaviour
{
	public Transform target;

	public float damping = 6;

	public virtual void setTarget(string nom)
	{
		target = GameObject.Find(nom).transform;
	}

	public virtual void activaFollow()
	{
		enabled = true;
	}

	public virtual void LateUpdate()
	{
		if (target == null)
		{
			return;
		}
		Quaternion mira = Quaternion.LookRotation(target.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, mira, Time.deltaTime * damping);
	}
}
