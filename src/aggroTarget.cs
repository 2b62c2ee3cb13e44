/*
 * A trigger that reports objects entering it to its parent hierarchy as targets, starting four
 * seconds after Start. It works on the collider of transform.parent, so it must sit on a child of
 * the creature. Each enabled flag picks one kind of object, matched by tag or by exact instance
 * name. A match sends "newTarget" upwards with that object. On entry it also turns off physical
 * collision between the parent's collider and players, friendlies and, if chosen, enemies, and it
 * can send "instantAttack" when it touches an enemy or a player.
 */
using System.Collections;
using System;
using UnityEngine;

[Serializable]
public class aggroTarget : MonoBehaviour {
    public bool player;

    public bool mountainLion;

    public bool fox;

    public bool porcupine;

    public bool wolf;

    public bool hunter;

    public bool bear;

    public bool snake;

    public bool spider;

    public bool warthog;

    public bool ghost;

    public bool skunk;

    public bool deer;

    public bool elk;

    public bool friendly;

    public bool attackInstantly;

    public bool ignoreEnemyPhysics;

    /// <summary>
    /// Stays false until Start's four-second wait ends. Every trigger entry before then is ignored,
    /// including the collision-ignore setup.
    /// </summary>
    private bool canAggro;

    public aggroTarget()  {
        this.ignoreEnemyPhysics = true;
    }

    /// <summary>
    /// Declared as IEnumerator, so Unity runs Start as a coroutine and the wait does not block.
    /// </summary>
    public virtual IEnumerator Start() {
        yield return new WaitForSeconds(4);
        this.canAggro = true;
    }

    public virtual void  OnTriggerEnter( Collider other ) {
        if (this.canAggro) {
            if (this.ignoreEnemyPhysics) {
                // With ignoreEnemyPhysics set, Enemy-tagged objects are added to the players,
                // invisible players and friendlies whose collisions with the parent are turned
                // off.
                if (other.tag == "Player" || other.tag == "invisible" || other.tag == "Friendly" || other.tag == "Enemy") {
                    // This skips pairing the parent's collider with itself when the parent's own
                    // body enters the trigger.
                    if (other.GetComponent<Collider>() != transform.parent.GetComponent<Collider>()) {
                        Physics.IgnoreCollision(other.GetComponent<Collider>(), transform.parent.GetComponent<Collider>());
                    }
                }
            } else {
                if (other.tag == "Player" || other.tag == "invisible" || other.tag == "Friendly") {
                    if (other.GetComponent<Collider>() != transform.parent.GetComponent<Collider>()) {
                        Physics.IgnoreCollision(other.GetComponent<Collider>(), transform.parent.GetComponent<Collider>());
                    }
                }
            }
            // These checks are separate ifs, not else-ifs. An object that matches several enabled
            // flags sends newTarget once per match, and the receivers decide which call counts.
            if (this.player) {
                if (other.tag == "Player" || other.tag == "invisible") {
                    SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
                }
            }
            if (this.mountainLion) {
                // Names must match exactly, including the "(Clone)" suffix Unity gives
                // instantiated objects, so a renamed or hand-placed object never matches.
                if (other.name == "mountainlion(Clone)") {
                    SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
                }
            }
            if (this.fox) {
                if (other.name == "Fox(Clone)" || other.name == "ArcticFox(Clone)") {
                    SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
                }
            }
            if (this.porcupine) {
                if (other.name == "Porcupine(Clone)") {
                    SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
                }
            }
            if (this.wolf) {
                if (other.name == "Wolf(Clone)") {
                    SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
                }
            }
            if (this.hunter) {
                if (other.name == "HunterBlue(Clone)" || other.name == "HunterRed(Clone)" || other.name == "HunterCowboy1(Clone)" || other.name == "HunterCowboy2(Clone)") {
                    SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
                }
            }
            if (this.bear) {
                if (other.name == "Bear(Clone)" || other.name == "PolarBear(Clone)") {
                    SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
                }
            }
            if (this.snake) {
                if (other.name == "Snake(Clone)") {
                    SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
                }
            }
            if (this.spider) {
                if (other.name == "Spider(Clone)") {
                    SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
                }
            }
            if (this.warthog) {
                if (other.name == "Warthog(Clone)") {
                    SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
                }
            }
            if (this.ghost) {
                // With the ghost flag, skeletons are targeted as well as both ghost variants.
                if (other.name == "Ghost1(Clone)" || other.name == "Ghost2(Clone)" || other.name == "Skeleton(Clone)") {
                    SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
                }
            }
            if (this.skunk) {
                if (other.name == "Skunk(Clone)") {
                    SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
                }
            }
            if (this.elk) {
                if (other.name == "Elk(Clone)") {
                    SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
                }
            }
            if (this.deer) {
                if (other.name == "DeerFriendly(Clone)") {
                    SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
                }
            }
            // Friendly objects are matched by tag, so any Friendly-tagged object qualifies
            // whatever its name.
            if (this.friendly) {
                if (other.tag == "Friendly") {
                    SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
                }
            }
            // instantAttack carries no argument and goes out for any Enemy or Player tag, whatever
            // the target flags say. Invisible-tagged objects do not trigger it.
            if (this.attackInstantly) {
                if (other.tag == "Enemy" || other.tag == "Player") {
                    SendMessageUpwards("instantAttack", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    public virtual void Main() {
    }
}
