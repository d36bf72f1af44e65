/*
 * Runs the per-zone choice of a football minigame. For each zone, the controller component
 * supplies the lane, the zone and the rival, and this component reads keys, on-screen buttons or
 * swipes to pick an action (pase, regate or xutar) and then a direction. Update gates input
 * through the flags clicable, escullAccio and escullDireccio. clickedAction and clickDireccio each
 * record their half and call DuesTeclesPicades once both halves are in. That coroutine checks the
 * pick against the rival and then advances through gestioAccions, plays a loss, or hands a shot to
 * gestioXut. In the shot zone, a bouncing power bar and a three-second wheel run alongside, and
 * the bar's value when the direction lands decides between a save, a goal and a miss.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Public fields double as the shared state of the choice cycle. resetOps returns the input flags
/// to idle between zones, while nomClicat, direccioClicada and accionsFetes survive it and are read
/// back through the getters.
/// </summary>
[Serializable]
public class optionsControl : MonoBehaviour
{
	public GameObject prefab;
	public GameObject optionsObj;
	public GameObject controllerObj;

	public double widthImg = 180;
	public double separacio = 50;
	public UnityScript.Lang.Array arrayBt;
	public UnityScript.Lang.Array arrayRegates;

	public string getLR;
	public bool clicat;
	/// <summary>
	/// Last action name recorded by clickedAction; resetOps leaves it, so gestioAccions and
	/// getOptionClicked still read it after a reset.
	/// </summary>
	public string  nomClicat;
	public bool clicatDireccio;
	/// <summary>
	/// Last direction recorded; DuesTeclesPicades may rewrite a wing-to-wing pass to "mig" after
	/// the rival check.
	/// </summary>
	public string direccioClicada;
	/// <summary>
	/// Zone number from the controller; 1 is the shot zone, and DuesTeclesPicades passes numZona -
	/// 1 and numZona - 2 to getPosZ.
	/// </summary>
	public double numZona;
	public double temps;
	/// <summary>
	/// Master gate for every input in Update, including the power bar; set through setClicable and
	/// cleared once a choice resolves or resetOps runs.
	/// </summary>
	public bool clicable;
	public GameObject jugadorsObj;
	public string jugadorPasado;

	public string rivalActiu;

	/// <summary>
	/// When false, Update does nothing at all, so input, the power bar and the wheel all stand
	/// still; Start sets it true.
	/// </summary>
	public bool Notpausebool;

	/// <summary>
	/// Current power-bar value, kept within 0..potenciaMax by Update and read by gestioXut at the
	/// moment of the shot.
	/// </summary>
	public double potencia;
	public bool xutat;
	public double tempsXut;
	/// <summary>
	/// Player lane ("esquerra", "mig" or "dreta") from the controller; together with
	/// direccioClicada it picks the pass-out cases, the pass remap and the shot offsets.
	/// </summary>
	public string onEstem;
	public bool xutActivo;
	public bool paseActivo;
	public bool regateActivo;
	/// <summary>
	/// Open while a direction may be picked; clickedAction opens it 0.2 s after an action, and
	/// clickDireccio closes it.
	/// </summary>
	public bool escullDireccio;
	/// <summary>
	/// Direction names in lane order, used only in Start to turn onEstem into onSomNum.
	/// </summary>
	public UnityScript.Lang.Array arrayTecles;
	/// <summary>
	/// These four flags allow each arrow key or swipe separately; gestioDireccionsActives and
	/// mostraOpcions set them and resetOps clears them.
	/// </summary>
	public bool derecha;
	public bool izquierda;
	public bool arriba;
	public bool abajo;
	/// <summary>
	/// Open while an action may be picked; clickedAction closes it and a rejected pass reopens it.
	/// </summary>
	public bool escullAccio;
	public double onSomNum;
	public GameObject player;
	public double tempsPassat;
	/// <summary>
	/// While true (and clicable), Update moves potencia by coefPotencia every frame and redraws the
	/// bar.
	/// </summary>
	public bool barrapotencia;
	/// <summary>
	/// While true, Update advances the countdown wheel every frame through rodetaTemps.
	/// </summary>
	public bool contemTempsXut;
	public GameObject pilotaObj;
	/// <summary>
	/// Per-frame change of potencia; its sign flips at each end of the bar, so it also holds the
	/// bar's direction.
	/// </summary>
	public double coefPotencia;
	/// <summary>
	/// Returned by getTimeDelay: 0.2 after a successful pass and 0 after a successful dribble.
	/// </summary>
	public double delayZones;
	public double frameRate;
	public double potenciaMax;
	public GameObject rivalsObj;
	public GameObject camerObj;
	public GameObject potencia_Cont;

	public GameObject segons_cont;

	/// <summary>
	/// Wheel frame number, 1 to 17; once it passes 17, rodetaTemps stops the wheel.
	/// </summary>
	public double fotogramaRodeta;
	/// <summary>
	/// counterFrames counts frames since the wheel last changed frame, and fraimRait is the count
	/// at which it changes.
	/// </summary>
	public double counterFrames;
	public double fraimRait;

	/// <summary>
	/// Log of successful choices as "action_direction" strings, e.g. "pase_dreta", pushed by
	/// gestioAccions.
	/// </summary>
	public UnityScript.Lang.Array accionsFetes;

	public double segondets;
	/// <summary>
	/// segondets is the seconds digit shown, and contaFrames counts the frames since the wheel
	/// started.
	/// </summary>
	public double contaFrames;
	/// <summary>
	/// Set by comprovemEleccio when the rival's "regatemig" beats the pick; DuesTeclesPicades then
	/// plays the failed dribble.
	/// </summary>
	public bool segada;
	public bool intervingut;

	public GameObject copis_spr;
	/// <summary>
	/// TeclaAccio and TeclaDireccio mark which halves of a choice are in; DuesTeclesPicades runs
	/// only when both are true, and a rejected pass or resetOps clears them.
	/// </summary>
	public bool TeclaAccio;
	public bool TeclaDireccio;

	public GameObject Mandos_cont;
	public tk2dSprite sprits;
	public tk2dAnimatedSprite animSprite;
	/// <summary>
	/// Finds the scene objects by name, hides the copy sprite, the power bar, the seconds display
	/// and the controls, and sets the fixed tuning values; potencia copies potenciaMax, so the bar
	/// starts full.
	/// </summary>
	public virtual void Start()
	{
		pilotaObj = GameObject.Find("pilota");
		rivalsObj = GameObject.Find("Rivals");
		arrayRegates = new UnityScript.Lang.Array(new object[] {"elastica","bicibleta","finta"});
		arrayBt = new UnityScript.Lang.Array(new object[] {"pase","regate","chutar"});
		camerObj = GameObject.Find("Camera3D");
		potencia_Cont = GameObject.Find("potencia");
		copis_spr = GameObject.Find("copis");
		copis_spr.transform.FindChild("copis_sp").active = false;
		amagaBarra();
		segons_cont = GameObject.Find("segons");
		segons_cont.active = false;
		Mandos_cont = GameObject.Find("Mandos");
		Mandos_cont.active = false;
		fotogramaRodeta = 1;
		arrayTecles = new UnityScript.Lang.Array(new object[] {"esquerra","mig","dreta","baix"});
		setNotpausebool(true);
		coefPotencia = 30.0f;
		frameRate = 60;
		accionsFetes = new UnityScript.Lang.Array();
		potenciaMax = 500.0f;
		potencia = potenciaMax;
		// Looks up onEstem's index in arrayTecles; if no entry matches, onSomNum keeps its earlier
		// value.
		for (int i = 0; i < arrayTecles.length; i++)
		{
			if (RuntimeServices.EqualityOperator(arrayTecles[i], onEstem))
			{
				onSomNum = i;
			}
		}
		controllerObj = GameObject.Find("Controller");
		jugadorsObj = GameObject.Find("Jugadors");
		optionsObj = gameObject;
		tempsXut = 3.0f;
		// Frames per wheel step: tempsXut * 55 frames spread over 17 wheel frames, so floor(3 * 55
		// / 17) = floor(9.7) = 9.
		fraimRait = Mathf.Floor((float)(tempsXut * 55 / 17));
	}

	/// <summary>
	/// Starts a zone from the controller's state. Zone 1 is the shot zone: only xutar is offered,
	/// and it is picked at once through clickedAction, so the player only chooses a direction. All
	/// four directions open, the teammates' tweens stop, the power bar shows and the shot timer
	/// starts. Any other zone offers pase and regate and waits for input.
	/// </summary>
	public virtual void createOptions()
	{
		onEstem = controllerObj.GetComponent<ingameControl>().getOnEstic();
		getLR = controllerObj.GetComponent<ingameControl>().getLeftRight();
		temps = controllerObj.GetComponent<ingameControl>().getTemps();
		numZona = controllerObj.GetComponent<ingameControl>().getZonaActual();
		escullAccio = true;
		if (numZona == 1.0f)
		{
			player.animation.CrossFade("Espera");
			regateActivo = false;
			paseActivo = false;
			xutActivo = true;
			StartCoroutine_Auto(clickedAction("xutar"));
			gestioDireccionsActives("xutar");
			killJugadors();
			mostraBarra();
			StartCoroutine_Auto(gestorTempsXut());
		}
		else
		{
			xutActivo = false;
			paseActivo = true;
			regateActivo = true;
		}
	}

	public virtual double getTempsXut()
	{
		return tempsXut;
	}

	public virtual void setNotpausebool(bool @bool)
	{
		Notpausebool = @bool;
	}

	/// <summary>
	/// Passes the pause flag to the jugadorControl of each child of jugadorsObj.
	/// </summary>
	public virtual void pausePlayers(bool @bool)
	{
		Transform tm = jugadorsObj.transform;
		foreach(Transform child in tm)
		{
			child.gameObject.GetComponent<jugadorControl>().setPause(@bool);
		}
	}

	/// <summary>
	/// Each frame while not paused, this refreshes the active player and advances the shot wheel.
	/// Then, only while clicable, it reads action input, then direction input, then moves the power
	/// bar, in that order.
	/// </summary>
	public virtual void Update()
	{
		if (Notpausebool)
		{
			player = controllerObj.GetComponent<ingameControl>().getJugadorActiu();
			if (contemTempsXut)
			{
				// The wheel gets 9 frames per step and tempsXut * 55 = 165 frames in total, so the
				// seconds digit counts down at 55 frames per second.
				rodetaTemps(fraimRait, tempsXut * 55);
			}
			if (clicable)
			{
				string str = null;
				// Refreshed before any choice, so comprovemEleccio sees the current rival.
				rivalActiu = controllerObj.GetComponent<ingameControl>().getRivalActiu();
				if (escullAccio)
				{
					// If the dribble and pass inputs both fire in one frame, both coroutines
					// start; the pass starts second, so its name is the one left in nomClicat.
					if (regateActivo)
					{
						if (Input.GetKeyDown(KeyCode.A) || Mandos_cont.GetComponent<mandosControl>().regateBool)
						{
							str = "regate";
							StartCoroutine_Auto(clickedAction(str));
						}
					}
					if (paseActivo)
					{
						if (Input.GetKeyDown(KeyCode.S) || Mandos_cont.GetComponent<mandosControl>().paseBool)
						{
							str = "pase";
							StartCoroutine_Auto(clickedAction(str));
						}
					}
				}
				if (escullDireccio)
				{
					if (izquierda)
					{
						// Each direction comes from an arrow key or from a swipe flag on the
						// Gestos component of "TouchZone".
						if (Input.GetKeyDown(KeyCode.LeftArrow) || GameObject.Find("TouchZone").GetComponent<Gestos>().touch_izquierda)
						{
							str = "esquerra";
							clickDireccio(str);
						}
					}
					if (derecha)
					{
						if (Input.GetKeyDown(KeyCode.RightArrow) || GameObject.Find("TouchZone").GetComponent<Gestos>().touch_derecha)
						{
							str = "dreta";
							clickDireccio(str);
						}
					}
					if (arriba)
					{
						if (Input.GetKeyDown(KeyCode.UpArrow) || GameObject.Find("TouchZone").GetComponent<Gestos>().touch_arriba)
						{
							str = "mig";
							clickDireccio(str);
						}
					}
					if (abajo)
					{
						if (Input.GetKeyDown(KeyCode.DownArrow) || GameObject.Find("TouchZone").GetComponent<Gestos>().touch_abajo)
						{
							str = "baix";
							clickDireccio(str);
						}
					}
				}
				// Power bar: potencia moves by coefPotencia, and nivell is the number of lit
				// segments. Example: 500 - 30 = 470 gives floor(470 * 10 / 500) = floor(9.4) = 9.
				if (barrapotencia)
				{
					potencia -= coefPotencia;
					double nivell = Mathf.Floor((float)(potencia * 10.0f / potenciaMax));
					string prefix = null;
					tk2dSprite sprite = null;
					double index = default(double);
					// Segments are matched by child order, not by name. The n-th child is drawn
					// through the object named "ruleta_0n" for n up to 9 and "ruleta_n" above
					// that; it is lit when n < nivell and set to its "_off" sprite otherwise.
					foreach(Transform child in potencia_Cont.transform)
					{
						if (index > 9.0f)
						{
							prefix = "ruleta_";
						}
						else
						{
							prefix = "ruleta_0";
						}
						sprite = (tk2dSprite) GameObject.Find(prefix + index).GetComponent("tk2dSprite");
						if (index < nivell)
						{
							sprite.spriteId = sprite.GetSpriteIdByName(prefix + index);
						}
						else
						{
							sprite.spriteId = sprite.GetSpriteIdByName(prefix + index + "_off");
						}
						index += 1.0f;
					}
					// Clamping comes after drawing, so a value of -10 shows every segment off for
					// one frame. Flipping coefPotencia makes the bar bounce: 500, 470 … 20, -10 →
					// 0, then 30 … 500, 530 → 500, then down again.
					if (potencia < 0.0f)
					{
						index = 0;
						potencia = 0.0f;
						coefPotencia *= -1;
					}
					else if (potencia > potenciaMax)
					{
						index = 11;
						potencia = potenciaMax;
						coefPotencia *= -1;
					}
				}
			}
		}
	}

	/// <summary>
	/// Records the action half of a choice; nomClicat is set only for the three known names. The
	/// action gate then closes, and if a direction is already in, the choice resolves at once. The
	/// direction gate opens only after a 0.2 s wait.
	/// </summary>
	public virtual IEnumerator clickedAction(string nom)
	{
		string accio = nom;
		if (accio == "pase")
		{
			nomClicat = nom;
			clicat = true;
		}
		else if (accio == "regate")
		{
			nomClicat = nom;
			clicat = true;
		}
		else if (accio == "xutar")
		{
			nomClicat = nom;
			clicat = true;
		}
		escullAccio = false;
		TeclaAccio = true;
		if (TeclaAccio && TeclaDireccio)
		{
			StartCoroutine_Auto(DuesTeclesPicades());
		}
		yield return new WaitForSeconds(0.2f);
		escullDireccio = true;
	}

	/// <summary>
	/// Records the direction half. An unknown name leaves direccioClicada unchanged, but
	/// TeclaDireccio is still set and the direction gate still closes. The choice resolves here if
	/// the action is already in.
	/// </summary>
	public virtual void clickDireccio(string nom)
	{
		string direccio = nom;
		if (direccio == "dreta")
		{
			direccioClicada = nom;
		}
		else if (direccio == "esquerra")
		{
			direccioClicada = nom;
		}
		else if (direccio == "mig")
		{
			direccioClicada = nom;
		}
		else if (direccio == "baix")
		{
			direccioClicada = nom;
		}
		TeclaDireccio = true;
		escullDireccio = false;
		if (TeclaAccio && TeclaDireccio)
		{
			StartCoroutine_Auto(DuesTeclesPicades());
		}
	}

	/// <summary>
	/// Reports whether a choice has reached DuesTeclesPicades, which sets the flag at its start.
	/// </summary>
	public virtual bool intervingutoNo()
	{
		return intervingut;
	}

	/// <summary>
	/// Resolves a full choice, in this order: it rejects a forward or backward pass, starts a shot,
	/// and plays a pass out of play (toward the player's own wing, or any side pass when the
	/// controller reports a single player). Next it handles a middle pass with no receiver. Finally
	/// it checks the pick against the rival, ending in a tackle, a success through gestioAccions,
	/// an interception or a failed dribble. Every loss calls Lost on the controller and shows a
	/// copy sprite.
	/// </summary>
	public virtual IEnumerator DuesTeclesPicades()
	{
		// Compared with segada below; a match means comprovemEleccio flagged the rival's tackle.
		bool segadaEsperada = true;
		intervingut = true;
		// A pass may only go sideways. Forward or back undoes the choice and reopens the action
		// gate; the direction gate stays closed, so the player has to pick an action again.
		if (nomClicat == "pase" && direccioClicada == "mig" || nomClicat == "pase" && direccioClicada == "baix")
		{
			Debug.Log("DuesTeclesPicades PASE MAL");
			TeclaAccio = false;
			TeclaDireccio = false;
			escullAccio = true;
			yield break;
		}
		amagaOptions();
		setNoClicable();
		// gestioXut hides the bar before its first wait, so potencia stays at the value it had
		// when the direction landed.
		if (nomClicat == "xutar")
		{
			Debug.Log("XUTAAAAA XUTAAAAA");
			xutat = true;
			StartCoroutine_Auto(gestioXut());
			clicable = false;
			escullDireccio = false;
			yield return new WaitForSeconds(0.2f);
			((AudioSource) GameObject.Find("xut_pase").GetComponent(typeof(AudioSource))).Play();
		}
		else
		{
			Vector3 toFora= default(Vector3);
			bool unjugador = controllerObj.GetComponent<ingameControl>().getunjugador();
			Vector3 directionPlayer = player.transform.position;
			// A pass toward the wing the player already stands on sends the ball 15 sideways and
			// 10 ahead, out of play, and the zone is lost with the "ahinadie" copy.
			if (nomClicat == "pase" && onEstem == "dreta" && direccioClicada == "dreta")
			{
				player.animation.CrossFade("pase_esquerra");
				toFora = new Vector3(directionPlayer.x + 15, pilotaObj.transform.position.y, directionPlayer.z + 10);
				Hashtable args = new Hashtable();
				args.Add("position", toFora);
				args.Add("time", 0.5f);
				args.Add("easetype", "linear");
				args.Add("delay", 0.3f);
				iTween.MoveTo(pilotaObj, args);
				killJugadors();
				StartCoroutine_Auto(controllerObj.GetComponent<ingameControl>().Lost());
				yield return new WaitForSeconds(1);
				posaCopy("ahinadie");
				yield break;
			}
			else if (nomClicat == "pase" && onEstem == "esquerra" && direccioClicada == "esquerra")
			{
				player.animation.CrossFade("pase_dreta");
				toFora = new Vector3(directionPlayer.x - 15, pilotaObj.transform.position.y, directionPlayer.z + 10);
				Hashtable args = new Hashtable();
				args.Add("position", toFora);
				args.Add("time", 0.5f);
				args.Add("easetype", "linear");
				args.Add("delay", 0.3f);
				iTween.MoveTo(pilotaObj, args);
				killJugadors();
				StartCoroutine_Auto(controllerObj.GetComponent<ingameControl>().Lost());
				yield return new WaitForSeconds(1);
				posaCopy("ahinadie");
				yield break;
			}
			// When the controller reports a single player, any side pass goes out the same way.
			if (unjugador)
			{
				if (nomClicat == "pase" && direccioClicada == "esquerra")
				{
					Debug.Log("estas SOLET?? ");
					player.animation.CrossFade("pase_dreta");
					((AudioSource) GameObject.Find("xut_pase").GetComponent(typeof(AudioSource))).Play();
					toFora = new Vector3(directionPlayer.x - 15, pilotaObj.transform.position.y, directionPlayer.z + 10);
					Hashtable args = new Hashtable();
					args.Add("position", toFora);
					args.Add("time", 0.5f);
					args.Add("easetype", "linear");
					args.Add("delay", 0.3f);
					iTween.MoveTo(pilotaObj, args);
					killJugadors();
					StartCoroutine_Auto(controllerObj.GetComponent<ingameControl>().Lost());
					yield return new WaitForSeconds(1);
					posaCopy("ahinadie");
					yield break;
				}
				else if (nomClicat == "pase" && direccioClicada == "dreta")
				{
					player.animation.CrossFade("pase_esquerra");
					((AudioSource) GameObject.Find("xut_pase").GetComponent(typeof(AudioSource))).Play();
					toFora = new Vector3(directionPlayer.x + 15, pilotaObj.transform.position.y, directionPlayer.z + 10);
					Hashtable args = new Hashtable();
					args.Add("position", toFora);
					args.Add("time", 0.5f);
					args.Add("easetype", "linear");
					args.Add("delay", 0.3f);
					iTween.MoveTo(pilotaObj, args);
					killJugadors();
					StartCoroutine_Auto(controllerObj.GetComponent<ingameControl>().Lost());
					yield return new WaitForSeconds(1);
					posaCopy("ahinadie");
					yield break;
				}
			}
			Transform tm = jugadorsObj.transform;
			double numJugs = controllerObj.GetComponent<ingameControl>().CountChildren(tm);
			double posZz = controllerObj.GetComponent<ingameControl>().getPosZ((int)(numZona - 1));
			Transform rivTr = rivalsObj.transform;
			double numP = default(double);
			double metresLag =  player.GetComponent<jugadorControl>().getMetresAcumulats();
			// From the middle with at most two teammates left, the first teammate named neither
			// "jugador" plus the direction nor "jugadormig" sends the ball 35 to that side, to the
			// current zone's z over 4 s, and the zone is lost. Example: with children "jugadormig"
			// and "jugadoresquerra", a pass to dreta triggers it.
			if (onEstem == "mig" && nomClicat == "pase" && direccioClicada == "esquerra" && numJugs <= 2 || onEstem == "mig" && nomClicat == "pase" && direccioClicada == "dreta" && numJugs <= 2)
			{
				foreach(Transform child in tm)
				{
					if (child.gameObject.name == "jugador" + direccioClicada)
					{
					}
					else if (child.gameObject.name != "jugadormig")
					{
						Debug.Log("NO HI HA JUGADOR  child " + child.gameObject.name + "!= jugador " + direccioClicada);
						GameObject rival = GameObject.Find(rivalActiu);
						string str = null;
						double pointAra = 35;
						if (direccioClicada == "esquerra")
						{
							pointAra *= -1;
							str = "pase_dreta";
						}
						else
						{
							str = "pase_esquerra";
						}
						killJugadors();
						((AudioSource) GameObject.Find("xut_pase").GetComponent(typeof(AudioSource))).Play();
						player.animation.CrossFade(str);
						Hashtable args = new Hashtable();
						args.Add("position", new Vector3((float)(pilotaObj.transform.position.x + pointAra), pilotaObj.transform.position.y, (float) posZz));
						args.Add("time", 4);
						args.Add("easetype", "linear");
						args.Add("delay", 0.3f);
						iTween.MoveTo(pilotaObj, args);
						rival.animation.CrossFade("Espera");
						StartCoroutine_Auto(controllerObj.GetComponent<ingameControl>().Lost());
						yield return new WaitForSeconds(1);
						posaCopy("ahinadie");
						yield break;
					}
				}
			}
			clicable = false;
			escullDireccio = false;
			double tiempoZone = controllerObj.GetComponent<ingameControl>().getTemps();
			// comprovemEleccio runs before the wing remap below, so it sees the direction as
			// picked; it may also set segada.
			bool resultat = comprovemEleccio(nomClicat, direccioClicada);
			double tempsNum = tempsLag();
			string segadaStr = null;
			// Tackle: the player waits tempsLag, plays the dribble clip chosen from
			// direccioClicada and then sprints; the "Malregate" copy follows 2 s later.
			if (segada == segadaEsperada)
			{
				if (nomClicat == "regate")
				{
					string direccio = direccioClicada;
					if (direccio == "dreta")
					{
						segadaStr = "Dribling_dreta";
					}
					else if (direccio == "baix")
					{
						segadaStr = "Dribling_baix";
					}
					else if (direccio == "esquerra")
					{
						segadaStr = "Dribling_esquerra";
					}
					else if (direccio == "mig")
					{
						segadaStr = "Dribling_esquerra";
					}
				}
				yield return new WaitForSeconds((float) tempsNum);
				player.animation.CrossFade(segadaStr);
				player.animation.CrossFadeQueued("Correr_sprint");
				yield return new WaitForSeconds(2);
				posaCopy("Malregate");
				yield break;
			}
			// From a wing, a pass across is treated as a pass to the middle, so the success path
			// looks up "jugadormig".
			if (onEstem == "dreta" && nomClicat == "pase" && direccioClicada == "esquerra")
			{
				direccioClicada = "mig";
				player.animation.CrossFade("pase_dreta");
				((AudioSource) GameObject.Find("xut_pase").GetComponent(typeof(AudioSource))).Play();
				Debug.Log("truquillo pase esquerra = mig ");
			}
			if (onEstem == "esquerra" && nomClicat == "pase" && direccioClicada == "dreta")
			{
				direccioClicada = "mig";
				player.animation.CrossFade("pase_esquerra");
				((AudioSource) GameObject.Find("xut_pase").GetComponent(typeof(AudioSource))).Play();
			}
			// On success, gestioAccions carries on into the next zone.
			if (resultat)
			{
				StartCoroutine_Auto(gestioAccions());
			}
			else
			{
				Debug.Log("BAD CHOICE ");
				// The direction picks the landing point index numP: esquerra 0, mig 1, dreta 2;
				// baix leaves the default 0.
				string direccio = direccioClicada;
				if (direccio == "esquerra")
				{
					numP = 0;
				}
				else if (direccio == "mig")
				{
					numP = 1;
				}
				else if (direccio == "dreta")
				{
					numP = 2;
				}
				double puntToGo = controllerObj.GetComponent<ingameControl>().getPunts((int)numP);
				GameObject socRival = null;
				bool NoRivalcortar = default(bool);
				// Rivals are looked for one zone back, at getPosZ(numZona - 2), and at the picked
				// point's x.
				posZz = controllerObj.GetComponent<ingameControl>().getPosZ((int)(numZona - 2));
				if (nomClicat == "pase")
				{
					Debug.Log("PASE FALLADOOOO");
					killJugadors();
					foreach(Transform child in rivTr)
					{
						// Positions are compared after flooring, so a rival at z 19.6 matches a
						// zone z of 19.2.
						if (Mathf.Floor(child.gameObject.transform.position.z) == Mathf.Floor((float) posZz))
						{
							if (Mathf.Floor(child.gameObject.transform.position.x) == Mathf.Floor((float) puntToGo))
							{
								NoRivalcortar = true;
								socRival = child.gameObject;
							}
						}
					}
					// A failed pass with no rival on the landing point counts as a success.
					if (!NoRivalcortar)
					{
						Debug.Log("PASE NoRivalcortar");
						StartCoroutine_Auto(gestioAccions());
						yield break;
					}
					double distZones = controllerObj.GetComponent<ingameControl>().distEntZones;
					double distPunts = controllerObj.GetComponent<ingameControl>().distEntPunts;
					Vector3 newPos = socRival.transform.position;
					Vector3 newPosbola = pilotaObj.transform.position;
					double afegicio = distPunts;
					string stringAnim = "Intercepcio_pase_dreta";
					double distCamer = controllerObj.GetComponent<ingameControl>().distCam;
					string posicio = onEstem;
					// afegicio is the ball's sideways shift and stringAnim the rival's clip.
					// Passes toward dreta shift by +distPunts, passes toward esquerra by
					// -distPunts, and other cases keep the +distPunts default.
					if (posicio == "esquerra")
					{
						double puntDesti = numP;
						if (puntDesti == 1)
						{
							Debug.Log("esquerra to mig");
							afegicio = distPunts;
							stringAnim = "Intercepcio_pase_esquerra";
						}
					}
					else if (posicio == "mig")
					{
						double puntDesti = numP;
						if (puntDesti == 0)
						{
							Debug.Log("mig to esquerre");
							afegicio = -distPunts;
							Debug.Log("FUCK " + afegicio);
							stringAnim = "Intercepcio_pase_dreta";
						}
						else if (puntDesti == 2)
						{
							Debug.Log("mig to dreta");
							afegicio = distPunts;
							stringAnim = "Intercepcio_pase_esquerra";
						}
					}
					else if (posicio == "dreta")
					{
						double puntDesti = numP;
						if (puntDesti == 1)
						{
							Debug.Log("dreta  to mig");
							afegicio = -distPunts;
							stringAnim = "Intercepcio_pase_dreta";
						}
					}
					// Interception: the rival, ball, camera and teammates all tween over half the
					// zone time after a 0.3 s delay. With distZones 20 and metresLag 4 the half
					// gap is 12, so the rival comes back 12, the ball goes 10 ahead, and each
					// teammate goes 9 ahead.
					socRival.animation.CrossFade("Correr_sprint");
					Hashtable rivalArgs = new Hashtable();
					rivalArgs.Add("position", new Vector3(newPos.x, newPos.y, (float)(newPos.z - ((distZones + metresLag) / 2))));
					rivalArgs.Add("time", (tiempoZone / 2));
					rivalArgs.Add("easetype", "linear");
					rivalArgs.Add("delay", 0.3f);
					iTween.MoveTo(socRival, rivalArgs);
					Hashtable pilotaArgs = new Hashtable();
					pilotaArgs.Add("position", new Vector3((float)(newPosbola.x + afegicio), pilotaObj.transform.position.y, (float)(newPosbola.z + ((distZones + metresLag) / 2) - 2)));
					pilotaArgs.Add("time", (tiempoZone / 2));
					pilotaArgs.Add("easetype", "linear");
					pilotaArgs.Add("delay", 0.3f);
					iTween.MoveTo(pilotaObj, pilotaArgs);
					Hashtable cameraArgs = new Hashtable();
					cameraArgs.Add("position", new Vector3((float)(newPosbola.x + afegicio), camerObj.transform.position.y, (float)(newPosbola.z + ((distZones + metresLag) / 2) - 2 - distCamer - 3)));
					cameraArgs.Add("time", (tiempoZone / 2));
					cameraArgs.Add("easetype", "linear");
					cameraArgs.Add("delay", 0.3f);
					iTween.MoveTo(camerObj, cameraArgs);
					foreach(Transform child in tm)
					{
						Hashtable jugadorArgs = new Hashtable();
						jugadorArgs.Add("z", (float)(child.gameObject.transform.position.z + ((distZones + metresLag) / 2) - 3));
						jugadorArgs.Add("time", (tiempoZone / 2));
						jugadorArgs.Add("easetype", "linear");
						jugadorArgs.Add("delay", 0.3f);
						iTween.MoveTo(child.gameObject, jugadorArgs);
					}
					// Waits out those tweens (half the zone time plus the 0.3 s delay) before the
					// interception clip.
					yield return new WaitForSeconds((float)((tiempoZone / 2) + 0.3f));
					socRival.animation.CrossFade(stringAnim);
					socRival.animation.CrossFadeQueued("Espera");
					foreach(Transform child in tm)
					{
						child.gameObject.animation.CrossFade("Fallo");
					}
					StartCoroutine_Auto(controllerObj.GetComponent<ingameControl>().Lost());
					yield return new WaitForSeconds(1);
					posaCopy("malaeleccio");
					yield break;
				}
				else if (nomClicat == "regate")
				{
					string direccioRegate = direccioClicada;
					if (direccioRegate == "dreta")
					{
						segadaStr = "Dribling_dreta";
					}
					else if (direccioRegate == "baix")
					{
						segadaStr = "Dribling_baix";
					}
					else if (direccioRegate == "esquerra")
					{
						segadaStr = "Dribling_esquerra";
					}
					else if (direccioRegate == "mig")
					{
						segadaStr = "Dribling_mig";
					}
					yield return new WaitForSeconds((float) tempsNum);
					player.animation.CrossFade(segadaStr);
					player.animation.CrossFadeQueued("Correr_sprint");
					yield return new WaitForSeconds(2);
					posaCopy("Malregate");
				}
			}
		}
	}

	/// <summary>
	/// Success path. It tells the controller the zone is passed, resets this component's input and
	/// the teammates, and logs the choice. It then hands control to the receiver for a pass or to
	/// the same player for a dribble, and starts the follow and the next zone. resetOps runs first,
	/// but nomClicat and direccioClicada survive it, so they still steer the rest.
	/// </summary>
	public virtual IEnumerator gestioAccions()
	{
		controllerObj.GetComponent<ingameControl>().zonaPassada();
		resetOps();
		controllerObj.GetComponent<ingameControl>().resetPlayers();
		accionsFetes.Push(nomClicat + "_" + direccioClicada);
		GameObject obj = null;
		if (nomClicat == "pase")
		{
			((AudioSource) GameObject.Find("emocio").GetComponent(typeof(AudioSource))).Play();
			// The receiver is found by name, e.g. "jugadordreta" for a pass to dreta.
			obj = GameObject.Find("jugador" + direccioClicada);
			string posicio = onEstem;
			if (posicio == "mig")
			{
				if (direccioClicada == "dreta")
				{
					player.animation.CrossFade("pase_esquerra");
					((AudioSource) GameObject.Find("xut_pase").GetComponent(typeof(AudioSource))).Play();
				}
				if (direccioClicada == "esquerra")
				{
					player.animation.CrossFade("pase_dreta");
					((AudioSource) GameObject.Find("xut_pase").GetComponent(typeof(AudioSource))).Play();
				}
			}
			else if (posicio == "esquerra")
			{
				if (direccioClicada == "dreta")
				{
					player.animation.CrossFade("pase_esquerra");
					((AudioSource) GameObject.Find("xut_pase").GetComponent(typeof(AudioSource))).Play();
				}
			}
			else if (posicio == "dreta")
			{
				if (direccioClicada == "dreta")
				{
					Debug.Log(" dreta dreta ");
				}
				if (direccioClicada == "esquerra")
				{
					player.animation.CrossFade("pase_dreta");
					((AudioSource) GameObject.Find("xut_pase").GetComponent(typeof(AudioSource))).Play();
				}
			}
			delayZones = 0.2f;
		}
		if (nomClicat == "regate")
		{
			obj = controllerObj.GetComponent<ingameControl>().getJugActual();
		}
		controllerObj.GetComponent<ingameControl>().setActiveJugador(obj);
		StartCoroutine_Auto(controllerObj.GetComponent<ingameControl>().setFollowObj());
		controllerObj.GetComponent<ingameControl>().iniciZona();
		// A dribble waits tempsLag, then the rival reacts through accioRival and the dribble clip
		// plays, followed by a sprint.
		if (nomClicat == "regate")
		{
			delayZones = 0;
			double tempsNum = tempsLag();
			yield return new WaitForSeconds((float) tempsNum);
			((AudioSource) GameObject.Find("woo").GetComponent(typeof(AudioSource))).Play();
			((rivalControl) GameObject.Find(rivalActiu).GetComponent(typeof(rivalControl))).accioRival();
			player.animation.CrossFade("Dribling_" + direccioClicada);
			player.animation.PlayQueued("Correr_sprint");
		}
	}

	/// <summary>
	/// A wait in seconds: the floored metres minus one, divided by the floored speed needed to
	/// cross distZones in half the zone time. Example: distZones 20, zone time 4 and 6.7 metres
	/// give a speed of floor(20 / 2) = 10 and a wait of (6 - 1) / 10 = 0.5 s.
	/// </summary>
	public virtual double tempsLag()
	{
		double metres = (Mathf.Floor((float) player.GetComponent<jugadorControl>().getMetresAcumulats()));
		double tempsZona = controllerObj.GetComponent<ingameControl>().getTemps();
		double distZones = controllerObj.GetComponent<ingameControl>().distEntZones;
		double velocitat = Mathf.Floor((float) (distZones / (tempsZona / 2)));
		return (metres - 1) / velocitat;
	}

	public virtual double getTimeDelay()
	{
		return delayZones;
	}

	/// <summary>
	/// Decides whether a pick beats the rival, using action plus direction, e.g. "pasedreta".
	/// "noRival" always wins. Against a rival "regatemig", only "regatemig", "pasedreta" and
	/// "paseesquerra" win, and any other pick sets segada. Otherwise a pick loses if it equals the
	/// rival's action or is "regatemig", and wins in every other case; e.g. rival "pasedreta"
	/// against "regatedreta" wins.
	/// </summary>
	public virtual bool comprovemEleccio(string accio, string direccio)
	{
		Debug.Log("rivalActiu " + rivalActiu);
		if (rivalActiu == "noRival")
		{
			return true;
		}
		GameObject rival = GameObject.Find(rivalActiu);
		string accioRivalStr = rival.GetComponent<rivalControl>().getAction();
		string decisioPlayer = accio + direccio;
		bool resultat = default(bool);
		if (accioRivalStr == "regatemig")
		{
			if (accioRivalStr == "regatemig" && decisioPlayer == "regatemig" || (accioRivalStr == "regatemig" && decisioPlayer == "pasedreta" || accioRivalStr == "regatemig" && decisioPlayer == "paseesquerra"))
			{
				resultat = true;
				Debug.Log("ENTRADA SUPERADA");
			}
			else
			{
				Debug.Log("ENTRADA  NO SUPERADA");
				segada = true;
				return resultat;
			}
			return resultat;
		}
		else
		{
			if (accioRivalStr == decisioPlayer)
			{
				resultat = false;
			}
			else if (decisioPlayer == "regatemig")
			{
				Debug.Log("decisioPlayer SALTITO i NO CAL");
				resultat = false;
			}
			else
			{
				resultat = true;
			}
			return resultat;
		}
	}

	/// <summary>
	/// Shot timer: starts the wheel and waits tempsXut seconds. If xutat is still false by then, it
	/// resets the input, calls Lost and shows the "finalpartit" copy.
	/// </summary>
	public virtual IEnumerator gestorTempsXut()
	{
		contemTempsXut = true;
		yield return new WaitForSeconds((float) tempsXut);
		if (!xutat)
		{
			resetOps();
			StartCoroutine_Auto(controllerObj.GetComponent<ingameControl>().Lost());
			yield return new WaitForSeconds(1);
			posaCopy("finalpartit");
		}
	}

	/// <summary>
	/// Stops the player's timer and hides the seconds display and controls.
	/// </summary>
	public virtual void amagaOptions()
	{
		player.GetComponent<jugadorControl>().timerActiu = false;
		segons_cont.active = false;
		Mandos_cont.active = false;
	}

	/// <summary>
	/// Opens a fresh choice with all four directions and the action gate, and shows the controls
	/// and seconds; clicable is left to setClicable.
	/// </summary>
	public virtual void mostraOpcions()
	{
		izquierda = true;
		derecha = true;
		arriba = true;
		abajo = true;
		escullAccio = true;
		Mandos_cont.active = true;
		segons_cont.active = true;
	}

	/// <summary>
	/// Shows the power bar and hides the controls; Update moves the bar only while clicable.
	/// </summary>
	public virtual void mostraBarra()
	{
		barrapotencia = true;
		potencia_Cont.active = true;
		Mandos_cont.active = false;
	}

	public virtual void amagaBarra()
	{
		barrapotencia = false;
		potencia_Cont.active = false;
	}

	public virtual void setClicable()
	{
		clicable = true;
	}

	public virtual void setNoClicable()
	{
		clicable = false;
	}

	/// <summary>
	/// Returns every input gate, flag and direction to idle, refills potencia, stops the wheel and
	/// hides the copy sprite. It leaves nomClicat, direccioClicada, accionsFetes, xutat and the
	/// sign of coefPotencia as they are.
	/// </summary>
	public virtual void resetOps()
	{
		clicatDireccio = false;
		clicat = false;
		setNoClicable();
		potencia = potenciaMax;
		TeclaAccio = false;
		TeclaDireccio = false;
		xutActivo = false;
		paseActivo = false;
		regateActivo = false;
		escullDireccio = false;
		escullAccio = false;
		izquierda = false;
		derecha = false;
		arriba = false;
		abajo = false;
		tempsPassat = 0;
		segada = false;
		resetRodeta();
		Mandos_cont.GetComponent<mandosControl>().resetBots();
		copis_spr = GameObject.Find("copis");
		copis_spr.transform.FindChild("copis_sp").active = false;
	}

	public virtual string getdireccioClicada()
	{
		return direccioClicada;
	}

	public virtual string getOptionClicked()
	{
		return nomClicat;
	}

	public virtual void setOptionClicked(string nom)
	{
		nomClicat = nom;
	}

	/// <summary>
	/// Plays the shot from the frozen power, in three bands tested in turn; together they cover the
	/// 0..potenciaMax range that Update clamps potencia to. With potenciaMax 500, below 125 the
	/// keeper holds a weak shot. From 125 up to 430 the shot is on target: it is saved only if the
	/// keeper's action equals "xutar" plus the direction, and otherwise it is a goal. From 430 to
	/// 500 it flies over, except low shots, which the keeper gathers.
	/// </summary>
	public virtual IEnumerator gestioXut()
	{
		Vector3 afegit = default(Vector3);
		contemTempsXut = false;
		amagaBarra();
		amagaOptions();
		GameObject porter = GameObject.Find("porter");
		// Unparents the ball so it no longer follows the object it was attached to.
		pilotaObj.transform.parent = null;
		Vector3 posAnar = porter.transform.position;
		string decisioPorter = ((rivalControl)porter.GetComponent(typeof(rivalControl))).getAction();
		Debug.Log("decisioPorter " + decisioPorter);
		if (potencia < (potenciaMax / 4))
		{
			Debug.Log("ATURA PORTER XUT FLUIX");
			afegit = default(Vector3);
			// Weak-shot offsets from the keeper: coefSituar sideways and coefSituarZ toward the
			// shooter. Crossing from one wing to the other gives 1.2/1.2, shooting to the player's
			// own wing gives 1.6/-0.8, and anything else gives 1.8/0.2.
			double coefSituar = 1.8f;
			double coefSituarZ = 0.2f;
			if (onEstem == "dreta" && direccioClicada == "esquerra" || onEstem == "esquerra" && direccioClicada == "dreta")
			{
				coefSituar = 1.2f;
				coefSituarZ = 1.2f;
			}
			if (onEstem == "dreta" && direccioClicada == "dreta" || onEstem == "esquerra" && direccioClicada == "esquerra")
			{
				coefSituar = 1.6f;
				coefSituarZ = -0.8f;
			}
			string direccio = direccioClicada;
			if (direccio == "esquerra")
			{
				player.animation.CrossFade("Xut_dreta_centrat");
				afegit = new Vector3((float)(-coefSituar + posAnar.x), 0.13f, (float)(posAnar.z - coefSituarZ));
				Hashtable args = new Hashtable();
				args.Add("position", afegit);
				args.Add("time", 0.5f);
				args.Add("easetype", "linear");
				args.Add("delay", 0.3f);
				iTween.MoveTo(pilotaObj, args);
				yield return new WaitForSeconds(0.2f);
				porter.animation.CrossFade("xutaresquerra");
			}
			else if (direccio == "dreta")
			{
				player.animation.CrossFade("Xut_esquerra_centrat");
				afegit = new Vector3((float)(coefSituar + posAnar.x), 0.13f, (float)(posAnar.z - coefSituarZ));
				Hashtable args = new Hashtable();
				args.Add("position", afegit);
				args.Add("time", 0.5f);
				args.Add("easetype", "linear");
				args.Add("delay", 0.3f);
				iTween.MoveTo(pilotaObj, args);
				yield return new WaitForSeconds(0.2f);
				porter.animation.CrossFade("xutardreta");
			}
			else if (direccio == "mig")
			{
				// A weak shot at the middle goes to height 1.8 at the keeper, then on to a fixed
				// point through bolaXao, and gets usaLaFuerza 0.5 s after the keeper's clip.
				player.animation.CrossFade("Xut_dreta_centrat");
				afegit = new Vector3(posAnar.x, 1.8f, posAnar.z);
				Hashtable args = new Hashtable();
				args.Add("position", afegit);
				args.Add("time", 0.5f);
				// Aims oncomplete at this component, which holds bolaXao.
				args.Add("oncomplete", "bolaXao");
				args.Add("oncompletetarget", gameObject);
				args.Add("easetype", "linear");
				args.Add("delay", 0.3f);
				iTween.MoveTo(pilotaObj, args);
				yield return new WaitForSeconds(0.2f);
				porter.animation.CrossFade("xutarmig");
				yield return new WaitForSeconds(0.5f);
				afegit = new Vector3(15, 10, 9);
				usaLaFuerza();
			}
			else if (direccio == "baix")
			{
				player.animation.CrossFade("Xut_dreta_centrat");
				afegit = new Vector3(posAnar.x, 0.11f, posAnar.z - 0.3f);
				Hashtable args = new Hashtable();
				args.Add("position", afegit);
				args.Add("time", 0.5f);
				args.Add("easetype", "linear");
				args.Add("delay", 0.3f);
				iTween.MoveTo(pilotaObj, args);
				yield return new WaitForSeconds(0.7f);
				porter.animation.CrossFade("xutarbaix");
			}
			StartCoroutine_Auto(controllerObj.GetComponent<ingameControl>().Lost());
			yield return new WaitForSeconds(1);
			posaCopy("manos_portero");
		}
		if (potencia >= (potenciaMax / 4) && potencia < (potenciaMax - 70))
		{
			string str = nomClicat + direccioClicada;
			Debug.Log("TIR A PORTERIA decisioPorter " + decisioPorter + " decisioPlayer " + str);
			// Save: the same offset rules at height 2, with a 2/0 default. Left, right and middle
			// shots get usaLaFuerza 0.5 s after the tween starts, while low shots only tween. The
			// copy is "manos_portero" for low shots and "paradon" otherwise.
			if (decisioPorter == str)
			{
				Debug.Log("ATURA PAGLIUCA!");
				double coefSituar = 2;
				double coefSituarZ = 0;
				if (onEstem == "dreta" && direccioClicada == "esquerra" || onEstem == "esquerra" && direccioClicada == "dreta")
				{
					coefSituar = 1.2f;
					coefSituarZ = 1.2f;
				}
				if (onEstem == "dreta" && direccioClicada == "dreta" || onEstem == "esquerra" && direccioClicada == "esquerra")
				{
					coefSituar = 1.6f;
					coefSituarZ = -0.8f;
				}
				string direccio = direccioClicada;
				if (direccio == "esquerra")
				{
					player.animation.CrossFade("Xut_dreta_centrat");
					afegit = new Vector3((float)(-coefSituar + posAnar.x), 2, (float)(posAnar.z - coefSituarZ));
					Hashtable args = new Hashtable();
					args.Add("position", afegit);
					args.Add("time", 0.5f);
					args.Add("easetype", "linear");
					args.Add("delay", 0.3f);
					iTween.MoveTo(pilotaObj, args);
					yield return new WaitForSeconds(0.5f);
					usaLaFuerza();
				}
				else if (direccio == "dreta")
				{
					player.animation.CrossFade("Xut_esquerra_centrat");
					afegit = new Vector3((float)(coefSituar + posAnar.x), 2, (float)(posAnar.z - coefSituarZ));
					Hashtable args = new Hashtable();
					args.Add("position", afegit);
					args.Add("time", 0.5f);
					args.Add("easetype", "linear");
					args.Add("delay", 0.3f);
					iTween.MoveTo(pilotaObj, args);
					yield return new WaitForSeconds(0.5f);
					usaLaFuerza();
				}
				else if (direccio == "mig")
				{
					player.animation.CrossFade("Xut_dreta_centrat");
					afegit = new Vector3(posAnar.x, 1.8f, posAnar.z);
					Hashtable args = new Hashtable();
					args.Add("position", afegit);
					args.Add("time", 0.5f);
					args.Add("easetype", "linear");
					args.Add("delay", 0.3f);
					iTween.MoveTo(pilotaObj, args);
					yield return new WaitForSeconds(0.5f);
					usaLaFuerza();
				}
				else if (direccio == "baix")
				{
					player.animation.CrossFade("Xut_dreta_centrat");
					afegit = new Vector3(posAnar.x, 0.13f, posAnar.z - 0.3f);
					Hashtable args = new Hashtable();
					args.Add("position", afegit);
					args.Add("time", 0.5f);
					args.Add("easetype", "linear");
					args.Add("delay", 0.3f);
					iTween.MoveTo(pilotaObj, args);
				}
				yield return new WaitForSeconds(0.1f);
				porter.animation.CrossFade(decisioPorter);
				StartCoroutine_Auto(controllerObj.GetComponent<ingameControl>().Lost());
				yield return new WaitForSeconds(1);
				if (direccioClicada == "baix")
				{
					posaCopy("manos_portero");
				}
				else
				{
					posaCopy("paradon");
				}
				yield break;
			}
			Debug.Log("GGOOOL estavem a l' " + onEstem + " i hem xutat a la " + direccioClicada);
			// Random.Range with int bounds returns 0 or 1 here; low shots map that to a sideways
			// offset of -1 or +1.
			double num = UnityEngine.Random.Range(0, 2);
			string posicio = onEstem;
			// Goal: in every lane the ball goes 2 beyond the keeper, 3 to the side for wing
			// directions, and at height 0.6 for low shots; addforcePilota pushes it when the tween
			// ends. Only the kick clip depends on the lane.
			if (posicio == "esquerra")
			{
				string direccio = direccioClicada;
				if (direccio == "esquerra")
				{
					afegit = new Vector3(-3 + posAnar.x, 2, posAnar.z + 2);
				}
				else if (direccio == "dreta")
				{
					afegit = new Vector3(3 + posAnar.x, 2, posAnar.z + 2);
				}
				else if (direccio == "mig")
				{
					afegit = new Vector3(posAnar.x, 2, posAnar.z + 2);
				}
				else if (direccio == "baix")
				{
					if (num == 0)
					{
						num = -1;
					}
					else
					{
						num = 1;
					}
					afegit = new Vector3((float)(num + posAnar.x), 0.6f, posAnar.z + 2);
				}
				yield return new WaitForSeconds(0.3f);
				player.animation.CrossFade("Xut_dreta_centrat");
				Hashtable args = new Hashtable();
				args.Add("position", afegit);
				args.Add("time", 0.5f);
				args.Add("easetype", "linear");
				args.Add("delay", 0.3f);
				args.Add("oncompletetarget", gameObject);
				args.Add("oncomplete", "addforcePilota");
				iTween.MoveTo(pilotaObj, args);
			}
			else if (posicio == "dreta")
			{
				string direccio = direccioClicada;
				if (direccio == "esquerra")
				{
					afegit = new Vector3(-3 + posAnar.x, 2, posAnar.z + 2);
				}
				else if (direccio == "dreta")
				{
					afegit = new Vector3(3 + posAnar.x, 2, posAnar.z + 2);
				}
				else if (direccio == "mig")
				{
					afegit = new Vector3(posAnar.x, 2, posAnar.z + 2);
				}
				else if (direccio == "baix")
				{
					if (num == 0)
					{
						num = -1;
					}
					else
					{
						num = 1;
					}
					afegit = new Vector3((float)(num + posAnar.x), 0.6f, posAnar.z + 2);
				}
				yield return new WaitForSeconds(0.3f);
				player.animation.CrossFade("Xut_esquerra_centrat");
				Hashtable args = new Hashtable();
				args.Add("position", afegit);
				args.Add("time", 0.5f);
				args.Add("easetype", "linear");
				args.Add("delay", 0.3f);
				args.Add("oncompletetarget", gameObject);
				args.Add("oncomplete", "addforcePilota");
				iTween.MoveTo(pilotaObj, args);
			}
			else if (posicio == "mig")
			{
				string direccio = direccioClicada;
				if (direccio == "esquerra")
				{
					afegit = new Vector3(-3 + posAnar.x, 2, posAnar.z + 2);
				}
				else if (direccio == "dreta")
				{
					afegit = new Vector3(3 + posAnar.x, 2, posAnar.z + 2);
				}
				else if (direccio == "mig")
				{
					afegit = new Vector3(posAnar.x, 2, posAnar.z + 2);
				}
				else if (direccio == "baix")
				{
					if (num == 0)
					{
						num = -1;
					}
					else
					{
						num = 1;
					}
					afegit = new Vector3((float)(num + posAnar.x), 0.6f, posAnar.z + 2);
				}
				yield return new WaitForSeconds(0.3f);
				player.animation.CrossFade("Xut_dreta_centrat");
				Hashtable args = new Hashtable();
				args.Add("position", afegit);
				args.Add("time", 0.5f);
				args.Add("easetype", "linear");
				args.Add("delay", 0.3f);
				args.Add("oncompletetarget", gameObject);
				args.Add("oncomplete", "addforcePilota");
				iTween.MoveTo(pilotaObj, args);
			}
			((AudioSource) GameObject.Find("gol").GetComponent(typeof(AudioSource))).Play();
			yield return new WaitForSeconds(0.3f);
			porter.animation.CrossFade(decisioPorter);
			yield return new WaitForSeconds(0.5f);
			// After desactivaFollow, the player runs to (-9, 0, -2) over 2 s while turning to 315
			// degrees. After the "GOOL" copy and the celebration, the final whistle plays and the
			// controller's Winner is called.
			player.GetComponent<jugadorControl>().desactivaFollow();
			Vector3 toCorner = new Vector3(-9, 0.0f, -2);
			Vector3 rotacio = new Vector3(0.0f, 315, 0.0f);
			player.animation.CrossFade("Correr_sprint");
			Hashtable moveArgs = new Hashtable();
			moveArgs.Add("position", toCorner);
			moveArgs.Add("time", 2);
			moveArgs.Add("easetype", "linear");
			iTween.MoveTo(player, moveArgs);
			Hashtable rotateArgs = new Hashtable();
			rotateArgs.Add("rotation", rotacio);
			rotateArgs.Add("time", 1);
			rotateArgs.Add("easetype", "linear");
			iTween.RotateTo(player, rotateArgs);
			yield return new WaitForSeconds(1.8f);
			posaCopy("GOOL");
			player.animation.CrossFade("Celebration");
			yield return new WaitForSeconds(3);
			((AudioSource) GameObject.Find("pitofinal").GetComponent(typeof(AudioSource))).Play();
			controllerObj.GetComponent<ingameControl>().Winner();
		}
		// Over the bar: the ball goes 10 high and 10 beyond the keeper, and addforcePilotaNuvols
		// pushes it at the end. A low shot in this band forces the keeper's action to "xutarbaix",
		// so the branch below always gathers it.
		if (potencia >= (potenciaMax - 70) && potencia <= potenciaMax)
		{
			Debug.Log("FORAAAAAAAA estavem a l' " + onEstem + " i hem xutat a la " + direccioClicada);
			string direccio = direccioClicada;
			if (direccio == "esquerra")
			{
				afegit = new Vector3(-3 + posAnar.x, 10, posAnar.z + 10);
			}
			else if (direccio == "dreta")
			{
				afegit = new Vector3(3 + posAnar.x, 10, posAnar.z + 10);
			}
			else if (direccio == "mig")
			{
				afegit = new Vector3(posAnar.x, 10, posAnar.z + 10);
			}
			else if (direccio == "baix")
			{
				afegit = new Vector3(posAnar.x, 0.6f, posAnar.z + 10);
				decisioPorter = "xutarbaix";
			}
			if (decisioPorter == "xutarbaix" && direccioClicada == "baix")
			{
				afegit = new Vector3(posAnar.x, 0.5f, posAnar.z - 0.3f);
				player.animation.CrossFade("Xut_dreta_centrat");
				Hashtable args = new Hashtable();
				args.Add("position", afegit);
				args.Add("time", 0.5f);
				args.Add("easetype", "linear");
				args.Add("delay", 0.3f);
				args.Add("oncomplete", "AddRiggyPilota");
				args.Add("oncompletetarget", gameObject);
				iTween.MoveTo(pilotaObj, args);
				yield return new WaitForSeconds(0.2f);
				porter.animation.CrossFade(decisioPorter);
				StartCoroutine_Auto(controllerObj.GetComponent<ingameControl>().Lost());
				yield return new WaitForSeconds(1);
				posaCopy("manos_portero");
				yield break;
			}
			// Reports the "unlock_fuerza" stat before the miss plays.
			MiniJuegos.Stat("unlock_fuerza", 1);
			player.animation.CrossFade("Xut_dreta_centrat");
			Hashtable nuvolsArgs = new Hashtable();
			nuvolsArgs.Add("position", afegit);
			nuvolsArgs.Add("time", 0.75f);
			nuvolsArgs.Add("easetype", "linear");
			nuvolsArgs.Add("delay", 0.3f);
			nuvolsArgs.Add("oncompletetarget", gameObject);
			nuvolsArgs.Add("oncomplete", "addforcePilotaNuvols");
			iTween.MoveTo(pilotaObj, nuvolsArgs);
			yield return new WaitForSeconds(0.2f);
			porter.animation.CrossFade(decisioPorter);
			StartCoroutine_Auto(controllerObj.GetComponent<ingameControl>().Lost());
			yield return new WaitForSeconds(1);
			posaCopy("alasnuves");
			yield break;
		}
	}

	/// <summary>
	/// iTween oncomplete callback for the weak middle shot; sends the ball to the fixed world point
	/// (15, 3, 9) in 0.2 s.
	/// </summary>
	public virtual void bolaXao()
	{
		Debug.Log("bolaXao");
		Vector3 destinacio = new Vector3(15, 3, 9);
		Hashtable args = new Hashtable();
		args.Add("position", destinacio);
		args.Add("time", 0.2f);
		args.Add("easetype", "linear");
		iTween.MoveTo(pilotaObj, args);
	}

	/// <summary>
	/// Adds a Rigidbody of mass 0.4 with continuous collision detection to the ball and pushes it
	/// with (30, 200, 200). The callbacks below build the same body with other pushes.
	/// </summary>
	public virtual void usaLaFuerza()
	{
		Debug.Log("FUERZACAAAAAAARRL");
		Rigidbody fuerza = (Rigidbody) pilotaObj.AddComponent(typeof(Rigidbody));
		fuerza.mass = 0.4f;
		fuerza.collisionDetectionMode = CollisionDetectionMode.Continuous;
		fuerza.detectCollisions = true;
		Vector3 forceRigidBody = new Vector3(30, 200, 200);
		fuerza.AddForce(forceRigidBody);
	}

	/// <summary>
	/// oncomplete callback for a goal; pushes with (0, 10, 50).
	/// </summary>
	public virtual void addforcePilota()
	{
		Debug.Log(" addforcePilota FUERZACAAAAAAARRL");
		Rigidbody fuerza = (Rigidbody) pilotaObj.AddComponent(typeof(Rigidbody));
		fuerza.mass = 0.4f;
		fuerza.collisionDetectionMode = CollisionDetectionMode.Continuous;
		fuerza.detectCollisions = true;
		fuerza.AddForce(new Vector3(0, 10, 50));
	}

	/// <summary>
	/// oncomplete callback for a shot over the bar; pushes with (0, 50, 20).
	/// </summary>
	public virtual void addforcePilotaNuvols()
	{
		Debug.Log(" addforcePilota FUERZACAAAAAAARRL");
		Rigidbody fuerza = (Rigidbody) pilotaObj.AddComponent(typeof(Rigidbody));
		fuerza.mass = 0.4f;
		fuerza.collisionDetectionMode = CollisionDetectionMode.Continuous;
		fuerza.detectCollisions = true;
		fuerza.AddForce(new Vector3(0, 50, 20));
	}

	/// <summary>
	/// oncomplete callback for a low shot in the high band; the body gets no push, so the ball is
	/// left to physics.
	/// </summary>
	public virtual void AddRiggyPilota()
	{
		Debug.Log(" addforcePilota FUERZACAAAAAAARRL");
		Rigidbody fuerza = (Rigidbody) pilotaObj.AddComponent(typeof(Rigidbody));
		fuerza.mass = 0.4f;
		fuerza.collisionDetectionMode = CollisionDetectionMode.Continuous;
		fuerza.detectCollisions = true;
	}

	/// <summary>
	/// Opens directions for an action: a pass gets only left and right, and a dribble or shot gets
	/// all four. It only sets flags, so directions opened earlier stay open until resetOps.
	/// </summary>
	public virtual void gestioDireccionsActives(string accioFeta)
	{
		if (accioFeta == "pase")
		{
			izquierda = true;
			derecha = true;
		}
		else if (accioFeta == "regate" || accioFeta == "xutar")
		{
			izquierda = true;
			derecha = true;
			arriba = true;
			abajo = true;
		}
	}

	/// <summary>
	/// Stops the wheel and rewinds it to frame 1.
	/// </summary>
	public virtual void resetRodeta()
	{
		contemTempsXut = false;
		contaFrames = 0;
		fotogramaRodeta = 1;
	}

	/// <summary>
	/// Called every frame while the wheel runs. segondets is floor((165 - contaFrames) / 55) + 1,
	/// never below 1, so frame 1 shows 3, frame 56 shows 2 and frame 111 shows 1. The wheel sprite
	/// steps through the names "00001" to "00017" each time counterFrames reaches canviCadaXframe,
	/// and after frame 17 resetRodeta stops it.
	/// </summary>
	public virtual void rodetaTemps(double canviCadaXframe, double tempsFalta)
	{
		contaFrames += 1;
		segondets = Mathf.Floor((float)((tempsFalta - contaFrames) / 55)) + 1;
		if (segondets < 1)
		{
			segondets = 1;
		}
		string str = null;
		if (fotogramaRodeta > 17)
		{
			resetRodeta();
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
			if (counterFrames >= canviCadaXframe)
			{
				// Both the wheel sprite and the number sprite are looked up by name each time they
				// are set.
				animSprite = (tk2dAnimatedSprite) GameObject.Find("animSegons").GetComponent("tk2dAnimatedSprite");
				animSprite.spriteId = animSprite.GetSpriteIdByName(str);
				counterFrames = 0;
				fotogramaRodeta += 1;
			}
			sprits = (tk2dSprite) GameObject.Find("numberTime").GetComponent("tk2dSprite");
			sprits.spriteId = sprits.GetSpriteIdByName("segons_" + segondets);
			counterFrames += 1;
		}
	}

	public virtual UnityScript.Lang.Array getAccionsFetes()
	{
		return accionsFetes;
	}

	/// <summary>
	/// Shows the "copis_sp" child of "copis" and sets its sprite to the named frame, e.g. "GOOL";
	/// resetOps hides it again.
	/// </summary>
	public virtual void posaCopy(string str)
	{
		copis_spr = GameObject.Find("copis");
		copis_spr.transform.FindChild("copis_sp").active = true;
		tk2dSprite copy = (tk2dSprite) GameObject.Find("copis_sp").GetComponent("tk2dSprite");
		copy.spriteId = copy.GetSpriteIdByName(str);
	}

	/// <summary>
	/// Calls killTween on each teammate under jugadorsObj; the loss paths call it before moving the
	/// ball.
	/// </summary>
	public virtual void killJugadors()
	{
		Transform tm = jugadorsObj.transform;
		foreach(Transform child in tm)
		{
			child.gameObject.GetComponent<jugadorControl>().killTween();
		}
	}
}
