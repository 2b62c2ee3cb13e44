using UnityEngine;

/// <summary>
/// The spikes' trigger, on the objects tagged "spikes": a creature that touches it gets spikeHit,
/// which kills it at once, or, for a tortoise that spikes don't hurt, checks the ride achievement.
/// The deer's side of the spikes is in playerHealth.
/// </summary>
[System.Serializable]
public class spikeTrigger : MonoBehaviour {
	public virtual void OnTriggerEnter(Collider other) {
		if (other.tag == "Enemy" || other.tag == "Friendly")
			other.SendMessage("spikeHit", SendMessageOptions.DontRequireReceiver);
	}
}
