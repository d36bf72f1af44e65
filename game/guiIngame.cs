/*
 * Handles named GUI actions for the in-game menus through guiGestor, using objects that Start
 * caches, so Start has to run before the first call. Pausing stops three looping sounds, tells
 * optionsControl to pause, freezes time and shows the pause menu; continuing undoes each step.
 * Asking for the main menu swaps the pause menu for a confirmation panel, where "No" goes back and
 * "Si" resets through mainControl and loads Menu_0. Two further actions show and hide the
 * instructions panel.
 */
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;
[Serializable]
public class guiIngame : MonoBehaviour
{
	public GameObject menuIngame;
	
	public GameObject gui_cons;
	
	public GameObject opcions;
	
	public GameObject main;
	
	public GameObject instrusIngame;
	
	public GameObject instrusObj;
	
	public GameObject controlInstrus;
	
	public GameObject seguro;
	
	public GameObject ingObj;
	
	public virtual void Start()
	{
		ingObj = GameObject.Find("Controller");
		opcions = GameObject.Find("Opcions");
		gui_cons = GameObject.Find("gui_cons");
		controlInstrus = GameObject.Find("controlInstrus");
		// GameObject.Find returns only active objects, so these panels are reached through their
		// parents' transforms, which also finds inactive children.
		menuIngame = gui_cons.transform.FindChild("menuIngame").gameObject;
		// The pause menu starts hidden and appears only on "pausegui".
		menuIngame.active = false;
		main = GameObject.Find("Main");
		instrusIngame = GameObject.Find("instruccions_cont");
		instrusObj = instrusIngame.transform.FindChild("instruccions_ingame").gameObject;
		seguro = gui_cons.transform.FindChild("Seguro_cont").gameObject;
	}
	
	/// <summary>
	/// Matches nom exactly and case-sensitively against each action name; any other name only gets
	/// logged.
	/// </summary>
	public virtual void guiGestor(string nom)
	{
		Debug.Log("noooom " + nom);
		string accio = nom;
		if ((accio == "pausegui"))
		{
			((AudioSource)(GameObject.Find("correr").GetComponent(typeof(AudioSource)))).Stop();
			((AudioSource)(GameObject.Find("respira").GetComponent(typeof(AudioSource)))).Stop();
			((AudioSource)(GameObject.Find("ambient_fons").GetComponent(typeof(AudioSource)))).Stop();
			((optionsControl)(opcions.GetComponent(typeof(optionsControl)))).setNotpausebool(false);
			((optionsControl)(opcions.GetComponent(typeof(optionsControl)))).pausePlayers(false);
			// timeScale 0 stops time-scaled updates and WaitForSeconds while the menu is open.
			Time.timeScale = 0;
			menuIngame.active = true;
		}
		else
		{
			// Mirrors the pause branch: the same three sounds and the same two optionsControl
			// calls, with true instead of false.
			if ((accio == "continuargui"))
			{
				((AudioSource)(GameObject.Find("correr").GetComponent(typeof(AudioSource)))).Play();
				((AudioSource)(GameObject.Find("respira").GetComponent(typeof(AudioSource)))).Play();
				((AudioSource)(GameObject.Find("ambient_fons").GetComponent(typeof(AudioSource)))).Play();
				((optionsControl)(opcions.GetComponent(typeof(optionsControl)))).setNotpausebool(true);
				((optionsControl)(opcions.GetComponent(typeof(optionsControl)))).pausePlayers(true);
				menuIngame.active = false;
				// Restores normal time only after the menu is hidden and sound resumed.
				Time.timeScale = 1f;
			}
			else
			{
				if ((accio == "menugui"))
				{
					menuIngame.active = false;
					// Main-menu request first asks for confirmation instead of leaving at once.
					seguro.active = true;
				}
				else
				{
					if ((accio == "instrusgui"))
					{
						instrusObj.transform.active = true;
					}
					else
					{
						if ((accio == "atras_ingame"))
						{
							// Looks the instructions objects up again before hiding them, rather
							// than reusing the references from Start.
							controlInstrus = GameObject.Find("controlInstrus");
							((instrusControl_ingame)(controlInstrus.GetComponent(typeof(instrusControl_ingame)))).resetInstrus();
							instrusObj = instrusIngame.transform.FindChild("instruccions_ingame").gameObject;
							instrusObj.transform.active = false;
						}
						else
						{
							if ((accio == "No"))
							{
								// Declining the confirmation returns to the pause menu.
								menuIngame.active = true;
								seguro.active = false;
							}
							else
							{
								// Confirms leaving: mainControl is called in order to read its
								// cookie, reset and clear, then Menu_0 is loaded additively, which
								// adds it without unloading the current scene.
								if ((accio == "Si"))
								{
									((mainControl)(main.GetComponent(typeof(mainControl)))).getCookieJugable();
									((mainControl)(main.GetComponent(typeof(mainControl)))).resetcoses();
									seguro.active = false;
									((mainControl)(main.GetComponent(typeof(mainControl)))).ClearAll();
									Application.LoadLevelAdditiveAsync("Menu_0");
								}
							}
						}
					}
				}
			}
		}
	}
}
