/// <summary>
/// These are the three affix kinds, in the same order as the affix prefabs Scenes gives
/// EnemyAffixManager.
/// </summary>
public enum EnemyAffixes
{
	BubbleShield,
	Minelayer,
	AcidSpitter
}
