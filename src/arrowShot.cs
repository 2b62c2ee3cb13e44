/*
 * Fires two arrows from this object's position in opposite horizontal directions, playing an
 * optional sound first. Offline it spawns them locally. On a server it spawns them through the
 * network so that peers get copies. On a pure client it only plays the sound.
 */
using System;
using UnityEngine;

[System.Serializable]
public class arrowShot : MonoBehaviour
{
    public GameObject arrow;
    public AudioClip arrowSound;
    /// <summary>
    /// Horizontal speed given to each arrow. The constructor sets it to 25, and it is not shown in
    /// the inspector.
    /// </summary>
    private float arrowSpeed;
    public arrowShot()
    {
        this.arrowSpeed = 25f;
    }
    
    public virtual void shootArrow()
    {
        GameObject ouch = null;
        GameObject ouch2 = null;
        if (this.arrowSound != null)
        {
            // An AudioSource must be on this object whenever arrowSound is set.
            this.GetComponent<AudioSource>().PlayOneShot(this.arrowSound);
        }
        if ((!Network.isServer) && (!Network.isClient))
        {
            ouch = (GameObject) UnityEngine.Object.Instantiate(this.arrow, this.transform.position, Quaternion.Euler(0f, 0f, 0f));
            ouch2 = (GameObject) UnityEngine.Object.Instantiate(this.arrow, this.transform.position, Quaternion.Euler(0f, 0f, 0f));
            // Only x is overwritten, so any y or z velocity the prefab's Rigidbody already has is
            // kept. One arrow gets -25 on x and the other gets +25.
            UnityEngine.Vector3 leftVel = ouch.transform.GetComponent<Rigidbody>().velocity;
            leftVel.x = -this.arrowSpeed;
            ouch.transform.GetComponent<Rigidbody>().velocity = leftVel;
            UnityEngine.Vector3 rightVel = ouch2.transform.GetComponent<Rigidbody>().velocity;
            rightVel.x = this.arrowSpeed;
            ouch2.transform.GetComponent<Rigidbody>().velocity = rightVel;
        }
        else if (Network.isServer)
        {
            ouch = (GameObject) Network.Instantiate(this.arrow, this.transform.position, Quaternion.Euler(0f, 0f, 0f), 0);
            ouch2 = (GameObject) Network.Instantiate(this.arrow, this.transform.position, Quaternion.Euler(0f, 0f, 0f), 0);
            UnityEngine.Vector3 leftVel = ouch.transform.GetComponent<Rigidbody>().velocity;
            leftVel.x = -this.arrowSpeed;
            ouch.transform.GetComponent<Rigidbody>().velocity = leftVel;
            UnityEngine.Vector3 rightVel = ouch2.transform.GetComponent<Rigidbody>().velocity;
            rightVel.x = this.arrowSpeed;
            ouch2.transform.GetComponent<Rigidbody>().velocity = rightVel;
        }
    }
}
