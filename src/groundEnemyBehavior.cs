/*
 * Moves a ground enemy along a 2D plane with a CharacterController, switching between patrol,
 * chase, follow, scared, frozen and ridden states as messages arrive and per-frame checks fire.
 * Each direction change stores the current velocity in oldVel, the goal in vel, and zeroes goTime;
 * Update then blends the horizontal motion between the two over one second, while vel.y carries
 * jumps and gravity. Raycasts handle ledge leaps, obstacle jumps, spikes, walls and removal when
 * nothing lies below. State changes reach the animator and other components through
 * BroadcastMessage. On networked clients the component removes itself, so only the host or an
 * offline game moves the body.
 */
using System;
using System.Collections;
using UnityEngine;

public class groundEnemyBehavior : MonoBehaviour
{
    public float jumpHeight = 14f;
    public float attackJumpHeight = 4f;
    public float runSpeed = 11f;
    public float attackSpeed = 14f;
    public float walkSpeed = 3f;
    public float attackDist = 1.5f;
    public bool groundAttack = true;
    public bool canAggro = true;
    public bool canJump = true;
    public bool isFriendly;
    public bool canAtkEnemies;
    public bool canEat;
    public bool friendlyFollow;
    public GameObject biteObject;
    public GameObject tameParticle;
    public AudioClip idleSound;
    public AudioClip attackSound;
    public bool canTame = true;
    public bool isTortoise;
    private CharacterController controller;
    /// <summary>
    /// Object being chased or followed; Update falls back to patrol whenever it is null.
    /// </summary>
    private GameObject target;
    private bool onPatrol = true;
    private bool isAggro;
    private bool goingLeft;
    private bool goingRight;
    /// <summary>
    /// Set only while following within 5 units; it blocks the turn-toward-target steps of both
    /// chase and follow.
    /// </summary>
    private bool isClose;
    private bool isFrozen;
    private float transSpeed = 2f;
    private float origTransSpeed;
    /// <summary>
    /// Seconds since the last velocity change, used, clamped to 0..1, as the blend from oldVel.x to
    /// vel.x; setting it to 1 applies a change immediately.
    /// </summary>
    private float goTime;
    private float patrolCounter = 0.5f;
    /// <summary>
    /// While chasing, time since the last ground attack; an attack needs more than 2 s.
    /// </summary>
    private float jumpCounter;
    private float attackCounter;
    private float idleCounter;
    private float frozenCounter;
    private float scaredCounter;
    private int idleCount;
    private Vector3 oldVel;
    private Vector3 vel;
    private Vector3 origPos;
    private bool isScared;
    private bool isTamed;
    private bool isRiding;
    private GameObject ridingObject;
    private bool rideDir;
    private float jump2Counter;
    private RaycastHit rayRight;
    private RaycastHit rayLeft;
    private RaycastHit hit;
    private bool followTarget;
    /// <summary>
    /// Spaces the sideways obstacle rays and the fall-out check about 0.15 s apart.
    /// </summary>
    private float raycastCounter;
    private RaycastHit rayDown;
    /// <summary>
    /// Time since the controller last touched ground; a ledge leap can fire only within the first
    /// 0.15 s.
    /// </summary>
    private float groundCounter;

    public virtual void Start()
    {
        // Destroy takes effect after the current frame, so on clients the rest of Start still runs
        // once.
        if (Network.isClient)
        {
            UnityEngine.Object.Destroy(this);
        }

        this.transform.parent = null;

        this.controller = (CharacterController)this.GetComponent(typeof(CharacterController));

        // Each instance gets its own spread of up to 25% either way, so runSpeed 11 ends up
        // between 8.25 and 13.75 and enemies of one kind do not move in step.
        this.runSpeed *= UnityEngine.Random.Range(0.75f, 1.25f);
        this.origTransSpeed = UnityEngine.Random.Range(1.5f, 2.5f);
        this.attackDist *= UnityEngine.Random.Range(0.75f, 1.25f);
        this.transSpeed = this.origTransSpeed * 2;

        this.origPos = this.transform.position;

        if (this.isFriendly)
        {
            this.transform.tag = "Friendly";
            if (this.biteObject != null) this.biteObject.SetActive(false);
        }

        // The first idle sound comes 3 to 10 seconds in.
        idleCounter = UnityEngine.Random.Range(3f, 10f);
    }

