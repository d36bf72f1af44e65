/*
 * Acts as the game's central controller. At start it records which scene objects must survive
 * screen changes, saves each sound's volume, reads saved progress from PlayerPrefs and additively
 * loads the first menu scene. Button handlers (clicked, clickedEnd, clickedPlayer) change the
 * screen index, the music and sound flags, or the chosen player texture. Screen changes go through
 * ClearAll, which destroys every object not named at startup, and then asynchronously add the next
 * scene. Start must run before any handler, because ClearAll, posaSound and the music methods
 * depend on the lists and audio objects it fills in.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class mainControl : MonoBehaviour
{
	public GameObject mainObj;
	public Camera camOb;
	public Camera cam;
	public double partitsPassats;
	public UnityScript.Lang.Array arrJugabale;
	/// <summary>
	/// Index into arrPantallas of the current screen; clicked changes it and loads the scene with
	/// the matching name.
	/// </summary>
	public double PantallaActual;
	/// <summary>
	/// Scene names by index: 0 Menu_0, 1 Instrucciones, 2 Menu_1, 3 Menu_2, 4 Ingame, 5 End.
	/// </summary>
	public UnityScript.Lang.Array arrPantallas = new UnityScript.Lang.Array(new object[]{"Menu_0", "Instrucciones", "Menu_1", "Menu_2", "Ingame", "End"});
	/// <summary>
	/// Number of levels for which getCookieJugable fills a playable flag in arrJugabale; Start sets
	/// it to 9, which does not depend on the length of arrPantallas.
	/// </summary>
	public double totalPantalles;
	public double PartidaActual;
	public GameObject opsBts;
	/// <summary>
	/// Saved progress as read at startup; later refreshes of partitsPassats by getCookieJugable
	/// leave it unchanged.
	/// </summary>
	public double IniciPantallesPassades;
	/// <summary>
	/// Toggle flags for the options buttons: index 0 is full screen, 1 is music, 2 is sound. Each
	/// starts false and is flipped by comproverState.
	/// </summary>
	public UnityScript.Lang.Array arrBtsEstat;
	public UnityScript.Lang.Array ArrTextures;
	public GameObject audioIn;
	public GameObject audioOut;
	public bool silenciado;
	public Texture player1_txt;
	public Texture player2_txt;
	public Texture player3_txt;
	public Texture player4_txt;
	public Texture player5_txt;
	public Texture player6_txt;
	public UnityScript.Lang.Array arrVolumes;
	/// <summary>
	/// True means the children of "Sounds" are muted (see the "sound" case in clicked).
	/// </summary>
	public bool SoundsState;
	public bool MusicState;
	/// <summary>
	/// Names of all GameObjects present when Start ran; ClearAll keeps any object with one of these
	/// names.
	/// </summary>
	public UnityScript.Lang.Array arrObjsNoBorrar;
	public bool ingameBool;
	public Texture playerSelected;
	public GameObject loading;
	public virtual void Start()
	{
		// The snapshot is taken before any screen is loaded, so only startup objects are protected
		// from ClearAll.
		GameObject[] cosesPerLaEscena = (GameObject[])(UnityEngine.Object.FindObjectsOfType(typeof(GameObject)));
		arrObjsNoBorrar = new UnityScript.Lang.Array();
		for (double t = 0; t < cosesPerLaEscena.Length; t+= 1)
		{
			arrObjsNoBorrar.Push(cosesPerLaEscena[(int) t].name);
			Debug.Log("objectes no borrar " + cosesPerLaEscena[(int) t].name);
		}

		
		arrVolumes = new UnityScript.Lang.Array();
		GameObject cosos = GameObject.Find("Sounds");
		double i = 0;
		// The counter is incremented before use, so volumes are stored from index 1 and index 0
		// stays unused. posaSound reads with the same offset, so the children's order must not
		// change between the two.
		foreach (Transform cos in cosos.transform)
		{
			i+= 1;
			arrVolumes[(int) i] = ((AudioSource) cos.GetComponent(typeof(AudioSource))).volume;
		}

		
		MiniJuegos.Inicializa(gameObject, "YOUR_GAME_ID");
		// This array must exist before getCookieJugable writes into it below.
		arrJugabale = new UnityScript.Lang.Array();
		ArrTextures = new UnityScript.Lang.Array(new object[]{player1_txt, player2_txt, player3_txt, player4_txt, player5_txt, player6_txt
		});
		playerSelected = player1_txt;
		// Must be set before getCookieJugable, which uses it as its loop bound.
		totalPantalles = 9;
		PantallaActual = 0;
		PartidaActual = 0;
		getCookieJugable();
		IniciPantallesPassades = partitsPassats;
		loading = GameObject.Find("FondoCarga");
		arrBtsEstat = new UnityScript.Lang.Array(new object[]{false, false, false});
		// PantallaActual is 0 here, so the first scene is Menu_0, added to the current scene
		// instead of replacing it.
		string url = (string) arrPantallas[(int) PantallaActual];
		Application.LoadLevelAdditiveAsync(url);
		MusicState = true;
		audioIn = GameObject.Find("ingame_sd");
		audioOut = GameObject.Find("offgame_sd");
	}
	
	public virtual bool getSoundsState()
	{
		return SoundsState;
	}
	
	public virtual bool getMusicState()
	{
		return MusicState;
	}
	
	public virtual double getIniciPantallesPassades()
	{
		return IniciPantallesPassades;
	}
	
	/// <summary>
	/// Coroutine driven by button names. Cases ending in break change PantallaActual and fall
	/// through to the scene reload at the bottom. Cases ending in yield break only toggle settings
	/// or panels and keep the current screen. An unrecognised name reloads the current screen.
	/// </summary>
	public virtual IEnumerator clicked(string nom)
	{
		switch (nom)
		{
			case "toIngame": 
				canviaMusicIngame();
				PantallaActual = 4;
				break;
			case "continuar1": 
				PantallaActual = 2;
				break;
			case "continuar2": 
				PantallaActual = 3;
				break;
			case "instrucciones": 
				PantallaActual = 1;
				break;
			case "opciones": 
				holaOps();
				// A short wait separates showing the options panel from the calls into
				// controladorMenus and ClickSimple that follow.
				yield return new WaitForSeconds(0.01f);
				((controladorMenus) GameObject.Find("controlador").GetComponent(typeof(controladorMenus))).gstorActius();
				((ClickSimple) GameObject.Find("opciones").GetComponent(typeof(ClickSimple))).changeGraficaTrue();
				deActiveiniciButtons();
				yield break;
			case "close": 
				((ClickSimple) GameObject.Find("close").GetComponent(typeof(ClickSimple))).resetClick();
				adeuOps();
				opsBts = GameObject.Find("centre_bts");
				clickRemover(opsBts.transform);
				ActiveiniciButtons();
				yield break;
			case "sound": 
				// SoundsState true means muted. From true it becomes false and posaSound restores
				// the saved volumes; from false it becomes true and NoPosaSound sets every volume
				// to 0.
				if (SoundsState)
				{
					SoundsState = false;
					posaSound();
				}
				else
				{
					SoundsState = true;
					NoPosaSound();
				}
				
				
				arrBtsEstat[2] = comproverState(RuntimeServices.UnboxBoolean(arrBtsEstat[2]));
				yield break;
			case "music_in": 
				arrBtsEstat[1] = comproverState(RuntimeServices.UnboxBoolean(arrBtsEstat[1]));
				MusicGestioIn();
				yield break;
			case "music": 
				arrBtsEstat[1] = comproverState(RuntimeServices.UnboxBoolean(arrBtsEstat[1]));
				MusicGestio();
				yield break;
			case "pant_comp": 
				arrBtsEstat[0] = comproverState(RuntimeServices.UnboxBoolean(arrBtsEstat[0]));
				// Switches between windowed and full screen and keeps 640x480 in both cases.
				if (Screen.fullScreen)
				{
					Screen.SetResolution(640, 480, false);
				}
				else
				{
					Screen.SetResolution(640, 480, true);
				}
				
				
				yield break;
			case "atras": 
				Debug.Log("ATRAAAS " + PantallaActual);
				// The checks run in sequence, so one value can pass through several of them. 4
				// becomes 3 and then, at the next check, 2; 3 becomes 2; 2 and 1 become 0; 0 stays
				// 0.
				if (PantallaActual == 4)
				{
					PantallaActual = 3;
				}

				if (PantallaActual == 2)
				{
					PantallaActual = 0;
				}
				else if (PantallaActual == 3)
				{
					PantallaActual = 2;
				}
				
				if (PantallaActual == 1)
				{
					PantallaActual = 0;
				}

				break;
		}

		// Everything created since startup is destroyed before the next scene is added, so screens
		// don't pile up.
		string plnom = (string) arrPantallas[(int) PantallaActual];
		ClearAll();
		Application.LoadLevelAdditiveAsync(plnom);
	}
	
	public virtual void NoPosaSound()
	{
		GameObject cosos = GameObject.Find("Sounds");
		foreach (Transform cos in cosos.transform)
		{
			((AudioSource) cos.GetComponent(typeof(AudioSource))).volume = 0;
		}
	}
	
	/// <summary>
	/// Sets each child of "Sounds" back to the volume recorded in Start, reading arrVolumes from
	/// index 1 to match how Start stored them.
	/// </summary>
	public virtual void posaSound()
	{
		GameObject cosos = GameObject.Find("Sounds");
		double i = 0;
		foreach (Transform cos in cosos.transform)
		{
			i+= 1;
			Debug.Log("VOLUMS DAUDIO " + arrVolumes[(int) i]);
			((AudioSource) cos.GetComponent(typeof(AudioSource))).volume = (float) RuntimeServices.UnboxSingle(arrVolumes[(int) i]);
		}
	}
	
	/// <summary>
	/// Chooses the audible track when leaving the game without changing MusicState. Off-game music
	/// plays only if music is enabled; in-game music is always off.
	/// </summary>
	public virtual void canviaMusicOffgame()
	{
		if (MusicState)
		{
			((SoundGestor) audioOut.GetComponent(typeof(SoundGestor))).VolumSi();
			((SoundGestor) audioIn.GetComponent(typeof(SoundGestor))).VolumNo();
		}
		else
		{
			((SoundGestor) audioOut.GetComponent(typeof(SoundGestor))).VolumNo();
			((SoundGestor) audioIn.GetComponent(typeof(SoundGestor))).VolumNo();
		}
	}
	
	
	
	
	/// <summary>
	/// Counterpart of canviaMusicOffgame for entering the game: only the in-game track can play,
	/// and only when MusicState is true.
	/// </summary>
	public virtual void canviaMusicIngame()
	{
		if (MusicState)
		{
			((SoundGestor) audioOut.GetComponent(typeof(SoundGestor))).VolumNo();
			((SoundGestor) audioIn.GetComponent(typeof(SoundGestor))).VolumSi();
		}
		else
		{
			((SoundGestor) audioOut.GetComponent(typeof(SoundGestor))).VolumNo();
			((SoundGestor) audioIn.GetComponent(typeof(SoundGestor))).VolumNo();
		}
		
		
	}
	
	
	
	
	/// <summary>
	/// Flips MusicState; when music is turned on, only the off-game track is raised.
	/// </summary>
	public virtual void MusicGestio()
	{
		if (MusicState)
		{
			((SoundGestor) audioOut.GetComponent(typeof(SoundGestor))).VolumNo();
			((SoundGestor) audioIn.GetComponent(typeof(SoundGestor))).VolumNo();
			Debug.Log("DESACTIVA MUSIC ");
			MusicState = false;
		}
		else
		{
			Debug.Log(" Activa MUSIC ");
			((SoundGestor) audioOut.GetComponent(typeof(SoundGestor))).VolumSi();
			((SoundGestor) audioIn.GetComponent(typeof(SoundGestor))).VolumNo();
			MusicState = true;
		}
	}
	
	
	/// <summary>
	/// Same toggle as MusicGestio, except that turning music on raises the in-game track.
	/// </summary>
	public virtual void MusicGestioIn()
	{
		Debug.Log("MusicGestio ingam " + ingameBool + " silenciado " + silenciado);
		if (MusicState)
		{
			Debug.Log("DESACTIVA MUSIC " + audioIn.transform.name);
			((SoundGestor) audioOut.GetComponent(typeof(SoundGestor))).VolumNo();
			((SoundGestor) audioIn.GetComponent(typeof(SoundGestor))).VolumNo();
			MusicState = false;
		}
		else
		{
			((SoundGestor) audioOut.GetComponent(typeof(SoundGestor))).VolumNo();
			((SoundGestor) audioIn.GetComponent(typeof(SoundGestor))).VolumSi();
			Debug.Log("ACTIVA INGAME ingam " + audioIn.transform.name);
			MusicState = true;
		}
	}
	
	
	/// <summary>
	/// Returns the negation of bol; used to flip entries of arrBtsEstat.
	/// </summary>
	public virtual bool comproverState(bool bol)
	{
		if (bol)
		{
			bol = false;
		}
		else
		{
			bol = true;
		}
		
		return bol;
	}
	
	
	/// <summary>
	/// Maps "player1" to "player6" onto indexes 0 to 5 of ArrTextures; an unrecognised name keeps
	/// the default 0, the first texture. It clears all player buttons, highlights the clicked one,
	/// puts the texture on the preview model and stores it for getPlayerSelected.
	/// </summary>
	public virtual void clickedPlayer(string nom)
	{
		double indPlayer = default(double);
		switch (nom)
		{
			case "player1": 
				indPlayer = 0;
				break;
			case "player2": 
				indPlayer = 1;
				break;
			case "player3": 
				indPlayer = 2;
				break;
			case "player4": 
				indPlayer = 3;
				break;
			case "player5": 
				indPlayer = 4;
				break;
			case "player6": 
				indPlayer = 5;
				break;
		}

		resetPlayersClicked();
		((ClickSimplePlayers) GameObject.Find(nom).GetComponent(typeof(ClickSimplePlayers))).changeGraficaTrue();
		GameObject pl = GameObject.Find("Player_example");
		Material mt = pl.renderer.material;
		mt.mainTexture = (Texture) ArrTextures[(int) indPlayer];
		playerSelected = (Texture) ArrTextures[(int) indPlayer];
	}
	
	
	public virtual void resetPlayersClicked()
	{
		GameObject cosos = GameObject.Find("cont_players");
		foreach (Transform cos in cosos.transform)
		{
			((ClickSimplePlayers) cos.gameObject.GetComponent(typeof(ClickSimplePlayers))).resetClick();
		}
	}
	
	
	public virtual Texture getPlayerSelected()
	{
		return playerSelected;
	}
	
	
	public virtual UnityScript.Lang.Array getTextures()
	{
		return ArrTextures;
	}
	
	
	/// <summary>
	/// Reads saved progress from PlayerPrefs, using 0 when the key is absent, and marks each level
	/// below it as playable. For example, with 3 saved and totalPantalles 9, indexes 0 to 2 become
	/// true and 3 to 8 false.
	/// </summary>
	public virtual void getCookieJugable()
	{
		if (PlayerPrefs.HasKey("PantallesPasades"))
		{
			partitsPassats = PlayerPrefs.GetInt("PantallesPasades");
			Debug.Log("HI ha cookie " + partitsPassats);
		}
		else
		{
			partitsPassats = 0;
		}
		
		for (int i = 0; i < totalPantalles; i++)
		{
			if (i >= partitsPassats)
			{
				arrJugabale[i] = false;
				
			}
			else
			{
				arrJugabale[i] = true;
			}
		}
		Debug.Log("getCookieJugable Pantalles " + partitsPassats);
	}
	
	
	/// <summary>
	/// Handles end-screen buttons. It clears the scene and shows the loading sprite before the next
	/// scene is queued.
	/// </summary>
	public virtual void clickedEnd(string nom)
	{
		
		ClearAll();
		putCarga();
		switch (nom)
		{
			case "FinJuego": 
				// MusicState is flipped here and flipped back inside MusicGestio, so the on/off
				// setting is kept while the music moves to the off-game track. If music was on,
				// off-game music plays; if it was off, both tracks stay silent.
				if (MusicState)
				{
					MusicState = false;
				}
				else
				{
					MusicState = true;
				}
				
				MusicGestio();
				// Re-reads progress so that arrJugabale includes anything saved during the game.
				getCookieJugable();
				Application.LoadLevelAdditiveAsync("Menu_2");
				break;
			case "continuarFin": 
				// Moves on to the next match and reloads the game scene; "repetir" reloads without
				// moving on.
				PartidaActual+= 1;
				setPartidaActual(PartidaActual);
				Debug.Log("JOOOEOIREOIROEA continuarFin " + PartidaActual);
				Application.LoadLevelAdditiveAsync("Ingame");
				break;
			case "repetir": 
				Application.LoadLevelAdditiveAsync("Ingame");
				break;
			case "menu": 
				if (MusicState)
				{
					MusicState = false;
				}
				else
				{
					MusicState = true;
				}
				
				MusicGestio();
				Application.LoadLevelAdditiveAsync("Menu_2");
				break;
		}
	}
	
	
	/// <summary>
	/// Shows every child of the options container; adeuOps hides them again.
	/// </summary>
	public virtual void holaOps()
	{
		GameObject cosos = GameObject.Find("opciones_contenidor");
		foreach (Transform cos in cosos.transform)
		{
			cos.gameObject.active = true;
		}
	}
	
	
	public virtual void adeuOps()
	{
		GameObject cosos = GameObject.Find("opciones_contenidor");
		foreach (Transform cos in cosos.transform)
		{
			cos.gameObject.active = false;
		}
	}
	
	
	/// <summary>
	/// Resets the click state of every child of cont; each child needs a ClickSimple component.
	/// </summary>
	public virtual void clickRemover(Transform cont)
	{
		foreach (Transform child in cont)
		{
			GameObject nen = child.gameObject;
			((ClickSimple) nen.GetComponent(typeof(ClickSimple))).resetClick();
		}
	}
	
	
	public virtual UnityScript.Lang.Array getStateBts()
	{
		return arrBtsEstat;
	}
	
	
	public virtual double getPartitsPassats()
	{
		return partitsPassats;
	}
	
	
	public virtual double getTotalPantalles()
	{
		Debug.Log("totalPantalles " + totalPantalles);
		return totalPantalles;
	}
	
	public virtual void setPartidaActual(double num)
	{
		PartidaActual = num;
	}
	
	public virtual double getPartidaActual()
	{
		return PartidaActual;
	}
	
	public virtual void ActiveiniciButtons()
	{
		GameObject cosos = GameObject.Find("centre_bts");
		foreach (Transform cos in cosos.transform)
		{
			((ClickSimple) cos.gameObject.GetComponent(typeof(ClickSimple))).activateButt();
		}
	}
	
	public virtual void deActiveiniciButtons()
	{
		GameObject cosos = GameObject.Find("centre_bts");
		foreach (Transform cos in cosos.transform)
		{
			((ClickSimple) cos.gameObject.GetComponent(typeof(ClickSimple))).deactivateButt();
		}
	}
	
	
	/// <summary>
	/// Destroys each GameObject whose name is not in arrObjsNoBorrar. Matching is by name, so a new
	/// object that shares a name with a startup object survives. A destroyed object's children go
	/// with it, and Unity removes them at the end of the frame.
	/// </summary>
	public virtual void ClearAll()
	{
		GameObject[] cosesPerLaEscena = (GameObject[])(UnityEngine.Object.FindObjectsOfType(typeof(GameObject)));
		
		for (double t = 0; t < cosesPerLaEscena.Length; t+= 1)
		{
			bool borrat = true;
			for (int i = 0; i < arrObjsNoBorrar.length; i++)
			{
				if (RuntimeServices.EqualityOperator(cosesPerLaEscena[(int) t].name, arrObjsNoBorrar[i]))
				{
					borrat = false;
				}
			}
			
			if (borrat)
			{
				UnityEngine.Object.Destroy(cosesPerLaEscena[(int) t]);
			}
		}
	}
	
	/// <summary>
	/// Shows the loading sprite under FondoCarga, which Start found.
	/// </summary>
	public virtual void putCarga()
	{
		loading.transform.FindChild("loading_sp").active = true;
	}
	
	/// <summary>
	/// Resets time scale to 1, switches to off-game music and sets all option toggles back to
	/// false.
	/// </summary>
	public virtual void resetcoses()
	{
		Time.timeScale = 1;
		canviaMusicOffgame();
		arrBtsEstat = new UnityScript.Lang.Array(new object[]{false, false, false});
	}
}
