/*
 * This gives EnemyAffix a protected EnemyAI field, Enemy, for its affix subclasses.
 */
using UnityEngine;

public partial class EnemyAffix
{
	protected EnemyAI Enemy;
}
