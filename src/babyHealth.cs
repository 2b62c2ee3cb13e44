using UnityEngine;

[System.Serializable]
public class babyHealth : MonoBehaviour {
    public int health = 5;
    public GameObject deathAnimation;
    /// <summary>
    /// Starting health recorded in Start, used by addHealth as the upper limit.
    /// </summary>
    private int origHealth;

    public virtual void Start() {
        // Captures the starting value before any damage or healing, so addHealth can clamp to it.
        // For example, starting at 5, a heal at 5 leaves 5.
        origHealth = health;
    }

    [RPC]
    public virtual void networkDamage(bool mine, int amount) {
        OnDamage(amount);
    }

    [RPC]
    public virtual void networkHit(int amount) {
    }

    public virtual void OnDamage(int amount) {
        health--;
        // Reaching zero spawns the optional death effect at this position, unrotated, then removes
        // the object.
        if (health <= 0) {
            if (deathAnimation != null) {
                Object.Instantiate(deathAnimation, transform.position, Quaternion.Euler(0, 0, 0));
            }
            Object.Destroy(gameObject);
        }
    }

    public virtual void addHealth(int amount) {
        // Heals by one step, never above the starting value.
        health++;
        if (health > origHealth) {
            health = origHealth;
        }
    }

    public virtual void spikeHit() {
        // Kills immediately whatever health remains, with the same effect and removal as a lethal
        // hit.
        if (deathAnimation != null) {
            Object.Instantiate(deathAnimation, transform.position, Quaternion.Euler(0, 0, 0));
        }
        Object.Destroy(gameObject);
    }

    public virtual void Main() { }
}
