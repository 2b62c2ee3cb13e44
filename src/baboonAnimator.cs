/*
 * Flipbook-animates the renderer's main texture. Idle frames loop at 8 frames per second.
 * attackAnimation, which can also arrive as an RPC, plays the throw frames once at 14 per second
 * and then falls back to idle.
 */
using System;
using UnityEngine;

[Serializable]
public class baboonAnimator : MonoBehaviour {
    public Texture[] idleTextures;

    public Texture[] throwTextures;

    private bool isAttacking;

    private float counter;

    private int i;

    public virtual void  Start() {}

    public virtual void  Update() {
        if (!this.isAttacking) {
            this.counter += Time.deltaTime * 8;
            // Frame i is shown once counter passes i, so at rate 8 each idle frame lasts 1/8 s.
            // After the last frame, counter and index reset together.
            if (this.counter > this.i && this.i < idleTextures.Length) {
                this.GetComponent<Renderer>().material.mainTexture = this.idleTextures[this.i];
                this.i++;
            }
            if (this.i >= idleTextures.Length) {
                this.counter = 0;
                this.i = 0;
            }
        } else {
            this.counter += Time.deltaTime * 14;
            if (this.counter > this.i && this.i < throwTextures.Length) {
                this.GetComponent<Renderer>().material.mainTexture = this.throwTextures[this.i];
                this.i++;
            }
            if (this.i >= throwTextures.Length) {
                this.counter = 0;
                this.i = 0;
                // The throw sequence plays once, then idle resumes from frame 0 on the next
                // update.
                this.isAttacking = false;
            }
        }
    }

    [RPC()]
    public virtual void  attackAnimation() {
        this.isAttacking = true;
        // Resetting both values starts the throw from its first frame, even in the middle of an
        // idle loop.
        this.counter = 0;
        this.i = 0;
    }

    public virtual void Main() {
    }
}
