using System;
using UnityEngine;

/// <summary>
/// A button. While it takes presses, a press flips its look and sends the button's own name to the
/// method funcio of receptor. The look is the button's tk2dSprite: the sprite named after the
/// button, or that name with "_on" when pressed.
/// </summary>
[Serializable]
public class ClickSimple : MonoBehaviour
{
	public GameObject receptor;

	public string funcio;

	public bool actiu = true;

	public bool clicat;

	public virtual void OnMouseDown()
	{
		if (!actiu)
		{
			return;
		}
		if (clicat)
		{
			resetClick();
		}
		else
		{
			changeGraficaTrue();
		}
		receptor.SendMessage(funcio, gameObject.name);
	}

	public virtual void changeGraficaTrue()
	{
		clicat = true;
		posaGrafica(gameObject.name + "_on");
	}

	public virtual void resetClick()
	{
		clicat = false;
		posaGrafica(gameObject.name);
	}

	public virtual void posaGrafica(string nom)
	{
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName(nom);
	}

	public virtual void activateButt()
	{
		actiu = true;
	}

	public virtual void deactivateButt()
	{
		actiu = false;
	}
}
