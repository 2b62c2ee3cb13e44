/*
 * A stationary ranged attacker. Once newTarget gives it a target, it throws a projectile every 2.5
 * seconds and plays idle sounds at random intervals. It faces the target by mirroring its x scale
 * and drops the target beyond 24 units horizontally. Offline everything runs locally. Online, only
 * the server flips direction, starts the animation and spawns projectiles, and it sends these to
 * all peers by RPC.
 */
using System.Collections;
using System;
using UnityEngine;

[Serializable]
public class baboonBehavior : MonoBehaviour {
    public GameObject projectile;

    public GameObject projectilePoint;

    public AudioClip attackSound;

    public AudioClip idleSound;

    private GameObject target;

    private float attackCounter;

    private float idleCounter;

    private bool isAggro;

    /// <summary>
    /// Facing is stored as plus or minus this starting x scale.
    /// </summary>
    private float origX;

    public baboonBehavior()  {
        this.idleCounter = 3.0f;
    }

    public virtual void  Start() {
        this.origX = transform.localScale.x;
    }

    public virtual void  Update() {
        if (this.isAggro) {
            this.attackCounter += Time.deltaTime;
            // The counter restarts at zero and a new throw coroutine starts, so throws come about
            // every 2.5 seconds while aggro lasts.
            if (this.attackCounter > 2.5f) {
                this.attackCounter = 0;
                StartCoroutine(this.doAttack());
            }
            //Idle sound
            this.idleCounter -= Time.deltaTime;
            if (this.idleCounter <= 0) {
                //sound
                this.GetComponent<AudioSource>().PlayOneShot(this.idleSound);
                // The first idle sound comes 3 seconds after aggro starts, then every 4 to 8
                // seconds.
                this.idleCounter = UnityEngine.Random.Range(4.0f, 8.0f);
            }
        }
        if (this.target != null) {
            //x dist
            var xDist = this.target.transform.position.x - transform.position.x;
            if (xDist < 0) {
                xDist *= -1;
            }
            if (this.target.transform.position.x < transform.position.x) {
                // It flips only when the scale does not already match, so the RPC goes out once
                // per change of side, not every frame.
                if (transform.localScale.x != -this.origX) { //X scale
                    if (!Network.isServer && !Network.isClient) {
                        this.switchDir(false);
                    } else if (Network.isServer) {
                        GetComponent<NetworkView>().RPC("switchDir", RPCMode.All, false);
                    }
                }
            }
            if (this.target.transform.position.x > transform.position.x) {
                if (transform.localScale.x != this.origX) { //X scale
                    if (!Network.isServer && !Network.isClient) {
                        this.switchDir(true);
                    } else if (Network.isServer) {
                        GetComponent<NetworkView>().RPC("switchDir", RPCMode.All, true);
                    }
                }
            }
            // Clearing both fields stops the attack timer and lets newTarget accept a fresh
            // target.
            if (xDist > 24) {
                this.isAggro = false;
                this.target = null;
            }
        }
    }

    [RPC()]
    public virtual void  switchDir( bool dir ) {
        if (dir) {
            transform.localScale = new Vector3(this.origX, transform.localScale.y, transform.localScale.z);
        } else {
            transform.localScale = new Vector3(- this.origX, transform.localScale.y, transform.localScale.z);
        }
    }

    public virtual void  newTarget( GameObject other ) {
        // While a target is held, new targets are ignored.
        if (this.target == null && !this.isAggro) {
            //Use this once to prevent overriding a normal target
            this.isAggro = true;
            this.target = other;
        }
    }

    public virtual IEnumerator doAttack() {
        if (this.attackSound != null) {
            this.GetComponent<AudioSource>().PlayOneShot(this.attackSound);
        }
        if (!Network.isServer && !Network.isClient) {
            BroadcastMessage("attackAnimation", SendMessageOptions.DontRequireReceiver);
        } else if (Network.isServer) {
            GetComponent<NetworkView>().RPC("attackAnimation", RPCMode.All);
        }
        // The projectile is thrown half a second after the animation starts. The target may have
        // been dropped in that time, so it is checked again.
        yield return new WaitForSeconds(.5f);
        if (this.target != null) {
            // The full vector from the baboon to the target is passed to the projectile through a
            // "distance" message.
            var dist = this.target.transform.position - transform.position;
            GameObject thrown;
            if (!Network.isServer && !Network.isClient) {
                thrown = (GameObject)Instantiate(this.projectile, this.projectilePoint.transform.position, Quaternion.Euler(0, 0, 0));
                thrown.SendMessage("distance", dist, SendMessageOptions.DontRequireReceiver);
            } else if (Network.isServer) {
                thrown = (GameObject)Network.Instantiate(this.projectile, this.projectilePoint.transform.position, Quaternion.Euler(0, 0, 0), 0);
                thrown.SendMessage("distance", dist, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public virtual void Main() {
    }
}
