using System;
using UnityEngine;

[Serializable]
public class rivalControl : MonoBehaviour {

	//serra el llankament i el lloc en el que volem que vagi/actui del rival
	public string ubicacio;
	//variable publica per extraure valors del rival
	  public GameObject rival;
	  //variable publica per canviar el estat del personatge actual de l'equip en posicio de possesio de la pilota
	  public bool jugadorActivo = false;
	  //variable publica per activar o no el rival actiu
	  public bool rivalActivo = false;
	  
	  public GameObject controller;
	  
	  public GameObject optionsObj;
	  
	  
	  //variable que emmagatzema el valor de la accio que realitzara el rival
	   public string decisio;
	   
	   public double numPases;
		public double numOtros;
		public UnityScript.Lang.Array ArrayActions;
		public double totalDecisions;
		
		public string accio;
		public GameObject mainObj;

public void Start () {

	rival = this.gameObject;
	
	controller = GameObject.Find("Controller");
	optionsObj = GameObject.Find("Opcions");
	
	mainObj = GameObject.Find("Main");
	
	// Order matters: indices below numPases become passes, and indices 2 to 5 cover each direction
	// once.
	ArrayActions = new UnityScript.Lang.Array(new object[] {"esquerra", "dreta", "esquerra", "dreta", "mig", "baix"});
	
	
	numPases = 2;
	numOtros = 4;
	
	// Equals the six entries of ArrayActions.
	totalDecisions = numPases + numOtros;
	
	//S'ASSIGNA EL VALOR de la decisio
	setDecision();
	
}



public void setDecision() {
		int conty;
		
		//CAS DEL PORTER
		
		
		double nivell =  mainObj.GetComponent<mainControl>().getPartidaActual();
		
		if (rival.transform.name == "porter") {
		
		//ens assegurem que sera un xut i no un pase ni un regate evitant els dos primers valors de la array [0][1]
		//i la [2] [3] que surt un cop a per cad cas, agafarem xut mitg i xutbaix

			conty = UnityEngine.Random.Range(2,6);
			accio = "xutar";
			decisio = accio+ArrayActions[conty];
		
		} 
		
		//CAS DELS JUGADORS
		else {
		
			// On level 8 players never pass; elsewhere a pass comes up 2 times in 6.
			if (nivell == 8) {
				conty = UnityEngine.Random.Range(2,6);
			} else {		
		
				conty = UnityEngine.Random.Range(0,6);
			}
			
			if (conty < numPases) {
				accio = "pase";
				decisio = accio+ArrayActions[conty];
				
			} else {
			
				accio = "regate";
				decisio = accio+ArrayActions[conty];
				
			}
			
		}
	}
	
	public void setRivalActivo() {
		
		string str_decisio = null;
		
		double temps;
		
		temps = controller.GetComponent<ingameControl>().getTemps();
		
		Vector3 posicio = rival.transform.position + (new Vector3(0, 0, 0));
	
		// The rival reacts on the mirrored side: a pass to esquerra is intercepted on the dreta.
		switch(decisio) {
		case "paseesquerra" :
			str_decisio = "Intercepcio_pase_dreta";
			break;
		case "pasedreta" :
			str_decisio = "Intercepcio_pase_esquerra";
			break;
		case "regateesquerra" :
			str_decisio = "Robar_dreta";
			break;
		case "regatedreta" :
			str_decisio = "Robar_esquerra";
			break;
		case "regatemig" :
			str_decisio = "segada_dreta";
			break;
		case "regatebaix" :
			str_decisio = "Robar_dreta";
			break;
		}
		
		
		// segada_dreta is not started here but in accioRival; the sprint queues after the current
		// clip.
		if (str_decisio != "segada_dreta") {
			rival.animation.CrossFade(str_decisio);
		}
		rival.animation.CrossFadeQueued("Correr_sprint");
	
    }
    
    public void accioRival() {
    
    string str_decisio = null;
    
    
		// Same mapping as setRivalActivo; keep both switches in step.
		switch(decisio) {
		case "paseesquerra" :
			str_decisio = "Intercepcio_pase_dreta";
			break;
		case "pasedreta" :
			str_decisio = "Intercepcio_pase_esquerra";
			break;
		case "regateesquerra" :
			str_decisio = "Robar_dreta";
			break;
		case "regatedreta" :
			str_decisio = "Robar_esquerra";
			break;
		case "regatemig" :
			str_decisio = "segada_dreta";
			break;
		case "regatebaix" :
			str_decisio = "Robar_dreta";
			break;
		}
    
    
    
    	rival.animation.CrossFade(str_decisio);
    
    }
    
	public void killTween() {
		// Stops every iTween running on this rival.
		iTween.Stop(rival);
	
	}
	
	public void resetJugador() {
	    
		rivalActivo = false;
				
	}

	public string getUbicacio() {
	    return ubicacio;
	}
	
	public string getAction() {
		return decisio;
	}
}