    public virtual void Update()
    {
        // dist is measured only in the active branch below. Riding, scared, frozen or targetless
        // frames keep it at 0, which counts as near for the idle-sound timer and never triggers
        // the 300-unit removal.
        float dist = 0;
        // This runs on every frame the target is missing, so endAggro is sent again on each one.
        if (this.target == null)
        {
            this.isAggro = false;
            this.followTarget = false;
            this.BroadcastMessage("endAggro");
            this.onPatrol = true;
        }

        // An invisible target ends aggro but stays assigned, and followTarget stays on, so a
        // follower keeps following.
        if (this.target != null && this.target.tag == "invisible")
        {
            this.isAggro = false;
            this.BroadcastMessage("endAggro");
            this.onPatrol = true;
        }


        if (!this.isRiding)
        {
            if (!this.isScared)
            {
                if (!this.isFrozen)
                {
                    if (this.target != null)
                        dist = Vector3.Distance(this.target.transform.position, this.transform.position);

                    // z is pinned to 0.5 each frame, so the body stays on the play plane.
                    this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 0.5f);

                    if (this.onPatrol)
                    {
                        this.patrolCounter -= Time.deltaTime;

                        if (this.patrolCounter < 0)
                        {
                            // Integer Random.Range excludes its maximum, so dir is 0 to 4. That
                            // gives a one-in-five chance each to walk left or right at 4 units per
                            // second, and three in five to stop for 1.5 to 4 s.
                            int dir = UnityEngine.Random.Range(0, 5);
                            this.patrolCounter = UnityEngine.Random.Range(1f, 3f);
                            if (dir == 0)
                            {
                                this.idleCount = 0;
                                this.goingLeft = true;
                                this.goingRight = false;
                                this.oldVel = this.controller.velocity;
                                this.vel = new Vector3(-4, this.vel.y, 0);
                                this.goTime = 0;
                            }

                            if (dir == 1)
                            {
                                this.idleCount = 0;
                                this.goingLeft = false;
                                this.goingRight = true;
                                this.oldVel = this.controller.velocity;
                                this.vel = new Vector3(4, this.vel.y, 0);
                                this.goTime = 0;
                            }

                            if (dir >= 2)
                            {
                                this.idleCount++;
                                this.patrolCounter = UnityEngine.Random.Range(1.5f, 4f);
                                this.oldVel = this.controller.velocity;
                                this.vel = new Vector3(0, this.vel.y, 0);
                                this.goTime = 0;
                                // doIdle fires only on the second stop in a row, with a 4 s pause;
                                // later stops push idleCount past 2 without repeating it until a
                                // walk resets the count.
                                if (this.idleCount == 2)
                                {
                                    this.BroadcastMessage("doIdle", SendMessageOptions.DontRequireReceiver);
                                    this.patrolCounter = 4f;
                                }
                            }
                        }
                    }

                    if (this.isAggro && dist > 16f)
                    {
                        this.onPatrol = true;
                        this.isAggro = false;
                        this.BroadcastMessage("endAggro");
                        this.transSpeed = this.origTransSpeed * 2;
                    }

                    if (this.isAggro && !this.isTamed)
                    {
                        this.jumpCounter += Time.deltaTime;
                        // The enemy turns only when it is not already heading that way, so the
                        // blend restarts once per turn, not every frame.
                        if (this.target.transform.position.x < this.transform.position.x && !this.goingLeft &&
                            !this.isClose)
                        {
                            this.goingLeft = true;
                            this.goingRight = false;
                            this.oldVel = this.controller.velocity;
                            this.vel = new Vector3(-this.runSpeed, this.vel.y, 0);
                            this.goTime = 0;
                        }

                        if (this.target.transform.position.x > this.transform.position.x && !this.goingRight &&
                            !this.isClose)
                        {
                            this.goingLeft = false;
                            this.goingRight = true;
                            this.oldVel = this.controller.velocity;
                            this.vel = new Vector3(this.runSpeed, this.vel.y, 0);
                            this.goTime = 0;
                        }

                        if (this.controller.isGrounded && dist < this.attackDist && this.jumpCounter > 2f &&
                            this.groundAttack)
                        {
                            this.jumpCounter = 0;
                            this.doGroundAttack();
                            if (this.attackSound != null && dist < 18)
                                this.GetComponent<AudioSource>().PlayOneShot(this.attackSound);

                            // Lunge: the blend starts at attackSpeed in the travel direction and
                            // eases back to runSpeed over one second; with the defaults, 14 falls
                            // to about 11.
                            if (this.goingLeft)
                            {
                                this.oldVel = new Vector3(-this.attackSpeed, this.attackJumpHeight, 0);
                                this.vel = new Vector3(-this.runSpeed, this.vel.y, 0);
                                this.goTime = 0;
                            }

                            if (this.goingRight)
                            {
                                this.oldVel = new Vector3(this.attackSpeed, this.attackJumpHeight, 0);
                                this.vel = new Vector3(this.runSpeed, this.vel.y, 0);
                                this.goTime = 0;
                            }
                        }
                    }

                    if (this.followTarget && this.target != null)
                    {
                        this.jumpCounter += Time.deltaTime;
                        if (this.target.transform.position.x < this.transform.position.x && !this.goingLeft &&
                            !this.isClose)
                        {
                            this.goingLeft = true;
                            this.goingRight = false;
                            this.oldVel = this.controller.velocity;
                            this.vel = new Vector3(-this.runSpeed, this.vel.y, 0);
                            this.goTime = 0;
                        }

                        if (this.target.transform.position.x > this.transform.position.x && !this.goingRight &&
                            !this.isClose)
                        {
                            this.goingLeft = false;
                            this.goingRight = true;
                            this.oldVel = this.controller.velocity;
                            this.vel = new Vector3(this.runSpeed, this.vel.y, 0);
                            this.goTime = 0;
                        }

                        // The 5 and 6 thresholds form a band: the follower stops inside 5 units
                        // and sets off again only beyond 6, so it does not flicker between the two
                        // around one distance.
                        if (dist > 6 && this.isClose)
                        {
                            this.jumpCounter = 0;
                            this.isClose = false;
                            this.goTime = 0;
                            // vel.x is still 0 here, so the turn checks above set the new heading
                            // on the next frame, now that isClose is false.
                            this.oldVel = new Vector3(0, this.vel.y, 0);
                        }

                        if (dist < 5 && !this.isClose)
                        {
                            this.jumpCounter = 0;
                            this.isClose = true;
                            this.oldVel = this.controller.velocity;
                            this.vel = new Vector3(0, this.vel.y, 0);
                            this.goTime = 0;
                            this.goingLeft = false;
                            this.goingRight = false;
                        }
                    }
                }
                else
                {
                    this.frozenCounter -= Time.deltaTime;
                    // Both ends of the blend are zeroed so the frozen body cannot slide sideways;
                    // gravity below still applies.
                    this.oldVel.x = 0;
                    this.vel.x = 0;
                    if (this.frozenCounter < 0)
                    {
                        this.isFrozen = false;
                        // Clearing the heading lets chase or follow choose a new one on the next
                        // frame.
                        this.goingLeft = false;
                        this.goingRight = false;
                    }
                }
            }
            else
            {
                this.scaredCounter += Time.deltaTime;
                if (this.scaredCounter > 5f)
                {
                    this.scaredEnd();
                }
            }
        }
        else
        {
            // The sign of the rider's x scale gives its facing, positive meaning +x; the body runs
            // at 1.5 × runSpeed that way and changes velocity only when the facing flips.
            if (this.ridingObject.transform.localScale.x > 0 && this.rideDir == false)
            {
                this.rideDir = true;
                this.oldVel = this.controller.velocity;
                this.vel = new Vector3(this.runSpeed * 1.5f, this.vel.y, 0);
                this.goTime = 0;
            }

            if (this.ridingObject.transform.localScale.x < 0 && this.rideDir == true)
            {
                this.rideDir = false;
                this.oldVel = this.controller.velocity;
                this.vel = new Vector3(-this.runSpeed * 1.5f, this.vel.y, 0);
                this.goTime = 0;
            }

            if (this.rideDir == true)
            {
                // While riding, a solid untagged or terrain collider within 1.5 units ahead stops
                // horizontal motion at once.
                if (Physics.Raycast(this.transform.position, this.transform.right, out this.rayRight))
                {
                    if (this.rayRight.distance < 1.5f && !this.rayRight.transform.GetComponent<Collider>().isTrigger)
                    {
                        if (this.rayRight.transform.tag == "Untagged" || this.rayRight.transform.tag == "terrain")
                        {
                            this.oldVel = this.controller.velocity;
                            this.vel = new Vector3(0, this.vel.y, 0);
                            this.goTime = 1f;
                        }
                    }
                }
            }

            if (this.rideDir == false)
            {
                if (Physics.Raycast(this.transform.position, -this.transform.right, out this.rayLeft))
                {
                    if (this.rayLeft.distance < 1.5f && !this.rayLeft.transform.GetComponent<Collider>().isTrigger)
                    {
                        if (this.rayLeft.transform.tag == "Untagged" || this.rayLeft.transform.tag == "terrain")
                        {
                            this.oldVel = this.controller.velocity;
                            this.vel = new Vector3(0, this.vel.y, 0);
                            this.goTime = 1f;
                        }
                    }
                }
            }
        }

