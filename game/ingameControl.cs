/*
 * Builds and plays one match of a lane-and-zone football dribbling level in Unity. Start reads the
 * match index from mainControl and looks up that match's player count, seconds per zone and zone
 * spacing. It then places the goalkeeper, the rivals and the team's players on a grid of three x
 * lanes and zones that run along negative z, attaches the camera and ball to the active player,
 * and starts the first zone after half a second. During play, zonaPassada counts zonaActual down
 * and records beaten rivals, and iniciZona starts the next zone or the final run at the
 * goalkeeper. pilotaMove and pilotaBandesFinal tween the ball and camera, and Lost or Winner end
 * the match and load a result scene. jugadorsPortats keeps the order of ball carriers, which the
 * tween methods read back.
 */
using System.Collections;
using UnityEngine;

using System.Collections.Generic;

using Boo.Lang.Runtime;
[System.Serializable]
public class ingameControl : MonoBehaviour
{
		public GameObject MainObj;
		public GameObject camObj;
		public GameObject controllerObj;
		public double partida;
	public object arrPartides;
		/// <summary>
		/// Number of zones for the match, set by ferRivals to one more than the deepest rival zone
		/// (3, 4 or 5). Players start in zone numZones-1.
		/// </summary>
		public double numZones;
		public double rivals;
		public double jugadors;
		/// <summary>
		/// Z of each zone index, 0, -distEntZones, -2*distEntZones and so on, filled for
		/// maxnumZones entries. With spacing 15 this gives 0, -15, -30, -45, -60.
		/// </summary>
		public UnityScript.Lang.Array arrZones;
		/// <summary>
		/// X of each of the numPunts lanes, 0, 15 and 30 with the values set in Start. Lane 1 is
		/// the middle.
		/// </summary>
		public UnityScript.Lang.Array arrPunts;
		public double PosY;
		public double numPunts;
		public GameObject JugadorPf;
		public GameObject JugadorDre;
		public GameObject JugadorEsq;
		public GameObject RivalPf;
		public double rivalCnter;
		public double jugadorCnter;
		/// <summary>
		/// Lane and zone of every rival placed, goalkeeper included, in placement order. getNumRnd
		/// compares new draws against these pairs.
		/// </summary>
		public UnityScript.Lang.Array arrPosRivalsX;
		public UnityScript.Lang.Array arrPosRivalsZ;
		public double numX;
		public double numZ;
		public GameObject audioIn_;
		/// <summary>
		/// Starts at numZones and is decremented by zonaPassada. A value of 1 means only the
		/// goalkeeper is left ahead.
		/// </summary>
		public double zonaActual;
		public GameObject jugadorActiu;
		public GameObject jugadorsObj;
		public int tiempoZonas;
		public double distEntZones;
		public double distEntPunts;
		public string stringPos;
		public GameObject optionsObj;
		/// <summary>
		/// Names of rivals counted as left behind: each rival passed to setRivalsPassats plus every
		/// other rival on the same floored z.
		/// </summary>
		public UnityScript.Lang.Array rivalesAtras;
		/// <summary>
		/// Holds only the names passed directly to setRivalsPassats.
		/// </summary>
		public UnityScript.Lang.Array rivalesDriblados;
		public GameObject RivalsCont;
		public string rivalActiu;
		public double metresAcum;
		public GameObject pilota;
		public double maxRivals;
		public double puntActual;
		/// <summary>
		/// Names of the ball carriers in order. pilotaMove and pilotaBandesFinal read the entry
		/// before the last as the player the ball came from.
		/// </summary>
		public UnityScript.Lang.Array jugadorsPortats;

		public double distCam;
		public double distBola;

		public UnityScript.Lang.Array ArrayTextures;
		public string onEstic;

		public Texture texturaPlayers;
		public Texture texturaRivals;
		public Texture texturaPorter;

		/// <summary>
		/// Match index from mainControl, used as the index into the per-match tables in Start.
		/// </summary>
		public double PartitActual;
		public bool losted;

		public UnityScript.Lang.Array ArrRivalsPantalla;
		public UnityScript.Lang.Array ArrRivalsPosXPantalla;

		public UnityScript.Lang.Array ArrRivalsPosYPantalla;
		public UnityScript.Lang.Array ArrPlayersPantalla;
		public UnityScript.Lang.Array ArrTempsPantalla;
		public UnityScript.Lang.Array ArrZonesPantalla;
		public UnityScript.Lang.Array ArrEspaiZones;
		public double maxnumZones;

		public GameObject loading;
		
