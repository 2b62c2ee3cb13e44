using UnityEngine;

/// <summary>
/// Keeps a networked copy of a creature in step with its owner. The creature's NetworkView
/// observes this script: the owner writes its position, its CharacterController's velocity and
/// isGrounded, and each copy reads them, moves to the position and hands the rest to its animator
/// through checkVelocity and checkGround.
/// </summary>
[System.Serializable]
public class objectNetUpdate : MonoBehaviour
{
	private CharacterController controller;
	private Vector3 velocity;
	private bool grounded;

	public virtual void Start () {
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}

	public virtual void OnSerializeNetworkView (BitStream stream, NetworkMessageInfo info) {
		Vector3 pos = transform.position;
		if (stream.isWriting && controller != null) {
			velocity = controller.velocity;
			grounded = controller.isGrounded;
		}
		stream.Serialize(ref pos);
		stream.Serialize(ref velocity);
		stream.Serialize(ref grounded);
		if (stream.isReading) {
			transform.position = pos;
		}
	}

	public virtual Vector3 checkVelocity () {
		return velocity;
	}

	public virtual bool checkGround () {
		return grounded;
	}
}
