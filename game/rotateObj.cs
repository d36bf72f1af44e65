/*
 * Rotates the object each frame by Xvel, Yvel and Zvel degrees, so its speed follows the frame
 * rate.
 */
using System;
using UnityEngine;

[Serializable]
public class rotateObj : MonoBehaviour {


	public float Xvel;
	public float Yvel;
	public float Zvel;

public void Start () {

}

public void Update () {


	transform.Rotate(Xvel, Yvel, Zvel);

}
}
