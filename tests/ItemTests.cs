/*
 * Tests random item generation, item values and the Godbreaker option. The generator tests draw
 * 400 items with the fixed seed from Play.Game, then check rarity frequencies, affixes by item
 * kind and tooltip layout. The order of the Affix enum splits weapon stats (before HackSpeed), the
 * hack stats, and general stats (from RAM on).
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests
{
	static Affix[] Affixes(Item item)
	{
		return item.getAffixes().Keys.Cast<Affix>().ToArray();
	}

	[Fact]
	public void RandomItemsRollRarerLessOftenWithAffixesOfTheirKind()
	{
		Play.Game();
		Item[] items = Enumerable.Range(0, 400).Select(i => ItemGenerator.CreateItem(RarityType.Any)).ToArray();
		// Counts per rarity by the enum's int value, 0 to 4; only the first four are compared
		// below.
		int[] count = Enumerable.Range(0, 5).Select(r => items.Count(i => (int)i.getRarity() == r)).ToArray();
		Assert.True(count[0] > count[1] && count[1] > count[2] && count[2] > count[3] && count[3] > 0);
		foreach (Item item in items)
		{
			// Mods are the only kind left unchecked here; the two Contains checks after the loop
			// show they draw from both ranges.
			if (item is Weapon)
				Assert.All(Affixes(item), a => Assert.True(a < Affix.HackSpeed));
			else if (item is Icebreaker)
				Assert.All(Affixes(item), a => Assert.True(a == Affix.HackSpeed || a == Affix.HackRange));
			else if (!(item is Mod))
				Assert.All(Affixes(item), a => Assert.True(a >= Affix.RAM));
			// Common items have no affixes, except mods, which have exactly one.
			if (item.getRarity() == RarityType.Common)
				Assert.Equal(item is Mod ? 1 : 0, item.getAffixCount());
			else
				Assert.NotEqual(0, item.getAffixCount());
			string tip = item.ToolTip();
			Assert.StartsWith(item.getName() + "\n" + item.getRarity(), tip);
			Assert.All(Affixes(item), a => Assert.Contains("\n" + a + ": " + item.getAffix(a), tip));
			Assert.EndsWith("Value: " + item.getValue() + " bitcreds", tip);
		}
		Assert.Contains(items, i => i is Mod && Affixes(i).Any(a => a < Affix.HackSpeed));
		Assert.Contains(items, i => i is Mod && Affixes(i).Any(a => a >= Affix.RAM));
		Play.Inventory.AddTalent(Affix.LootFind, 500);
		// A LootFind talent of 500 more than doubles how many of 400 new items are above Common.
		Assert.True(Enumerable.Range(0, 400).Count(i => ItemGenerator.CreateItem(RarityType.Any).getRarity() != RarityType.Common) > 2 * (400 - count[0]));
		Type[] kinds = { typeof(Weapon), typeof(Shotgun), typeof(Sniper), typeof(Lasgun), typeof(Icebreaker), typeof(Sprint), typeof(Jump), typeof(Heal), typeof(Minion), typeof(Mine), typeof(Mod) };
		Assert.All(kinds, k => Assert.Contains(items, i => i.GetType() == k));
	}

	[Fact]
	public void ValuesRiseWithRarityAndAffixes()
	{
		Play.Game();
		Func<RarityType, Item>[] kinds =
		{
			r => new Weapon(r, new PlasmaBallPayload(r)), r => new Lasgun(r), r => new Icebreaker(r), r => new Sprint(r),
			r => new Jump(r), r => new Heal(r), r => new Minion(r), r => new Mine(r), r => new Mod(r)
		};
		foreach (Func<RarityType, Item> kind in kinds)
		{
			Item common = kind(RarityType.Common), unique = kind(RarityType.Unique);
			int value = unique.getValue();
			Assert.True(value > common.getValue());
			unique.addAffix(Affix.RAM, 10);
			Assert.True(unique.getValue() > value);
		}
		Mod mod = new Mod(RarityType.Rare);
		// A Rare mod with no affixes is worth 6. After RAM 5 and MaxHealth 4 it is worth (int)(5 +
		// 0.5·10·3) = 20.
		Assert.Equal(6, mod.getValue());
		mod.addAffix(Affix.RAM, 5);
		mod.addAffix(Affix.MaxHealth, 4);
		Assert.Equal((int)(5 + 0.5f * 10 * 3), mod.getValue());
	}

	[Fact]
	public void GodbreakerOptionGivesTheIcebreakerWithEveryStat()
	{
		Play.Start();
		// Godbreaker is switched on from the main menu's Options screen before New Game.
		Play.Choose("Options", "Godbreaker", "Return", "New Game");
		Play.Run("seconds 1");
		Icebreaker godbreaker = Play.Inventory.GetIcebreaker();
		Assert.Same(Play.Inventory.Equipment[(int)EquipmentSlot.RightClick], godbreaker);
		Assert.Equal("Godbreaker", godbreaker.getName());
		// The Godbreaker carries one of every Affix value.
		Assert.Equal(Enum.GetValues(typeof(Affix)).Cast<Affix>().OrderBy(a => a), Affixes(godbreaker).OrderBy(a => a));
		Assert.Equal(20, godbreaker.getAffix(Affix.HackSpeed));
		Assert.Equal(5, godbreaker.getAffix(Affix.HackRange));
		Assert.Equal(70, Play.Inventory.GetMaxRAM());
		Assert.Contains("HackSpeed: 20", godbreaker.ToolTip());
	}
}
