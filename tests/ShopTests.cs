/*
 * Drives a running game through scripted Play commands to check shopping. It covers buying by
 * drag, right click and shift click, selling, the buyback list, refusal when the player can't
 * afford an item, which item kinds each store name stocks, and the restock timer. Each test starts
 * a game with Play.Game, and most enter a store through EnterStore. Screen slot positions come
 * from ScreenTests.Slots and feed the drag and click commands. Results are read back from the
 * inventory, the store and the screen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static System.FormattableString;

public class ShopTests
{
	// Walks up to the nearest store, looks at it and clicks it, as a player enters a shop.
	static StoreBuilding EnterStore()
	{
		Vector3 at = Play.Player.transform.position;
		// Picks the store closest to the player; First throws if the scene has none.
		StoreBuilding store = Object.FindObjectsOfType(typeof(StoreBuilding)).Cast<StoreBuilding>().OrderBy(s => Vector3.Distance(s.transform.position, at)).First();
		Bounds b = ((Collider)store.GetComponentInChildren(typeof(Collider))).bounds;
		// Stands 2 units past the collider's far z edge at its centre x, aims at its centre,
		// clicks a fixed screen point, then runs one frame so the click takes effect.
		Play.Run(Invariant($"goto {b.center.x} {b.max.z + 2}"), Invariant($"aim {b.center.x} 1 {b.center.z}"), "click 512 384", "frames 1");
		return store;
	}

	[Fact]
	public void ShopBuysForBitcredsSellsIntoTheBuybackListAndBuysBack()
	{
		Play.Game();
		InventoryControl inv = Play.Inventory;
		StoreBuilding store = EnterStore();
		Assert.Equal(GameState.Shopping, GameStateMachine.instance.getstate());
		List<string> stock = ScreenTests.Slots(store.getName()), mine = ScreenTests.Slots("Deck");
		Item[] items = store.getInventory().Take(3).ToArray();
		// Fresh games start with 5 credits, as the next test shows, so 5 + 995 + cost − cost
		// leaves exactly 1000 after the three purchases.
		inv.AddCredits(995 + items.Sum(i => i.getValue()));

		// Drag, right click and shift click buy.
		Play.Run("drag " + stock[0] + " " + mine[9], "rclick " + stock[1], "shiftclick " + stock[2], "frames 1");
		// Every gesture puts its item into main inventory in purchase order; mine[9] is the deck
		// slot for MainInventory[0], as the sale below confirms.
		Assert.Equal(items, inv.MainInventory.Take(3));
		Assert.Equal(new Item[3], store.getInventory().Take(3));
		int credits = 1000;
		Assert.Equal(credits, inv.GetCredits());
		Assert.NotNull(Play.Shown("Bitcreds: " + credits));

		// Right click sells.
		Play.Run("rclick " + mine[9]);
		Assert.Null(inv.MainInventory[0]);
		// A sale refunds the item's full value.
		Assert.Equal(credits + items[0].getValue(), inv.GetCredits());

		Play.Choose("Click here to buy back");
		Assert.NotNull(Play.Shown("Buy Back"));
		// Slots are read again because the window now shows the buyback list.
		Play.Run("rclick " + ScreenTests.Slots(store.getName())[0]);
		// Buying back returns the very same instance at the sale price, restoring 1000.
		Assert.Same(items[0], inv.MainInventory[0]);
		Assert.Equal(credits, inv.GetCredits());
		Assert.False(Play.Logged("Exception"));
	}

	[Fact]
	public void BuyingWithoutEnoughBitcredsFailsAndTheItemGoesBack()
	{
		Play.Game();
		InventoryControl inv = Play.Inventory;
		StoreBuilding store = EnterStore();
		List<string> stock = ScreenTests.Slots(store.getName()), mine = ScreenTests.Slots("Deck");
		Item dear = store.getInventory()[0];
		// The test needs an item the starting purse cannot pay for.
		Assert.True(dear.getValue() > inv.GetCredits());

		// Tries all four buying gestures, including a drag onto mine[2], which maps to
		// Equipment[2].
		Play.Run("drag " + stock[0] + " " + mine[9], "drag " + stock[0] + " " + mine[2], "rclick " + stock[0], "shiftclick " + stock[0]);
		Assert.Same(dear, store.getInventory()[0]);
		Assert.Null(inv.MainInventory[0]);
		Assert.Null(inv.Equipment[2]);
		Assert.Equal(5, inv.GetCredits());

		// Right click on a deck item with the inventory full leaves it in the deck.
		Item equipped = inv.Equipment[0];
		// AddItem returns false once the inventory is full, which ends the loop.
		while (inv.AddItem(new Mod(RarityType.Common))) {}
		Play.Run("rclick " + mine[0]);
		// Guards against the check below passing vacuously on an empty slot.
		Assert.NotNull(equipped);
		Assert.Same(equipped, inv.Equipment[0]);
	}

	[Fact]
	public void StoreNameDecidesItsStock()
	{
		Play.Game();
		foreach (StoreBuilding store in Object.FindObjectsOfType(typeof(StoreBuilding)))
		{
			string name = store.getName();
			foreach (Item item in store.getInventory().Where(i => i != null))
			{
				bool weapon = item is Weapon && !(item is Mine), minion = item is Minion || item is Mine;
				// The first matching name part wins, so a name containing both "Software" and
				// "Daemon" is judged as Software.
				if (name.Contains("Munitions"))
					Assert.True(weapon, name);
				else if (name.Contains("Software"))
					Assert.True(weapon || minion || item is Icebreaker, name);
				else if (name.Contains("Hardware") || name.Contains("Silicon"))
					Assert.IsType<Mod>(item);
				else if (name.Contains("Daemon"))
					Assert.True(minion, name);
				else if (name.Contains("Icebreaker"))
					Assert.IsType<Icebreaker>(item);
				else
					Assert.False(item is Sprint || item is Jump || item is Heal, name);
			}
		}
	}

	[Fact]
	public void StoreRestocksEveryMinute()
	{
		Play.Game();
		StoreBuilding store = (StoreBuilding)Object.FindObjectOfType(typeof(StoreBuilding));
		// The copy keeps the earlier stock for comparison even if the store changes its array in
		// place.
		Item[] stock = (Item[])store.getInventory().Clone();
		Time.timeScale = 10;	// the game's debug speed-up (keypad +): a frame is 0.2 s
		// At timescale 10, 5.8 s is 58 game seconds, just short of the minute; the extra 0.2 s
		// reaches 60.
		Play.Run("seconds 5.8");
		Assert.Equal(stock, store.getInventory());
		Play.Run("seconds 0.2");
		Assert.NotEqual(stock, store.getInventory());
	}
}
