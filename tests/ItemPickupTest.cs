/*
 * Walks the deer through two turnips and a box of matches, then opens the inventory and drags a
 * turnip out of it. It checks that the turnips stack in the first slot, that the matches set their
 * own flag, and that the dragged turnip reappears in the world.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemPickupTest : GameTest
{
	[Fact]
	public void TheDeerPicksUpItemsThatStackAndDropsOneFromTheInventory()
	{
		Input.SetJoystickNames("pad");
		var inv = Scenes.InventoryLevel();
		// items[18] is the turnip prefab, which matches item id 19 saved in the slot.
		var turnip = GameObject.Find("Player").GetComponent<itemDropper>().items[18];
		// The pickups lie at x 6, 9 and 12 on the deer's path, and 1.5 seconds of walking right
		// passes all three.
		Object.Instantiate(turnip, new Vector3(6, 1, 0.5f), Quaternion.identity);
		Object.Instantiate(turnip, new Vector3(9, 1, 0.5f), Quaternion.identity);
		Object.Instantiate(Scenes.Item("matches", typeof(matchesPickup)), new Vector3(12, 1, 0.5f), Quaternion.identity);
		Seconds(4.5f);
		Input.SetAxis("p1horizontal", 1);
		Seconds(1.5f);
		Input.SetAxis("p1horizontal", 0);

		Assert.Equal(19, PlayerPrefs.GetInt("slot1Id0"));
		Assert.Equal(2, PlayerPrefs.GetInt("slot1Amount0"));
		// The second turnip must stack in slot1 rather than open slot2.
		Assert.Equal(0, PlayerPrefs.GetInt("slot2Id0"));
		Assert.Equal(1, PlayerPrefs.GetInt("matchesPickup0"));
		Assert.Null(GameObject.Find("itemTurnip(Clone)"));

		Scenes.Drag(Scenes.Centre(inv.GetComponent<GUITexture>()), Scenes.Centre(inv.GetComponent<GUITexture>()));
		Assert.True(inv.slots[0].enabled);
		Assert.Same(inv.itemTextures[18], inv.slots[0].texture);
		Assert.Equal("2", inv.slots[0].GetComponentInChildren<GUIText>().text);

		// A drop at screen point (1200, 100), outside the inventory, takes one turnip from the
		// stack and spawns it back into the scene.
		Scenes.Drag(Scenes.Centre(inv.slots[0]), new Vector3(1200, 100, 0));
		Assert.Equal(1, PlayerPrefs.GetInt("slot1Amount0"));
		Assert.NotNull(GameObject.Find("itemTurnip(Clone)"));
		Assert.Empty(Debug.errors);
	}
}
