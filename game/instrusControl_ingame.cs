/*
 * In-game eight-step instruction viewer. The arrows or the numbered balls change the current step,
 * and then arrow visibility, ball highlighting and the single active frame under frames_cont are
 * brought in line with it. resetInstrus returns the viewer to step 1, and ControlArrows checks for
 * the exact end values instead of clamping. Start must run before any other call, because it looks
 * up by name every object the other methods use.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class instrusControl_ingame : MonoBehaviour
{
	public GameObject FrameActiu;

	public GameObject frames_cont;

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
		fletxaDretaSi();
	}

	/// <summary>
	/// Returns the viewer to step 1: highlights the first ball, shows the first frame and leaves
	/// only the right arrow visible.
	/// </summary>
	public virtual void resetInstrus()
	{
		frameAra = 1;
		resetBolitas(frameAra);
		resetFrames(frameAra);
		ControlArrows();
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
		// Any other name is read as a ball, whose component gives the step.
		if (nom != "fletxa_esquerra" && nom != "fletxa_dreta")
		{
			GameObject boleta = GameObject.Find(nom);
			frameAra = ((ClickSimpleInstrus)boleta.GetComponent(typeof(ClickSimpleInstrus))).getNumber();
		}
		// Arrow state is settled before the ball and frame resets, so all three use the same
		// frameAra.
		ControlArrows();
		Debug.Log("nom " + nom + " frameAra " + frameAra);
		resetBolitas(frameAra);
		resetFrames(frameAra);
	}

	/// <summary>
	/// Only the exact values 1 and 8 hide an arrow; frameAra is not clamped here, so a value such
	/// as 0 or 9 shows both arrows and is passed on unchanged to the resets.
	/// </summary>
	public virtual void ControlArrows()
	{
		if (frameAra == 1)
		{
			frameAra = 1;
			fletxaTotaSi();
			fletxaDretaSi();
		}
		else if (frameAra == 8)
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

	/// <summary>
	/// Sets the step from a ball's number without calling resetBolitas, so ball graphics are not
	/// changed here.
	/// </summary>
	public virtual void bolitasClick(string nom)
	{
		GameObject boleta = GameObject.Find(nom);
		frameAra = ((ClickSimpleInstrus)boleta.GetComponent(typeof(ClickSimpleInstrus))).getNumber();
		Debug.Log("bolitasClick " + nom + " frameAra " + frameAra);
		ControlArrows();
		resetFrames(frameAra);
	}

	public virtual void fletxaDretaSi()
	{
		// Does not reactivate the right arrow, which is why ControlArrows calls fletxaTotaSi
		// first.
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
			// Only the frame named frame_0 plus the step stays active; for example, step 4 keeps
			// frame_04, and every other child is deactivated.
			if (frame.transform.name == "frame_0" + freim)
			{
				frame.active = true;
			}
			else
			{
				frame.active = false;
			}
		}
	}

	public virtual void resetBolitas(double freim)
	{
		foreach (Transform child in boletes_cont.transform)
		{
			GameObject boleta = child.gameObject;
			// The chosen ball shows its selected graphic and each other ball is reset.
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
