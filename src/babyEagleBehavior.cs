/*
 * A ground chaser locked to z = 0. With a target from newTarget, it runs toward it. It jumps when
 * the target is more than 3 units higher and within 2 units horizontally. Within attackDistance it
 * lunges at four times its speed, with a 1.5 second cooldown. Horizontal motion blends from oldVel
 * to vel over a third of a second through goTime, and gravity of 50 units per second squared
 * applies while airborne.
 */
using System.Collections;
using System;
using UnityEngine;

[Serializable]
public class babyEagleBehavior : MonoBehaviour {
    public float speed;

    public float jumpHeight;

    public float attackDistance;

    private GameObject target;

    private CharacterController controller;

    private Vector3 oldVel;

    private Vector3 vel;

    private float goTime;

    private bool isAggro;

    private float origX;

    private bool goingLeft;

    private bool goingRight;

    private bool isAttacking;

    private bool canAttack;

    private float attackCounter;

    public babyEagleBehavior()  {
        this.jumpHeight = 8.0f;
        this.attackDistance = 2.0f;
        this.canAttack = true;
    }

    public virtual void  Start() {
        this.origX = transform.localScale.x;
        this.controller = (CharacterController)GetComponent(typeof(CharacterController));
    }

    //Fake a 2D game in a 3D world
    public virtual void  Update() {
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        // The two ranges overlap. Between -0.25 and 0.25 both run and the second wins, so a slow
        // or stopped eagle faces origX. Only at -0.25 or below is it mirrored.
        if (this.controller.velocity.x < 0.25f) { //Right side
            transform.localScale = new Vector3(- this.origX, transform.localScale.y, transform.localScale.z);
        }
        if (this.controller.velocity.x > -0.25f) { //Left side
            transform.localScale = new Vector3(this.origX, transform.localScale.y, transform.localScale.z);
        }
        if (!this.controller.isGrounded) { //Gravities
            this.vel.y -= 50 * Time.deltaTime;
        } else {
            // A small steady downward speed keeps the controller pressed against the ground.
            this.vel.y = -1;
        }
        if (this.isAggro) {
            //x dist
            var xDist = this.target.transform.position.x - transform.position.x;
            if (xDist < 0) { //Can't be negative
                xDist *= -1;
            }
            //If the target is higher than you and already in a distance to attack
            if (this.target.transform.position.y > transform.position.y + 3 && xDist < 2) {
                if (this.controller.isGrounded) { //Have to be on the ground to jump!
                    //Slight plane lock bypass
                    this.oldVel.x = 0;
                    this.vel.x = 0;
                    this.goingLeft = false;
                    this.goingRight = false;
                    this.doJump();
                }
            } else { //Otherwise chase
                if (xDist > this.attackDistance) {
                    if (this.target.transform.position.x < transform.position.x) { //Chase
                        // The direction flags latch, so velocity and goTime are reset only when
                        // the direction changes. Resetting every frame would hold the blend at its
                        // start.
                        if (!this.goingLeft) { //Like start etc function to not spambomb it
                            this.goingLeft = true;
                            this.goingRight = false;
                            this.oldVel = this.controller.velocity;
                            this.vel = new Vector3(-this.speed, this.vel.y, 0);
                            this.goTime = 0;
                        }
                    }
                    //Right side
                    if (this.target.transform.position.x > transform.position.x && !this.goingRight) { //Chase
                        this.goingLeft = false;
                        this.goingRight = true;
                        this.oldVel = this.controller.velocity;
                        this.vel = new Vector3(this.speed, this.vel.y, 0);
                        this.goTime = 0;
                    }
                } else {
                    // canAttack is cleared as the attack starts and comes back after the 1.5
                    // second counter below. isAttacking is cleared by the coroutine after 1
                    // second.
                    if (!this.isAttacking && this.canAttack) {
                        this.isAttacking = true;
                        this.canAttack = false;
                        StartCoroutine(this.doAttack());
                    }
                }
            }
        }
        if (!this.canAttack) {
            this.attackCounter += Time.deltaTime;
            if (this.attackCounter > 1.5f) {
                this.canAttack = true;
                this.attackCounter = 0;
            }
        }
        // goTime rises by 3 per second and Lerp clamps at 1, so after 1/3 s the eagle moves at
        // vel. At goTime 0.5 it is halfway between oldVel and vel.
        this.goTime += Time.deltaTime * 3;
        // Only x is blended. Vertical speed is applied directly every frame.
        this.controller.Move(new Vector3(Mathf.Lerp(this.oldVel.x * Time.deltaTime, this.vel.x * Time.deltaTime, this.goTime), this.vel.y * Time.deltaTime, 0));
    }

    public virtual void  newTarget( GameObject other ) {
        if (!this.isAggro) {
            // Children receive startAggro with the target, so child damage scripts learn which
            // object to hit.
            BroadcastMessage("startAggro", other);
            this.target = other;
            this.isAggro = true;
        }
    }

    public virtual IEnumerator doAttack() {
        BroadcastMessage("doGroundAttack", SendMessageOptions.DontRequireReceiver);
        //Bypass being unstopped
        this.vel = new Vector3(0, this.vel.y, 0);
        this.goTime = 0;
        this.goingLeft = false;
        this.goingRight = false;
        if (this.target.transform.position.x < transform.position.x) { //Attack left!
            this.oldVel = new Vector3(-this.speed * 4, this.vel.y, 0);
        } else { //Attack right!
            this.oldVel = new Vector3(this.speed * 4, this.vel.y, 0);
        }
        yield return new WaitForSeconds(1.0f);
        this.isAttacking = false;
    }

    public virtual void  doJump() {
        // Gravity of 50 per second squared works against this. A jumpHeight of 8 peaks after about
        // 0.16 s.
        this.vel.y = this.jumpHeight;
    }

    public virtual void Main() {
    }
}
