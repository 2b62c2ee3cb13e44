// The journal: opened from the pause menu, it lists the quests reached and shows the chosen one's entries, and closes back to the pause menu.
using UnityEngine;
using Xunit;

public class JournalTest : GameTest
{
	static T Part<T>(GameObject parent, string name, float x, float y) where T : Component
	{
		var part = new GameObject(name, typeof(T));
		part.transform.parent = parent.transform;
		part.transform.localPosition = new Vector3(x, y, 1);
		return part.GetComponent<T>();
	}

	static GUITexture Button(GameObject parent, string name, float x, float y)
	{
		var button = Part<GUITexture>(parent, name, x, y);
		button.pixelInset = new Rect(0, 0, 64, 64);
		return button;
	}

	/// <summary>"GUI" with the pause menu, the journal button and the journal, as the game level holds them.</summary>
	static (GUITexture button, journalManager journal) Gui()
	{
		var gui = Make("GUI");
		// The journal before the pause menu, so that its Update, which reads the closing key, runs first.
		var journal = Part<journalManager>(gui, "journal", 0, 0);
		journal.gameObject.AddComponent<GUITexture>();
		journal.titles = new GUIText[14];
		for (int i = 0; i < journal.titles.Length; i++)
		{
			journal.titles[i] = Part<GUIText>(journal.gameObject, "title" + i, 0.2f, 0.8f - i * 0.05f);
			journal.titles[i].gameObject.AddComponent<journalInfo>();
		}
		journal.info = new[] { Part<GUIText>(journal.gameObject, "info0", 0.6f, 0.6f), Part<GUIText>(journal.gameObject, "info1", 0.6f, 0.3f), Part<GUIText>(journal.gameObject, "info2", 0.6f, 0.1f) };
		journal.darken = Part<GUITexture>(journal.gameObject, "darken", 0, 0);
		journal.closeButton = Button(journal.gameObject, "close", 0.9f, 0.9f);
		journal.closeButton.gameObject.AddComponent<closeJournal>();
		journal.itemIcon = Part<GUITexture>(journal.gameObject, "itemIcon", 0.8f, 0.2f);
		journal.itemInfo = Part<GUIText>(journal.gameObject, "itemInfo", 0.8f, 0.1f);
		journal.itemTextures = new Texture[11];
		journal.selector = Part<GUITexture>(journal.gameObject, "selector", 0.2f, 0.8f);

		var pause = Part<pauseManager>(gui, "pause", 0, 0);
		pause.resume = Part<GUITexture>(gui, "resume", 0.5f, 0.6f);
		pause.menu = Part<GUITexture>(gui, "menu", 0.5f, 0.5f);
		pause.quit = Part<GUITexture>(gui, "quit", 0.5f, 0.4f);
		pause.darken = Part<GUITexture>(gui, "darken", 0, 0);

		var button = Button(gui, "journalButton", 0.1f, 0.9f);
		button.gameObject.AddComponent<journalButton>().journal = journal.gameObject;
		return (button, journal);
	}

	[Fact]
	public void TheJournalOpensOnTheCurrentQuestAndCloses()
	{
		PlayerPrefs.SetInt("questNum0", 3);
		PlayerPrefs.SetInt("questStage0", 2);
		var (button, journal) = Gui();
		Step();
		Input.SetKey(KeyCode.Escape, true);
		Step();
		Input.SetKey(KeyCode.Escape, false);
		Assert.Equal(0f, Time.timeScale);

		MainMenu.Click(button);
		Assert.True(journal.titles[0].enabled);
		Assert.Equal("Elder of Wind", journal.titles[0].text);
		Assert.Equal("Elder of Agility", journal.titles[2].text);
		Assert.True(string.IsNullOrEmpty(journal.titles[3].text));
		Assert.StartsWith("The Elder of Wind gave me the dash", journal.info[0].text);
		Assert.StartsWith("I met the Elder of Wind", journal.info[1].text);

		Scenes.Press("key1down");
		Assert.StartsWith("He told me that I should seek another", journal.info[0].text);
		Assert.Equal(0.5f, journal.info[0].color.r);
		// A GUIText has no screen rectangle here, so the hover that GUILayer would send is sent by hand.
		journal.titles[2].gameObject.SendMessage("OnMouseEnter");
		Assert.StartsWith("The Elder of Agility gave me", journal.info[0].text);

		// Each close, by key1skill, p1power or the close button, leaves the game paused on the pause menu,
		// which neither moved with the journal's key1down and stick nor reads the key that closed it.
		var resume = GameObject.Find("GUI/resume").GetComponent<GUITexture>();
		Scenes.Press("key1skill");
		Assert.False(journal.titles[0].enabled);
		MainMenu.Click(button);
		Input.SetAxis("p1vertical", 1);
		Step();
		Input.SetAxis("p1vertical", 0);
		Step();
		Assert.StartsWith("The Elder of Agility gave me", journal.info[0].text);
		Scenes.Press("p1power");
		Assert.False(journal.titles[0].enabled);
		Assert.True(resume.enabled);
		MainMenu.Click(button);
		MainMenu.Click(journal.closeButton);
		Assert.False(journal.titles[0].enabled);
		Assert.False(journal.GetComponent<GUITexture>().enabled);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(resume.enabled);
		Assert.NotEqual("mainMenu", Application.loadedLevelName);

		Scenes.Press("key1skill");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(resume.enabled);
		Assert.Empty(Debug.errors);
	}
}
