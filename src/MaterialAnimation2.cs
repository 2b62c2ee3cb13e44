/*
 * Scrolls the main texture of this object's renderer material along U, V or both by adding scroll
 * speed times smoothed frame time to one offset each frame. With smart set, the visibility
 * callbacks turn the component off while no camera sees the renderer, so scrolling pauses.
 */
using System;
using UnityEngine;

[Serializable]
public class MaterialAnimation2 : MonoBehaviour {
    public float scrollSpeed;

    public bool u;

    public bool v;

    public bool smart;

    private Material cachedMaterial;

    private float offset;

    public MaterialAnimation2()  {
        this.scrollSpeed = 0.5f;
        this.smart = true;
    }

    public virtual void  Start() {
        // Update uses this material and needs Start to have run first.
        this.cachedMaterial = GetComponent<Renderer>().material;
    }

    public virtual void  Update() {
        // The modulo limits only this frame's step, not the running total. For example, speed 0.5
        // at 0.02 s adds 0.01 per frame.
        this.offset = this.offset + (((this.scrollSpeed * Time.smoothDeltaTime)) % 1);
        if (this.u && this.v) {
            this.cachedMaterial.SetTextureOffset("_MainTex", new Vector2(this.offset, this.offset));
        } else {
            if (this.u) {
                this.cachedMaterial.SetTextureOffset("_MainTex", new Vector2(this.offset, 0));
            } else {
                if (this.v) {
                    this.cachedMaterial.SetTextureOffset("_MainTex", new Vector2(0, this.offset));
                }
            }
        }
    }

    public virtual void  OnBecameVisible() {
        if (this.smart) {
            this.enabled = true;
        }
    }

    public virtual void  OnBecameInvisible() {
        if (this.smart) {
            this.enabled = false;
        }
    }

    public virtual void Main() {
    }
}
