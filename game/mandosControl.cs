/*
 * Holds two mutually exclusive control-mode flags, pass and dribble, which mandoGestor sets and
 * resetBots clears.
 */
using System;
using UnityEngine;

[Serializable]
public class mandosControl : MonoBehaviour
{
	public GameObject opsObject;
	public string str;
	public bool paseBool;
	public bool regateBool;

	public virtual void Start()
	{
		str = ((UnityEngine.Object) ((Component) this).gameObject.transform).name;
		opsObject = GameObject.Find("Opcions");
		paseBool = false;
		regateBool = false;
	}
	
	/// <summary>
	/// "pass" or "dribla" sets its own flag and clears the other; any other name changes neither
	/// flag.
	/// </summary>
	public virtual void mandoGestor(string nom)
	{
		switch (nom)
		{
			case "pass": 
				paseBool = true;
				regateBool = false;
				break;
			case "dribla": 
				paseBool = false;
				regateBool = true;
				break;
		}
	}
	
	public virtual void resetBots()
	{
		paseBool = false;
		regateBool = false;
	}
}
