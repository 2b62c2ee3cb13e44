// Learning a skill from an elder: elderManager spawns it, the talk runs through the dialogue box, learnElder teaches.
using UnityEngine;
using Xunit;

public class ElderTest : GameTest
{
	static readonly string[] lines = { "You survived the leap.", "Take the wind with you." };

	/// <summary>The Elder of Wind as its prefab holds it: the talking deer and, under it, the learnElder that teaches the dash.</summary>
	static GameObject ElderOfWind()
	{
		var elder = Scenes.Prefab("elderWind");
		elder.AddComponent<CharacterController>();
		elder.AddComponent<SphereCollider>().isTrigger = true;
		elder.GetComponent<SphereCollider>().radius = 3;
		elder.AddComponent<AudioSource>();
		elder.AddComponent<Renderer>();
		var animator = elder.AddComponent<elderAnimator>();
		animator.stand = animator.idle = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1) };
		var learn = new GameObject("learn", typeof(Renderer), typeof(ParticleSystem), typeof(AudioSource));
		learn.transform.parent = elder.transform;
		var skill = learn.AddComponent<learnElder>();
		skill.secondElder = true;
		skill.questId = 3;
		skill.questStage = 2;
		skill.learnText = Scenes.Prefab("learnText").AddComponent<GUIText>();
		skill.learnGUI = Scenes.Prefab("learnGUI").AddComponent<GUITexture>();
		skill.lightRay = Scenes.Prefab("lightray");
		skill.lightRay.AddComponent<Renderer>();
		var rayLight = new GameObject("rayLight", typeof(Light));
		rayLight.transform.parent = skill.lightRay.transform;
		skill.lightRay.AddComponent<lightrayfader>().rayLight = rayLight.GetComponent<Light>();
		var talker = elder.AddComponent<elderDeer>();
		talker.dialogue = lines;
		talker.learnObj = learn;
		return elder;
	}

	/// <summary>
	/// The level after the Old Hermit's quest (2, stage 3): the deer, the dialogue box and elderManager.
	/// A late deer is spawned only once the elder has started, as a networked game spawns its player.
	/// </summary>
	static (GameObject deer, GUIText box) Level(bool lateDeer = false)
	{
		PlayerPrefs.SetInt("questNum0", 2);
		PlayerPrefs.SetInt("questStage0", 3);
		Input.SetJoystickNames("pad");
		Scenes.GameGui();
		Scenes.Ground(0, 0);
		var deer = lateDeer ? null : Scenes.Deer();
		var box = Scenes.DialogueBox();
		var manager = Make("elderManager").AddComponent<elderManager>();
		manager.elders = new[] { ElderOfWind() };
		manager.spawnPoint = Make("elderSpawn");
		manager.spawnPoint.transform.position = new Vector3(3, 2, 0);
		if (lateDeer)
		{
			Step(2);
			deer = Scenes.Deer();
		}
		Seconds(4.5f);
		return (deer, box);
	}

	static float Walk(GameObject deer, int frames)
	{
		float x = deer.transform.position.x;
		Input.SetAxis("p1horizontal", 1);
		Step(frames);
		Input.SetAxis("p1horizontal", 0);
		Step();
		return deer.transform.position.x - x;
	}

	[Fact]
	public void TheElderTalksThenTeachesTheDashAndWritesTheQuest()
	{
		var (deer, box) = Level();
		Assert.Equal(3f, GameObject.Find("elderWind(Clone)").transform.position.x, 2);

		Scenes.Press("key1down");
		Assert.Equal(lines[0], box.text);
		Assert.Equal(0f, Walk(deer, 30));
		Scenes.Press("key1down");
		Assert.Equal(lines[1], box.text);
		Assert.Equal(0, PlayerPrefs.GetInt("dashPower0"));

		Scenes.Press("key1down");
		Assert.Equal("", box.text);
		Assert.Equal(1, PlayerPrefs.GetInt("dashPower0"));
		Assert.Equal(3, PlayerPrefs.GetInt("questNum0"));
		Assert.Equal(2, PlayerPrefs.GetInt("questStage0"));
		Assert.Equal("Learned Dash", GameObject.Find("learnText(Clone)").GetComponent<GUIText>().text);
		Assert.True(Walk(deer, 30) > 1);

		// An elder who has taught has nothing more to say.
		Scenes.Press("key1down");
		Assert.Equal("", box.text);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AnElderStartedBeforeThePlayerSpawnsStillTalksAndTeaches()
	{
		var (_, box) = Level(lateDeer: true);
		Scenes.Press("key1down");
		Assert.Equal(lines[0], box.text);
		Scenes.Press("key1down");
		Scenes.Press("key1down");
		Assert.Equal(1, PlayerPrefs.GetInt("dashPower0"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ATalkCutShortTeachesNothingAndCanStartAgain()
	{
		var (deer, box) = Level();
		Scenes.Press("key1down");
		Scenes.Press("key1skill");
		Assert.Equal("", box.text);
		Assert.Equal(0, PlayerPrefs.GetInt("dashPower0"));

		Scenes.Press("key1down");
		Assert.Equal(lines[0], box.text);
		Assert.Empty(Debug.errors);
	}
}