		public virtual  void Start()
{
anchoInicialCam = 9.6f;
MainObj = GameObject.Find("Main");
camObj = GameObject.Find("Camera3D");
controllerObj = GameObject.Find("Controller");
optionsObj = GameObject.Find("Opcions");
pilota = GameObject.Find("pilota");
loading = GameObject.Find("FondoCarga");
loading.transform.FindChild("loading_sp").active = false;
loading.transform.FindChild("loading_logo").active = false;
arrZones = new UnityScript.Lang.Array();
arrPunts = new UnityScript.Lang.Array();
arrPosRivalsX = new UnityScript.Lang.Array();
arrPosRivalsZ = new UnityScript.Lang.Array();
jugadorsPortats = new UnityScript.Lang.Array();
rivalesAtras = new UnityScript.Lang.Array();
rivalesDriblados = new UnityScript.Lang.Array();
maxnumZones = 5;
ArrayTextures = ((mainControl)MainObj.GetComponent(typeof(mainControl))).getTextures();
texturaPlayers = ((mainControl)MainObj.GetComponent(typeof(mainControl))).getPlayerSelected();
PartitActual = ((mainControl)MainObj.GetComponent(typeof(mainControl))).getPartidaActual();

ArrRivalsPosXPantalla = new UnityScript.Lang.Array();
ArrRivalsPosYPantalla = new UnityScript.Lang.Array();
// Per-match tables indexed by PartitActual: players on the team, seconds per zone, and spacing
// between zones. Match 6, for example, gives 3 players, 2 seconds and 15 units.
ArrPlayersPantalla = new UnityScript.Lang.Array(new object[]{3, 3, 2, 2, 2, 2, 3, 2, 1});
ArrTempsPantalla = new UnityScript.Lang.Array(new object[]{4, 4, 4, 4, 4, 4, 2, 2, 2});
ArrEspaiZones = new UnityScript.Lang.Array(new object[]{15, 15, 15, 15, 15, 15, 15, 15, 15});
PosY=0;
distCam = 5;
distBola = 1.3f;
numPunts = 3;


UnityEngine.Debug.Log("JARE PartitActual "+PartitActual+" numZones "+numZones);





jugadors = RuntimeServices.UnboxDouble(ArrPlayersPantalla[(int)PartitActual]);
distEntPunts = 15;
distEntZones = RuntimeServices.UnboxDouble(ArrEspaiZones[(int)PartitActual]);
tiempoZonas = (int)ArrTempsPantalla[(int)PartitActual];
jugadorsObj = GameObject.Find("Jugadors");
RivalsCont = GameObject.Find("Rivals");




// Order matters here. The rival texture must exist before scenarioConstruct instantiates rivals,
// and scenarioConstruct sets jugadorActiu, which colocarBolaiCam reads.
TexturiseRivals();
scenarioConstruct();
colocarBolaiCam();
camCampetPositioner();
StartCoroutine(iniciem());
}

		/// <summary>
		/// Picks a random texture for the rivals, drawing again by recursion whenever the draw
		/// equals the player's texture. The int overload of Random.Range excludes its upper bound,
		/// so every draw is a valid index.
		/// </summary>
		public virtual  void TexturiseRivals()
{
double index = Mathf.Floor((float)UnityEngine.Random.Range(0, ArrayTextures.length));
if ( RuntimeServices.EqualityOperator(texturaPlayers,ArrayTextures[(int)index] )  )
{
	
	TexturiseRivals();
	UnityEngine.Debug.Log("TexturiseRivals de nou ");
}
else
{
	texturaRivals = (Texture)ArrayTextures[(int)index];
}
}

public double anchoInicialCam;
		/// <summary>
		/// After half a second, starts the whistle, ambient, running and breathing sounds. It then
		/// tells every player to run its first zone using tiempoZonas and the starting zone index
		/// numZones-1.
		/// </summary>
		public virtual  IEnumerator iniciem()
{
yield return new WaitForSeconds(0.5f);

	((AudioSource)GameObject.Find("pitofinal").GetComponent(typeof(AudioSource))).Play();
	((AudioSource)GameObject.Find("ambient_fons").GetComponent(typeof(AudioSource))).Play();
	((AudioSource)GameObject.Find("correr").GetComponent(typeof(AudioSource))).Play();
	((AudioSource)GameObject.Find("respira").GetComponent(typeof(AudioSource))).Play();

	foreach (Transform child in jugadorsObj.transform)
	{
					((jugadorControl)child.gameObject.GetComponent(typeof(jugadorControl))).inicioZona(tiempoZonas, (int)(numZones-1));
	
	}
}

		/// <summary>
		/// Moves only the z of the ball to distBola ahead of the active player and the camera to
		/// distCam behind. In match 0 the player stands at -45, so the ball goes to -43.7 and the
		/// camera to -50.
		/// </summary>
		public virtual  void colocarBolaiCam()
{
	double bolaPos = jugadorActiu.transform.position.z + distBola;
	double camPos = jugadorActiu.transform.position.z - distCam;
	Vector3 posPilota = pilota.transform.position;
	posPilota.z = (float) bolaPos;
	pilota.transform.position = posPilota;
	Vector3 posCam = camObj.transform.position;
	posCam.z = (float) camPos;
	camObj.transform.position = posCam;
}

		/// <summary>
		/// Fills the zone and lane coordinate tables, then places rivals before players. ferRivals
		/// must run first because it sets numZones, which ferJugadors uses for the starting zone.
		/// arrZones always gets five entries because the layouts reach zone 4.
		/// </summary>
		public virtual  void scenarioConstruct()
{
	for (int i = 0; i < maxnumZones; i++)
	{
		arrZones[i] = (-distEntZones*i);
	}
	for (int i = 0; i < numPunts; i++)
	{
		arrPunts[i] = distEntPunts*i;
	}
	ferRivals(PartitActual);
	ferJugadors();
}

