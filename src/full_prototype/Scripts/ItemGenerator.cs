/*
 * Builds every kind of item. Most factory methods turn the requested rarity into a concrete tier
 * through RollRarity, which weighs the player's LootFind affix, then build the item class and call
 * setAffixes. CreateItem picks a category with equal odds among those its flags allow, then a
 * concrete class inside it. Three static tables pair each affix with its roll span.
 * getAffixAttributes chooses which tables fit an item, and CreateGodbreaker reads all of them.
 */
using UnityEngine;
using UnityScript.Lang;

// Makes every item in the game: the starting deck, loot and store stock
public static class ItemGenerator
{
	/// <summary>
	/// Which table an affix sits in decides which items can carry it, through getAffixAttributes.
	/// </summary>
	private static AffixAttribute[] WeaponAffixes = {
		new AffixAttribute(Affix.WeaponDamageFlat, new Vector2(1, 5)),
		new AffixAttribute(Affix.WeaponDamagePercentage, new Vector2(5, 25)),
		new AffixAttribute(Affix.AttackSpeed, new Vector2(5, 20)),
		new AffixAttribute(Affix.WeaponRange, new Vector2(2, 10)),
		new AffixAttribute(Affix.CritChance, new Vector2(1, 5)),
		new AffixAttribute(Affix.CritMultiplier, new Vector2(10, 50)),
		new AffixAttribute(Affix.Accuracy, new Vector2(2, 10)),
		new AffixAttribute(Affix.ChanceToPierce, new Vector2(5, 20)),
		new AffixAttribute(Affix.Knockback, new Vector2(1, 5)),
		new AffixAttribute(Affix.Homing, new Vector2(1, 10)),
		new AffixAttribute(Affix.Drunk, new Vector2(1, 10))
	};

	private static AffixAttribute[] HackingAffixes = {
		new AffixAttribute(Affix.HackSpeed, new Vector2(5, 20)),
		new AffixAttribute(Affix.HackRange, new Vector2(1, 5))
	};

	private static AffixAttribute[] PlayerAffixes = {
		new AffixAttribute(Affix.RAM, new Vector2(2, 10)),
		new AffixAttribute(Affix.FasterRAMReturn, new Vector2(5, 20)),
		new AffixAttribute(Affix.MaxHealth, new Vector2(5, 20)),
		new AffixAttribute(Affix.MovementSpeed, new Vector2(5, 15)),
		new AffixAttribute(Affix.LootFind, new Vector2(5, 25))
	};

	// The starting left click
	public static Weapon CreateNoobCannon()
	{
		// Fixed at Common with no RollRarity and no setAffixes, so the starting weapon is built
		// the same way every time.
		return new Weapon(RarityType.Common, new Payload(RarityType.Common));
	}

	public static Icebreaker CreateIcebreaker(RarityType rarity)
	{
		Icebreaker item = new Icebreaker(RollRarity(rarity));
		item.setAffixes();
		return item;
	}

	public static Sprint CreateSprint(RarityType rarity)
	{
		Sprint item = new Sprint(RollRarity(rarity));
		item.setAffixes();
		return item;
	}

	public static Jump CreateJump(RarityType rarity)
	{
		Jump item = new Jump(RollRarity(rarity));
		item.setAffixes();
		return item;
	}

	// The Icebreaker with all stats, each at its best roll
	public static Icebreaker CreateGodbreaker()
	{
		Icebreaker item = new Icebreaker(RarityType.Unique);
		item.setName("Godbreaker");
		// Every affix in the three tables gets its range.y, for example WeaponDamageFlat 5,
		// CritMultiplier 50 and LootFind 25; setAffixes is not called.
		foreach (AffixAttribute[] group in new AffixAttribute[][] { WeaponAffixes, HackingAffixes, PlayerAffixes })
			foreach (AffixAttribute attribute in group)
				item.addAffix(attribute.affix, attribute.range.y);
		return item;
	}

	public static Item CreateItem(RarityType rarity)
	{
		return CreateItem(true, true, true, true, true, rarity);
	}

