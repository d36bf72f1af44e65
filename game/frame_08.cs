/*
 * Runs a repeating kick cycle. For segonsActing seconds, a countdown display and a bouncing power
 * bar update every frame. Then the kicker animation plays and the ball is tweened away. When that
 * animation ends, the ball is put back and reseter starts the next cycle. The flags moving, xutant
 * and xutadaFeta select the phase that Update runs.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;
[Serializable]
public class frame_08 : MonoBehaviour
{
	public double conterFrames;
	
	public double times;
	
	public GameObject jugador_xutar;
	
	public double counterFrames;
	
	public bool moving;
	
	public double fotogramaRodeta;
	
	public tk2dAnimatedSprite animSprite;
	
	public double tempsQfalta;
	
	public double segonsActing;
	
	public double contaFrames;
	
	public double coefPotencia;
	
	public double potencia;
	
	public double potenciaMax;
	
	public GameObject potencia_ins;
	
	public tk2dSprite sprits;
	
	public bool xutant;
	
	public double segonsTimer;
	
	public bool xutadaFeta;
	
	public GameObject piloteta;
	
	public virtual void Start()
	{
		jugador_xutar = GameObject.Find("jugador_xutar");
		piloteta = GameObject.Find("pelota_05");
		segonsActing = 2;
		segonsTimer = 4;
		tempsQfalta = segonsTimer * 60;
		coefPotencia = 30;
		potenciaMax = 500;
		potencia = potenciaMax;
		potencia_ins = GameObject.Find("potencia_ins");
		StartCoroutine_Auto(reseter());
	}
	
	/// <summary>
	/// Sets up the timing phase, then after segonsActing (2) seconds switches to the kick phase. It
	/// must be restarted after each kick.
	/// </summary>
	public virtual IEnumerator reseter()
	{
		moving = true;
		xutadaFeta = false;
		xutant = false;
		yield return new WaitForSeconds((float)segonsActing);
		moving = false;
		xutant = true;
	}
	
	public virtual void Update()
	{
		if (moving)
		{
			rodetaTemps();
			barrapotencia();
		}
		else
		{
			if (xutant)
			{
				// xutadaFeta makes the kick animation and the 0.5 second ball tween, delayed 0.3
				// seconds, start only once per cycle.
				if (!xutadaFeta)
				{
					jugador_xutar.animation.CrossFade("Xut_dreta_centrat");
					xutadaFeta = true;
					Hash args = new Hash();
					args.Add("position", new Vector3(1480, 400, -702));
					args.Add("time", 0.5f);
					args.Add("easetype", "linear");
					args.Add("delay", 0.3f);
					iTween.MoveTo(piloteta, args);
				}
				// Once the kick animation stops, the ball returns to its starting point and a new
				// cycle begins.
				if (!jugador_xutar.animation.isPlaying)
				{
					piloteta.transform.position = new Vector3(260, -200, -390);
					jugador_xutar.animation.CrossFadeQueued("Correr_sprint");
					StartCoroutine_Auto(reseter());
					resetrodeta();
				}
			}
		}
	}
	
	/// <summary>
	/// Steps potencia by coefPotencia and lights the first prop segments. On the first call, 500 -
	/// 30 = 470 and floor(470 * 10 / 500) = 9, so segments 0 to 8 are lit.
	/// </summary>
	public virtual void barrapotencia()
	{
		potencia -= coefPotencia;
		double prop = Mathf.Floor((float)(potencia * 10 / potenciaMax));
		string str = null;
		tk2dSprite sprite = null;
		double n = 0;
		// Children of potencia_ins only drive the count n. Each segment is found by a name padded
		// below 10, such as ruleta_03 or ruleta_12.
		foreach (Transform item in potencia_ins.transform) {
			if (n > 9)
			{
				str = "ruleta_";
			}
			else
			{
				str = "ruleta_0";
			}
			sprite = (tk2dSprite)GameObject.Find(str + n).GetComponent("tk2dSprite");
			if (n < prop)
			{
				sprite.spriteId = sprite.GetSpriteIdByName(str + n);
			}
			else
			{
				sprite.spriteId = sprite.GetSpriteIdByName(str + n + "_off");
			}
			n += 1;
			
		}
		// At either bound the value is clamped and the step is reversed, so the bar sweeps down
		// and back up.
		if (potencia < 0)
		{
			potencia = 0;
			coefPotencia *= -1;
		}
		else
		{
			if (potencia > potenciaMax)
			{
				potencia = potenciaMax;
				coefPotencia *= -1;
			}
		}
	
	}
	
	public virtual void rodetaTemps()
	{
		contaFrames += 1;
		// Seconds left, rounded up: with contaFrames 1, floor(239 / 60) + 1 = 4, which is shown as
		// segons_4.
		double temps = Mathf.Floor((float)((tempsQfalta - contaFrames) / 60)) + 1;
		string str = null;
		double fotFingirats = Mathf.Floor((float)(tempsQfalta / 17));
		if (fotogramaRodeta > 17)
		{
			resetrodeta();
		}
		else
		{
			if (fotogramaRodeta > 9)
			{
				str = "000" + fotogramaRodeta;
			}
			else
			{
				str = "0000" + fotogramaRodeta;
			}
			if (fotogramaRodeta < 1)
			{
				fotogramaRodeta = 1;
			}
			if (counterFrames >= fotFingirats)
			{
				Debug.Log(" CANVI counterFrames " + counterFrames + " stre " + str);
				animSprite = (tk2dAnimatedSprite)GameObject.Find("animSegons_ins").GetComponent("tk2dAnimatedSprite");
				animSprite.spriteId = animSprite.GetSpriteIdByName(str);
				counterFrames = 0;
				fotogramaRodeta += 1;
			}
			sprits = (tk2dSprite)GameObject.Find("numberTime_ins").GetComponent("tk2dSprite");
			sprits.spriteId = sprits.GetSpriteIdByName("segons_" + temps);
			counterFrames += 1;
		}
	}
	
	public virtual void resetrodeta()
	{
		contaFrames = 0;
		fotogramaRodeta = 1;
	}
}
