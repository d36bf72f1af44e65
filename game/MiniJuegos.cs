/*
 * Sends game stats to a remote API as signed GET requests once a user id and token are known.
 * Inicializa must run first, attaching the component and storing the app id and the instance that
 * runs request coroutines. Awake asks the hosting page for data; Datos parses an "id|token"
 * string, and until both parts are non-empty, Stat does nothing.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System.Text;

public class MiniJuegos : MonoBehaviour {

	public static string	app_id 		= string.Empty;
	public static string	user_id 	= string.Empty;
	public static string	user_token	= string.Empty;

	public static MiniJuegos instancia;

	public static void Inicializa(GameObject go_general, string app_id)
	{
		go_general.AddComponent("MiniJuegos");
		instancia = go_general.GetComponent<MiniJuegos>();

		MiniJuegos.app_id = app_id;
	}

	public static void Stat(string stat, int valor)
	{
		if (MiniJuegos.user_id != string.Empty && MiniJuegos.user_token != string.Empty)
		{
			string APP_ID = app_id;
			string ACTION = "stat";
			string PARAM = stat + "|" + valor + "|" + user_id + "|" + user_token;
			// The hash covers stat, a fixed string, value, user id and token, joined with no
			// separators.
			string HASH = CalculaSHA1(stat + "@SALT_PLACEHOLDER#!" + valor + user_id + user_token);

			string URL = "https://www.stats-api.example/api/?g="+WWW.EscapeURL(APP_ID)+"&a="+ACTION+"&p="+WWW.EscapeURL(PARAM)+"&h="+HASH;

			// Runs on the stored instance, so instancia is null until Inicializa has run.
			instancia.StartCoroutine("LlamadaAPI", URL);

			Application.ExternalCall("console.log", "stat: " + stat + "|" + valor);
		}
	}

	IEnumerator LlamadaAPI(string url)
	{
		// solo lo lanzo para registrar el evento, no espero a saber el resultado.
		WWW www = new WWW(url);
		
		yield return www;	
	}

	static string CalculaSHA1(string cadena)
	{
		SHA1 sha1 = SHA1.Create();
		ASCIIEncoding encoding = new ASCIIEncoding();
		byte[] stream = null;
		StringBuilder sb = new StringBuilder();
		stream = sha1.ComputeHash(encoding.GetBytes(cadena));
		// Each byte becomes two lowercase hex digits, so 20 bytes give 40 characters.
		for (int i = 0; i < stream.Length; i++)
			sb.AppendFormat("{0:x2}", stream[i]);
		return sb.ToString();
	}

	void Awake()
	{
		Application.ExternalCall("datos_get");
	}

	public void Datos(string datos) // recibe los datos del wrapper
	{
		string[] datos_array = datos.Split('|');
		// Input with no '|' keeps the previous credentials, and any fields past the second are
		// ignored.
		if (datos_array.Length < 2)
			return;
		MiniJuegos.user_id = datos_array[0];
		MiniJuegos.user_token = datos_array[1];
	}
}