		/// <summary>
		/// Places the goalkeeper at lane 1 of zone 0, then a fixed list of (lane, zone) rivals for
		/// the match index. An index outside 0 to 8 places only the goalkeeper and leaves numZones
		/// unchanged.
		/// </summary>
		public virtual  void ferRivals(double numPartida)
{
	InstanciarRivals(1,0, "porter");
	if ( numPartida == 0 )
	{
		InstanciarRivals(0,1, "rival");
		InstanciarRivals(2,1, "rival");
		InstanciarRivals(1,2, "rival");
		numZones = 3;
	}
	else if ( numPartida == 1 )
	{
		InstanciarRivals(1,3, "rival");
		InstanciarRivals(1,1, "rival");
		InstanciarRivals(2,1, "rival");
		InstanciarRivals(1,2, "rival");
		InstanciarRivals(0,2, "rival");
		
		numZones = 4;
	}
	else if ( numPartida == 2 )
	{
		InstanciarRivals(1,3, "rival");
		InstanciarRivals(1,1, "rival");
		InstanciarRivals(0,1, "rival");
		InstanciarRivals(1,2, "rival");
		InstanciarRivals(2,2, "rival");
		
		numZones = 4;
	}
	else if ( numPartida == 3 )
	{
		InstanciarRivals(1,3, "rival");
		InstanciarRivals(0,1, "rival");
		InstanciarRivals(1,1, "rival");
		InstanciarRivals(2,1, "rival");
		InstanciarRivals(0,2, "rival");
		InstanciarRivals(1,2, "rival");

		numZones = 4;
	}
	else if ( numPartida == 4 )
	{
		InstanciarRivals(1,3, "rival");
		InstanciarRivals(0,1, "rival");
		InstanciarRivals(1,1, "rival");
		InstanciarRivals(2,1, "rival");
		InstanciarRivals(1,2, "rival");
		InstanciarRivals(2,2, "rival");

		numZones = 4;
	}
	else if ( numPartida == 5 )
	{
		InstanciarRivals(1,3, "rival");
		InstanciarRivals(0,1, "rival");
		InstanciarRivals(1,1, "rival");
		InstanciarRivals(2,1, "rival");
		InstanciarRivals(0,2, "rival");
		InstanciarRivals(1,2, "rival");
		InstanciarRivals(2,2, "rival");
		
		numZones = 4;
	}
	else if ( numPartida == 6 )
	{
		InstanciarRivals(1,4, "rival");
		InstanciarRivals(0,1, "rival");
		InstanciarRivals(1,1, "rival");
		InstanciarRivals(0,2, "rival");
		InstanciarRivals(1,2, "rival");
		InstanciarRivals(2,2, "rival");
		InstanciarRivals(1,3, "rival");
		InstanciarRivals(2,3, "rival");
		numZones = 5;
	}
	else if ( numPartida == 7 )
	{
		InstanciarRivals(1,4, "rival");
		InstanciarRivals(0,1, "rival");
		InstanciarRivals(1,1, "rival");
		InstanciarRivals(2,1, "rival");
		InstanciarRivals(1,2, "rival");
		InstanciarRivals(2,2, "rival");
		InstanciarRivals(0,3, "rival");
		InstanciarRivals(1,3, "rival");
		InstanciarRivals(2,3, "rival");
		numZones = 5;
	}
	else if ( numPartida == 8 )
	{
		InstanciarRivals(1,4, "rival");
		InstanciarRivals(0,1, "rival");
		InstanciarRivals(1,1, "rival");
		InstanciarRivals(2,1, "rival");
		InstanciarRivals(1,2, "rival");
		InstanciarRivals(2,2, "rival");
		InstanciarRivals(0,3, "rival");
		InstanciarRivals(1,3, "rival");
		numZones = 5;
	}
	
	zonaActual = numZones;
	
	// Counts every child of the rival container, goalkeeper included. Match 0 gives 4 if the
	// container had no other children.
	rivals = CountChildren(RivalsCont.transform);
	
}

/// <summary>
/// Draws a lane in 0..numPunts-1 and a zone in 1..numZones-2, since the int Random.Range excludes
/// its upper bound. It draws again until the pair matches no recorded rival position. The result is
/// left in numX and numZ, and nothing is added to the position lists.
/// </summary>
public virtual  void getNumRnd()
{
	numX = UnityEngine.Random.Range(0, (int)numPunts);
	numZ = UnityEngine.Random.Range(1, (int)(numZones-1));
	for (int i = 0; i < arrPosRivalsX.length; i++)
	{
		// A re-rolled pair is checked again from the first entry.
		while (RuntimeServices.EqualityOperator(arrPosRivalsX[i], numX) && RuntimeServices.EqualityOperator(arrPosRivalsZ[i], numZ))
		{
			UnityEngine.Debug.Log("rival repetit!");
			
			numX = UnityEngine.Random.Range(0, (int)numPunts);
			numZ = UnityEngine.Random.Range(1, (int)(numZones-1));
			i = 0;
		}
	}
	
}


		/// <summary>
		/// Always creates the active middle player at lane 1 in the starting zone. With three or
		/// more players, only loop passes 0 and 2 create players, giving the left and right
		/// wingers. With two, a coin flip adds one winger and sets stringPos to its side. With one,
		/// stringPos is left as it was.
		/// </summary>
		public virtual  void ferJugadors()
{
		InstanciarJugadors(1, (int)(numZones-1), true, "mig");
		onEstic = "mig";
		if (jugadors == 1)
		{
			return;
		}
		if (jugadors > 2)
		{
			
			for (int i = 0; i < jugadors; i++)
			{
				if (i == 0)
				{
					InstanciarJugadors(i, (int)(numZones-1), false, "esquerra");
					
				}
				else
				{
					if (i == 2)
					{
						InstanciarJugadors(i, (int)(numZones-1), false, "dreta");
						
					}
				}
			}
			stringPos = "tots";
		}
		if ( jugadors == 2 )
		{
			// Random.Range(0, 2) on ints yields 0 or 1. A 1 is mapped to lane 2, so that winger
			// sits on the right lane.
			double rndNum = Mathf.Floor((float)UnityEngine.Random.Range(0, 2));
			if ( rndNum >= 1 ){ rndNum = 2; stringPos = "dreta";}
			else{ stringPos = "esquerra";}
			InstanciarJugadors((int)rndNum, (int)(numZones-1), false, stringPos);
		}
		
	
}

