/*
 * Plays a short texture animation as a coroutine, showing textures[1] through textures[8] for 0.04
 * s each, about 0.32 s in all. It then sets textures[0]. The array needs at least nine entries.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class dashAnimator : MonoBehaviour {
	public Texture[] textures;

	public virtual IEnumerator dashed (){
		GetComponent<Renderer>().material.mainTexture = textures[1];
		yield return new WaitForSeconds(.04f);

		GetComponent<Renderer>().material.mainTexture = textures[2];
		yield return new WaitForSeconds(.04f);

		GetComponent<Renderer>().material.mainTexture = textures[3];
		yield return new WaitForSeconds(.04f);

		GetComponent<Renderer>().material.mainTexture = textures[4];
		yield return new WaitForSeconds(.04f);

		GetComponent<Renderer>().material.mainTexture = textures[5];
		yield return new WaitForSeconds(.04f);

		GetComponent<Renderer>().material.mainTexture = textures[6];
		yield return new WaitForSeconds(.04f);

		GetComponent<Renderer>().material.mainTexture = textures[7];
		yield return new WaitForSeconds(.04f);

		GetComponent<Renderer>().material.mainTexture = textures[8];
		yield return new WaitForSeconds(.04f);

		// Restores the resting texture once the sequence ends.
		GetComponent<Renderer>().material.mainTexture = textures[0];
	}
}
