using System;
using UnityEngine;

/// <summary>
/// Makes the music track on this object audible or silent.
/// </summary>
[Serializable]
public class SoundGestor : MonoBehaviour
{
	public virtual void VolumSi()
	{
		GetComponent<AudioSource>().volume = 1;
	}

	public virtual void VolumNo()
	{
		GetComponent<AudioSource>().volume = 0;
	}
}
