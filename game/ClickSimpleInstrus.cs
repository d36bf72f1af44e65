using System;

/// <summary>
/// An arrow or a numbered dot of the instruction pages.
/// </summary>
[Serializable]
public class ClickSimpleInstrus : ClickSimple
{
	public double numero;

	public virtual double getNumber()
	{
		return numero;
	}
}
