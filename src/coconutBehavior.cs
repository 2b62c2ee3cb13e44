/*
 * Moves a thrown coconut along a spinning arc. distance sets its launch speed, Update applies
 * gravity each frame and breaks it when it touches the ground, and doDestroy spawns the break
 * effect and removes it. Movement and destruction run only offline or on the server, while clients
 * just spin their copy.
 */
using System;
using UnityEngine;

[System.Serializable]
public class coconutBehavior : MonoBehaviour
{
    public GameObject breakParticle;
    private UnityEngine.Vector3 speed;
    private bool isThrowing;
    private UnityEngine.Vector3 vel;
    /// <summary>
    /// Cached in Start and used by Move in Update, so a CharacterController must be present.
    /// </summary>
    private CharacterController controller;

    
    public virtual void Start()
    {
        this.controller = (CharacterController) this.GetComponent(typeof(UnityEngine.CharacterController));
    }
    
    public virtual void Update()
    {
        UnityEngine.Vector3 euler = this.transform.eulerAngles;
        // Spins 360 degrees per second about z on every peer.
        euler.z = this.transform.eulerAngles.z + (Time.deltaTime * 360);
        this.transform.eulerAngles = euler;
        // True only on a connected client that is not the server.
        if ((Network.isServer || Network.isClient) && (!Network.isServer))
        {
            return;
        }
        // vel.y falls by 50 per second and is added to the fixed launch speed. For example, with
        // speed.y at -1, after 0.5 s the vertical speed is -26.
        this.vel.y = this.vel.y - (Time.deltaTime * 50);
        this.controller.Move(new Vector3(this.speed.x, this.vel.y + this.speed.y, 0f) * Time.deltaTime);
        if (this.controller.isGrounded)
        {
            this.doDestroy();
        }
    }

    /// <summary>
    /// Only offset.x is used. offset.x = 4 gives speed (8, -1) and -4 gives (-8, -1), so a farther
    /// target is thrown farther and higher on either side.
    /// </summary>
    public virtual void distance(UnityEngine.Vector3 offset)
    {
        this.isThrowing = true;
        this.speed.x = offset.x * 2;
        this.speed.y = (Mathf.Abs(offset.x) / 2) - 3;
    }
    
    public virtual void doDestroy()
    {
        if ((!Network.isServer) && (!Network.isClient))
        {
            if (this.breakParticle != null)
            {
                UnityEngine.Object.Instantiate(this.breakParticle, this.transform.position, Quaternion.Euler(0f, 0f, 0f));
            }
            UnityEngine.Object.Destroy(this.gameObject);
        }
        else if (Network.isServer)
        {
            if (this.breakParticle != null)
            {
                Network.Instantiate(this.breakParticle, this.transform.position, Quaternion.Euler(0f, 0f, 0f), 0);
            }
            Network.Destroy(this.gameObject);
        }
    }
    
}
