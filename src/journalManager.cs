/*
 * Shows a paused quest journal whose contents come from PlayerPrefs counters kept per save slot.
 * Start closes the journal and builds the per-quest text tables. turnOnJournal freezes time, fills
 * the title column newest-first from questNum and shows the entries for the selected title. While
 * the journal is open, Update moves a 1-based selectorPos between titles by stick or keys and
 * passes the selected title string to updateJournalInfo. updateJournalInfo maps that string to a
 * quest number for updateInfo, which fills the info lines and item area from questNum and
 * questStage. Closing runs turnOffJournal and then broadcasts a message for the inventory to
 * receive.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

/// <summary>
/// The journal stores no progress of its own. Each opening rereads questNum and questStage from
/// PlayerPrefs, so the view always matches what those keys hold at that moment.
/// </summary>
[Serializable]
public class journalManager : MonoBehaviour
{
    /// <summary>
    /// Title slots, newest quest first: titles[0] holds the latest quest reached. The selected slot
    /// is titles[selectorPos - 1], so the array needs a slot for each quest shown, up to fourteen.
    /// </summary>
    public GUIText[] titles;
    /// <summary>
    /// Entry lines for the selected quest. updateInfo clears and writes only info[0] to info[2],
    /// with info[0] holding the newest entry. updateJournalInfo moves info[1] and info[2] per
    /// quest, so at least three elements are needed.
    /// </summary>
    public GUIText[] info;
    public GUITexture darken;
    public GUITexture closeButton;
    /// <summary>
    /// itemIcon and itemInfo show the item tied to the selected quest and stage. updateInfo sets or
    /// clears the two together.
    /// </summary>
    public GUITexture itemIcon;
    public GUIText itemInfo;
    /// <summary>
    /// updateInfo indexes these by fixed numbers from 0 up to 10, so at least eleven textures must
    /// be assigned.
    /// </summary>
    public Texture[] itemTextures;
    /// <summary>
    /// Highlight bar that follows the selected title. It is hidden when the journal opens and
    /// appears only after the first move or key press.
    /// </summary>
    public GUITexture selector;
    /// <summary>
    /// True while the journal is shown; Update ignores all input while it is false.
    /// </summary>
    private bool journalOn;
    /// <summary>
    /// Quest titles in quest order: entry i is quest i + 1, the same number updateJournalInfo
    /// passes to updateInfo.
    /// </summary>
    private Array titleArray;
    /// <summary>
    /// oneArray to fourteenArray hold each quest's entries in the order they happen, stage 1 first.
    /// updateInfo writes them in reverse, so the latest entry lands in info[0].
    /// </summary>
    private Array oneArray;
    private Array twoArray;
    private Array threeArray;
    private Array fourArray;
    private Array fiveArray;
    private Array sixArray;
    private Array sevenArray;
    private Array eightArray;
    private Array nineArray;
    private Array tenArray;
    private Array elevenArray;
    private Array twelveArray;
    private Array thirteenArray;
    private Array fourteenArray;
    /// <summary>
    /// 1-based index of the selected title. Closing does not reset it, so the journal reopens on
    /// the same slot and the selector keeps its last height.
    /// </summary>
    private int selectorPos = 1;
    /// <summary>
    /// Edge flags for the analog axis. A move clears its flag, and the flag is set again only after
    /// the axis leaves that direction, so holding the stick moves one slot per push rather than one
    /// per frame.
    /// </summary>
    private bool canMoveUp = true;
    private bool canMoveDown = true;
    /// <summary>
    /// Save-slot number appended to every PlayerPrefs key read here; for example, saveNum 2 gives
    /// the keys questNum2 and questStage2.
    /// </summary>
    private int saveNum;

    public virtual void Start()
    {
        saveNum = PlayerPrefs.GetInt("saveNum");
        // Disables every element and clears its text, so the scene starts with the journal closed
        // regardless of how the elements were saved.
        turnOffJournal();
        // Must run before the first turnOnJournal, which reads titleArray whenever questNum is not
        // 0.
        compileText();
        // A missing key reads as 0. Raising it to 1 means the current quest shows at least its
        // first entry, because updateInfo writes questStage lines for it.
        if (PlayerPrefs.GetInt("questStage" + saveNum) == 0)
        {
            PlayerPrefs.SetInt("questStage" + saveNum, 1);
        }
    }

    public virtual void Update()
    {
        // Update runs every frame even while turnOnJournal holds Time.timeScale at 0, which is how
        // the paused journal still takes input.
        if (journalOn)
        {
            int questNum;
            // A negative axis moves the selection up, toward titles[0] and newer quests. When
            // selectorPos is already 1, the first push only shows the selector and refreshes the
            // entries.
            if (Input.GetAxis("p1vertical") < 0 && canMoveUp)
            {
                canMoveUp = false;
                selector.GetComponent<GUITexture>().enabled = true;
                if (selectorPos > 1)
                {
                    selectorPos--;
                    Vector3 selectorPosition = selector.transform.localPosition;
                    // The bar is placed 0.008 below the chosen title, in the title's local units;
                    // its x and z stay as they were.
                    selectorPosition.y = titles[selectorPos - 1].transform.localPosition.y - 0.008f;
                    selector.transform.localPosition = selectorPosition;
                }
                // This runs on every push, whether or not the selection moved, so the info lines
                // always match the highlighted title.
                updateJournalInfo(titles[selectorPos - 1].text);
            }
            // Re-arms the up move once the axis is centred or pushed the other way. At exactly 0,
            // both flags re-arm.
            if (Input.GetAxis("p1vertical") >= 0)
            {
                canMoveUp = true;
            }
            // A positive axis moves down toward older quests. The lower limit is reread from
            // questNum on each push, but within this class only turnOnJournal refills the title
            // texts.
            if (Input.GetAxis("p1vertical") > 0 && canMoveDown)
            {
                canMoveDown = false;
                questNum = PlayerPrefs.GetInt("questNum" + saveNum);
                selector.GetComponent<GUITexture>().enabled = true;
                // With questNum 3, selectorPos stops at 3, which is titles[2], the oldest of the
                // three quests.
                if (selectorPos < questNum)
                {
                    selectorPos++;
                    Vector3 selectorPosition = selector.transform.localPosition;
                    selectorPosition.y = titles[selectorPos - 1].transform.localPosition.y - 0.008f;
                    selector.transform.localPosition = selectorPosition;
                }
                updateJournalInfo(titles[selectorPos - 1].text);
            }
            if (Input.GetAxis("p1vertical") <= 0)
            {
                canMoveDown = true;
            }
            // key1jump and key1down step the selection like the axis, but GetButtonDown fires once
            // per press, so these branches need no edge flags.
            if (Input.GetButtonDown("key1jump"))
            {
                selector.GetComponent<GUITexture>().enabled = true;
                if (selectorPos > 1)
                {
                    selectorPos--;
                    Vector3 selectorPosition = selector.transform.localPosition;
                    selectorPosition.y = titles[selectorPos - 1].transform.localPosition.y - 0.008f;
                    selector.transform.localPosition = selectorPosition;
                }
                updateJournalInfo(titles[selectorPos - 1].text);
            }
            if (Input.GetButtonDown("key1down"))
            {
                selector.GetComponent<GUITexture>().enabled = true;
                questNum = PlayerPrefs.GetInt("questNum" + saveNum);
                if (selectorPos < questNum)
                {
                    selectorPos++;
                    Vector3 selectorPosition = selector.transform.localPosition;
                    selectorPosition.y = titles[selectorPos - 1].transform.localPosition.y - 0.008f;
                    selector.transform.localPosition = selectorPosition;
                }
                updateJournalInfo(titles[selectorPos - 1].text);
            }
            // Either button closes the journal through controllerClose, which broadcasts
            // checkInventoryState from the parent instead of turnOnInventory.
            if (Input.GetButtonDown("key1skill") || Input.GetButtonDown("p1power"))
            {
                controllerClose();
            }
        }
    }

    /// <summary>
    /// Closes the journal and broadcasts turnOnInventory to this object and its children only. No
    /// receiver is required, so the call does nothing if none handles it.
    /// </summary>
    public virtual void closedJournal()
    {
        turnOffJournal();
        BroadcastMessage("turnOnInventory", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Closes the journal, then sends checkInventoryState from the parent, so this object's
    /// siblings receive it as well as its own hierarchy.
    /// </summary>
    public virtual void controllerClose()
    {
        turnOffJournal();
        transform.parent.BroadcastMessage("checkInventoryState", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Opens the journal: pauses time, shows each element and fills titles and entries. The title
    /// fill must come before updateJournalInfo, because turnOffJournal set every title text to null
    /// and the selection is read back from those texts.
    /// </summary>
    public virtual void turnOnJournal()
    {
        journalOn = true;
        // The pause menu beside the journal reads no input while it is open.
        transform.parent.BroadcastMessage("pauseOff", SendMessageOptions.DontRequireReceiver);
        Time.timeScale = 0;
        int i = 0;
        while (i < titles.Length)
        {
            titles[i].enabled = true;
            i++;
        }
        int j = 0;
        while (j < info.Length)
        {
            info[j].enabled = true;
            j++;
        }
        closeButton.enabled = true;
        GetComponent<GUITexture>().enabled = true;
        darken.enabled = true;
        itemIcon.enabled = true;
        itemInfo.enabled = true;
        // The item area starts empty on each opening; updateInfo fills it again only for quests
        // and stages that show an item.
        itemInfo.text = String.Empty;
        itemIcon.texture = null;
        updateJournalTitles();
        // Shows the entries for whichever slot was selected when the journal last closed. With no
        // quests, titles[0] holds the intro title, which matches no name in updateJournalInfo, so
        // the intro text written by updateJournalTitles stays in place.
        updateJournalInfo(titles[selectorPos - 1].text);
    }

    /// <summary>
    /// Hides the journal and clears every title and info line. The cleared titles are why
    /// turnOnJournal must rebuild them before reading the selection.
    /// </summary>
    public virtual void turnOffJournal()
    {
        journalOn = false;
        // Sent to the parent and all its children; this is the counterpart of the pauseOff sent by
        // turnOnJournal.
        transform.parent.BroadcastMessage("pauseOn", SendMessageOptions.DontRequireReceiver);
        int i = 0;
        while (i < titles.Length)
        {
            titles[i].enabled = false;
            titles[i].text = null;
            i++;
        }
        int j = 0;
        while (j < info.Length)
        {
            info[j].enabled = false;
            info[j].text = null;
            j++;
        }
        darken.enabled = false;
        closeButton.enabled = false;
        itemIcon.enabled = false;
        itemInfo.enabled = false;
        GetComponent<GUITexture>().enabled = false;
        selector.GetComponent<GUITexture>().enabled = false;
    }

    /// <summary>
    /// Fills the title column from questNum, newest first. With questNum 3, the loop writes
    /// titleArray[0] to titles[2], titleArray[1] to titles[1] and titleArray[2] to titles[0], so
    /// the top slot holds the latest quest.
    /// </summary>
    public virtual void updateJournalTitles()
    {
        int questNum = PlayerPrefs.GetInt("questNum" + saveNum);
        // Clamped to fourteen, the number of entries in titleArray, so the loop never reads past
        // its end.
        if (questNum > 14)
        {
            questNum = 14;
        }
        if (questNum != 0)
        {
            int i = 0;
            while (i < questNum)
            {
                titles[questNum - i - 1].text = titleArray[i].ToString();
                i++;
            }
        }
        // Only the no-quest case goes on to the intro page below.
        if (questNum != 0)
        {
            return;
        }
        // With no quest yet, the first title slot and the first info line show an opening entry.
        // updateInfo never overwrites it, because this title matches no name in updateJournalInfo.
        titles[0].text = "Where Am I?";
        info[0].text = "I had a very strange dream last night, \nand this morning I woke up to the \nbiggest shock of my life. From what I \ncan tell, I\'m a deer. A four legged \ncreature of the woods. I do remember \nshooting that deer yesterday - \nalthough it seems like ages ago. \n\nI don\'t know how I am going to live \nthis way, but I\'m going to try to \nsurvive as best I can. I miss my family \nso much, I don\'t know if I\'ll ever see \nthem again.";
    }

    /// <summary>
    /// Maps a selected title string to its quest number, which is its position in titleArray plus
    /// one. It sets the heights of info[1] and info[2] for that quest, then fills them through
    /// updateInfo. Strings must match titleArray exactly; a string that matches none, such as the
    /// intro title or null, leaves every line unchanged. Because the names differ, at most one
    /// branch runs.
    /// </summary>
    public virtual void updateJournalInfo(string slotName)
    {
        // Heights are in the info lines' local units. info[0] is never moved here, only the two
        // lower lines.
        if (slotName == "Elder of Agility")
        {
            Vector3 vector = info[1].transform.localPosition;
            vector.y = 0.15f;
            info[1].transform.localPosition = vector;
            Vector3 localPosition = info[2].transform.localPosition;
            localPosition.y = -0.125f;
            info[2].transform.localPosition = localPosition;
            updateInfo(1);
        }
        if (slotName == "Old Hermit")
        {
            Vector3 localPosition2 = info[1].transform.localPosition;
            localPosition2.y = 0.25f;
            info[1].transform.localPosition = localPosition2;
            Vector3 localPosition3 = info[2].transform.localPosition;
            localPosition3.y = 0.125f;
            info[2].transform.localPosition = localPosition3;
            updateInfo(2);
        }
        if (slotName == "Elder of Wind")
        {
            Vector3 localPosition4 = info[1].transform.localPosition;
            localPosition4.y = 0.25f;
            info[1].transform.localPosition = localPosition4;
            Vector3 localPosition5 = info[2].transform.localPosition;
            localPosition5.y = 0.125f;
            info[2].transform.localPosition = localPosition5;
            updateInfo(3);
        }
        if (slotName == "Sad Woman")
        {
            Vector3 localPosition6 = info[1].transform.localPosition;
            localPosition6.y = 0.2f;
            info[1].transform.localPosition = localPosition6;
            Vector3 localPosition7 = info[2].transform.localPosition;
            localPosition7.y = 0.125f;
            info[2].transform.localPosition = localPosition7;
            updateInfo(4);
        }
        if (slotName == "Priest")
        {
            Vector3 localPosition8 = info[1].transform.localPosition;
            localPosition8.y = 0.2f;
            info[1].transform.localPosition = localPosition8;
            Vector3 localPosition9 = info[2].transform.localPosition;
            localPosition9.y = 0.125f;
            info[2].transform.localPosition = localPosition9;
            updateInfo(5);
        }
        // Both lines sit at 0.425, unlike the other quests, which place info[2] at 0.125 or
        // -0.125.
        if (slotName == "Steamboat Ghost")
        {
            Vector3 localPosition10 = info[1].transform.localPosition;
            localPosition10.y = 0.425f;
            info[1].transform.localPosition = localPosition10;
            Vector3 localPosition11 = info[2].transform.localPosition;
            localPosition11.y = 0.425f;
            info[2].transform.localPosition = localPosition11;
            updateInfo(6);
        }
        if (slotName == "Elder of Thunder")
        {
            Vector3 localPosition12 = info[1].transform.localPosition;
            localPosition12.y = 0.2f;
            info[1].transform.localPosition = localPosition12;
            Vector3 localPosition13 = info[2].transform.localPosition;
            localPosition13.y = 0.125f;
            info[2].transform.localPosition = localPosition13;
            updateInfo(7);
        }
        if (slotName == "Snapping Turtle Boss")
        {
            Vector3 localPosition14 = info[1].transform.localPosition;
            localPosition14.y = 0.15f;
            info[1].transform.localPosition = localPosition14;
            Vector3 localPosition15 = info[2].transform.localPosition;
            localPosition15.y = 0.125f;
            info[2].transform.localPosition = localPosition15;
            updateInfo(8);
        }
        if (slotName == "Which Witch")
        {
            Vector3 localPosition16 = info[1].transform.localPosition;
            localPosition16.y = 0.1f;
            info[1].transform.localPosition = localPosition16;
            Vector3 localPosition17 = info[2].transform.localPosition;
            localPosition17.y = 0.125f;
            info[2].transform.localPosition = localPosition17;
            updateInfo(9);
        }
        if (slotName == "Witch Sister")
        {
            Vector3 localPosition18 = info[1].transform.localPosition;
            localPosition18.y = 0.15f;
            info[1].transform.localPosition = localPosition18;
            Vector3 localPosition19 = info[2].transform.localPosition;
            localPosition19.y = 0.125f;
            info[2].transform.localPosition = localPosition19;
            updateInfo(10);
        }
        if (slotName == "Submariner")
        {
            Vector3 localPosition20 = info[1].transform.localPosition;
            localPosition20.y = 0.2f;
            info[1].transform.localPosition = localPosition20;
            Vector3 localPosition21 = info[2].transform.localPosition;
            localPosition21.y = 0.125f;
            info[2].transform.localPosition = localPosition21;
            updateInfo(11);
        }
        // info[1] goes below the origin here, at -0.05, while info[2] stays at 0.125.
        if (slotName == "Elder of Strength")
        {
            Vector3 localPosition22 = info[1].transform.localPosition;
            localPosition22.y = -0.05f;
            info[1].transform.localPosition = localPosition22;
            Vector3 localPosition23 = info[2].transform.localPosition;
            localPosition23.y = 0.125f;
            info[2].transform.localPosition = localPosition23;
            updateInfo(12);
        }
        if (slotName == "Eagle")
        {
            Vector3 localPosition24 = info[1].transform.localPosition;
            localPosition24.y = 0.425f;
            info[1].transform.localPosition = localPosition24;
            Vector3 localPosition25 = info[2].transform.localPosition;
            localPosition25.y = 0.125f;
            info[2].transform.localPosition = localPosition25;
            updateInfo(13);
        }
        // The last quest moves neither line, so info[1] and info[2] keep the heights left by the
        // previously shown quest.
        if (slotName == "Hunter Friend")
        {
            updateInfo(14);
        }
    }

    /// <summary>
    /// Fills info[0] to info[2] and the item area for one quest number from 1 to 14 by comparing it
    /// with the saved questNum and questStage. A finished quest writes all its entries; the current
    /// quest writes only questStage entries, so its log grows one line per stage. Both loops write
    /// in reverse, putting the latest entry in info[0]. Any other quest number leaves the lines
    /// cleared.
    /// </summary>
    public virtual void updateInfo(int quest)
    {
        // Only the first three lines are cleared and written; twoArray and sixArray fill all
        // three.
        info[0].text = null;
        info[1].text = null;
        info[2].text = null;
        // questStage counts the entries reached in the current quest. It must not exceed that
        // quest's array length or the number of info lines, because both are indexed from it.
        int questStage = PlayerPrefs.GetInt("questStage" + saveNum);
        int questNum = PlayerPrefs.GetInt("questNum" + saveNum);
        int i = 0;
        if (quest == 1)
        {
            itemIcon.texture = null;
            itemInfo.text = String.Empty;
            // questNum is the count of quests reached; a quest below that count is finished and drawn
            // grey, while the quest equal to the count is the current one and drawn white. Quests
            // past the count draw nothing beyond the cleared lines.
            if (questNum > quest)
            {
                // Only info[0] gets the grey or white colour here; info[1] and info[2] keep
                // whatever colour they already had.
                info[0].color = new Vector4(0.5f, 0.5f, 0.5f, 1f);
                i = 0;
                while (i < oneArray.length)
                {
                    // Reverse write: for a two-entry array, entry 0 goes to info[1] and entry 1
                    // goes to info[0].
                    info[oneArray.length - i - 1].text = oneArray[i].ToString();
                    i++;
                }
            }
            if (questNum == quest)
            {
                info[0].color = new Vector4(1f, 1f, 1f, 1f);
                i = 0;
                while (i < questStage)
                {
                    // Same reverse order, bounded by the stage. At stage 1 only entry 0 is
                    // written, to info[0]; at stage 2 entry 0 moves to info[1] and entry 1 takes
                    // info[0].
                    info[questStage - i - 1].text = oneArray[i].ToString();
                    i++;
                }
            }
        }
        if (quest == 2)
        {
            if (questNum > quest)
            {
                info[0].color = new Vector4(0.5f, 0.5f, 0.5f, 1f);
                i = 0;
                while (i < twoArray.length)
                {
                    // The clear sits inside the loop, so it repeats for each entry with the same
                    // result as clearing once.
                    itemIcon.texture = null;
                    itemInfo.text = String.Empty;
                    info[twoArray.length - i - 1].text = twoArray[i].ToString();
                    i++;
                }
            }
            if (questNum == quest)
            {
                info[0].color = new Vector4(1f, 1f, 1f, 1f);
                i = 0;
                while (i < questStage)
                {
                    // The monocle shows only at stage 2; at stage 3 the item area is cleared
                    // again.
                    if (questStage == 2)
                    {
                        itemIcon.texture = itemTextures[0];
                        itemInfo.text = "Old Man\'s Monocle";
                    }
                    else
                    {
                        itemIcon.texture = null;
                        itemInfo.text = String.Empty;
                    }
                    info[questStage - i - 1].text = twoArray[i].ToString();
                    i++;
                }
            }
        }
        if (quest == 3)
        {
            itemIcon.texture = null;
            itemInfo.text = String.Empty;
            if (questNum > quest)
            {
                info[0].color = new Vector4(0.5f, 0.5f, 0.5f, 1f);
                i = 0;
                while (i < threeArray.length)
                {
                    info[threeArray.length - i - 1].text = threeArray[i].ToString();
                    i++;
                }
            }
            if (questNum == quest)
            {
                info[0].color = new Vector4(1f, 1f, 1f, 1f);
                i = 0;
                while (i < questStage)
                {
                    info[questStage - i - 1].text = threeArray[i].ToString();
                    i++;
                }
            }
        }
        if (quest == 4)
        {
            // Quests 4, 5, 10, 11 and 13 follow one pattern: a finished quest shows its item,
            // while the current quest shows it only once questStage passes 1.
            if (questNum > quest)
            {
                itemIcon.texture = itemTextures[1];
                itemInfo.text = "Relic 1";
                info[0].color = new Vector4(0.5f, 0.5f, 0.5f, 1f);
                i = 0;
                while (i < fourArray.length)
                {
                    info[fourArray.length - i - 1].text = fourArray[i].ToString();
                    i++;
                }
            }
            if (questNum == quest)
            {
                if (questStage > 1)
                {
                    itemIcon.texture = itemTextures[1];
                    itemInfo.text = "Relic 1";
                }
                else
                {
                    itemIcon.texture = null;
                    itemInfo.text = String.Empty;
                }
                info[0].color = new Vector4(1f, 1f, 1f, 1f);
                i = 0;
                while (i < questStage)
                {
                    info[questStage - i - 1].text = fourArray[i].ToString();
                    i++;
                }
            }
        }
        if (quest == 5)
        {
            if (questNum > quest)
            {
                itemIcon.texture = itemTextures[2];
                itemInfo.text = "Priest\'s Cross";
                info[0].color = new Vector4(0.5f, 0.5f, 0.5f, 1f);
                i = 0;
                while (i < fiveArray.length)
                {
                    info[fiveArray.length - i - 1].text = fiveArray[i].ToString();
                    i++;
                }
            }
            if (questNum == quest)
            {
                if (questStage > 1)
                {
                    itemIcon.texture = itemTextures[2];
                    itemInfo.text = "Priest\'s Cross";
                }
                else
                {
                    itemIcon.texture = null;
                    itemInfo.text = String.Empty;
                }
                info[0].color = new Vector4(1f, 1f, 1f, 1f);
                i = 0;
                while (i < questStage)
                {
                    info[questStage - i - 1].text = fiveArray[i].ToString();
                    i++;
                }
            }
        }
        // Quest 6 changes its item by stage: none at stage 1, the family picture at stage 2, and
        // Relic 2 from stage 3 on and once finished. A stage of 0 sets no item.
        if (quest == 6)
        {
            if (questNum > quest)
            {
                itemIcon.texture = itemTextures[4];
                itemInfo.text = "Relic 2";
                info[0].color = new Vector4(0.5f, 0.5f, 0.5f, 1f);
                i = 0;
                while (i < sixArray.length)
                {
                    info[sixArray.length - i - 1].text = sixArray[i].ToString();
                    i++;
                }
            }
            if (questNum == quest)
            {
                if (questStage == 1)
                {
                    itemInfo.text = String.Empty;
                    itemIcon.texture = null;
                }
                if (questStage == 2)
                {
                    itemInfo.text = "Family Picture";
                    itemIcon.texture = itemTextures[3];
                }
                if (questStage > 2)
                {
                    itemInfo.text = "Relic 2";
                    itemIcon.texture = itemTextures[4];
                }
                info[0].color = new Vector4(1f, 1f, 1f, 1f);
                i = 0;
                while (i < questStage)
                {
                    info[questStage - i - 1].text = sixArray[i].ToString();
                    i++;
                }
            }
        }
        if (quest == 7)
        {
            itemIcon.texture = null;
            itemInfo.text = String.Empty;
            if (questNum > quest)
            {
                info[0].color = new Vector4(0.5f, 0.5f, 0.5f, 1f);
                i = 0;
                while (i < sevenArray.length)
                {
                    info[sevenArray.length - i - 1].text = sevenArray[i].ToString();
                    i++;
                }
            }
            if (questNum == quest)
            {
                info[0].color = new Vector4(1f, 1f, 1f, 1f);
                i = 0;
                while (i < questStage)
                {
                    info[questStage - i - 1].text = sevenArray[i].ToString();
                    i++;
                }
            }
        }
        // Quest 8 shows Relic 3 in every state, because it is set before the finished and current
        // checks.
        if (quest == 8)
        {
            itemIcon.texture = itemTextures[5];
            itemInfo.text = "Relic 3";
            if (questNum > quest)
            {
                info[0].color = new Vector4(0.5f, 0.5f, 0.5f, 1f);
                i = 0;
                while (i < eightArray.length)
                {
                    info[eightArray.length - i - 1].text = eightArray[i].ToString();
                    i++;
                }
            }
            if (questNum == quest)
            {
                info[0].color = new Vector4(1f, 1f, 1f, 1f);
                i = 0;
                while (i < questStage)
                {
                    info[questStage - i - 1].text = eightArray[i].ToString();
                    i++;
                }
            }
        }
        // Quest 9 shows an item only while current: Hemlock Bark at stage 1 and the key at any
        // other stage. A finished quest 9 clears the item area.
        if (quest == 9)
        {
            if (questNum > quest)
            {
                itemIcon.texture = null;
                itemInfo.text = String.Empty;
                info[0].color = new Vector4(0.5f, 0.5f, 0.5f, 1f);
                i = 0;
                while (i < nineArray.length)
                {
                    info[nineArray.length - i - 1].text = nineArray[i].ToString();
                    i++;
                }
            }
            if (questNum == quest)
            {
                if (questStage == 1)
                {
                    itemIcon.texture = itemTextures[6];
                    itemInfo.text = "Hemlock Bark";
                }
                else
                {
                    itemIcon.texture = itemTextures[7];
                    itemInfo.text = "Witch Hovel Key";
                }
                info[0].color = new Vector4(1f, 1f, 1f, 1f);
                i = 0;
                while (i < questStage)
                {
                    info[questStage - i - 1].text = nineArray[i].ToString();
                    i++;
                }
            }
        }
        if (quest == 10)
        {
            if (questNum > quest)
            {
                itemIcon.texture = itemTextures[8];
                itemInfo.text = "Relic 4";
                info[0].color = new Vector4(0.5f, 0.5f, 0.5f, 1f);
                i = 0;
                while (i < tenArray.length)
                {
                    info[tenArray.length - i - 1].text = tenArray[i].ToString();
                    i++;
                }
            }
            if (questNum == quest)
            {
                if (questStage > 1)
                {
                    itemIcon.texture = itemTextures[8];
                    itemInfo.text = "Relic 4";
                }
                else
                {
                    itemIcon.texture = null;
                    itemInfo.text = String.Empty;
                }
                info[0].color = new Vector4(1f, 1f, 1f, 1f);
                i = 0;
                while (i < questStage)
                {
                    info[questStage - i - 1].text = tenArray[i].ToString();
                    i++;
                }
            }
        }
        if (quest == 11)
        {
            if (questNum > quest)
            {
                itemIcon.texture = itemTextures[9];
                itemInfo.text = "Relic 5";
                info[0].color = new Vector4(0.5f, 0.5f, 0.5f, 1f);
                i = 0;
                while (i < elevenArray.length)
                {
                    info[elevenArray.length - i - 1].text = elevenArray[i].ToString();
                    i++;
                }
            }
            if (questNum == quest)
            {
                if (questStage > 1)
                {
                    itemIcon.texture = itemTextures[9];
                    itemInfo.text = "Relic 5";
                }
                else
                {
                    itemIcon.texture = null;
                    itemInfo.text = String.Empty;
                }
                info[0].color = new Vector4(1f, 1f, 1f, 1f);
                i = 0;
                while (i < questStage)
                {
                    info[questStage - i - 1].text = elevenArray[i].ToString();
                    i++;
                }
            }
        }
        if (quest == 12)
        {
            itemIcon.texture = null;
            itemInfo.text = String.Empty;
            if (questNum > quest)
            {
                info[0].color = new Vector4(0.5f, 0.5f, 0.5f, 1f);
                i = 0;
                while (i < twelveArray.length)
                {
                    info[twelveArray.length - i - 1].text = twelveArray[i].ToString();
                    i++;
                }
            }
            if (questNum == quest)
            {
                info[0].color = new Vector4(1f, 1f, 1f, 1f);
                i = 0;
                while (i < questStage)
                {
                    info[questStage - i - 1].text = twelveArray[i].ToString();
                    i++;
                }
            }
        }
        if (quest == 13)
        {
            if (questNum > quest)
            {
                itemIcon.texture = itemTextures[10];
                itemInfo.text = "Relic 6";
                info[0].color = new Vector4(0.5f, 0.5f, 0.5f, 1f);
                i = 0;
                while (i < thirteenArray.length)
                {
                    info[thirteenArray.length - i - 1].text = thirteenArray[i].ToString();
                    i++;
                }
            }
            if (questNum == quest)
            {
                if (questStage > 1)
                {
                    itemIcon.texture = itemTextures[10];
                    itemInfo.text = "Relic 6";
                }
                else
                {
                    itemIcon.texture = null;
                    itemInfo.text = String.Empty;
                }
                info[0].color = new Vector4(1f, 1f, 1f, 1f);
                i = 0;
                while (i < questStage)
                {
                    info[questStage - i - 1].text = thirteenArray[i].ToString();
                    i++;
                }
            }
        }
        if (quest == 14)
        {
            itemIcon.texture = null;
            itemInfo.text = String.Empty;
            if (questNum > quest)
            {
                info[0].color = new Vector4(0.5f, 0.5f, 0.5f, 1f);
                i = 0;
                while (i < fourteenArray.length)
                {
                    info[fourteenArray.length - i - 1].text = fourteenArray[i].ToString();
                    i++;
                }
            }
            if (questNum == quest)
            {
                info[0].color = new Vector4(1f, 1f, 1f, 1f);
                i = 0;
                while (i < questStage)
                {
                    info[questStage - i - 1].text = fourteenArray[i].ToString();
                    i++;
                }
            }
        }
    }

    /// <summary>
    /// Builds every text table; Start calls it once and nothing here changes the tables afterwards.
    /// Line breaks are written into the strings as \n, so each entry's layout is fixed by its text.
    /// </summary>
    public virtual void compileText()
    {
        // The order here sets the quest numbers: position i is quest i + 1, and
        // updateJournalTitles shows the first questNum titles.
        titleArray = new Array(new object[] {"Elder of Agility", "Old Hermit", "Elder of Wind", "Sad Woman", "Priest", "Steamboat Ghost", "Elder of Thunder", "Snapping Turtle Boss", "Which Witch", "Witch Sister", "Submariner", "Elder of Strength", "Eagle", "Hunter Friend"});
        oneArray = new Array(new object[] {"What happened? Why am I a deer?", "The Elder of Agility gave me the skill \nof double jump and told me about the \nten statues. In order to harnass the \npowers held by the statues, I must \nsolve the puzzles."});
        twoArray = new Array(new object[] {"I met an old man in the woods, \nhe asked me to find his lost monocle. ", "I found the old man\'s monocle. I\nshould return it to him.", "He told me that I should seek another \nElder deer in the cliffs, and he gave \nme a toadstool to use."});
        threeArray = new Array(new object[] {"I met the Elder of Wind and he told \nme to make an impossible jump. He \nsaid to return to him after I survived, \nthat is, if I do survive.", "The Elder of Wind gave me the dash \nskill. I can use it to break rocks, \nhurt enemies, and make longer jumps."});
        fourArray = new Array(new object[] {"A sad woman told me the story about \nhow her husband died in a Steamboat \naccident. Her kids are becoming sick \nbecause she doesn\'t have money to \nbuy medicine. I told her I would help \nher find some witch hazel.", "For returning to her with the witch \nhazel, she gave me a relic that her \nhusband had owned. I\'m not sure what \nit does."});
        fiveArray = new Array(new object[] {"I met a priest in the swamp. He \nseemed upset that noone comes to \nchurch anymore, especially on \nSundays. He asked if I might be able \nto bring some new followers to his \nchurch.", "I returned to the church with \nsomeone who seems interested in \njoining. The Priest gave me a cross to \nprotect me against dark creatures."});
        // sixArray's second and third entries are a single space, so at stages 2 and 3 they show
        // as blank lines while the first entry moves down a line each stage.
        sixArray = new Array(new object[] {"I told the woman that I had met \nearlier that I had seen what I think \nwas her husband. She told me that \nher children are well again, that made \nme feel pretty good about myself. She \ngave me a picture to show her \nhusband, if I venture back to that \nSteamboat again.", " ", " "});
        sevenArray = new Array("I met the Elder of Thunder, and he \ntells me about a large Snapping \nTurtle, hidden deep in the caves. This \nturtle holds another one of these \nrelics, but according to the Elder, he\'s \nvery grumpy about it. He tells me to \nreturn after defeating the turtle, and \nhe will give me something useful. \nBefore I left, he gave me the skill to \npound my hooves into the ground with \nthunderous force.");
        eightArray = new Array(new object[] {"I was able to defeat the large snapping \nturtle, which was absolutely \nfrightening. I\'m unsure how a turtle \ncould grow to that size, I\'ve never \nseen anything like it in my life! I should \nfind the Elder of Thunder again and \nshow him this relic that the turtle \npossessed.", "I showed the Elder of Thunder the \nrelic I got from defeating the large \nsnapping turtle. He gave me hemlock \nbark in return, and told me to find a \ndark witch named Matilda."});
        nineArray = new Array(new object[] {"Matilda keeps trying to attack me.\nMaybe if I keep bugging her long\nenough, she\'ll give up.", "The dark witch, Matilda gave me a key\nto her sister\'s tree hut. She says that\nher sister Ursula might have\nsomething special for me. She loves\nDeer, so I\'m hoping for special\ntreatment this time."});
        tenArray = new Array(new object[] {"Ursula is a very nice witch. She has\nbeen having trouble with skunks\naround her tree hovel, so I\'m going to\nhelp her remove them at once and\nreturn to her.", "I made it a skunk free zone around her\nhovel. Ursula was very pleased. She\ngave me another relic! I now have 4 of\nthese things. Still no idea what they\ndo, or why I\'m looking for them."});
        elevenArray = new Array(new object[] {"I encountered a diver at the bottom of\n\tthe lake. He was having trouble with\nthis contraption he made. I will try to\nhelp him get it back up to the surface.", "I helped the diver get his contraption\nback to the surface. In return, he gave\nme another relic. Hopefully I\'ll be able\nto make sense of all these relics soon."});
        twelveArray = new Array(new object[] {"The Elder of Strength alerted me\nabout a group of deer that is trapped\nhigh in the snowy mountains. I must\ngo rescue them, or die trying.", "I found a way to help them out of that\npredicament. Unfortrunately a few did\nnot survive. I returned to the Elder of\nStrength, and he gave me the Piercing\nAntler skill. It will make me stronger\nthan I was before. He said that I will\nbe needing this. As I get closer to\nfulfilling the prophecy. He told me to\nbe watching the skies...."});
        // thirteenArray ends with a single-space entry and fourteenArray holds only such entries,
        // so those lines show blank.
        thirteenArray = new Array(new object[] {"I defeated the eagle and received what\nappears to be the last relic. I wonder\nwhat happens when I place it in the\naltar.", " "});
        fourteenArray = new Array(new object[] {" ", " "});
    }

}
