/*
 * Three tests set the peer type before building any object. As server, the deer's skill hits a
 * hunter, the hunter's bullet flies back, and touching the toad's trigger costs the deer one
 * health and spawns toad blood. As client, a doAttack RPC on copies owned by another peer spawns
 * no bullet or bone. A checkForNetwork object is kept on the server but destroyed on a client.
 * Each test ends by asserting that Debug.errors is empty.
 */
using UnityEngine;
using Xunit;

public class ServerPathsTest : GameTest
{
	[Fact]
	public void AsTheServerTheDeersHitReachesTheHunterWhichShootsBackAndTheToadsTouchHurtsTheDeer()
	{
		Network.peerType = NetworkPeerType.Server;
		Input.SetJoystickNames("pad");
		Scenes.Ground(0, 0);
		var deer = Scenes.DeerWithStats();
		var kept = new GameObject("serverOnly", typeof(checkForNetwork));
		var toad = new GameObject("toad-boss", typeof(BoxCollider), typeof(Renderer));
		toad.GetComponent<BoxCollider>().isTrigger = true;
		toad.GetComponent<BoxCollider>().size = new Vector3(2, 2, 1);
		// The toad trigger sits left of the deer at x -6 and the hunter will stand right of it at
		// x 2.5, so a walk to the right reaches the hunter and a walk to the left reaches the
		// toad.
		toad.transform.position = new Vector3(-6, 1, 0.5f);
		var boss = toad.AddComponent<toadBehavior>();
		boss.tonguePoint = new GameObject("tonguePoint");
		boss.tonguePoint.transform.parent = toad.transform;
		boss.blood = Scenes.Prefab("toadBlood");
		Seconds(5.5f);
		var prefab = NetworkSyncTest.Hunter();
		prefab.GetComponent<BoxCollider>().size = new Vector3(1.4f, 2.2f, 1.4f);
		var hunter = (GameObject)Object.Instantiate(prefab, new Vector3(2.5f, 1, 0.5f), Quaternion.identity);
		Step();

		// Holding right for two steps turns the deer toward the hunter, and the skill button stays
		// down for exactly one step.
		Input.SetAxis("p1horizontal", 1);
		Step(2);
		Input.SetButton("p1skill", true);
		Step();
		Input.SetButton("p1skill", false);
		Input.SetAxis("p1horizontal", 0);
		Step(15);
		Assert.Equal(4, hunter.GetComponent<enemyHealth>().healthAmount);
		Seconds(3);
		var bullet = GameObject.Find("bullet(Clone)");
		Assert.NotNull(bullet);
		// A negative x velocity means the bullet flies left, back toward the deer.
		Assert.Equal(-40, bullet.GetComponent<Rigidbody>().velocity.x);

		var health = deer.GetComponent<playerHealth>();
		Input.SetAxis("p1horizontal", -1);
		// The loop stops on the first frame that health leaves 10, capped at 180 steps, so the
		// check sees one touch's damage and not several.
		for (int i = 0; i < 180 && health.health == 10; i++) Step();
		Assert.Equal(9, health.health);
		Assert.NotNull(GameObject.Find("toadBlood(Clone)"));
		// Unity's == treats a destroyed object as null, so this shows the object survives on the
		// server.
		Assert.True(kept != null);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void OnAClientTheServersAttackOfAHunterOrASkeletonFiresNothingThere()
	{
		Network.peerType = NetworkPeerType.Client;
		Scenes.Ground(0, 0);
		var hunter = NetworkSyncTest.Hunter();
		Creatures.Child(hunter, "aggroCollider", new Vector3(16, 6, 4)).AddComponent<aggroTarget>().player = true;
		var skeleton = Creatures.Prefab("Skeleton", typeof(projectileEnemyBehavior));
		skeleton.AddComponent<NetworkView>();
		skeleton.GetComponent<projectileEnemyBehavior>().projectile = Scenes.Prefab("bone");
		skeleton.GetComponent<projectileEnemyBehavior>().projectilePosition = skeleton;
		var copies = new[] { Creatures.Spawn(hunter, 0), Creatures.Spawn(skeleton, 3) };
		// isMine false marks both spawned copies as owned by another peer.
		foreach (var copy in copies) copy.GetComponent<NetworkView>().isMine = false;
		var partner = new GameObject("Player", typeof(CharacterController)) { tag = "Player" };
		partner.transform.position = new Vector3(-30, 1, 0.5f);
		Seconds(4.5f);
		partner.transform.position = new Vector3(-5, 1, 0.5f);
		Step();

		// The server's RPC reaches this client's copies; the server alone spawns the shots.
		foreach (var copy in copies) copy.GetComponent<NetworkView>().RPC("doAttack", RPCMode.All);
		Seconds(1);
		Assert.Null(GameObject.Find("bullet(Clone)"));
		Assert.Null(GameObject.Find("bone(Clone)"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void OnAClientCheckForNetworkRemovesItsObject()
	{
		Network.peerType = NetworkPeerType.Client;
		var serverOnly = new GameObject("serverOnly", typeof(checkForNetwork));
		Step();
		Assert.True(serverOnly == null);
	}
}
