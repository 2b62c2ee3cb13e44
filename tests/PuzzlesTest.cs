// Puzzles and objects: the urn pushed onto the event nodes and lit, the ice that melts, breakables, faders, triggers and the key prompt.
using UnityEngine;
using Xunit;

public class PuzzlesTest : GameTest
{
	/// <summary>
	/// Trigger box scaled 1 × 2 × 5 and centred at y = 1, so its bottom rests on the top (y = 0) of
	/// Ground(0, 0) and the urn's path crosses it.
	/// </summary>
	static GameObject Node(float x)
	{
		return Scenes.Box("node", new Vector3(x, 1, 0.5f), new Vector3(1, 2, 5), true, typeof(eventNode));
	}

	/// <summary>
	/// Urn tagged "triggerobject", with a capsule, a rigidbody and urnFire; its "fire" child starts
	/// inactive, so the lighting test can watch it switch on.
	/// </summary>
	static GameObject Urn(float x)
	{
		var urn = new GameObject("urn", typeof(CapsuleCollider), typeof(Rigidbody), typeof(urnFire));
		urn.tag = "triggerobject";
		urn.transform.position = new Vector3(x, 1, 0.5f);
		var fire = urn.GetComponent<urnFire>().fire = new GameObject("fire");
		fire.transform.parent = urn.transform;
		fire.SetActive(false);
		return urn;
	}

