/*
 * Builds the level-select grid. Start resets the current match on the Main object's mainControl
 * and reads how many screens exist and how many are passed. It then instantiates one prefab per
 * screen in rows of three under pantallesCont, numbering each button and enabling it through
 * getBtState. After the loop the container is shifted to centre the grid. Later, clicked reads the
 * chosen button's number and stores it as the current match.
 */
using System;
using UnityEngine;

[Serializable]
public class pantallesSelect : MonoBehaviour {

	public GameObject MainObj;
	
	public GameObject prefab;

	/// <summary>
	/// Read from mainControl in Start; it bounds both the build loop and clickRemoverPantalles.
	/// </summary>
	public double partitsTotal;
	public double partides;
	public double files;
	public double numPantClicked;

	public void Start () {
    
    MainObj = GameObject.Find("Main");
    //RESET de la ultima partida jugada
    MainObj.GetComponent<mainControl>().setPartidaActual(0);
    
   	//cargamos el numero de partidas en total y la que tenemos disponibles
   	partitsTotal = MainObj.GetComponent<mainControl>().getTotalPantalles();
   	
   	partides = MainObj.GetComponent<mainControl>().getPartitsPassats();
   	
   	Debug.Log ("partidesTotal "+partitsTotal+" partides jugables "+partides);
   	
   	
   	double ampladaPant = 135;
   	double alcariaPant = 80;
   	double contadorLimit = 3;
   	
   	
    Transform cluster;
    cluster = GameObject.Find("pantallesCont").transform;
    
   
   int contx = 0;
   double conty = 0;
   
   
   

for (int i = 0; i < partitsTotal; i++ )
    {
    
    //COLS
    if (contx > contadorLimit-1)
    		{
        		// Every fourth item wraps back to column 0 on the next row.
        		contx = 0; 
               files = files+1;
    		}
   
       GameObject go = null;
    

		
	
		//TRIEM EL BOTO
		
		bool btActiu = getBtState(conty);
		
		
		
        
        go = (GameObject)Instantiate(prefab);
        
        // Columns are 315 apart and rows 185 apart, so item 4 (contx 0, files 1) lands at x 0, y
        // -135.
        double posx = contx*(ampladaPant+(alcariaPant+100));
        double posy = 50+(-files*(ampladaPant+50));
        

        Vector3 posGo = go.transform.localPosition;
        posGo.x = (float)posx;
        go.transform.localPosition = posGo;
        
        posGo = go.transform.localPosition;
        posGo.y = (float)posy;
        go.transform.localPosition = posGo;
        
        //BOTONS
        
        GameObject bt;
        
        bt = go.transform.FindChild("campet_bt").gameObject;
        
        // The zero-based screen index goes to the button as BtNumber.
        bt.GetComponent<ClickSimplePantalles>().BtNumber = conty;
        
        bt.GetComponent<ClickSimplePantalles>().activo = btActiu;
        
        
        go.transform.name = "pantalla_"+conty;
        
        
        
        
        go.transform.parent = cluster.transform;
        
      conty = conty+1;
      
       contx = contx + 1;
    
     }
     
     // Centring uses the column count of the last row: with 7 screens contx ends at 1 and files at
     // 2, giving x -147.5 and y 125.
     double posContx = (contx*(ampladaPant+alcariaPant));
     double posConty = (files*(ampladaPant+150));
     
     //Ajustem el posicionament del objecte depenent de la posicio i les files que tenim desplegades
     Vector3 posCluster = cluster.transform.localPosition;
     posCluster.x = (float)(-posContx/2-40);
     cluster.transform.localPosition = posCluster;
     posCluster = cluster.transform.localPosition;
     posCluster.y = (float)(-160+posConty/2);
     cluster.transform.localPosition = posCluster;

}

//funcio per dessactivar els botons
public void clickRemoverPantalles() {
	
	for (int i = 1; i < partitsTotal+1; i++) {
			GameObject.Find("campet_bt_"+i).GetComponent<ClickSimplePantalles>().resetClick();
	
	}
	
}

/// <summary>
/// Indices 0 through partides are active, so with 2 passed screens, buttons 0, 1 and 2 are enabled.
/// </summary>
public bool getBtState(double num) {
	
	if (num > partides) {
		return false;
	} else {
		return true;
	}

}

public void clicked(string nom) {
    
    GameObject obj = GameObject.Find(nom);
    
    
    numPantClicked = obj.GetComponent<ClickSimplePantalles>().getNumber();
    
    MainObj.GetComponent<mainControl>().setPartidaActual(numPantClicked);
    
    Debug.Log ("has clicat la pantalla "+numPantClicked);
    
}
}
