using System;
using UnityEngine;

/// <summary>
/// A level button that pantallesSelect makes from its prefab. Only an unlocked (activo) button
/// takes presses; being made from a prefab, it finds the selector by name.
/// </summary>
[Serializable]
public class ClickSimplePantalles : ClickSimple
{
	public double BtNumber;

	public bool activo;

	public virtual void Start()
	{
		// pantallesSelect looks the buttons up as campet_bt_1 to campet_bt_9.
		gameObject.name = "campet_bt_" + (BtNumber + 1);
	}

	public virtual double getNumber()
	{
		return BtNumber;
	}

	public override void OnMouseDown()
	{
		if (!activo)
		{
			return;
		}
		pantallesSelect selector = GameObject.Find("pantallesSelect").GetComponent<pantallesSelect>();
		selector.clickRemoverPantalles();
		changeGraficaTrue();
		selector.clicked(gameObject.name);
	}
}
