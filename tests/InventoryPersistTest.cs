/*
 * Fills two inventory slots and moves one item to the bar through drags on the GUI. It then
 * reloads the level through onLoadLevel and checks that the slots, the assignment and the item bar
 * all come back from saved prefs.
 */
using UnityEngine;
using Xunit;

public class InventoryPersistTest : GameTest
{
	[Fact]
	public void AReloadShowsTheSameSlotsAndBar()
	{
		PlayerPrefs.SetInt("slot1Id0", 19);
		PlayerPrefs.SetInt("slot1Amount0", 2);
		PlayerPrefs.SetInt("slot2Id0", 4);
		PlayerPrefs.SetInt("slot2Amount0", 1);
		// On each LoadLevel the inventory level is rebuilt, so the reloaded scene has a fresh
		// inventoryManager to look up.
		Application.onLoadLevel = level => Scenes.InventoryLevel();
		var inv = Scenes.InventoryLevel();
		Step(2);
		var stats = Scenes.Centre(inv.GetComponent<GUITexture>());
		// Dragging the stats texture onto itself acts as a click that opens the inventory, and the
		// second click closes it.
		Scenes.Drag(stats, stats);
		Scenes.Drag(Scenes.Centre(inv.slots[0]), Scenes.Centre(inv.assigns[3]));
		Scenes.Drag(stats, stats);

		Application.LoadLevel("game");
		Step(3);
		inv = GameObject.Find("GUI/Inventory").GetComponent<inventoryManager>();
		// slot2 in prefs shows in slots[1], so the key numbers are one above the array indices.
		Assert.Equal("item4", inv.slots[1].texture.name);
		Assert.Null(inv.slots[0].texture);
		Assert.Equal("item19", inv.assigns[3].texture.name);
		Assert.Equal("2", inv.assigns[3].GetComponentInChildren<GUIText>().text);
		Assert.Equal("item19", inv.itemBar.slots[3].texture.name);
		Assert.Equal("2", inv.itemBar.amounts[3].text);
		Assert.Empty(Debug.errors);
	}
}