	[Fact]
	public void ThePushedUrnTouchesEveryNodeAndTheIceMelts()
	{
		Scenes.GameGui();
		Scenes.Ground(0, 0);
		var deer = Scenes.ReadyDeer(-4);
		deer.AddComponent<objectPusher>();
		var urn = Urn(0);
		var first = Node(6);
		var second = Node(12);
		var placeholder = new GameObject("placeholder");
		var finished = new GameObject("finished");
		finished.SetActive(false);
		var manager = new GameObject("event").AddComponent<eventManager>();
		manager.placeholderObject = placeholder;
		manager.finishedObject = finished;
		manager.objectsToDestroy = new[] { first, second };
		manager.activateDelay = 1;
		var ice = new GameObject("ice", typeof(Renderer), typeof(meltIce));
		ice.GetComponent<meltIce>().node = first;

		// The deer walks into the urn and pushes it; the urn's speed is held to 3.
		Input.SetAxis("p1horizontal", 1);
		Step(30);
		// After 30 frames of pushing, the test expects the urn's x velocity to be exactly 3, not
		// the deer's own speed.
		Assert.Equal(3f, urn.GetComponent<Rigidbody>().velocity.x);
		Input.SetAxis("p1horizontal", 0);
		// 2.2 s after letting go, the first node must be destroyed (Assert.False on a destroyed
		// object), the ice partly faded and the placeholder shown.
		Seconds(2.2f);
		Assert.False(first);
		Assert.True(ice.GetComponent<Renderer>().material.color.a < 1);
		Assert.True(placeholder.activeSelf);
		// Three seconds more: ice and second node destroyed, placeholder hidden, finished object
		// shown and the eventManager itself gone.
		Seconds(3);
		Assert.False(ice);
		Assert.False(second);
		Assert.False(placeholder.activeSelf);
		Assert.True(finished.activeSelf);
		Assert.False(manager);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AFireballLightsTheUrn()
	{
		Scenes.GameGui();
		Scenes.Ground(0, 0);
		var deer = Scenes.ReadyDeer(-4);
		var urn = Urn(0);
		// The fire power's shot, charging in front of the deer until the power button is let go.
		var fireball = new GameObject("fireball", typeof(CharacterController), typeof(Renderer), typeof(iceandfireball));
		// Trigger sphere of radius 1, parented to the deer at local (1.2, 0.5), so it sits in
		// front of the deer; each texture array holds a single entry.
		fireball.AddComponent<SphereCollider>().isTrigger = true;
		fireball.GetComponent<SphereCollider>().radius = 1;
		fireball.GetComponent<iceandfireball>().chargeTextures = new Texture[] { new Texture() };
		fireball.GetComponent<iceandfireball>().blastTextures = new Texture[] { new Texture() };
		fireball.transform.parent = deer.transform;
		fireball.transform.localPosition = new Vector3(1.2f, 0.5f, 0);
		Input.SetButton("p1power", true);
		// Ten frames with power held: the shot is still charging and the urn must stay unlit.
		Step(10);
		Assert.False(urn.GetComponent<urnFire>().fire.activeSelf);
		Input.SetButton("p1power", false);
		// Twenty frames after release the fireball is gone, the urn's fire is active and its
		// capsule height is expected to be 11.
		Step(20);
		Assert.False(fireball);
		Assert.True(urn.GetComponent<urnFire>().fire.activeSelf);
		Assert.Equal(11f, urn.GetComponent<CapsuleCollider>().height);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ADashBreaksTheCrateIntoOneDeathEffectAndItsLoot()
	{
		// Stored in the prefs before any of the level is built.
		PlayerPrefs.SetInt("dashPower0", 1);
		Scenes.GameGui();
		Scenes.Ground(0, 0);
		var deer = Scenes.ReadyDeer(-4);
		// Crate at x 0 between the deer at -4 and its run; 1.5 wide, 2 tall, trigger, tagged
		// "triggerobject" below.
		var crate = Scenes.Box("crate", new Vector3(0, 1, 0.5f), new Vector3(1.5f, 2, 5), true, typeof(Renderer), typeof(objectHealth));
		crate.tag = "triggerobject";
		var health = crate.GetComponent<objectHealth>();
		health.deathPrefab = Scenes.Prefab("smash");
		health.itemDrop = new[] { Scenes.Prefab("apple") };
		health.exactLimit = true;

		// Run right for 5 frames, press skill for one frame, keep running 12 frames, then stop and
		// wait 10.
		Input.SetAxis("p1horizontal", 1);
		Step(5);
		Input.SetButton("key1skill", true);
		Step();
		Input.SetButton("key1skill", false);
		Step(12);
		Input.SetAxis("p1horizontal", 0);
		Step(10);
		Assert.False(crate);
		// Scenes.Count counts live objects by name. One death effect and two apple clones are
		// expected from the single apple prefab with exactLimit set.
		Assert.Equal(1, Scenes.Count("smash(Clone)"));
		Assert.Equal(2, Scenes.Count("apple(Clone)"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ObjectsFadeInAndOutAndEndTheirLife()
	{
		// The ghost is non-looping with a 1 s start delay. The wisp keeps objectFader's defaults.
		// Smoke keeps objectLife's defaults, while blood sets completeDestroy.
		var ghost = new GameObject("ghost", typeof(Renderer), typeof(objectFader));
		ghost.GetComponent<objectFader>().canLoop = false;
		ghost.GetComponent<objectFader>().startDelay = 1;
		var wisp = new GameObject("wisp", typeof(Renderer), typeof(objectFader));
		var smoke = new GameObject("smoke", typeof(objectLife));
		var blood = new GameObject("blood", typeof(objectLife));
		blood.GetComponent<objectLife>().completeDestroy = true;
		System.Func<GameObject, float> alpha = o => o.GetComponent<Renderer>().material.color.a;

		// At 0.5 s the ghost's 1 s start delay has not passed, so alpha is still 0.
		Seconds(0.5f);
		Assert.Equal(0f, alpha(ghost));
		// At 2.1 s in total, the ghost's alpha is about 0.5, checked to one decimal.
		Seconds(1.6f);
		Assert.Equal(0.5f, alpha(ghost), 1);
		// After 4 s on screen it fades away; the looping one comes back.
		Seconds(5.5f);
		// At 7.6 s the non-looping ghost is destroyed, but the smoke is still active.
		Assert.False(ghost);
		Assert.True(smoke.activeSelf);
		// At 8.6 s the smoke is deactivated yet still exists, the blood (completeDestroy) is
		// destroyed, and the wisp's alpha is near 0.
		Seconds(1);
		Assert.False(smoke.activeSelf);
		Assert.False(blood);
		Assert.Equal(0f, alpha(wisp), 1);
		// Five seconds later the looping wisp has faded back in above 0.2.
		Seconds(5);
		Assert.True(alpha(wisp) > 0.2f);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TriggersSwitchThingsAndTheKeyPromptShowsUntilUsed()
	{
		Scenes.GameGui();
		Scenes.Ground(0, 0);
		// Deer at -6. Activator at -3 switches on the hidden bridge. The plate at 0 sends
		// "sendTheMessage" to the sender, which sends "startAnimation" to the gate. The 3-wide
		// sign at 4 owns the key prompt.
		var deer = Scenes.ReadyDeer(-6);
		var bridge = new GameObject("bridge");
		bridge.SetActive(false);
		var activator = Scenes.Box("activator", new Vector3(-3, 1, 0.5f), new Vector3(1, 2, 5), true, typeof(activateTrigger));
		activator.GetComponent<activateTrigger>().target = bridge;
		activator.GetComponent<activateTrigger>().activateOnEnter = true;
		var gate = new GameObject("gate", typeof(Animation), typeof(activateAnimation));
		var sender = new GameObject("sender", typeof(messageSender));
		sender.GetComponent<messageSender>().targetObject = gate;
		sender.GetComponent<messageSender>().message = "startAnimation";
		var plate = Scenes.Box("plate", new Vector3(0, 1, 0.5f), new Vector3(1, 2, 5), true, typeof(messageTrigger));
		plate.GetComponent<messageTrigger>().targetObject = sender;
		plate.GetComponent<messageTrigger>().message = "sendTheMessage";
		var sign = Scenes.Box("sign", new Vector3(4, 1, 0.5f), new Vector3(3, 2, 5), true, typeof(showKey));
		var key = sign.GetComponent<showKey>().key = new GameObject("key", typeof(Renderer));
		Step();
		// After one frame the prompt must already be hidden.
		Assert.False(key.GetComponent<Renderer>().enabled);

		// Walk holds the stick 30 frames, then releases it for 20, carrying the deer over the
		// activator and the plate.
		Scenes.Walk(1, 30);
		Assert.True(bridge.activeSelf);
		Assert.True(gate.GetComponent<Animation>().isPlaying);
		// A further 15-frame walk brings the deer into the sign's trigger, so the prompt shows.
		Scenes.Walk(1, 15);
		Assert.True(key.GetComponent<Renderer>().enabled);
		// Holding key1down for two frames hides the prompt again.
		Input.SetButton("key1down", true);
		Step(2);
		Input.SetButton("key1down", false);
		Assert.False(key.GetComponent<Renderer>().enabled);
		Assert.Empty(Debug.errors);
	}
}