	// ware is what no store sells: Sprint, Jump and Heal
	public static Item CreateItem(bool ware, bool payloads, bool icebreakers, bool minions, bool mods, RarityType rarity)
	{
		// Rolled before the category is chosen, so whatever item comes out gets this tier.
		rarity = RollRarity(rarity);
		// Holds a code from 0 to 4 for each allowed category, and each has equal odds: with only
		// payloads and mods allowed, 1 and 4 come up half the time each.
		Array kinds = new Array();
		if (ware) kinds.Add(0);
		if (payloads) kinds.Add(1);
		if (icebreakers) kinds.Add(2);
		if (minions) kinds.Add(3);
		if (mods) kinds.Add(4);

		Item item = null;
		switch ((int)kinds[Random.Range(0, kinds.length)])
		{
			case 0:
				// Sprint, Jump and Heal each get a third.
				switch (Random.Range(0, 3))
				{
					case 0: item = new Sprint(rarity); break;
					case 1: item = new Jump(rarity); break;
					default: item = new Heal(rarity); break;
				}
				break;
			case 1:
				item = CreateWeapon(rarity);
				break;
			case 2:
				item = new Icebreaker(rarity);
				break;
			case 3:
				// Spider mines only come as Unique
				switch (Random.Range(0, rarity == RarityType.Unique ? 3 : 2))
				{
					case 0: item = new Minion(rarity); break;
					case 1: item = new Mine(rarity); break;
					default: item = new SpiderMine(); break;
				}
				break;
			default:
				item = new Mod(rarity);
				break;
		}
		item.setAffixes();
		return item;
	}

	private static Weapon CreateWeapon(RarityType rarity)
	{
		// A roll of 3, a quarter of weapons, gives a Lasgun with no payload roll; otherwise one of
		// three payloads goes into a Weapon, Shotgun or Sniper.
		int type = Random.Range(0, 4);
		if (type == 3)
			return new Lasgun(rarity);

		Payload payload;
		switch (Random.Range(0, 3))
		{
			case 0: payload = new Payload(rarity); break;
			case 1: payload = new MissilePayload(rarity); break;
			default: payload = new PlasmaBallPayload(rarity); break;
		}
		switch (type)
		{
			case 0: return new Weapon(rarity, payload);
			case 1: return new Shotgun(rarity, payload);
			default: return new Sniper(rarity, payload);
		}
	}

	// Rolls Any into a rarity, rarer being less likely; loot find improves the odds
	private static RarityType RollRarity(RarityType rarity)
	{
		if (rarity != RarityType.Any)
			return rarity;
		// Common keeps a weight of 100 while the other four scale: LootFind 50 gives 1.5 and
		// weights of 100, 45, 15, 4.5 and 1.5.
		float find = 1 + getLootFind() * 0.01f;
		// The chosen index is cast straight to RarityType, so the weight order must match Common
		// through Unique.
		return (RarityType)Randomizer.Choose(new float[] { 100, 30 * find, 10 * find, 3 * find, 1 * find });
	}

	private static float getLootFind()
	{
		GameObject player = GameObject.FindWithTag("Player");
		// With no object tagged Player, loot find is 0 and the base weights apply.
		if (!player)
			return 0;
		return ((InventoryControl)player.GetComponent(typeof(InventoryControl))).GetAffixTotal(Affix.LootFind);
	}

	// The affixes that fit the item: weapon stats on weapons, hacking stats on icebreakers, player stats on other ware, anything on mods
	public static Array getAffixAttributes(Item item)
	{
		Array pool = new Array();
		// A Mod passes all three checks, so it draws from every table.
		bool mod = item is Mod;
		if (item is Weapon || mod)
			foreach (AffixAttribute attribute in WeaponAffixes) pool.Add(attribute);
		if (item is Icebreaker || mod)
			foreach (AffixAttribute attribute in HackingAffixes) pool.Add(attribute);
		// Weapons and Icebreakers stop here; Mods and all other items take player affixes.
		if (!(item is Weapon) && !(item is Icebreaker))
			foreach (AffixAttribute attribute in PlayerAffixes) pool.Add(attribute);
		return pool;
	}
}
