/*
 * Pairs an affix with the span its rolled value may take.
 */
using UnityEngine;

public class AffixAttribute
{
	public Affix affix;
	/// <summary>
	/// x is the low end and y the high end; CreateGodbreaker takes y.
	/// </summary>
	public Vector2 range;
	
	public AffixAttribute(Affix affix, Vector2 range)
	{
		this.affix = affix;
		this.range = range;
	}
}
