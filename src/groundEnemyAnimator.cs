/*
 * Chooses the enemy's texture each frame from how it moves. It flips facing with the sign of
 * horizontal speed, loops idle, walk or run frames on the ground, and steps through rising or
 * falling frames in the air. Attack and one-shot idle sequences take over when groundAttack or
 * doIdle starts them. Ground sequences share one counter and one frame index, which those two
 * methods reset. While gotFrozen's timer runs, a fixed texture replaces all of this.
 */
using System.Collections;
using UnityEngine;

public class groundEnemyAnimator : MonoBehaviour
{
    public float frameRate = 12f;
    public float walkFrameRate = 12f;
    public float idleFrameRate = 8f;
    public bool idleIsConstant;
    public Texture[] walkTextures;
    public Texture[] runTextures;
    public Texture[] jumpTextures;
    public Texture[] attackTextures;
    public Texture[] idleTextures;
    public Texture frozenTexture;
    public GameObject frozenParticle;
    public objectNetUpdate syncScript;
    private CharacterController controller;
    /// <summary>
    /// Progress through the current ground sequence, in frames rather than seconds; idle, walk,
    /// run, attack and the one-shot idle all use this one value.
    /// </summary>
    private float counter;
    /// <summary>
    /// Index of the next frame to draw; it advances only after counter has moved past it, so at
    /// most one frame changes per Update.
    /// </summary>
    private int i;
    private bool groundAtk;
    private bool idleMove;
    private float frozenCounter;
    private bool isFrozen;
    private float jumpCounter;
    private float fallCounter;
    private Vector3 vel;
    private bool checkGrounded = true;
    /// <summary>
    /// Authored x scale; facing is set to this value or its negation, so the size is kept whatever
    /// its sign.
    /// </summary>
    private float origX;

    public virtual void Start()
    {
        this.controller = (CharacterController)this.GetComponent(typeof(CharacterController));
        this.origX = this.transform.localScale.x;
    }

