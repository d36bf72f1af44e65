/*
 * Runs one player along the z axis through a zone with iTween and, per tween update, measures the
 * z gap to a chosen rival to drive the option UI (optionsControl), the rival's reaction
 * (rivalControl) and ball or loss handling (ingameControl). Start caches scene objects by name.
 * inicioZona starts a zone run and, for the active player, picks the rival with buscarProper.
 * updateMoves then runs on each tween update, and finMovement chains the next zone when no rival
 * was found. moveToPorter and updateMovesFinal do the same for the run at the goalkeeper. The
 * boolean latches below are per zone and are cleared together by resetJugador.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class jugadorControl : MonoBehaviour {
	public GameObject jugador;

	public bool jugadorActivo = false;

	public double zonaAra;

	public GameObject controller;

	public double posZ;

	public GameObject rivalsObj;

	public GameObject optionsObj;

	/// <summary>
	/// Outer bound of the band in which options appear; Start sets it to 11, and distanciaGreu (4)
	/// is the inner bound.
	/// </summary>
	public double distanciaRadi;

	public double distanciaGreu;

	public bool opcionsPosades = false;

	public bool zonaGreu = false;

	public bool zonaFin = false;

	public bool pasado = false;

	public GameObject rivalActual;

	public bool hihaRival = false;

	/// <summary>
	/// A rival farther ahead than this, after subtracting obtenirDifMetres, is ignored by
	/// buscarProper.
	/// </summary>
	public double distEntreZones;

	public bool rivalComprovat = false;

	public bool enZona = false;

	public int diferencia;

	public Vector3 posJugador = default(Vector3);

	public Vector3 posRivalActual = default(Vector3);

	/// <summary>
	/// Names of rivals already passed, refreshed from ingameControl on every buscarProper call.
	/// </summary>
	public Array rivalsPassats;

	public Array arrayPosNoms = default(Array);

	public double posZActual;

	/// <summary>
	/// Despite the name, holds only the z gap measured on the latest updateMoves call, not a
	/// running sum.
	/// </summary>
	public double metresAcumulats = 0.0;

	public GameObject portero;

	public double puntNum = 0.0;

	public double totalZones;

	public string rivalEscollit;

	public string ubicacio;

	public tk2dSprite sprits;

	public tk2dAnimatedSprite animSprite;

	public double timers = 0.0;

	public double tempsZones = 0.0;

	public double fotogramaRodeta = 1.0;

	public bool timerActiu = false;

	public double counterFrames = 0.0;

	public double tempsQfalta = 0.0;

	public double freimreit = 0.0;

	public double segondets = 0.0;

	public double contaFrames = 0.0;

	/// <summary>
	/// While false, updateMoves does nothing, though the tween keeps moving the player.
	/// </summary>
	public bool Nopaused;
	
	public virtual void Start()
	{
		jugador = gameObject;
		rivalsObj = GameObject.Find("Rivals");
		controller = GameObject.Find("Controller");
		optionsObj = GameObject.Find("Opcions");
		posJugador = jugador.transform.position;
		distanciaRadi = 11;
		distanciaGreu = 4;
		Nopaused = true;
		pasado = false;
		rivalActual = GameObject.Find("rival0");
		rivalsPassats = new Array();
		portero = GameObject.Find("porter");
		opcionsReset("vengo de START");
	}

	public virtual void inicioZona(int temps, int numZona)
	{
		tempsZones = temps;
		jugador = gameObject;
		// The tween stops one unit short of this floored zone z.
		posZ = Mathf.Floor(((ingameControl)controller.GetComponent(typeof(ingameControl))).getPosZ(numZona));
		jugador.animation.CrossFade("Correr_sprint");
		double delay = ((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).getTimeDelay();
		Array rivalesDriblados = ((ingameControl)controller.GetComponent(typeof(ingameControl))).getRivalesDriblados();
		// With at least two entries and "noRival" as the last one, the start delay is dropped to
		// zero.
		if (rivalesDriblados.length >= 2 && RuntimeServices.EqualityOperator(rivalesDriblados[rivalesDriblados.length - 1], "noRival"))
		{
			Debug.Log(" PUTAAAAAAA ");
			temps = (int)((float)temps + 0.95f);
			delay = 0;
		}
		// iTween calls updateMoves on each update and finMovement at the end, both on this object.
		Hash args = new Hash();
		args.Add("z", posZ - 1.0);
		args.Add("time", temps);
		args.Add("onupdate", "updateMoves");
		args.Add("onupdatetarget", gameObject);
		args.Add("oncomplete", "finMovement");
		args.Add("oncompletetarget", gameObject);
		args.Add("easetype", "linear");
		args.Add("delay", delay);
		iTween.MoveTo(jugador, args);
		// Only the active player chooses a rival and may move the ball; the others just run.
		if (jugadorActivo)
		{
			Debug.Log("inicioZona  \tjugadorActivo " + jugador.transform.name);
			hihaRival = buscarProper();
			// The ball is not moved on the last zone, nor when the previous zone had no rival.
			if (numZona != totalZones - 1)
			{
				if (RuntimeServices.EqualityOperator(rivalesDriblados[rivalesDriblados.length - 1], "noRival"))
				{
					return;
				}
				((ingameControl)controller.GetComponent(typeof(ingameControl))).pilotaMove();
			}
		}
	}

	/// <summary>
	/// Sets rivalActual to the goalkeeper so later checks use him, and aims at the z of zone
	/// numZona - 1 and the given x.
	/// </summary>
	public virtual void moveToPorter(int temps, double lloc, int numZona)
	{
		((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).killJugadors();
		timers = 0;
		double delay = ((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).getTimeDelay();
		double posZFinal = Mathf.Floor(((ingameControl)controller.GetComponent(typeof(ingameControl))).getPosZ(numZona - 1));
		Hash args = new Hash();
		args.Add("z", posZFinal);
		args.Add("x", lloc);
		args.Add("time", (float)temps + 0.2f);
		args.Add("onupdate", "updateMovesFinal");
		args.Add("onupdatetarget", gameObject);
		args.Add("oncomplete", "finMovement");
		args.Add("oncompletetarget", gameObject);
		args.Add("easetype", "linear");
		args.Add("delay", delay);
		iTween.MoveTo(jugador, args);
		hihaRival = true;
		rivalActual = portero;
		// Uses posJugador as last cached, not the current transform position.
		diferencia = (int)Mathf.Floor(Vector3.Distance(portero.transform.position, posJugador));
		string optionClicked = ((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).getOptionClicked();
		// The "jugadormig" player moves the ball only after a "pase"; other players call
		// pilotaBandesFinal unless "regate" was chosen.
		if (jugador.transform.name == "jugadormig")
		{
			if (optionClicked == "pase")
			{
				((ingameControl)controller.GetComponent(typeof(ingameControl))).pilotaMove();
			}
		}
		else if (optionClicked == "regate")
		{
			Debug.Log("regate to kill porter ");
		}
		else
		{
			((ingameControl)controller.GetComponent(typeof(ingameControl))).pilotaBandesFinal();
		}
	}

	public virtual void updateMovesFinal()
	{
		((AudioSource)GameObject.Find("correr").GetComponent(typeof(AudioSource))).Stop();
		posJugador = jugador.transform.position;
		double distancia = Mathf.Floor(Vector3.Distance(portero.transform.position, posJugador));
		// Fires once: within distanciaRadi of the goalkeeper, after which the opcionsPosades latch
		// blocks repeats until opcionsReset.
		if (!(distancia >= distanciaRadi) && !opcionsPosades)
		{
			((ingameControl)controller.GetComponent(typeof(ingameControl))).finMovePilota();
			rivalActual.animation.CrossFade("espera_porter");
			((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).mostraOpcions();
			enZona = true;
			((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).setClicable();
			opcionsTrue("vengo de Updates");
			((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).createOptions();
		}
	}

	public virtual void opcionsReset(string str)
	{
		opcionsPosades = false;
	}

	public virtual void opcionsTrue(string str)
	{
		opcionsPosades = true;
	}

	public virtual void setPause(bool _bool)
	{
		Nopaused = _bool;
	}

	public virtual IEnumerator updateMoves()
	{
		if (Nopaused)
		{
			// Counts update calls in this zone; moveToPorter, finMovement and resetJugador zero
			// it.
			timers++;
			if (jugadorActivo)
			{
				double distancia;
				posJugador = jugador.transform.position;
				if (hihaRival)
				{
					posRivalActual = rivalActual.transform.position;
					rivalEscollit = rivalActual.transform.name;
					// Signed z difference only; x is ignored here because buscarProper already
					// kept rivals with the same x only.
					distancia = posRivalActual.z - posJugador.z;
				}
				else
				{
					// With no rival, the zone end posZ becomes the target and "regate" is recorded
					// as the option.
					rivalEscollit = "noRival";
					posRivalActual = new Vector3(0, (float)posZ, 0);
					distancia = posZ - posJugador.z;
					((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).setOptionClicked("regate");
				}
				metresAcumulats = distancia;
				// Reports the chosen rival to ingameControl once per zone.
				if (!rivalComprovat)
				{
					if (rivalEscollit == "noRival")
					{
						((ingameControl)controller.GetComponent(typeof(ingameControl))).sumaPlayerActiuSiNoRival();
					}
					Debug.Log("rivalEscollit " + rivalEscollit);
					((ingameControl)controller.GetComponent(typeof(ingameControl))).setRivalActual(rivalEscollit);
					rivalComprovat = true;
				}
				// Example with the Start values: a gap of 8 lies in the band (4, 11) and shows the
				// options once.
				if (!(distancia >= distanciaRadi) && !(distancia <= distanciaGreu))
				{
					if (!opcionsPosades && rivalEscollit != "noRival")
					{
						((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).mostraOpcions();
						// Example: tempsZones 3 and timers 40 give 3 × 55 − 40 = 125, and
						// freimreit floor(125 / 17) = 7; both feed rodetaTemps on later updates.
						tempsQfalta = tempsZones * 55 - timers;
						freimreit = Mathf.Floor((float)(tempsQfalta / 17));
						timerActiu = true;
						string strAct = ((rivalControl)rivalActual.GetComponent(typeof(rivalControl))).getAction();
						enZona = true;
						((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).setClicable();
						opcionsTrue("vengo de Updates");
						((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).createOptions();
						if (rivalActual.transform.name != "porter")
						{
							((rivalControl)rivalActual.GetComponent(typeof(rivalControl))).setRivalActivo();
						}
						if (strAct == "regatemig")
						{
							// Example: tempsZones 3 waits 3 / 2 − 0.5 = 1 second before the rival
							// acts.
							yield return new WaitForSeconds((float)(tempsZones / 2 - 0.5));
							((rivalControl)rivalActual.GetComponent(typeof(rivalControl))).accioRival();
						}
					}
				}
				else if (!(distancia >= distanciaGreu) && !(distancia <= 1.5) && enZona && !zonaGreu)
				{
					((rivalControl)rivalActual.GetComponent(typeof(rivalControl))).accioRival();
					zonaGreu = true;
				}
				if (timerActiu)
				{
					((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).rodetaTemps(freimreit, tempsQfalta);
				}
				// Close contact, handled once per zone through zonaFin; setJuegoPasado beforehand
				// skips all of it.
				if (!(distancia > 1.5) && rivalEscollit != "noRival" && !zonaFin && enZona)
				{
					zonaFin = true;
					if (!pasado)
					{
						((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).setNoClicable();
						GameObject piloteta = GameObject.Find("pilota");
						// The ball goes 5 units back along z over one second.
						double posZPilota = piloteta.transform.position.z - 5;
						Hash args = new Hash();
						args.Add("z", posZPilota);
						args.Add("time", 1);
						iTween.MoveTo(piloteta, args);
						bool perdut = ((ingameControl)controller.GetComponent(typeof(ingameControl))).perdiodoQue();
						// When perdiodoQue returns false, the Lost coroutine starts, and the
						// "Malregate" copy follows 1.5 seconds later unless intervingutoNo returns
						// true.
						if (!perdut)
						{
							((AudioSource)GameObject.Find("xut_pase").GetComponent(typeof(AudioSource))).Play();
							StartCoroutine_Auto(((ingameControl)controller.GetComponent(typeof(ingameControl))).Lost());
							bool boolIntervingut = ((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).intervingutoNo();
							if (!boolIntervingut)
							{
								yield return new WaitForSeconds(1.5f);
								((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).posaCopy("Malregate");
							}
						}
					}
				}
			}
		}
	}

	public virtual double getMetresAcumulats()
	{
		return metresAcumulats;
	}

	public virtual void setJugadorActivo(bool bol)
	{
		jugadorActivo = bol;
	}

	public virtual void finMovement()
	{
		timers = 0;
		// Only an active player with no rival chains straight to the next zone here; in any other
		// case this just zeroes timers.
		if (rivalEscollit == "noRival" && jugadorActivo)
		{
			Debug.Log("finMovement \tnoRival");
			((ingameControl)controller.GetComponent(typeof(ingameControl))).rotarPilota();
			((ingameControl)controller.GetComponent(typeof(ingameControl))).zonaPassada();
			((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).resetOps();
			// resetJugador clears jugadorActivo, so setJugadorActivo(true) must come after it and
			// before iniciZona.
			resetJugador();
			setJugadorActivo(true);
			((ingameControl)controller.GetComponent(typeof(ingameControl))).iniciZona();
		}
	}

	public virtual void killTween()
	{
		iTween.Stop(jugador);
	}

	public virtual void activaFollow()
	{
		((SmoothLookAt)jugador.GetComponent(typeof(SmoothLookAt))).enabled = true;
	}

	public virtual void desactivaFollow()
	{
		((SmoothLookAt)jugador.GetComponent(typeof(SmoothLookAt))).enabled = false;
	}

	/// <summary>
	/// Clears every per-zone latch and the timer state so the next inicioZona starts fresh, and
	/// also deactivates the player.
	/// </summary>
	public virtual void resetJugador()
	{
		rivalComprovat = false;
		zonaGreu = false;
		zonaFin = false;
		pasado = false;
		enZona = false;
		jugadorActivo = false;
		((SmoothLookAt)jugador.GetComponent(typeof(SmoothLookAt))).enabled = false;
		opcionsReset("reset jugador");
		timers = 0;
		contaFrames = 0;
		Nopaused = true;
		fotogramaRodeta = 1;
		counterFrames = 0;
		timerActiu = false;
	}

	/// <summary>
	/// Marks the contest as won, so the close-contact branch of updateMoves skips the loss
	/// handling.
	/// </summary>
	public virtual void setJuegoPasado()
	{
		pasado = true;
	}

	/// <summary>
	/// Candidates are children of Rivals that are not yet passed and whose x equals the player's x
	/// exactly, measured from the cached posJugador. With no candidate it returns false and leaves
	/// rivalActual unchanged.
	/// </summary>
	public virtual bool buscarProper()
	{
		bool trobat = true;
		Array distancies = new Array();
		arrayPosNoms = new Array();
		rivalsPassats = ((ingameControl)controller.GetComponent(typeof(ingameControl))).getRivalsPassats();
		foreach (Transform item in rivalsObj.transform)
		{
			GameObject rival = item.gameObject;
			string nomRival = rival.transform.name;
			bool passat = comprovaPassats(nomRival);
			Vector3 position = rival.transform.position;
			double distancia = Mathf.Floor(Vector3.Distance(position, posJugador));
			if (!passat && position.x == posJugador.x)
			{
				distancies.Push(distancia);
				arrayPosNoms.Push(nomRival);
			}
		}
		if (distancies.length < 1)
		{
			Debug.Log("ES DONA EL CAS");
			trobat = false;
			return trobat;
		}
		double distMinima = RuntimeServices.UnboxDouble(distancies[0]);
		double indexMinim = 0;
		// Index 0 seeds the minimum even when its distance is zero; later zero distances are
		// skipped. Example: [7, 0, 5] picks index 2, while [0, 6] keeps index 0.
		for (int i = 1; i < distancies.length; i++)
		{
			double distancia = RuntimeServices.UnboxDouble(distancies[i]);
			if (!(distancia >= distMinima) && !(distancia <= 0))
			{
				distMinima = distancia;
				indexMinim = i;
			}
		}
		rivalActual = GameObject.Find((string)arrayPosNoms[(int)indexMinim]);
		double difZ = Mathf.Floor(rivalActual.transform.position.z - gameObject.transform.position.z);
		double difMetres = ((ingameControl)controller.GetComponent(typeof(ingameControl))).obtenirDifMetres();
		double difZona = difZ - difMetres;
		// Example: difZ 20 and difMetres 5 give 15; if distEntreZones is 10, the rival is dropped
		// and false is returned, but diferencia still becomes 15.
		if (!(difZona <= distEntreZones))
		{
			rivalActual = null;
			trobat = false;
		}
		diferencia = (int)difZona;
		return trobat;
	}

	/// <summary>
	/// Linear scan with no early exit; an empty passed list returns false.
	/// </summary>
	public virtual bool comprovaPassats(string nom)
	{
		bool result = false;
		for (int i = 0; i < rivalsPassats.length; i++)
		{
			if (RuntimeServices.EqualityOperator(nom, rivalsPassats[i]))
			{
				result = true;
			}
		}
		return result;
	}

	public virtual double getPunt()
	{
		return puntNum;
	}

	public virtual bool getZonaGreu()
	{
		return zonaGreu;
	}
}
