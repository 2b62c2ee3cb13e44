// Talk-only characters: the robber talks, then follows; his death lets the saved passenger talk.
using UnityEngine;
using Xunit;

public class TalkOnlyTest : GameTest
{
	[Fact]
	public void TheRobberTalksAndFollowsThenThePassengerTalks()
	{
		// The pad name is set before the scene is built. The deer is then moved with p1horizontal,
		// and dialogue is advanced with key1down.
		Input.SetJoystickNames("pad");
		Scenes.GameGui();
		Scenes.Ground(0, 0);
		var deer = Scenes.Deer();
		var box = Scenes.DialogueBox();

		// The passenger stands at x 14 inside a 4-unit trigger. Her dialogue starts disabled and
		// is expected to switch on only after the robber dies.
		var passenger = Make("passenger", typeof(savedPassenger));
		passenger.transform.position = new Vector3(14, 1, 0.5f);
		passenger.transform.localScale = Vector3.one * 4;
		passenger.AddComponent<BoxCollider>().isTrigger = true;
		var herTalk = passenger.AddComponent<dialogueOnly>();
		herTalk.dialogue = new[] { "You saved me from that brute." };
		herTalk.enabled = false;

		var robber = Make("robber", typeof(CharacterController), typeof(Renderer));
		robber.transform.position = new Vector3(3, 1, 0.5f);
		robber.AddComponent<SphereCollider>().isTrigger = true;
		robber.GetComponent<SphereCollider>().radius = 3;
		// One set of six 1x1 frames is shared by the stand, idle and run animations.
		var frames = new Texture[6];
		for (int i = 0; i < frames.Length; i++) frames[i] = new Texture2D(1, 1);
		var animator = robber.AddComponent<robberAnimator>();
		animator.standTextures = animator.idleTextures = animator.runTextures = frames;
		animator.deathAnim = Make("robberDeath");
		// The death animation starts inactive. Later it is checked as the sign that the robber
		// died.
		animator.deathAnim.SetActive(false);
		var follow = robber.AddComponent<robberFollow>();
		follow.savedWoman = passenger;
		follow.movePoint = Make("cliffEdge");
		follow.movePoint.transform.position = new Vector3(-20, 3, 0.5f);
		// The leave trigger at x 10 starts inactive. Once the robber's talk ends, it is expected
		// to be active and to send playerLeft to the robber.
		follow.leaveTrigger = Make("leaveTrigger", typeof(messageTrigger));
		follow.leaveTrigger.transform.position = new Vector3(10, 1, 0.5f);
		follow.leaveTrigger.AddComponent<BoxCollider>().isTrigger = true;
		follow.leaveTrigger.GetComponent<messageTrigger>().message = "playerLeft";
		follow.leaveTrigger.GetComponent<messageTrigger>().targetObject = robber;
		follow.leaveTrigger.SetActive(false);
		var robberTalk = robber.AddComponent<dialogueOnly>();
		robberTalk.dialogue = new[] { "Don't hurt me!", "I'll come quietly." };
		Seconds(4.5f);

		Scenes.Press("key1down");
		Assert.Equal("Don't hurt me!", box.text);
		// Two lines take two presses, and a third press empties the box and disables the robber's
		// dialogue.
		Scenes.Press("key1down");
		Scenes.Press("key1down");
		Assert.Equal("", box.text);
		Assert.False(robberTalk.enabled);
		Assert.True(follow.leaveTrigger.activeSelf);

		Input.SetAxis("p1horizontal", 1);
		// The 120-step cap ends the loop even if the deer stalls. By the time the deer reaches x
		// 8, the robber must have left x 3 and passed x 4.
		for (int i = 0; i < 120 && deer.transform.position.x < 8; i++) Step();
		Assert.True(robber.transform.position.x > 4);
		// The deer walks on past the leave trigger at x 10 toward the passenger at x 14.
		for (int i = 0; i < 120 && deer.transform.position.x < 13; i++) Step();
		Input.SetAxis("p1horizontal", 0);
		Seconds(1);
		Assert.True(animator.deathAnim.activeSelf);
		Assert.True(herTalk.enabled);

		Scenes.Press("key1down");
		Assert.Equal("You saved me from that brute.", box.text);
		Scenes.Press("key1down");
		Assert.Equal("", box.text);
		Assert.Empty(Debug.errors);
	}
}