		/// <summary>
		/// nombre must be mig, esquerra or dreta, which choose the prefab. The resulting object
		/// name, such as jugadormig, is what pilotaMove and pilotaBandesFinal look up.
		/// </summary>
		public virtual  void InstanciarJugadors(int numX, int Zona, bool actiu, string nombre)
{
	GameObject jugPf = GameObject.Find("Jugadors");
	GameObject player = null;
	
	double ZonPos = (double)arrZones[Zona];
	if (nombre=="mig"){
		player = (GameObject)UnityEngine.Object.Instantiate(JugadorPf);
	}
	if (nombre=="esquerra"){
		player = (GameObject)UnityEngine.Object.Instantiate(JugadorEsq);
	}
	if (nombre=="dreta"){
		player = (GameObject)UnityEngine.Object.Instantiate(JugadorDre);
	}

	
	object puntPos = arrPunts[numX];
	Vector3 pos = player.transform.localPosition;
	pos.x = RuntimeServices.UnboxSingle(puntPos);
	player.transform.localPosition = pos;
	// Players stand one zone spacing behind their zone row, while rivals stand on it. With spacing
	// 15, a player in zone 2 starts at -45 and that zone's rivals stand at -30.
	double zonPos = ZonPos-distEntZones;
	pos = player.transform.localPosition;
	pos.z = (float) zonPos;
	player.transform.localPosition = pos;
	pos = player.transform.localPosition;
	pos.y = (float) PosY;
	player.transform.localPosition = pos;

	player.transform.name = "jugador"+nombre;
	((jugadorControl)player.GetComponent(typeof(jugadorControl))).ubicacio = nombre;
	if (actiu)
	{
		jugadorActiu = player;
		setActiveJugador(jugadorActiu);
	
	// setFollowObj runs synchronously up to its first yield. While zonaActual is not 1 it has no
	// yield, so it attaches the camera and ball at once and records this player as the first
	// carrier.
	StartCoroutine(setFollowObj());
	}

	player.transform.parent = jugPf.transform;


	player.transform.FindChild("Player_txt").renderer.material.mainTexture = texturaPlayers;
	((jugadorControl)player.GetComponent(typeof(jugadorControl))).jugadorActivo = actiu;
	((jugadorControl)player.GetComponent(typeof(jugadorControl))).distEntreZones = distEntZones;
	((jugadorControl)player.GetComponent(typeof(jugadorControl))).totalZones = numZones;
	((jugadorControl)player.GetComponent(typeof(jugadorControl))).puntNum = numX;
	jugadorCnter ++;
	
}

		/// <summary>
		/// Records the lane and zone, puts the rival exactly on the zone row, and names it.
		/// iniciZona finds the goalkeeper by its name, porter. rivalCnter also counts the
		/// goalkeeper, so the first field rival is named rival1.
		/// </summary>
		public virtual  void InstanciarRivals(int numX, int Zona, string nombre)
{
	GameObject rival = (GameObject)UnityEngine.Object.Instantiate(RivalPf);
	arrPosRivalsX.push(numX);
	arrPosRivalsZ.push(Zona);
	object puntPos = arrPunts[numX];
	Vector3 pos = rival.transform.localPosition;
	pos.x = RuntimeServices.UnboxSingle(puntPos);
	rival.transform.localPosition = pos;
	object zonPos = arrZones[Zona];
	pos = rival.transform.localPosition;
	pos.z = RuntimeServices.UnboxSingle(zonPos);
	rival.transform.localPosition = pos;
	pos = rival.transform.localPosition;
	pos.y = (float) PosY;
	rival.transform.localPosition = pos;
	if ( nombre == "porter" )
	{
		rival.transform.name = nombre;
		
		rival.transform.FindChild("Player_txt").renderer.material.mainTexture = texturaPorter;

	}
	else
	{
		rival.transform.name = nombre+rivalCnter;
		rival.transform.FindChild("Player_txt").renderer.material.mainTexture = texturaRivals;
	
	}
	rival.transform.parent = RivalsCont.transform;
	rivalCnter ++;
	
}