        if (!this.controller.isGrounded)
        {
            // Gravity of 50 units per second squared while airborne.
            this.vel.y = this.vel.y - (50 * Time.deltaTime);
            this.groundCounter += Time.deltaTime;
        }
        else
        {
            this.groundCounter = 0;
            // On the ground, downward speed is capped at 1.5, so it does not build up while
            // standing, yet Move still pushes into the floor.
            if (this.vel.y < -1.5f)
                this.vel.y = -1.5f;
        }

        this.goTime += Time.deltaTime;

        // Mathf.Lerp clamps goTime to 1. Example: turning from rest to vel.x = -4, after 0.25 s
        // the body moves at -1 unit/s, and from 1 s on at the full -4.
        this.controller.Move(new Vector3(Mathf.Lerp(this.oldVel.x * Time.deltaTime, this.vel.x * Time.deltaTime, this.goTime), this.vel.y * Time.deltaTime, 0));


        // Within 16 units the idle timer counts down; doIdleSound then replaces the 1 set here
        // with a new 3–10 s interval.
        if (dist < 16)
        {
            this.idleCounter -= Time.deltaTime;
            if (this.idleCounter < 0)
            {
                this.idleCounter = 1f;
                if (dist < 18)
                    this.doIdleSound();
            }
        }

        this.raycastCounter += Time.deltaTime;
        this.jump2Counter -= Time.deltaTime;
        if (Physics.Raycast(this.transform.position, -this.transform.up, out this.rayDown))
        {
            // Ledge leap: if the surface below is more than 5 units down within 0.15 s of leaving
            // the floor, the enemy jumps rather than dropping.
            if (this.canJump && this.groundCounter < 0.15f && this.rayDown.distance > 5)
                this.vel.y = this.jumpHeight;

            // Over spikes, a non-tortoise that cannot jump high (no jumping, or jumpHeight under
            // 10) is pushed back at 2 units/s against its heading, easing to a stop over one
            // second.
            if (this.rayDown.transform.tag == "spikes" && !this.isTortoise)
            {
                if (!this.canJump || this.jumpHeight < 10)
                {
                    if (this.goingRight)
                    {
                        this.oldVel = new Vector3(-2, 5f, 0);
                        this.vel = new Vector3(0, this.vel.y, 0);
                        this.goTime = 0;
                    }

                    if (this.goingLeft)
                    {
                        this.oldVel = new Vector3(2, 5f, 0);
                        this.vel = new Vector3(0, this.vel.y, 0);
                        this.goTime = 0;
                    }
                }
            }
        }

