// Traps: the pressure plate's and the one-time trigger's arrows, the stalactite that the ice-fall trigger drops, and the thorns.
using UnityEngine;
using Xunit;

public class TrapsTest : GameTest
{
	/// <summary>The ground, the deer ready at x -6, and an arrow trap at x 20 whose arrows fly level.</summary>
	static GameObject ArrowTrap()
	{
		Scenes.GameGui();
		Scenes.Ground(0, 0);
		Scenes.ReadyDeer(-6);
		var arrow = Scenes.Prefab("arrow");
		// The arrow prefab has no gravity, so arrows keep the trap's height and only their x
		// positions change.
		arrow.AddComponent<Rigidbody>().useGravity = false;
		var trap = new GameObject("trap", typeof(AudioSource), typeof(arrowShot));
		trap.transform.position = new Vector3(20, 1, 0.5f);
		trap.GetComponent<arrowShot>().arrow = arrow;
		return trap;
	}

	[Fact]
	public void APressurePlateFiresTheArrowTrapsOncePerStepAndRearms()
	{
		var trap = ArrowTrap();
		// The plate sits at x 0, between the deer at -6 and the trap at 20.
		var plate = Scenes.Box("plate", new Vector3(0, 0.25f, 0.5f), new Vector3(3, 0.5f, 5), true, typeof(AudioSource), typeof(pressurePlate));
		plate.GetComponent<pressurePlate>().targets = new[] { trap };
		plate.GetComponent<pressurePlate>().triggerSound = new AudioClip();

		// One crossing of the plate must yield exactly two arrows from the single trap. The plate
		// is also expected to sink below its rest height.
		Scenes.Walk(1, 30);
		Assert.Equal(2, Scenes.Count("arrow(Clone)"));
		Assert.True(plate.transform.position.y < 0.25f);
		var xs = new System.Collections.Generic.List<float>();
		foreach (GameObject o in Object.FindObjectsOfType(typeof(GameObject)))
			if (o.name == "arrow(Clone)") xs.Add(o.transform.position.x);
		xs.Sort();
		// After sorting, one arrow is left of x 18 and one is right of x 22, so the trap at x 20
		// shoots both ways.
		Assert.True(xs[0] < 18 && xs[1] > 22);

		// Standing on the plate fires nothing more, even once it has risen back and re-armed.
		Seconds(3);
		// The plate rises back to 0.25 within 3 s, yet the arrow count stays at 2 while the deer
		// has not stepped off.
		Assert.Equal(0.25f, plate.transform.position.y, 3);
		Assert.Equal(2, Scenes.Count("arrow(Clone)"));

		// Stepping off and back on fires a second pair, which gives 4.
		Scenes.Walk(-1, 30);
		Scenes.Walk(1, 30);
		Assert.Equal(4, Scenes.Count("arrow(Clone)"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AOneTimeMessageTriggerFiresTheArrowTrapOnlyOnTheFirstStep()
	{
		var trap = ArrowTrap();
		var step = Scenes.Box("step", new Vector3(0, 1, 0.5f), new Vector3(1, 2, 5), true, typeof(messageTrigger));
		step.GetComponent<messageTrigger>().targetObject = trap;
		step.GetComponent<messageTrigger>().message = "shootArrow";

		// The first pass fires a pair, as the plate did. Unlike the plate, the trigger fires
		// nothing on a second pass.
		Scenes.Walk(1, 30);
		Assert.Equal(2, Scenes.Count("arrow(Clone)"));
		Scenes.Walk(-1, 30);
		Scenes.Walk(1, 30);
		Assert.Equal(2, Scenes.Count("arrow(Clone)"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheIceFallTriggerDropsTheStalactiteWhichBreaksAndRespawns()
	{
		Scenes.GameGui();
		Scenes.Ground(0, 0);
		var deer = Scenes.ReadyDeer(-8);
		// The fall trigger hangs 4 units below the stalactite and is 6 by 8 by 5. The spawner is
		// at y 10, and a stopper trigger is at y 3.5.
		var stalactite = Scenes.Prefab("stalactite");
		stalactite.AddComponent<CharacterController>();
		stalactite.AddComponent<stalactite>().breakParticle = Scenes.Prefab("breakParticle");
		var fallTrigger = new GameObject("fallTrigger", typeof(BoxCollider), typeof(iceFallTrigger));
		fallTrigger.GetComponent<BoxCollider>().isTrigger = true;
		fallTrigger.transform.parent = stalactite.transform;
		fallTrigger.transform.localPosition = new Vector3(0, -4, 0);
		fallTrigger.transform.localScale = new Vector3(6, 8, 5);
		var spawner = new GameObject("spawner", typeof(stalactiteSpawner));
		spawner.transform.position = new Vector3(0, 10, 0.5f);
		spawner.GetComponent<stalactiteSpawner>().stalactite = stalactite;
		Scenes.Box("stalactiteStopper", new Vector3(0, 3.5f, 0.5f), new Vector3(4, 1, 5), true);

		// It eases 2 units down out of the ceiling and waits.
		Seconds(3);
		var first = GameObject.Find("stalactite(Clone)");
		Assert.Equal(8f, first.transform.position.y, 1);

		// Walking into the trigger does not move the stalactite at once; it is still at y 8.
		Scenes.Walk(1, 40);
		Assert.Equal(8f, first.transform.position.y, 1);
		Assert.True(first);
		// Within 2.5 s it is destroyed, leaving exactly one break particle.
		Seconds(2.5f);
		Assert.False(first);
		Assert.Equal(1, Scenes.Count("breakParticle(Clone)"));

		// After 3.2 s more a new stalactite exists. It is still above y 8, so it is still easing
		// out of the ceiling.
		Seconds(3.2f);
		var second = GameObject.Find("stalactite(Clone)");
		Assert.True(second);
		Assert.True(second.transform.position.y > 8);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ThornsHurtThePlayerEveryHalfSecond()
	{
		PlayerPrefs.SetInt("health0", 10);
		Scenes.GameGui();
		// A Bars object under GUI is added next to the health component.
		new GameObject("Bars").transform.parent = GameObject.Find("GUI").transform;
		Scenes.Ground(0, 0);
		var deer = Scenes.Deer(0);
		deer.AddComponent<playerHealth>();
		var thorns = Scenes.Box("thorns", new Vector3(0, 0.5f, 0.5f), new Vector3(2, 1, 5), true, typeof(hurtTrigger));
		thorns.GetComponent<hurtTrigger>().blood = Scenes.Prefab("blood");
		var health = deer.GetComponent<playerHealth>();

		// The deer cannot be hurt in its first 5 s.
		Seconds(4.5f);
		Assert.Equal(10, health.health);
		Seconds(1.6f);
		// Health drops from 10 to 7 or 8 in about 1.1 s of vulnerability, since 6.1 s have passed
		// and the first 5 s are immune. At least two blood splashes appear.
		Assert.InRange(health.health, 7, 8);
		Assert.True(Scenes.Count("blood(Clone)") >= 2);
		Assert.Empty(Debug.errors);
	}
}
