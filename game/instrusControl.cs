/*
 * Drives an eight-step instruction viewer. The current step is held as a double in frameAra. The
 * left and right arrow objects or the numbered ball objects change it, and it is then kept between
 * 1 and 8. After each change the arrows are shown or hidden at the ends, the matching ball is
 * highlighted while the rest are reset, and only the child of frames_cont whose name matches the
 * step stays active. Start must run first, because every method uses the objects it looks up by
 * name.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class instrusControl : MonoBehaviour
{
	public GameObject FrameActiu;

	public GameObject frames_cont;

	/// <summary>
	/// Current step; Start sets it to 1, and the clamping in gestioFletxas and ControlArrows keeps
	/// it between 1 and 8.
	/// </summary>
	public double frameAra;

	public GameObject fletxaDreta;

	public GameObject fletxaEsquerra;

	public GameObject boletes_cont;

	public virtual void Start()
	{
		frames_cont = GameObject.Find("frames_cont");
		boletes_cont = GameObject.Find("boletes_cont");
		frameAra = 1;
		fletxaEsquerra = GameObject.Find("fletxa_esquerra");
		fletxaDreta = GameObject.Find("fletxa_dreta");
		// Step 1 is the first page, so only the right arrow is offered at start.
		fletxaDretaSi();
	}

	public virtual void gestioFletxas(string nom)
	{
		switch (nom)
		{
		case "fletxa_esquerra":
			frameAra -= 1;
			break;
		case "fletxa_dreta":
			frameAra += 1;
			break;
		}
		// Any name other than the two arrows is taken to be a ball, whose component supplies the
		// step number directly.
		if (nom != "fletxa_esquerra" && nom != "fletxa_dreta")
		{
			GameObject boleta = GameObject.Find(nom);
			frameAra = ((ClickSimpleInstrus)boleta.GetComponent(typeof(ClickSimpleInstrus))).getNumber();
		}
		// Clamp and set the arrows: at step 8 a right-arrow click gives 9, which is set back to 8,
		// and only the left arrow stays active.
		if (!(frameAra > 1))
		{
			frameAra = 1;
			fletxaTotaSi();
			fletxaDretaSi();
		}
		else if (!(frameAra < 8))
		{
			frameAra = 8;
			fletxaTotaSi();
			fletxaEsquerraSi();
		}
		else
		{
			fletxaTotaSi();
		}
		Debug.Log("nom " + nom + " frameAra " + frameAra);
		resetBolitas(frameAra);
		resetFrames(frameAra);
	}

	/// <summary>
	/// Handles a ball click: unlike gestioFletxas it does not call resetBolitas, so ball graphics
	/// are not updated here.
	/// </summary>
	public virtual void bolitasClick(string nom)
	{
		GameObject boleta = GameObject.Find(nom);
		frameAra = ((ClickSimpleInstrus)boleta.GetComponent(typeof(ClickSimpleInstrus))).getNumber();
		ControlArrows();
		resetFrames(frameAra);
	}

	public virtual void fletxaDretaSi()
	{
		// Hides the left arrow but does not reactivate the right one, so after the right arrow was
		// hidden at step 8 this must follow fletxaTotaSi, as the callers do.
		fletxaEsquerra.active = false;
		((ClickSimpleInstrus)fletxaDreta.GetComponent(typeof(ClickSimpleInstrus))).activateButt();
		((ClickSimpleInstrus)fletxaDreta.GetComponent(typeof(ClickSimpleInstrus))).changeGraficaTrue();
	}

	public virtual void fletxaEsquerraSi()
	{
		fletxaDreta.active = false;
		((ClickSimpleInstrus)fletxaEsquerra.GetComponent(typeof(ClickSimpleInstrus))).activateButt();
		((ClickSimpleInstrus)fletxaEsquerra.GetComponent(typeof(ClickSimpleInstrus))).changeGraficaTrue();
	}

	public virtual void fletxaTotaSi()
	{
		fletxaDreta.active = true;
		fletxaEsquerra.active = true;
		((ClickSimpleInstrus)fletxaDreta.GetComponent(typeof(ClickSimpleInstrus))).activateButt();
		((ClickSimpleInstrus)fletxaDreta.GetComponent(typeof(ClickSimpleInstrus))).changeGraficaTrue();
		((ClickSimpleInstrus)fletxaEsquerra.GetComponent(typeof(ClickSimpleInstrus))).activateButt();
		((ClickSimpleInstrus)fletxaEsquerra.GetComponent(typeof(ClickSimpleInstrus))).changeGraficaTrue();
	}

	public virtual void resetFrames(double freim)
	{
		foreach (Transform child in frames_cont.transform)
		{
			GameObject frame = child.gameObject;
			// Names are built by string concatenation, so step 3 matches frame_03; this only lines
			// up for whole steps of a single digit.
			if (frame.transform.name == "frame_0" + freim)
			{
				frame.active = true;
				// frame_08 has its Start run again each time it is shown, so its setup repeats on
				// every visit.
				if (frame.transform.name == "frame_08")
				{
					((frame_08)frame.GetComponent(typeof(frame_08))).Start();
				}
			}
			else
			{
				frame.active = false;
			}
		}
	}

	public virtual void ControlArrows()
	{
		if (!(frameAra > 1))
		{
			frameAra = 1;
			fletxaTotaSi();
			fletxaDretaSi();
		}
		else if (!(frameAra < 8))
		{
			frameAra = 8;
			fletxaTotaSi();
			fletxaEsquerraSi();
		}
		else
		{
			fletxaTotaSi();
		}
	}

	public virtual void resetBolitas(double freim)
	{
		foreach (Transform child in boletes_cont.transform)
		{
			GameObject boleta = child.gameObject;
			// Ball 5 matches boleta_05 and gets its selected graphic; every other ball is reset.
			if (boleta.transform.name == "boleta_0" + freim)
			{
				((ClickSimpleInstrus)boleta.GetComponent(typeof(ClickSimpleInstrus))).changeGraficaTrue();
			}
			else
			{
				((ClickSimpleInstrus)boleta.GetComponent(typeof(ClickSimpleInstrus))).resetClick();
			}
		}
	}
}
