using UnityEngine;
using System.Collections;

/// <summary>
/// The inventory on "GUI/Inventory": 15 item slots and the 6 assign slots of the item bar, kept per
/// save slot in "slot&lt;i&gt;Id&lt;slot&gt;", "slot&lt;i&gt;Amount&lt;slot&gt;", "assign&lt;i&gt;Id&lt;slot&gt;" and
/// "assign&lt;i&gt;Amount&lt;slot&gt;". Item ids run from 1 (items at id - 1), power ids from 101 (powers
/// at id - 101). Its own GUITexture is the stats button that opens and closes the window, which
/// stops time while it is open. Everything below it shows only while the window is open.
/// </summary>
[System.Serializable]
public class inventoryManager : MonoBehaviour
{
	public GUITexture[] slots;		// the 15 item slots (itemSelect), each with a GUIText for its amount
	public GUITexture[] assigns;	// the 6 assign slots (assign), each with a GUIText for its amount
	public GUITexture[] powers;		// the 10 power icons (powerSelect), in id order from 101
	public GUITexture[] skills;		// the skill icons (infoSkill), each named after its key, e.g. "dashPower"
	public GUIText info;
	public gameplaySelector itemBar;
	public Texture[] itemTextures;
	public string[] itemInfo;
	public string[] powerInfo;
	public string[] skillInfo;

	private int[] ids = new int[21];		// 0 to 14 the item slots, 15 to 20 the assign slots
	private int[] amounts = new int[21];
	private int held = -1;		// the slot being dragged
	private int heldPower;		// the power being dragged from its icon
	private bool inventoryOn;
	private bool locked;
	private bool reopen;
	private int saveNum;

