/*
 * A damage volume. While another collider stays inside its trigger, it deals attackPower at most
 * once every half second. It hits the aggro target, any meaningfully tagged object when it is not
 * an enemy, or players when no target is required. Damage goes through a networkDamage RPC when
 * networked and an OnDamage broadcast offline, followed by enemyHit and hitByTarget messages and
 * an optional blood effect. Freezing pauses damage for a set time. Terrain checking destroys the
 * object once nothing lies below it. A forest-fire instance near the player douses itself at start
 * and removes itself once the player is dead nearby.
 */
using System.Collections;
using System;
using UnityEngine;

[Serializable]
public class attackScript : MonoBehaviour {
    public int attackPower;

    public GameObject bloodAnimation;

    public AudioClip attackSound;

    public bool enemy;

    public bool requiresTarget;

    public bool controlBite;

    public bool checkTerrain;

    private bool canDamage;

    private bool isBite;

    private bool isAggro;

    private GameObject target;

    private float checkCounter;

    private RaycastHit hit;

    private bool isFrozen;

    private float frozenCounter;

    private GameObject player;

    private bool isDousing;

    public attackScript()  {
        attackPower = 1;
        enemy = true;
        requiresTarget = true;
        controlBite = true;
        checkTerrain = true;
        canDamage = true;
    }

    public virtual void  Start() {
        if (transform.name == "bite") {
            isBite = true;
        }
        //Forest fire
        if (transform.name == "forestfireSingle(Clone)") {
            if (!isDousing) {
                // player is set only here and only for forest-fire instances, so the player checks
                // in Update do nothing for any other attack.
                player = GameObject.FindGameObjectWithTag("Player");
                if (player != null) {
                    var dist = Vector3.Distance(transform.position, player.transform.position);
                    // When the fire spawns within 6 units of the player, it broadcasts doDouse to
                    // itself and its children once.
                    if (dist < 6.0f) {
                        isDousing = true;
                        BroadcastMessage("doDouse", SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }

    public virtual void  Update() {
        //Fire
        if (player != null) {
            var dist = Vector3.Distance(transform.position, player.transform.position);
            print(dist);
            // A player tagged "dead" within 6 units destroys this fire. At 6 or more units it
            // stays.
            if (player.transform.tag == "dead") {
                if (dist < 6.0f) {
                    Destroy(gameObject);
                }
            }
        }
        if (this.checkTerrain) {
            //Used on things like splash
            this.checkCounter += Time.deltaTime;
            // The counter is never reset, so after the first second the downward ray is cast every
            // frame. The ray has no length limit, and the object is destroyed as soon as nothing
            // at all lies beneath it.
            if (this.checkCounter > 1.0f) {
                if (Physics.Raycast(transform.position, - transform.up, out this.hit)) {
                } else {
                    Destroy(this.gameObject);
                }
            }
        }
        if (this.isFrozen) {
            this.frozenCounter -= Time.deltaTime;
            // Counts down from the amount given to gotFrozen. For example, amount 2 means about
            // two seconds without damage.
            if (this.frozenCounter <= 0) {
                this.isFrozen = false;
            }
        }
    }

    public virtual void  OnTriggerStay( Collider other ) {
        if (!this.isFrozen) {
            // Colliders named aggroCollider, which are detection triggers, are never damaged.
            if (other.gameObject.name != "aggroCollider") {
                //Enemies
                if (this.isAggro && other.gameObject == this.target || !this.enemy && other.tag != "Untagged" && other.tag != "terrain" && other.tag != "rain" || !this.requiresTarget && other.tag == "Player" || !this.requiresTarget && other.tag == "invisible") {
                    if (this.canDamage) {
                        // Cleared before the hit and restored by resetDamage half a second later.
                        // A collider that stays inside takes about two hits per second.
                        this.canDamage = false;
                        if (this.isBite && this.controlBite) {}
                        if (this.attackSound != null && this.GetComponent<AudioSource>().enabled) {
                            this.GetComponent<AudioSource>().PlayOneShot(this.attackSound);
                        }
                        // While networked, only objects with a NetworkView take damage. The RPC
                        // passes the victim's own isMine flag along with the damage amount.
                        if (Network.isServer || Network.isClient) {
                            if (other.GetComponent<NetworkView>() != null) { //Since it doesn't have to be a living thing
                                other.GetComponent<NetworkView>().RPC("networkDamage", RPCMode.All, other.GetComponent<NetworkView>().isMine, this.attackPower);
                            }
                        } else {
                            other.BroadcastMessage("OnDamage", this.attackPower, SendMessageOptions.DontRequireReceiver);
                        }
                        // enemyHit is sent both online and offline, after the damage message.
                        other.BroadcastMessage("enemyHit", this.attackPower, SendMessageOptions.DontRequireReceiver);
                        if (transform.tag != "Untagged") {
                            other.BroadcastMessage("hitByTarget", this.gameObject, SendMessageOptions.DontRequireReceiver);
                        }
                        if (this.bloodAnimation != null) {
                            // The blood effect appears halfway between this object and the one it
                            // hit.
                            var spawnpoint = (transform.position + other.transform.position) / 2;
                            Instantiate(this.bloodAnimation, spawnpoint, Quaternion.Euler(0, 0, 0));
                        }
                        StartCoroutine(this.resetDamage());
                    }
                }
            }
        }
    }

    public virtual IEnumerator resetDamage() {
        yield return new WaitForSeconds(.5f);
        if (this.controlBite) {
        }
        this.canDamage = true;
    }

    /// <summary>
    /// Each call replaces the remaining freeze time rather than adding to it.
    /// </summary>
    public virtual void  gotFrozen( float amount ) {
        print("bite received frozen update");
        this.isFrozen = true;
        this.frozenCounter = amount;
    }

    public virtual void  startAggro( GameObject other ) {
        this.isAggro = true;
        this.target = other;
    }

    public virtual void  endAggro() {
        // The target reference is kept, but the match in OnTriggerStay also needs isAggro, so the
        // old target is no longer hit.
        this.isAggro = false;
    }

    public virtual void Main() {
    }
}