        // While chasing or following, the ray ahead can trigger a jump. It does so within 6 units
        // when moving faster than 60% of runSpeed, or within 1.5 units when the target is over 5
        // away. Players, invisible objects, food, ignorejump objects and triggers never count, and
        // jump2Counter keeps jumps at least 1.5 s apart.
        if (this.raycastCounter > 0.15f)
        {
            this.raycastCounter = 0;
            if (this.isAggro || this.followTarget)
            {
                if (this.goingRight)
                {
                    if (Physics.Raycast(this.transform.position, this.transform.right, out this.rayRight))
                    {
                        if (this.rayRight.distance < 6)
                        {
                            if (this.controller.velocity.x > runSpeed * 0.6f && 
                                this.rayRight.transform.tag != "Player" && 
                                this.rayRight.transform.tag != "invisible" && 
                                this.rayRight.transform.tag != "Food" && 
                                this.rayRight.transform.tag != "ignorejump" && 
                                !this.rayRight.collider.isTrigger &&
                                this.controller.isGrounded && this.jump2Counter <= 0)
                            {
                                this.vel.y = this.jumpHeight;
                                this.jump2Counter = 1.5f;
                            }
                        }

                        if (this.rayRight.distance < 1.5f && dist > 5 &&
                            this.rayRight.transform.tag != "Player" &&
                            this.rayRight.transform.tag != "invisible" && this.rayRight.transform.tag != "Food" &&
                            this.rayRight.transform.tag != "ignorejump" && !this.rayRight.collider.isTrigger)
                        {
                            if (this.controller.isGrounded && this.jump2Counter <= 0)
                            {
                                this.vel.y = this.jumpHeight;
                                this.jump2Counter = 1.5f;
                            }
                        }

                        // A fire within 7 units ahead stops horizontal motion immediately.
                        if (this.rayRight.distance < 7)
                        {
                            if (this.rayRight.transform.name == "forestfireSingle(Clone)" && this.goingRight)
                            {
                                this.oldVel = this.controller.velocity;
                                this.vel = new Vector3(0, this.vel.y, 0);
                                this.goTime = 1;
                            }
                        }
                    }
                }

                if (this.goingLeft)
                {
                    if (Physics.Raycast(this.transform.position, -this.transform.right, out this.rayLeft))
                    {
                        if (this.rayLeft.distance < 6)
                        {
                            if (this.controller.velocity.x < -runSpeed * 0.6f && 
                                this.rayLeft.transform.tag != "Player" && 
                                this.rayLeft.transform.tag != "invisible" && 
                                this.rayLeft.transform.tag != "Food" && 
                                this.rayLeft.transform.tag != "ignorejump" && 
                                !this.rayLeft.collider.isTrigger &&
                                this.controller.isGrounded && this.jump2Counter <= 0)
                            {
                                this.vel.y = this.jumpHeight;
                                this.jump2Counter = 1.5f;
                            }
                        }

                        if (this.rayLeft.distance < 1.5f && dist > 5 &&
                            this.rayLeft.transform.tag != "Player" &&
                            this.rayLeft.transform.tag != "invisible" && this.rayLeft.transform.tag != "Food" &&
                            this.rayLeft.transform.tag != "ignorejump" && !this.rayLeft.collider.isTrigger)
                        {
                            if (this.controller.isGrounded && this.jump2Counter <= 0)
                            {
                                this.vel.y = this.jumpHeight;
                                this.jump2Counter = 1.5f;
                            }
                        }

                        if (this.rayLeft.distance < 7)
                        {
                            if (this.rayLeft.transform.name == "forestfireSingle(Clone)" && this.goingLeft)
                            {
                                this.oldVel = this.controller.velocity;
                                this.vel = new Vector3(0, this.vel.y, 0);
                                this.goTime = 1;
                            }
                        }
                    }
                }
            }

            // With nothing below, the enemy has left the level and is removed: directly when
            // offline, through Network.Destroy on the host.
            if (!Physics.Raycast(this.transform.position, -this.transform.up, out this.hit))
            {
                if (!Network.isServer && !Network.isClient)
                {
                    UnityEngine.Object.Destroy(this.gameObject);
                }
                else if (Network.isServer)
                {
                    Network.Destroy(this.gameObject);
                }
            }
        }