		/// <summary>
		/// Coroutine that ends a lost match. It stops the running loops, plays the loss sound, sets
		/// losted, stops the shot timer and hides the option UI. After 0.5 seconds it plays the
		/// Fallo animation, and after 4 more it plays the whistle, clears main state and loads the
		/// Perdido scene additively.
		/// </summary>
		public virtual  IEnumerator Lost()
{
	((AudioSource)GameObject.Find("ambient_fons").GetComponent(typeof(AudioSource))).Stop();
	((AudioSource)GameObject.Find("respira").GetComponent(typeof(AudioSource))).Stop();
	((AudioSource)GameObject.Find("correr").GetComponent(typeof(AudioSource))).Stop();
	
	((AudioSource)GameObject.Find("perdua").GetComponent(typeof(AudioSource))).Play();

	losted = true;
	((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).contemTempsXut = false;
	((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).amagaOptions();
	((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).amagaBarra();
	yield return new WaitForSeconds(0.5f);
	jugadorActiu.animation.CrossFade("Fallo");
	UnityEngine.Debug.Log("YOU LOOSE");
	yield return new WaitForSeconds(4);
	((AudioSource)GameObject.Find("pitofinal").GetComponent(typeof(AudioSource))).Play();
	((mainControl)MainObj.GetComponent(typeof(mainControl))).ClearAll();
	Application.LoadLevelAdditiveAsync("Perdido");

}

		public virtual  bool perdiodoQue()
{
UnityEngine.Debug.Log("perdiodoQue "+losted);
return losted;
}

		/// <summary>
		/// Ends a won match. It stops the loops, clears main state, checks action-based unlocks,
		/// reports the unlock stat for the match index, then saves progress and loads the result
		/// scene.
		/// </summary>
		public virtual  void Winner()
{
	((AudioSource)GameObject.Find("ambient_fons").GetComponent(typeof(AudioSource))).Stop();
	((AudioSource)GameObject.Find("respira").GetComponent(typeof(AudioSource))).Stop();
	((AudioSource)GameObject.Find("correr").GetComponent(typeof(AudioSource))).Stop();
	((mainControl)MainObj.GetComponent(typeof(mainControl))).ClearAll();
	comprovaLogros();
	if ( PartitActual == 0 )
	{
		MiniJuegos.Stat("unlock_primerpaso", 1);
		
		
	}
	
	else if ( PartitActual == 1 )
	{
		MiniJuegos.Stat("unlock_otroexito", 1);

	}
	
	else if ( PartitActual == 2 )
	{
		MiniJuegos.Stat("unlock_hattrick", 1);

	}
	
	else if ( PartitActual == 3 )
	{
		MiniJuegos.Stat("unlock_buencamino", 1);

	}
	
	else if ( PartitActual == 4 )
	{
		MiniJuegos.Stat("unlock_ultimotramo", 1);

	}
	
	else if ( PartitActual == 5 )
	{
		MiniJuegos.Stat("unlock_portada", 1);

	}
	
	else if ( PartitActual == 6 )
	{
		MiniJuegos.Stat("unlock_invencibles", 1);

	}
	
	else if ( PartitActual == 7 )
	{
		MiniJuegos.Stat("unlock_contragolpe", 1);

	}
	
	else if ( PartitActual == 8 )
	{
		MiniJuegos.Stat("unlock_leyenda", 1);

	}
	
	// Progress is the number of matches cleared, so winning match 2 gives 3. Winning match 8 gives
	// 9, which is clamped to 8 and leads to the end-of-game scene instead.
	int iniciPantallesPassades = (int)PartitActual+1;
	double pantActual = ((mainControl)MainObj.GetComponent(typeof(mainControl))).getIniciPantallesPassades();
	
	UnityEngine.Debug.Log("TOCOKIE "+iniciPantallesPassades+" IniciPantallesPassades "+pantActual);
	if ( iniciPantallesPassades > 8 )
	{
		iniciPantallesPassades = 8;
		PlayerPrefs.SetInt("PantallesPasades", iniciPantallesPassades);
		Application.LoadLevelAdditiveAsync("FinJuego");
	}
	else
	{
		// Saved only if it is not lower than the stored progress. Winning match 2 while 5 is
		// stored keeps 5.
		if ( iniciPantallesPassades >= pantActual )
		{
			PlayerPrefs.SetInt("PantallesPasades", iniciPantallesPassades);
			
		}
		
		Application.LoadLevelAdditiveAsync("Ganado");
	}
}

		/// <summary>
		/// Sorts the action strings recorded by optionsControl into passes on any side, side
		/// dribbles, middle dribbles and low dribbles, then reports unlock stats from those counts.
		/// </summary>
		public virtual  void comprovaLogros()
{
UnityScript.Lang.Array accions = ((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).getAccionsFetes();
		double jCount = jugadors;
		int regates = 0;
		int pasos = 0;
		int anagates = 0;
		int tuneles = 0;
		UnityEngine.Debug.Log("ACCCIONS "+accions);
		for (int counter = 0; counter < accions.length; counter++)
		{
			if ( RuntimeServices.EqualityOperator(accions[counter], "pase_dreta") || RuntimeServices.EqualityOperator(accions[counter], "pase_esquerra")  || RuntimeServices.EqualityOperator(accions[counter], "pase_mig") )
			{
				
				pasos ++;
				
			}
			if ( RuntimeServices.EqualityOperator(accions[counter], "regate_dreta") || RuntimeServices.EqualityOperator(accions[counter], "regate_esquerra") )
			{
				
				regates ++;
				
			}
			if ( RuntimeServices.EqualityOperator(accions[counter], "regate_mig") )
			{
				
				anagates ++;
				
			}
			if ( RuntimeServices.EqualityOperator(accions[counter], "regate_baix") )
			{
				
				tuneles ++;
				
			}
			
		}
		UnityEngine.Debug.Log("A VER QUE HAS HECHO "+numZones+" pases "+pasos+"  amagos "+regates+"  tuneles "+tuneles+"  saltos "+anagates);

		if ( anagates >= 2 )
		{
			UnityEngine.Debug.Log("RANA UNLOCKED "+anagates);
			MiniJuegos.Stat("unlock_rana", 1);
			
		}
		// This check and the two after it compare a count with the list length, so each passes
		// only when every action was of that kind. An empty list makes 0 >= 0 true for all three.
		if ( tuneles >= accions.length )
		{
			UnityEngine.Debug.Log("TUNELES UNLOCKED "+tuneles);
			MiniJuegos.Stat("unlock_locomotora", 1);
		}
		// Requires a team of more than one player with no passes made.
		if ( pasos == 0 && jCount > 1 )
		{
			UnityEngine.Debug.Log("CHUPON UNLOCKED "+pasos);
			MiniJuegos.Stat("unlock_llanero", 1);
		}
		if ( pasos >= accions.length )
		{
			UnityEngine.Debug.Log("TIKI TAKA UNLOCKED "+pasos+" arr "+accions.length);
			MiniJuegos.Stat("unlock_tikitaka", 1);
		}
		if ( regates >= accions.length )
		{
			UnityEngine.Debug.Log("MAGO UNLOCKED "+pasos+" arr "+accions.length);
			MiniJuegos.Stat("unlock_mago", 1);
		}
}

		/// <summary>
		/// Counts only the direct children of the transform, returned as a double.
		/// </summary>
		public virtual  double CountChildren(UnityEngine.Transform a)
{
double counter = 0;
foreach (Transform child in a)
{
counter = counter + 1;
}
return counter;
}

		public virtual  int getPuntActual()
{
return (int)puntActual;
}

		public virtual  int getZonaActual()
{
return (int)zonaActual;
}

		public virtual  UnityScript.Lang.Array getRivalesDriblados()
{
return rivalesDriblados;
}

		public virtual  int getnumZones()
{
return (int)numZones;
}

		public virtual  GameObject getJugActual()
{
return jugadorActiu;
}

		public virtual  string getLeftRight()
{
return stringPos;
}

		/// <summary>
		/// Z of a zone index from arrZones, returned as an int.
		/// </summary>
		public virtual  int getPosZ(int num)
{
return RuntimeServices.UnboxInt32(arrZones[num]);
}

		public virtual  int getPunts(int num)
{
return RuntimeServices.UnboxInt32(arrPunts[num]);
}

		public virtual  void setActiveJugador(GameObject obj)
{
jugadorActiu = obj;
((jugadorControl)jugadorActiu.GetComponent(typeof(jugadorControl))).setJugadorActivo(true);
}

/// <summary>
/// At zone 1 the attachment waits the options delay; otherwise it happens immediately with no
/// yield. In both cases the carrier's name is appended to jugadorsPortats and onEstic takes the
/// carrier's ubicacio.
/// </summary>
public virtual IEnumerator setFollowObj()
{
	if ( 1 == zonaActual )
	{
		double DelayTime = ((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).getTimeDelay();
		yield return new WaitForSeconds((float)DelayTime);
		camObj.transform.parent = jugadorActiu.transform;
		pilota.transform.parent = jugadorActiu.transform;
	}
	else
	{
		pilota.transform.parent = jugadorActiu.transform;
		camObj.transform.parent = jugadorActiu.transform;
	}
	jugadorsPortats.Push(jugadorActiu.transform.name);
	onEstic = ((jugadorControl)jugadorActiu.GetComponent(typeof(jugadorControl))).ubicacio;
}

		public virtual  string getOnEstic()
{
return onEstic;
}

		/// <summary>
		/// Appends the active player's name to the carrier history without reattaching the camera
		/// or ball.
		/// </summary>
		public virtual  void sumaPlayerActiuSiNoRival()
{
jugadorsPortats.Push(jugadorActiu.transform.name);
}

		public virtual  int getTemps()
{
return tiempoZonas;
}

		/// <summary>
		/// Records Nom as beaten and marks every other rival whose floored z equals the beaten row
		/// as left behind too. Flooring both z values lets rivals on the same row match despite
		/// small offsets.
		/// </summary>
		public virtual  void setRivalsPassats(string Nom)
{
	GameObject obj = GameObject.Find(Nom);

double jPos = 0;
	// noRival has no object, so the row z comes from the current zone. zonaPassada has already
	// decremented zonaActual, so moving from 3 to 2 uses arrZones[2], which is -30 with spacing
	// 15.
	if (Nom=="noRival")
	{
		jPos = Mathf.Floor(getPosZ(getZonaActual()));
	}
	else
	{
		jPos = Mathf.Floor(obj.transform.position.z);
	}
	
	rivalesAtras.Push(Nom);
	rivalesDriblados.Push(Nom);
	foreach (Transform hijo in RivalsCont.transform)
	{
	GameObject rival = hijo.gameObject;
		double rPos = Mathf.Floor(rival.transform.position.z);
		string nomRival = rival.transform.name;
		if ( Nom != nomRival )
		{
			if ( rPos == jPos )
			{
				rivalesAtras.Push(nomRival);
				
			}
			
		}
		
	}
}

		/// <summary>
		/// True only when the team has exactly one player.
		/// </summary>
		public virtual  bool getunjugador()
{
bool _bool;
if (jugadors == 1)
{
_bool = true;
}
else
{
_bool = false;
}
return _bool;
}

		public virtual  void setRivalActual(string nom)
{
rivalActiu = nom;
}

		public virtual  UnityScript.Lang.Array getRivalsPassats()
{
return rivalesAtras;
}

		public virtual  string getRivalActiu()
{
return rivalActiu;
}

		/// <summary>
		/// Stops each player's running tween and then resets it, in that order.
		/// </summary>
		public virtual  void resetPlayers()
{
	Transform jugadoresTotales = jugadorsObj.transform;
foreach (Transform jugador in jugadoresTotales)
{
	((jugadorControl)jugador.gameObject.GetComponent(typeof(jugadorControl))).killTween();
	((jugadorControl)jugador.gameObject.GetComponent(typeof(jugadorControl))).resetJugador();
}
}

		/// <summary>
		/// Metres are read from the active player before the players are marked as past the zone.
		/// zonaActual is decremented before setRivalsPassats, which uses the new value when the
		/// rival is noRival.
		/// </summary>
		public virtual  void zonaPassada()
{
	Transform jugadoresTotales = jugadorsObj.transform;
	metresAcum = ((jugadorControl)jugadorActiu.GetComponent(typeof(jugadorControl))).getMetresAcumulats();
	foreach (Transform jugador in jugadoresTotales)
	{
	((jugadorControl)jugador.gameObject.GetComponent(typeof(jugadorControl))).setJuegoPasado();
	}
	zonaActual = zonaActual-1;
	setRivalsPassats(rivalActiu);
}

		public virtual  double obtenirDifMetres()
{
return metresAcum;
}

		public virtual  void iniciZona()
{
	Transform jugadoresTotales = jugadorsObj.transform;
	// zonaActual - 1 == 0 means the last rival row is behind. The goalkeeper then tracks the
	// carrier, the other players are reset, and the carrier runs toward the goalkeeper's x and
	// turns to face it. Otherwise every player starts the next zone.
	if ( zonaActual-1 == 0 )
	{
		((AudioSource)GameObject.Find("emocio").GetComponent(typeof(AudioSource))).Play();
		((AudioSource)GameObject.Find("finalZone").GetComponent(typeof(AudioSource))).Play();
		GameObject arquero = GameObject.Find("porter");
		((SmoothLookAt)arquero.GetComponent(typeof(SmoothLookAt))).setTarget(jugadorActiu.transform.name);
		((SmoothLookAt)arquero.GetComponent(typeof(SmoothLookAt))).activaFollow();
		resetPlayers();
		((jugadorControl)jugadorActiu.GetComponent(typeof(jugadorControl))).moveToPorter(tiempoZonas, arquero.transform.position.x, (int)zonaActual);
		((SmoothLookAt)jugadorActiu.GetComponent(typeof(SmoothLookAt))).setTarget("porter");
		((SmoothLookAt)jugadorActiu.GetComponent(typeof(SmoothLookAt))).activaFollow();
	}
	else
	{
		foreach (Transform jugador in jugadoresTotales)
		{
		((jugadorControl)jugador.gameObject.GetComponent(typeof(jugadorControl))).inicioZona(tiempoZonas, (int)(zonaActual-1));
		}
	}
	
}

		/// <summary>
		/// Tweens the ball and camera to the midpoint of the run still left in the zone. With
		/// zonaActual 2, spacing 15 and 5 metres run, posDelante is -30 + (15 - 5) / 2 = -25. The
		/// camera goes to (x, 4, -30) and the ball to (x, 0.13, -23.7). At the goalkeeper stage the
		/// middle player is used and the point is pulled back 0.5.
		/// </summary>
		public virtual  void pilotaMove()
{
// Index of the entry before the last in the carrier history, the player the ball came from.
double countX = jugadorsPortats.length-2;
GameObject ultimoJugador = null;
double metros = 0;
double zonaActualInt = 0;
double posDelante = 0;
if ( zonaActual <= 1 )
{
ultimoJugador = GameObject.Find("jugadormig");
metros = ((jugadorControl)ultimoJugador.GetComponent(typeof(jugadorControl))).getMetresAcumulats();
zonaActualInt = zonaActual;
posDelante = (getPosZ((int)zonaActualInt)+(distEntZones-metros)/2)-0.5f;
UnityEngine.Debug.Log("pilotaMove  TOPORTER numZones "+numZones);
}
else
{
ultimoJugador = GameObject.Find((string)jugadorsPortats[(int)countX]);
metros = ((jugadorControl)ultimoJugador.GetComponent(typeof(jugadorControl))).getMetresAcumulats();
zonaActualInt = zonaActual;
posDelante = (getPosZ((int)zonaActualInt)+(distEntZones-metros)/2);
UnityEngine.Debug.Log("pilotaMove  else numZones "+numZones);
}

	double pilotaX = jugadorActiu.transform.position.x;
	
	Vector3 camVector = new Vector3((float)pilotaX, 4, (float)(posDelante-distCam)) ;
	Vector3 pilVector = new Vector3((float)pilotaX, 0.13f, (float)(posDelante+distBola)) ;

	double _delay = ((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).getTimeDelay();

	
	// tiempoZonas is an int, so tiempoZonas/2 is integer division: 4 seconds gives a 2-second
	// tween and 2 gives 1. Both tweens wait the same options delay before starting.
	iTween.MoveTo(pilota, new Boo.Lang.Hash {{"position", pilVector}, {"time", (tiempoZonas/2)}, {"easetype", "linear"}, {"delay", _delay}});
	Hashtable vars = new Hashtable();
	
	
	vars.Add("position", camVector);
	vars.Add("time", (tiempoZonas/2));
	vars.Add("easetype", "linear");
	vars.Add("delay", _delay);
	
	
	iTween.MoveTo(camObj,vars);
}

		/// <summary>
		/// Side-player version of pilotaMove. Half a lane spacing (7.5) toward the middle is added
		/// to the x, and the point is pulled back 1. The camera yaws 35 degrees toward the centre
		/// at height 2, and the ball is set 0.5 to the inner side and 0.4 back. Only
		/// jugadoresquerra and jugadordreta set the targets; for any other carrier the three
		/// vectors stay zero.
		/// </summary>
		public virtual  void pilotaBandesFinal()
{
double countX = jugadorsPortats.length-2;
GameObject ultimoJugador = null;
if ( numZones <= 2 )
{
ultimoJugador = GameObject.Find("jugadormig");
}
else
{
ultimoJugador = GameObject.Find((string)jugadorsPortats[(int)countX]);
}
	double pilotaX = jugadorActiu.transform.position.x;
	double metros = ((jugadorControl)ultimoJugador.GetComponent(typeof(jugadorControl))).getMetresAcumulats();
	double zonaActualInt = zonaActual;
	double posDelante = (getPosZ((int)zonaActualInt)+(distEntZones-metros)/2);
	Vector3 camVector3 = new Vector3();
	Vector3 camVector32 = new Vector3();
	Vector3 pilVector3 = new Vector3();

	double right = -0.5f;
	double left = -0.4f;
	if ( jugadorActiu.transform.name == "jugadoresquerra" )
	{
		pilotaX = pilotaX+distEntPunts/2;
		posDelante = (getPosZ((int)zonaActualInt)+( (distEntZones-metros)/2 )-1);
		camVector3 = new Vector3(jugadorActiu.transform.eulerAngles.x, jugadorActiu.transform.eulerAngles.y+35 , jugadorActiu.transform.eulerAngles.z);
		camVector32 = new Vector3((float)(pilotaX-2), 2, (float)(posDelante-distCam));
		
		pilVector3 = new Vector3((float)(pilotaX-right), 0.13f, (float)(posDelante+distBola+left));
		
	}
	else if ( jugadorActiu.transform.name == "jugadordreta" ) 
	{
		pilotaX = pilotaX-distEntPunts/2;
		posDelante = (getPosZ((int)zonaActualInt)+( (distEntZones-metros)/2 )-1);
		camVector3 = new Vector3(jugadorActiu.transform.eulerAngles.x, jugadorActiu.transform.eulerAngles.y-35 , jugadorActiu.transform.eulerAngles.z);
		camVector32 = new Vector3((float)(pilotaX+2), 2, (float)(posDelante-distCam));
		pilVector3 = new Vector3((float)(pilotaX+right), 0.13f, (float)(posDelante+distBola+left));		
	}
	double _delay2 = ((optionsControl)optionsObj.GetComponent(typeof(optionsControl))).getTimeDelay();

	
	iTween.MoveTo(pilota,new Boo.Lang.Hash {{"position", pilVector3}, {"time", (tiempoZonas/2)}, {"easetype", "linear"}, {"delay", _delay2}});
	
	iTween.RotateTo(camObj,new Boo.Lang.Hash {{"rotation", camVector3}, {"time", (tiempoZonas/2)}, {"easetype", "linear"}, {"delay", _delay2}});
	iTween.MoveTo(camObj,new Boo.Lang.Hash {{"position", camVector32}, {"time", (tiempoZonas/2)}, {"easetype", "linear"}, {"delay", _delay2}});
}

		/// <summary>
		/// Stops the ball's spin by zeroing both rotation speeds. rotarPilota sets them back to 10.
		/// </summary>
		public virtual  void finMovePilota()
{
((rotateObj)pilota.GetComponent(typeof(rotateObj))).Xvel = 0;
((rotateObj)pilota.GetComponent(typeof(rotateObj))).Yvel = 0;
}

		
		public virtual  void rotarPilota()
{
((rotateObj)pilota.GetComponent(typeof(rotateObj))).Xvel = 10;
((rotateObj)pilota.GetComponent(typeof(rotateObj))).Yvel = 10;
}

		
		public virtual  GameObject getJugadorActiu()
{
return jugadorActiu;
}


		/// <summary>
		/// ancho2 is the half-width in world units of an orthographic view that has camCamp's size
		/// and cam's pixel aspect. At 1024x768 pixels and size 5 it is about 6.67, so camCamp moves
		/// to x = posX - 6.67 + 60.
		/// </summary>
		public virtual  void camCampetPositioner()
{
	Camera miCamaraG = GameObject.Find("cam").camera as Camera;
	Camera miCamaraC = GameObject.Find("camCamp").camera as Camera;
	
	float ancho2 = miCamaraG.pixelWidth*(miCamaraC.orthographicSize/miCamaraG.pixelHeight); 
	
double posX = miCamaraC.transform.position.x;
	UnityEngine.Debug.Log("BAAA anchoInicialCam "+anchoInicialCam);
	UnityEngine.Debug.Log("BAAA anchoCam3d "+ancho2);


	double ancho = posX - ancho2 + 60;
	Vector3 posCam = miCamaraC.transform.position;
	posCam.x = (float) ancho;
	miCamaraC.transform.position = posCam;
}
}
