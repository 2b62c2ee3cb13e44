/*
 * A hopping hazard. On the server or offline, each time it is grounded it picks a random upward
 * speed of 16 to 24 and a horizontal speed of 12 to 19 to the left or right, and plays a jump
 * sound. It then moves under gravity of 50 and reverses horizontally when its sides hit something.
 * Its texture frames split in halves: the first half plays while rising, the second while falling.
 * Remote copies read velocity and grounding from objectNetUpdate. Touching a player deals 1 damage
 * and kills the toad, and spikeHit kills it as well.
 */
using System;
using UnityEngine;

[Serializable]
public class babyToad : MonoBehaviour {
    public Texture[] textures;

    public GameObject deathAnimation;

    public AudioClip jumpSound;

    private CharacterController controller;

    private Vector3 newVel;

    private Vector3 vel;

    private bool checkGrounded;

    private float origX;

    private float jumpCounter;

    private float fallCounter;

    private objectNetUpdate syncScript;

    public virtual void  Start() {
        this.syncScript = (objectNetUpdate)GetComponent(typeof(objectNetUpdate));
        this.controller = (CharacterController)GetComponent(typeof(CharacterController));
        this.origX = transform.localScale.x;
        // This starting velocity is used until the first landing picks a new one.
        this.newVel.x = UnityEngine.Random.Range(0, -9f);
        this.newVel.y = UnityEngine.Random.Range(3.0f, 6.0f);
    }

    public virtual void  Update() {
        if (Network.isClient || Network.isServer) {
            // Copies owned elsewhere take velocity and grounding from the sync script instead of
            // their own controller.
            if (!GetComponent<NetworkView>().isMine) {
                this.vel = this.syncScript.checkVelocity();
                this.checkGrounded = this.syncScript.checkGround();
            } else {
                this.vel = this.controller.velocity;
                this.checkGrounded = this.controller.isGrounded;
            }
        } else {
            this.vel = this.controller.velocity;
            this.checkGrounded = this.controller.isGrounded;
        }
        var frame = 0;
        // Frames advance 12 per second. For example, with 8 textures, jump frames 0 to 3 play over
        // the first third of a second while newVel.y is above 2, and fall frames 4 to 7 play once
        // it drops below 2.
        if (!this.checkGrounded && this.newVel.y > 2) {
            this.jumpCounter += Time.deltaTime * 12;
            if (this.jumpCounter < this.textures.Length / 2) {
                frame = Mathf.FloorToInt(this.jumpCounter);
                GetComponent<Renderer>().material.mainTexture = this.textures[frame];
            }
        }
        if (!this.checkGrounded && this.newVel.y < 2) {
            this.fallCounter += Time.deltaTime * 12;
            if (this.fallCounter < this.textures.Length / 2) {
                frame = Mathf.FloorToInt(this.fallCounter);
                GetComponent<Renderer>().material.mainTexture = this.textures[frame + this.textures.Length / 2];
            }
        }
        //Left and right
        if (this.vel.x < 0) {
            transform.localScale = new Vector3(- this.origX, transform.localScale.y, transform.localScale.z);
        }
        if (this.vel.x > 0) {
            transform.localScale = new Vector3(this.origX, transform.localScale.y, transform.localScale.z);
        }
        //Bounce
        if ((this.controller.collisionFlags & CollisionFlags.Sides) != 0) {
            this.newVel.x = this.newVel.x * -1;
        }
        if (Network.isServer || (!Network.isServer && !Network.isClient)) { //Only mess with velocity on the server end or if not online
            if (!this.checkGrounded) { //Gravities
                this.newVel.y -= 50 * Time.deltaTime;
            }
            // Landing resets both animation counters and launches the next hop at once, so the
            // toad never rests on the ground.
            if (this.checkGrounded) {
                this.jumpCounter = 0;
                this.fallCounter = 0;
                if (!Network.isServer && !Network.isClient) { //Single player
                    this.GetComponent<AudioSource>().PlayOneShot(this.jumpSound);
                } else {
                    GetComponent<NetworkView>().RPC("playSound", RPCMode.All);
                }
                this.newVel.y = UnityEngine.Random.Range(16.0f, 24.0f);
                // The integer Range excludes its maximum, so direction is 0 or 1 with even odds.
                var direction = UnityEngine.Random.Range(0, 2);
                if (direction == 0) {
                    this.newVel.x = UnityEngine.Random.Range(-12.0f, -19.0f);
                } else {
                    this.newVel.x = UnityEngine.Random.Range(12.0f, 19.0f);
                }
            }
            this.controller.Move(new Vector3(this.newVel.x * Time.deltaTime, this.newVel.y * Time.deltaTime, 0));
        }
    }

    [RPC()]
    public virtual void  playSound() {
        this.GetComponent<AudioSource>().PlayOneShot(this.jumpSound);
    }

    public virtual void  OnTriggerEnter( Collider other ) {
        // Online, whichever peer sees the contact sends the damage RPC. The server destroys the
        // toad itself, while a client asks the server to do it.
        if (other.tag == "Player" || other.tag == "invisible") {
            if (!Network.isServer && !Network.isClient) {
                other.BroadcastMessage("OnDamage", 1, SendMessageOptions.DontRequireReceiver);
                this.doDeath();
            } else {
                other.GetComponent<NetworkView>().RPC("networkDamage", RPCMode.All, other.GetComponent<NetworkView>().isMine, 1);
                if (Network.isServer) {
                    this.doDeath();
                }
                if (Network.isClient) {
                    GetComponent<NetworkView>().RPC("doDeath", RPCMode.Server);
                }
            }
        }
    }

    /// <summary>
    /// Sent by spikes. It kills the toad the same way as touching a player, but without dealing
    /// damage.
    /// </summary>
    public virtual void  spikeHit() {
        this.doDeath();
    }

    [RPC()]
    public virtual void  networkHit( int amount ) {}

    [RPC()]
    public virtual void  doDeath() {
        // On a client, doDeath does nothing. The server's Network.Destroy removes the toad on
        // every peer.
        if (!Network.isServer && !Network.isClient) {
            if (this.deathAnimation != null) {
                Instantiate(this.deathAnimation, transform.position, Quaternion.Euler(0, 0, 0));
            }
            Destroy(gameObject);
        } else if (Network.isServer) {
            if (this.deathAnimation != null) {
                Network.Instantiate(this.deathAnimation, transform.position, Quaternion.Euler(0, 0, 0), 0);
            }
            Network.Destroy(gameObject);
        }
    }

    public virtual void Main() {
    }
}