    public virtual void Update()
    {
        // Offline, or on the peer that owns this object, the controller supplies velocity and
        // grounded state; other peers use the values reported by syncScript.
        if (Network.isClient || Network.isServer)
        {
            if (!this.GetComponent<NetworkView>().isMine)
            {
                this.vel = this.syncScript.checkVelocity();
                this.checkGrounded = this.syncScript.checkGround();
            }
            else
            {
                this.vel = this.controller.velocity;
                this.checkGrounded = this.controller.isGrounded;
            }
        }
        else
        {
            this.vel = this.controller.velocity;
            this.checkGrounded = this.controller.isGrounded;
        }

        if (!this.isFrozen)
        {
            float velX = this.vel.x;
            if (velX < 0)
            {
                velX *= -1;
            }

            // A dead zone of 0.25 either side keeps the current facing while nearly still;
            // comparing first avoids rewriting the scale every frame.
            if (this.vel.x < -0.25f)
            {
                if (this.transform.localScale.x != -this.origX)
                {
                    Vector3 tempScale = this.transform.localScale;
                    tempScale.x = -this.origX;
                    this.transform.localScale = tempScale;
                }
            }

            if (this.vel.x > 0.25f)
            {
                if (this.transform.localScale.x != this.origX)
                {
                    Vector3 tempScale = this.transform.localScale;
                    tempScale.x = this.origX;
                    this.transform.localScale = tempScale;
                }
            }

            if (this.checkGrounded)
            {
                // Landing rewinds the jump and fall sequences, so the next airborne phase starts
                // at its first frame.
                this.jumpCounter = 0;
                this.fallCounter = 0;
                // While an attack or one-shot idle plays, locomotion frames are not drawn over it.
                if (!this.groundAtk && !this.idleMove)
                {
                    if (velX == 0)
                    {
                        // Without constant idle, the first idle texture is held as a still; the
                        // animated pass plays only through doIdle.
                        if (!this.idleIsConstant)
                            this.GetComponent<Renderer>().material.mainTexture = this.idleTextures[0];

                        if (this.idleIsConstant)
                        {

                            this.counter += Time.deltaTime * this.idleFrameRate;
                            // With idleFrameRate 8 and 4 frames, frame 0 shows at once, frame 1
                            // after 0.125 s, and the loop restarts once counter passes 4, about
                            // 0.5 s in.
                            if (this.counter >= this.idleTextures.Length || this.counter <= this.i)
                            {
                            }
                            else
                            {
                                this.GetComponent<Renderer>().material.mainTexture = this.idleTextures[this.i];
                                this.i++;
                            }

                            if (this.counter > this.idleTextures.Length)
                            {
                                this.counter = 0;
                                this.i = 0;
                            }
                        }
                    }

                    // Walk covers speeds strictly between 0.5 and 6; speeds up to 0.5, and exactly
                    // 6, match no branch and keep the texture already showing.
                    if (!(velX <= 0.5f || velX >= 6))
                    {
                        // Playback scales with speed: at speed 4 the factor is 4/8 + 0.5 = 1,
                        // giving 12 frames per second with the default rate; at speed 2 it is
                        // 0.75, giving 9.
                        this.counter += Time.deltaTime * this.walkFrameRate * (velX / 8 + 0.5f);
                        if (this.counter >= this.walkTextures.Length || this.counter <= this.i)
                        {
                        }
                        else
                        {
                            this.GetComponent<Renderer>().material.mainTexture = this.walkTextures[this.i];
                            this.i++;
                        }

                        if (this.counter > this.walkTextures.Length)
                        {
                            this.counter = 0;
                            this.i = 0;
                        }
                    }

                    // The rate is velX × frameRate / 8, so at speed 8 with frameRate 12 it plays
                    // 12 frames per second, and at 11 about 16.5.
                    if (velX > 6)
                    {
                        this.counter += Time.deltaTime * velX * (this.frameRate / 8);
                        // The texture comparison comes last: the earlier checks have already
                        // required i < counter < length, so i is in range. If frame i already
                        // shows, i stays where it is.
                        if (this.counter >= this.runTextures.Length || this.counter <= this.i ||
                            this.GetComponent<Renderer>().material.mainTexture == this.runTextures[this.i])
                        {
                        }
                        else
                        {
                            this.GetComponent<Renderer>().material.mainTexture = this.runTextures[this.i];
                            this.i++;
                        }

                        if (this.counter > this.runTextures.Length)
                        {
                            this.counter = 0;
                            this.i = 0;
                        }
                    }
                }
            }

            if (!this.checkGrounded)
            {
                int currTex = 0;
                if (!this.groundAtk && !this.idleMove)
                {
                    // Rising faster than 2 plays the first half of jumpTextures and falling faster
                    // than 2 plays the second half. Each half runs at a fixed 12 frames per second
                    // and holds its last frame. With 8 textures, rising uses 0–3 and falling 4–7.
                    if (this.vel.y > 2)
                    {
                        this.jumpCounter += Time.deltaTime * 12;
                        if (this.jumpCounter >= this.jumpTextures.Length / 2)
                        {
                        }
                        else
                        {
                            currTex = Mathf.FloorToInt(this.jumpCounter);
                            this.GetComponent<Renderer>().material.mainTexture = this.jumpTextures[currTex];
                        }
                    }

                    if (this.vel.y < -2)
                    {
                        this.fallCounter += Time.deltaTime * 12;
                        if (this.fallCounter >= this.jumpTextures.Length / 2)
                        {
                        }
                        else
                        {
                            currTex = Mathf.FloorToInt(this.fallCounter);
                            this.GetComponent<Renderer>().material.mainTexture =
                                this.jumpTextures[currTex + this.jumpTextures.Length / 2];
                        }
                    }
                }
            }

            if (this.groundAtk)
            {
                // An empty attack set ends the attack state at once.
                if (this.attackTextures.Length == 0)
                {
                    this.groundAtk = false;
                }
                else
                {
                    // Attack frames do not wrap: once counter passes the length, the last frame
                    // holds until the groundAttack coroutine clears the state.
                    this.counter += Time.deltaTime * this.frameRate;
                    if (this.counter >= this.attackTextures.Length || this.counter <= this.i ||
                        this.GetComponent<Renderer>().material.mainTexture == this.attackTextures[this.i])
                    {
                    }
                    else
                    {
                        this.GetComponent<Renderer>().material.mainTexture = this.attackTextures[this.i];
                        this.i++;
                    }
                }
            }

            if (this.idleMove)
            {
                this.counter += Time.deltaTime * this.idleFrameRate;
                if (this.counter >= this.idleTextures.Length || this.counter <= this.i)
                {
                }
                else
                {
                    this.GetComponent<Renderer>().material.mainTexture = this.idleTextures[this.i];
                    this.i++;
                }

                if (this.counter > this.idleTextures.Length)
                {
                    this.counter = 0;
                    this.i = 0;
                    this.idleMove = false;
                }
            }
        }
        else
        {
            // While frozen, facing and every sequence are paused; only the countdown runs.
            this.frozenCounter -= Time.deltaTime;
            if (this.GetComponent<Renderer>().material.mainTexture != this.frozenTexture)
                this.GetComponent<Renderer>().material.mainTexture = this.frozenTexture;
            // Thawing spawns frozenParticle at the current position with no rotation.
            if (this.frozenCounter < 0)
            {
                this.isFrozen = false;
                Instantiate(this.frozenParticle, this.transform.position,
                    Quaternion.Euler(new Vector3(0, 0, 0)));
            }
        }
    }

    /// <summary>
    /// Runs when groundEnemyBehavior.doGroundAttack broadcasts groundAttack. The state lasts as
    /// long as the frames take at frameRate, so 6 frames at 12 fps give 0.5 s. The counters are
    /// reset on entry and again on exit, so both the attack and the locomotion that follows start
    /// at frame 0.
    /// </summary>
    public virtual IEnumerator groundAttack()
    {
        this.groundAtk = true;
        this.idleMove = false;
        this.counter = 0;
        this.i = 0;
        yield return new WaitForSeconds(this.attackTextures.Length / this.frameRate);
        this.groundAtk = false;
        this.counter = 0;
        this.i = 0;
    }

    /// <summary>
    /// Ignored when idle already loops; otherwise it cuts off any attack and starts the idle pass
    /// from frame 0.
    /// </summary>
    public virtual void doIdle()
    {
        if (!this.idleIsConstant)
        {
            this.idleMove = true;
            this.groundAtk = false;
            this.counter = 0;
            this.i = 0;
        }
    }

    /// <summary>
    /// amount is the freeze time in seconds; a new call restarts the countdown instead of adding to
    /// it.
    /// </summary>
    public virtual void gotFrozen(float amount)
    {
        this.isFrozen = true;
        this.frozenCounter = amount;
    }
}
