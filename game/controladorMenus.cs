using System;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// Sets the looks of the option buttons from mainControl's saved states: index 0 full screen,
/// 1 music, 2 sound.
/// </summary>
[Serializable]
public class controladorMenus : MonoBehaviour
{
	public virtual void gstorActius()
	{
		UnityScript.Lang.Array estats = GameObject.Find("Main").GetComponent<mainControl>().getStateBts();
		string[] botons = new string[] {"pant_comp", "music", "sound"};
		for (int i = 0; i < botons.Length; i++)
		{
			ClickSimple boto = GameObject.Find(botons[i]).GetComponent<ClickSimple>();
			if (RuntimeServices.UnboxBoolean(estats[i]))
			{
				boto.changeGraficaTrue();
			}
			else
			{
				boto.resetClick();
			}
		}
	}
}
