/*
 * Adds accuracy and a renderer link to RangedEnemyAI's state.
 */
using UnityEngine;

public partial class RangedEnemyAI
{
	protected int _accuracy;
	protected Renderer _renderer;
}