        // Offline only, an enemy more than 300 units from its target is removed.
        if (!Network.isServer && !Network.isClient)
        {
            if (dist > 300)
                UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Only the animation broadcast depends on isFriendly; the lunge set in Update does not.
    /// </summary>
    public virtual void doGroundAttack()
    {
        if (this.isFriendly == false)
        {
            this.BroadcastMessage("groundAttack", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Food" && this.canEat)
        {
            other.BroadcastMessage("stoleFood", SendMessageOptions.DontRequireReceiver);
            this.BroadcastMessage("addHealth", 1, SendMessageOptions.DontRequireReceiver);
        }

        if (other.tag == "bouncy")
        {
            // The bounce fires only from above the pad's top, taken as its y position plus half
            // its y scale; goTime 1 also applies the current horizontal goal at once.
            if (this.transform.position.y > other.transform.position.y + other.transform.localScale.y / 2)
            {
                this.vel.y = 30;
                this.goTime = 1;
            }
        }
    }

    public virtual void checkForRideAchievement()
    {
        if (this.isRiding)
        {
            // The achievement fires while its flag reads 0.
            int timesRidden = PlayerPrefs.GetInt("tortoiseMaster");

            if (timesRidden == 0)
            {
                GameObject achieveManager = GameObject.Find("achievementManager");
                if (achieveManager != null) achieveManager.SendMessage("completedAchievement", "tortoiseMaster");
                // GetInt returns 0 for a missing key, so a new profile qualifies on its first
                // ride; storing 1 makes the award one-time.
                PlayerPrefs.SetInt("tortoiseMaster", 1);
            }
        }
    }

    public virtual void doIdleSound()
    {
        if (this.idleSound != null) this.GetComponent<AudioSource>().PlayOneShot(this.idleSound);
        this.idleCounter = UnityEngine.Random.Range(3f, 10f);
    }

    public virtual void gotFrozen(float amount)
    {
        this.isFrozen = true;
        // The duration is in seconds and a new call restarts it; Update's frozen branch does the
        // rest.
        this.frozenCounter = amount;
    }

    public virtual void scaredAway()
    {
        if (this.target == null) return;
        this.scaredCounter = 0;
        // While isScared is set, Update skips chase, follow and freezing until scaredEnd runs
        // after 5 s.
        this.isScared = true;
        this.isAggro = false;
        // Flees away from the target. If the x positions are equal, no direction is set.
        if (this.target.transform.position.x > this.transform.position.x)
        {
            this.goingLeft = true;
            this.goingRight = false;
            this.oldVel = this.controller.velocity;
            this.vel = new Vector3(-this.runSpeed, this.vel.y, 0);
            this.goTime = 0;
        }

        if (this.target.transform.position.x < this.transform.position.x)
        {
            this.goingLeft = false;
            this.goingRight = true;
            this.oldVel = this.controller.velocity;
            this.vel = new Vector3(this.runSpeed, this.vel.y, 0);
            this.goTime = 0;
        }
    }

    /// <summary>
    /// The flee heading stays set, so on the next frame the chase turns back toward a target that
    /// lies behind.
    /// </summary>
    public virtual void scaredEnd()
    {
        this.isScared = false;
        this.BroadcastMessage("startAggro", this.target);
        this.isAggro = true;
    }

    /// <summary>
    /// Turning canAggro off keeps newTarget from starting aggro, and the !isTamed check in Update
    /// stops any chase. tameParticle and biteObject are expected to be assigned.
    /// </summary>
    public virtual void gotTamed()
    {
        if (this.canTame)
        {
            this.isTamed = true;
            this.isAggro = false;
            this.canAggro = false;
            this.onPatrol = true;
            this.tameParticle.SetActive(true);
            this.biteObject.SetActive(false);
            this.transform.tag = "Friendly";
            this.oldVel = this.controller.velocity;
            this.vel = new Vector3(0, this.vel.y, 0);
            this.goTime = 0;
        }
    }

    /// <summary>
    /// rideDir starts opposite to the rider's facing, so the first riding Update sees a mismatch
    /// and sets the ride velocity in the facing direction.
    /// </summary>
    public virtual void gotRide(GameObject other)
    {
        this.isRiding = true;
        this.ridingObject = other;

        if (this.ridingObject.transform.localScale.x > 0)
            this.rideDir = false;
        else
            this.rideDir = true;
    }

    public virtual void lostRide()
    {
        this.isRiding = false;
        this.ridingObject = null;
    }

    /// <summary>
    /// Aggro starts only when the enemy is not already aggro and canAggro holds. With
    /// friendlyFollow, players and invisible objects are followed rather than attacked. Collisions
    /// with the target are switched off unless it shares this collider. Clearing the heading makes
    /// the next Update turn toward it.
    /// </summary>
    public virtual void newTarget(GameObject other)
    {
        if (!this.isAggro && this.canAggro)
        {
            if ((this.friendlyFollow && other.tag != "Player" && other.tag != "invisible") || !this.friendlyFollow)
            {
                this.target = other;
                this.followTarget = false;
                if (other.GetComponent<Collider>() != this.GetComponent<Collider>())
                    Physics.IgnoreCollision(other.GetComponent<Collider>(), this.GetComponent<Collider>());

                this.isAggro = true;
                this.BroadcastMessage("startAggro", other);
                this.onPatrol = false;
                this.transSpeed = this.origTransSpeed * 3;
                this.goingLeft = false;
                this.goingRight = false;
            }
        }

        // This runs after the aggro block, so an object that has just become the aggro target is
        // not also followed.
        if (this.friendlyFollow && !this.isAggro)
        {
            if (other.tag == "Player" || other.tag == "invisible")
            {
                this.followTarget = true;
                this.target = other;
                if (other.GetComponent<Collider>() != this.GetComponent<Collider>())
                    Physics.IgnoreCollision(other.GetComponent<Collider>(), this.GetComponent<Collider>());

                this.onPatrol = false;
                this.transSpeed = this.origTransSpeed * 3;
                this.goingLeft = false;
                this.goingRight = false;
            }
        }
    }

    [RPC]
    public virtual void networkTarget()
    {
        // Finds the player by its instance name and treats it as having hit this enemy.
        GameObject other = GameObject.Find("Player-new(Clone)");
        this.hitByTarget(other);
    }

    /// <summary>
    /// Unlike newTarget, this retargets even while aggro. A friendly follower ignores hits from
    /// players or invisible objects but attacks other objects without checking canAggro. Collisions
    /// are switched off only when both colliders are enabled.
    /// </summary>
    public virtual void hitByTarget(GameObject other)
    {
        if ((this.friendlyFollow && other.tag != "Player" && other.tag != "invisible") || (!this.friendlyFollow && this.canAggro))
        {
            this.target = other;
            if (other.GetComponent<Collider>().enabled && this.GetComponent<Collider>().enabled)
                Physics.IgnoreCollision(other.GetComponent<Collider>(), this.GetComponent<Collider>());

            this.isAggro = true;
            this.BroadcastMessage("startAggro", other);
            this.onPatrol = false;
            this.transSpeed = this.origTransSpeed * 3;
            this.goingLeft = false;
            this.goingRight = false;
        }
    }

    /// <summary>
    /// Knockback toward -x at two thirds of runSpeed, with a floor of 6, plus 6 upward, applied at
    /// once; runSpeed 11 gives about 7.3, runSpeed 6 gives 4, raised to 6. After 0.25 s the body
    /// eases to a stop and drops its heading.
    /// </summary>
    public virtual IEnumerator hitFromLeft()
    {
        this.oldVel = new Vector3(0, 0, 0);
        float hitSpeed = this.runSpeed / 3 * 2;
        if (hitSpeed < 6)
            hitSpeed = 6;
        this.vel = new Vector3(-hitSpeed, 6, 0);
        this.goTime = 1f;
        yield return new WaitForSeconds(0.25f);
        this.oldVel = this.controller.velocity;
        this.vel = new Vector3(0, this.vel.y, 0);
        this.goTime = 0;
        this.goingLeft = false;
        this.goingRight = false;
    }

    /// <summary>
    /// Same as hitFromLeft but toward +x, with the same speeds and timing.
    /// </summary>
    public virtual IEnumerator hitFromRight()
    {
        this.oldVel = new Vector3(0, 0, 0);
        float hitSpeed = this.runSpeed / 3 * 2;
        if (hitSpeed < 6)
            hitSpeed = 6;
        this.vel = new Vector3(hitSpeed, 6, 0);
        this.goTime = 1f;
        yield return new WaitForSeconds(0.25f);
        this.oldVel = this.controller.velocity;
        this.vel = new Vector3(0, this.vel.y, 0);
        this.goTime = 0;
        this.goingLeft = false;
        this.goingRight = false;
    }
}
