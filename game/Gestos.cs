using UnityEngine;
using System.Collections.Generic;

public class Gestos : MonoBehaviour {

	private tk2dSprite			touch_zone;
	private Camera 				touch_camara;

	private List<Ray>	rayos;

	private bool	escuchando;
	private bool 	hay_click;

	private Vector2		punto_entrada;
	private Vector2		punto_salida;

	private bool	manteniendo;
	private bool	forzado;
	private float	timeout_manteniendo;

	public bool 	touch_derecha;
	public bool 	touch_izquierda;
	public bool 	touch_arriba;
	public bool 	touch_abajo;

	public GameObject	OpsObj;

	// Use this for initialization
	void Start () {
		// controlo la zona de touch
		touch_zone	= (tk2dSprite)GameObject.Find("TouchZone").GetComponent("tk2dSprite");
		// controlo la botonera de opciones
		OpsObj		= GameObject.Find("Opcions");
		// camara
		touch_camara = GameObject.Find("cam").GetComponent<Camera>();

		touch_zone.scale 			= new Vector3(20,20,20);
		touch_zone.color			= new Color (1,1,1,0); // que no se vea

		escuchando = true;
		manteniendo = false;
		forzado = false;
		timeout_manteniendo = 0;
	}
	
	// Update is called once per frame
	void Update () {

		hay_click	= false; // reset por cada actualizacion de frame
		touch_abajo = false;
		touch_arriba = false;
		touch_derecha = false;
		touch_izquierda = false;

		if (escuchando)
		{
			// si mouse
			if (Input.GetMouseButton(0))
			{
				rayos = new List<Ray>();
				rayos.Add(touch_camara.ScreenPointToRay(Input.mousePosition));
				hay_click = true;
			}
			// si touch
			if (Input.touchCount > 0)
			{
				rayos = new List<Ray>();
				
				for(int i = 0 ; i < Input.touchCount ; ++i) 
				{
					rayos.Add(touch_camara.ScreenPointToRay(Input.GetTouch(i).position));
				}
				
				hay_click = true;
			}
		}

		if (manteniendo)
		{
			timeout_manteniendo += Time.deltaTime;
			if (timeout_manteniendo > 0.5f) // 500ms de timeout
			{
				forzado = true;
			}
		}

		// Manejo de gestos aquí
		if (hay_click) // hay conexión con click/touch
		{

			RaycastHit		mi_hit;
			int 			layerMask = 1 << 14;

			for(int i = 0 ; i < rayos.Count ; ++i)
			{
				if (Physics.Raycast(rayos[i], out mi_hit, Mathf.Infinity, layerMask)) 
				{
					GameObject go = mi_hit.collider.gameObject;
					
					if (go.name == "TouchZone")
					{
						if (!manteniendo)
						{
							manteniendo = true;
							punto_entrada = new Vector2(mi_hit.point.x, mi_hit.point.y);
							punto_salida = punto_entrada;
						}
						else
						{
							punto_salida = new Vector2(mi_hit.point.x, mi_hit.point.y);
						}

					}
				}
			}

			// si se fuerza por tiempo la falta de movimiento tambien disparo el evento
			if (forzado)
			{
				float diferencia_x = punto_salida.x - punto_entrada.x;
				float diferencia_y = punto_salida.y - punto_entrada.y;
				
				if (Mathf.Abs(diferencia_x) > Mathf.Abs(diferencia_y))
				{
					
					if (punto_salida.x < punto_entrada.x) // izquierda
					{
						touch_izquierda = true;
						Debug.Log("touch_izquierda");
					}
					else // derecha
					{
						touch_derecha = true;
						Debug.Log("touch_derecha");
					}
				}
				else
				{
					if (punto_salida.y < punto_entrada.y) // abajo
					{
						touch_abajo = true;
						Debug.Log("touch_abajo");
					}
					else // arriba
					{
						touch_arriba = true;
						Debug.Log("touch_arriba");
					}
				}

				forzado = false;
			}
		}
		else if (manteniendo)
		{
			// he dejado de mantener el touch y lo disparo
			if (timeout_manteniendo < 0.5f)// 500ms de timeout
			{
				float diferencia_x = punto_salida.x - punto_entrada.x;
				float diferencia_y = punto_salida.y - punto_entrada.y;
				
				if (Mathf.Abs(diferencia_x) > Mathf.Abs(diferencia_y))
				{

					if (punto_salida.x < punto_entrada.x) // izquierda
					{
						touch_izquierda = true;
						Debug.Log("touch_izquierda");
					}
					else // derecha
					{
						touch_derecha = true;
						Debug.Log("touch_derecha");
					}
				}
				else
				{
					if (punto_salida.y < punto_entrada.y) // abajo
					{
						touch_abajo = true;
						Debug.Log("touch_abajo");
					}
					else // arriba
					{
						touch_arriba = true;
						Debug.Log("touch_arriba");
					}
				}

				manteniendo = false;
				timeout_manteniendo = 0;
			}

		}
		if (!hay_click && timeout_manteniendo >= 0.3f) // 300ms minimo de tiempo
		{
			timeout_manteniendo = 0;
			manteniendo = false;
			forzado = false;
		}
		
		
	}
}