	public IEnumerator Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		for (int i = 0; i < 21; i++) {
			ids[i] = PlayerPrefs.GetInt(key(i) + "Id" + saveNum);
			amounts[i] = PlayerPrefs.GetInt(key(i) + "Amount" + saveNum);
		}
		// The bar is told after one frame, once gameplaySelector's Start has made its arrays.
		yield return null;
		refresh();
	}

	// A drag that no slot, icon or window took ends outside the inventory: one of the item is
	// dropped by the player.
	public virtual void LateUpdate () {
		if (Input.GetMouseButtonUp(0) && held != -1 && ids[held] < 100) {
			GameObject player = GameObject.Find("Player");
			if (player != null) {
				player.BroadcastMessage("dropItem", ids[held], SendMessageOptions.DontRequireReceiver);
			}
			subtract(held);
		}
		if (Input.GetMouseButtonUp(0)) {
			removePower(null);
		}
	}

	public void OnMouseDown () {
		if (!locked) {
			show(!inventoryOn, !inventoryOn);
		}
	}

	public void checkForExisting (int id) {
		add(id, 1);
	}

	// Stacks on the slot that holds the id, else fills the first empty item slot.
	void add (int id, int amount) {
		int i = System.Array.IndexOf(ids, id);
		if (i == -1) {
			i = System.Array.IndexOf(ids, 0, 0, 15);
		}
		if (i != -1) {
			ids[i] = id;
			amounts[i] += amount;
			refresh();
		}
	}

	public void subtractItem (Vector2 used) {
		// x is the one-based bar slot.
		if (ids[(int)used.x + 14] == (int)used.y) {
			subtract((int)used.x + 14);
		}
	}

	void subtract (int i) {
		amounts[i]--;
		if (amounts[i] <= 0) {
			ids[i] = 0;
			amounts[i] = 0;
		}
		refresh();
	}

	public void selectedItem (string name) {
		int i = indexOf(name);
		if (!locked && i != -1 && ids[i] != 0) {
			held = i;
		}
	}

	public void takeAssign (string name) {
		selectedItem(name);
	}

	public void takePower (int id) {
		if (!locked) {
			heldPower = id;
		}
	}

	// A slot is dropped on another: they swap, but a power stays out of the item slots.
	public void droppedItem (string name) {
		int to = indexOf(name);
		if (to != -1 && held != -1 && (to >= 15 || ids[held] < 100)) {
			int id = ids[to], amount = amounts[to];
			ids[to] = ids[held];
			amounts[to] = amounts[held];
			ids[held] = id;
			amounts[held] = amount;
			if (held < 15 && id > 100) {
				ids[held] = 0;
				amounts[held] = 0;
			}
		}
		if (to >= 15 && heldPower != 0) {
			int item = ids[to], amount = amounts[to];
			ids[to] = heldPower;
			amounts[to] = 1;
			if (item != 0 && item < 100) {
				add(item, amount);
			}
		}
		held = -1;
		heldPower = 0;
		refresh();
	}

	public void setAssign (string name) {
		droppedItem(name);
	}

	// Ends a drag; a power dragged off the bar leaves it.
	public void removePower (string name) {
		if (held >= 15 && ids[held] > 100) {
			subtract(held);
		}
		held = -1;
		heldPower = 0;
	}

	public void checkForInfo (string name) {
		int i = indexOf(name);
		if (i != -1) {
			info.text = ids[i] == 0 ? "" : ids[i] > 100 ? powerInfo[ids[i] - 101] : itemInfo[ids[i] - 1];
		}
		for (int s = 0; s < skills.Length; s++) {
			if (skills[s].name == name) {
				info.text = skillInfo[s];
			}
		}
	}

	public void checkPowerInfo (int id) {
		info.text = powerInfo[id - 101];
	}

	public void updateSkills () {
		refresh();
	}

	public void turnOnInventory () {
		show(true, true);
	}

	// resume false keeps time stopped, for the journal that opens instead.
	public void turnOffInventory (bool resume) {
		reopen = inventoryOn;
		show(false, !resume);
	}

	// After the journal: the inventory opens again if it was open, and play restarts unless paused.
	public void checkInventoryState () {
		show(reopen, reopen || locked);
	}

	public void lockInventory () {
		locked = true;
	}

	public void unlockInventory () {
		locked = false;
	}

	void show (bool on, bool stopTime) {
		inventoryOn = on;
		Time.timeScale = stopTime ? 0 : 1;
		GameObject player = GameObject.Find("Player");
		if (player != null) {
			player.BroadcastMessage(on ? "inInventory" : "leftInventory", SendMessageOptions.DontRequireReceiver);
		}
		refresh();
	}

	// Saves every slot, draws the window and hands the assign slots to the item bar.
	void refresh () {
		foreach (GUITexture t in GetComponentsInChildren<GUITexture>()) {
			t.enabled = inventoryOn || t.transform == transform;
		}
		foreach (GUIText t in GetComponentsInChildren<GUIText>()) {
			t.enabled = inventoryOn;
		}
		for (int i = 0; i < 21; i++) {
			PlayerPrefs.SetInt(key(i) + "Id" + saveNum, ids[i]);
			PlayerPrefs.SetInt(key(i) + "Amount" + saveNum, amounts[i]);
			GUITexture slot = i < 15 ? slots[i] : assigns[i - 15];
			slot.texture = ids[i] > 100 ? powers[ids[i] - 101].texture : ids[i] > 0 ? itemTextures[ids[i] - 1] : null;
			slot.GetComponentInChildren<GUIText>().text = amounts[i] > 1 ? amounts[i].ToString() : "";
			if (i >= 15) {
				itemBar.slots[i - 15].texture = slot.texture;
				itemBar.SendMessage("updateSlotId", new Vector3(i - 15, ids[i], amounts[i]));
			}
		}
		for (int p = 0; p < powers.Length; p++) {
			int rank = PlayerPrefs.GetInt((p < 5 ? "darkPowerRank" : "lightPowerRank") + saveNum);
			powers[p].enabled = inventoryOn && rank > p % 5;
		}
		foreach (GUITexture s in skills) {
			s.enabled = inventoryOn && PlayerPrefs.GetInt(s.name + saveNum) == 1;
		}
	}

	int indexOf (string name) {
		for (int i = 0; i < 21; i++) {
			if ((i < 15 ? slots[i] : assigns[i - 15]).name == name) {
				return i;
			}
		}
		return -1;
	}

	string key (int i) {
		return i < 15 ? "slot" + (i + 1) : "assign" + (i - 14);
	}

	public virtual float getDistanceTraveled () {
		return PlayerPrefs.GetFloat("playerX" + PlayerPrefs.GetInt("saveNum"));
	}
}
