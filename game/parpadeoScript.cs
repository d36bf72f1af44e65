/*
 * Blinks the object by toggling its renderer on a frame counter, hiding it for about times frames
 * and then showing it for times frames before the counter restarts.
 */
using System;
using UnityEngine;

[Serializable]
public class parpadeoScript : MonoBehaviour {

	public double conterFrames = 0;
	public double times;


public void Start () {
    times = 10;

}

public void Update () {
  
   if (conterFrames >= 0 && conterFrames <= times){
     transform.gameObject.transform.renderer.enabled = false;
   }

   if (conterFrames > times && conterFrames <= times*2){
     transform.gameObject.transform.renderer.enabled = true;
   }
   
   if (conterFrames >= times*2){
     conterFrames = 0;
   }
    conterFrames = conterFrames + 1;
}
}
