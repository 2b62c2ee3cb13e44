/*
 * Exposes Play, Stop and Pause of this object's ParticleSystem as named methods that other code
 * can invoke.
 */
using System;
using UnityEngine;

[Serializable]
public class particleManager : MonoBehaviour
{
    public void startParticle()
    {
        GetComponent<ParticleSystem>().Play();
    }

    public void stopParticle()
    {
        GetComponent<ParticleSystem>().Stop();
    }

    public void pauseParticle()
    {
        GetComponent<ParticleSystem>().Pause();
    }
}
