/*
 * Checks that objectNetUpdate copies an owner's state to a non-owned copy by passing a BitStream
 * from one to the other. Sync sends a single update and Run sends one per frame. The tests cover a
 * patrolling hunter, a frog replayed on a client from recorded server updates, a deer pushing a
 * crate, a lunge at an object without a view, and a partner joining later.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NetworkSyncTest : GameTest
{
	/// <summary>A networked hunter prefab: its body, hit box, sprite, sound, view, sync script, health, AI and animator.</summary>
	public static GameObject Hunter()
	{
		var hunter = Scenes.Prefab("Hunter");
		hunter.tag = "Enemy";
		hunter.AddComponent<CharacterController>();
		hunter.AddComponent<BoxCollider>().isTrigger = true;
		hunter.AddComponent<Renderer>();
		hunter.AddComponent<AudioSource>();
		hunter.AddComponent<NetworkView>();
		hunter.AddComponent<objectNetUpdate>();
		var health = hunter.AddComponent<enemyHealth>();
		health.canHurt = true;
		health.healthAmount = 5;
		health.hurtMaterial = new Material();
		health.bloodAnimation = Scenes.Prefab("blood");
		health.deathAnimation = Scenes.Prefab("death");
		var ai = hunter.AddComponent<hunterBehavior>();
		ai.bullet = Scenes.Prefab("bullet");
		ai.bullet.AddComponent<Rigidbody>().useGravity = false;
		ai.firePosition = new GameObject("firePosition");
		ai.firePosition.transform.parent = hunter.transform;
		var anim = hunter.AddComponent<hunterAnimator>();
		anim.walkTextures = Scenes.Blank(4);
		anim.runTextures = Scenes.Blank(4);
		anim.jumpTextures = Scenes.Blank(4);
		anim.attackTextures = Scenes.Blank(7);
		anim.idleTextures = Scenes.Blank(4);
		return hunter;
	}

	/// <summary>One network update: the owner writes its stream, which is turned round and read by the copy.</summary>
	static void Sync(GameObject owner, GameObject copy)
	{
		var stream = new BitStream();
		// The owner writes into the stream first. Setting isWriting to false then makes the same
		// stream readable by the copy.
		owner.GetComponent<objectNetUpdate>().OnSerializeNetworkView(stream, new NetworkMessageInfo());
		stream.isWriting = false;
		copy.GetComponent<objectNetUpdate>().OnSerializeNetworkView(stream, new NetworkMessageInfo());
	}

	static void Run(GameObject owner, GameObject copy, float seconds)
	{
		// Run makes one Step and one Sync per frame, seconds * 60 times. For example, 0.5 s gives
		// 30 frames.
		for (int i = 0; i < seconds * 60; i++)
		{
			Step();
			Sync(owner, copy);
		}
	}

	[Fact]
	public void AHuntersCopyWalksWhereItsOwnerPatrolsAndPlaysItsWalkFrames()
	{
		Network.peerType = NetworkPeerType.Server;
		Scenes.Ground(0, 0);
		var prefab = Hunter();
		var owner = (GameObject)Object.Instantiate(prefab, new Vector3(0, 1, 0.5f), Quaternion.identity);
		var copy = (GameObject)Object.Instantiate(prefab, new Vector3(0, 1, 0.5f), Quaternion.identity);
		// With isMine false, the copy is expected to drop its own AI and follow only the synced
		// stream.
		copy.GetComponent<NetworkView>().isMine = false;

		Run(owner, copy, 0.5f);
		Assert.False(copy.GetComponent<hunterBehavior>().enabled);
		var walk = prefab.GetComponent<hunterAnimator>().walkTextures;
		// The owner is stepped one frame at a time, for at most 600 frames, until it walks left
		// faster than 2 units a second.
		for (int i = 0; i < 600 && owner.GetComponent<CharacterController>().velocity.x > -2; i++) Run(owner, copy, 1 / 60f);
		Run(owner, copy, 0.5f);

		Assert.Equal(owner.transform.position, copy.transform.position);
		// A negative x scale shows that the copy faces left, as its owner does.
		Assert.True(copy.transform.localScale.x < 0);
		Assert.Contains(copy.GetComponent<Renderer>().material.mainTexture, walk);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void OnAClientAPoisonFrogsCopyShowsTheRiseAndFallFramesOfItsOwnersHop()
	{
		Network.peerType = NetworkPeerType.Server;
		Scenes.Ground(0, 0);
		var prefab = Scenes.Prefab("PoisonFrog");
		prefab.AddComponent<CharacterController>();
		prefab.AddComponent<Renderer>();
		prefab.AddComponent<AudioSource>();
		prefab.AddComponent<NetworkView>();
		prefab.AddComponent<objectNetUpdate>();
		var frames = prefab.AddComponent<poisonFrog>().jumpTextures = Scenes.Blank(4);
		var owner = Creatures.Spawn(prefab, 0);
		// The server's frog hops; its updates are kept to reach the client's copy.
		var updates = new System.Collections.Generic.List<BitStream>();
		// The server's frog runs for 300 frames, and a stream is recorded and turned to reading on
		// each one.
		for (int i = 0; i < 5 * 60; i++)
		{
			Step();
			var stream = new BitStream();
			owner.GetComponent<objectNetUpdate>().OnSerializeNetworkView(stream, new NetworkMessageInfo());
			stream.isWriting = false;
			updates.Add(stream);
		}

		// The peer type is switched to client and the owner is removed, so only the copy is left
		// to read the recorded updates.
		Network.peerType = NetworkPeerType.Client;
		Object.Destroy(owner);
		var copy = Creatures.Spawn(prefab, 0);
		copy.GetComponent<NetworkView>().isMine = false;
		var shown = new System.Collections.Generic.HashSet<Texture>();
		foreach (var stream in updates)
		{
			Step();
			copy.GetComponent<objectNetUpdate>().OnSerializeNetworkView(stream, new NetworkMessageInfo());
			shown.Add(copy.GetComponent<Renderer>().material.mainTexture);
		}
		// Assert.Subset takes the superset first, so each of the four jump frames must have been
		// shown at some point.
		Assert.Subset(shown, new System.Collections.Generic.HashSet<Texture>(frames));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void OnTheServerThePartnersDeerPushesACrateByItsSyncedVelocity()
	{
		Network.peerType = NetworkPeerType.Server;
		Input.SetJoystickNames("pad");
		Scenes.GameGui();
		Scenes.Ground(0, 0);
		var owner = Scenes.Deer(0);
		var copy = Scenes.Deer(0);
		foreach (var deer in new[] { owner, copy })
		{
			deer.AddComponent<NetworkView>();
			deer.AddComponent<objectNetUpdate>();
			deer.AddComponent<objectPusher>();
		}
		copy.GetComponent<NetworkView>().isMine = false;
		var crate = new GameObject("crate", typeof(BoxCollider), typeof(Rigidbody));
		crate.tag = "triggerobject";
		// The crate is a trigger without gravity placed at x 4, so only objectPusher can move it.
		crate.GetComponent<BoxCollider>().isTrigger = true;
		crate.GetComponent<Rigidbody>().useGravity = false;
		crate.transform.position = new Vector3(4, 1, 0.5f);

		Run(owner, copy, 4.5f);
		Assert.False(copy.GetComponent<playerControls>().enabled);
		Input.SetAxis("p1horizontal", 1);
		Run(owner, copy, 0.5f);

		Assert.Equal(owner.transform.position, copy.transform.position);
		// The crate's x velocity must be exactly 4, and the crate must have moved past x 4.
		Assert.Equal(4, crate.GetComponent<Rigidbody>().velocity.x);
		Assert.True(crate.transform.position.x > 4);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void OnAClientTheDeersLungeAtACreatureWithoutAViewRaisesNoError()
	{
		Network.peerType = NetworkPeerType.Client;
		Input.SetJoystickNames("pad");
		Scenes.GameGui();
		Scenes.Ground(0, 0);
		var deer = Scenes.Deer(0);
		deer.AddComponent<NetworkView>();
		// The rock is tagged Enemy but has no NetworkView, and the lunge at it must log no error.
		var rock = Scenes.Box("rock", new Vector3(1.5f, 1, 0.5f), new Vector3(1, 2, 2), true);
		rock.tag = "Enemy";
		Seconds(4.5f);

		Creatures.Lunge(deer, rock);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void APartnersDeerJoiningLaterLeavesThisMachinesLuckAndSpikesFlag()
	{
		Network.peerType = NetworkPeerType.Server;
		Input.SetJoystickNames("pad");
		Scenes.GameGui();
		Scenes.Ground(0, 0);
		Scenes.Deer(0).AddComponent<NetworkView>();
		Seconds(4.5f);
		// This machine's deer has a clover's luck and was killed in spikes.
		PlayerPrefs.SetInt("luck0", 3);
		PlayerPrefs.SetInt("killedInSpikes0", 1);

		var copy = Scenes.Deer(4);
		copy.AddComponent<NetworkView>().isMine = false;
		Seconds(4.5f);
		Assert.False(copy.GetComponent<playerControls>().enabled);
		Assert.Equal(3, PlayerPrefs.GetInt("luck0"));
		Assert.Equal(1, PlayerPrefs.GetInt("killedInSpikes0"));
		Assert.Empty(Debug.errors);
	}
}
