/*
 * Plays random songs, waiting songDelay seconds after each one ends before picking the next. A
 * song does not repeat back to back unless the list holds only one. startBossSong fades out over
 * two seconds, then loops bossSong and fades back in. stopBossSong fades out again and resumes
 * random songs. The fadeOut, fadeIn and usingBossMusic flags carry these steps through Update.
 */
using UnityEngine;
using System.Collections;

public class musicManager : MonoBehaviour {
	
	public AudioClip[] songs;
	public float startDelay = 8;
	public float songDelay = 8;
	
	public AudioClip bossSong;
	
	private float counter;
	private float songLength;
	private bool canPlay;
	private AudioClip currentSong;
	
	private bool fadeOut;
	private bool fadeIn;
	private float origVolume;
	
	private bool usingBossMusic;
	
	public GameObject followObj;
	
	public IEnumerator Start ()
	{
		origVolume = GetComponent<AudioSource>().volume;
		yield return new WaitForSeconds (startDelay);
		playNewSong();
	}
	
	public void Update ()
	{
		transform.position = followObj.transform.position;
		// Unscaled time keeps the song timing unaffected by changes to Time.timeScale.
		counter += Time.unscaledDeltaTime;
		if (counter > songLength)
		{
			// canPlay makes this fire once per song, and no new song is picked while boss music is
			// on.
			if (canPlay)
			{
				canPlay = false;
				if (!usingBossMusic)
				{
					playNewSong();
				}
			}
		}
		
		if (fadeOut)
		{
			// Volume drops by origVolume every two seconds, so a full fade takes about two
			// seconds.
			GetComponent<AudioSource>().volume -= Time.deltaTime / 2 * origVolume;
			if (GetComponent<AudioSource>().volume <= 0)
			{
				fadeOut = false;
				// The usingBossMusic value at the moment the fade ends decides the next step:
				// start the boss loop or return to random songs.
				if (usingBossMusic)
				{
					StartCoroutine (setBossSong());
				}
				if (!usingBossMusic)
				{
					StartCoroutine (backToNormal());
				}
			}
		}
		if (fadeIn)
		{
			GetComponent<AudioSource>().volume += Time.deltaTime / 2 * origVolume;
			if (GetComponent<AudioSource>().volume >= origVolume)
			{
				fadeIn = false;
				GetComponent<AudioSource>().volume = origVolume;
			}
		}
	}
	
	public void playNewSong ()
	{
		int rand = Random.Range(0, songs.Length);
		// If the pick repeats currentSong, the method calls itself to pick again.
		if (songs[rand] != currentSong || songs.Length == 1)
		{
			print ("Song Chosen: " + songs[rand].name);
			counter = 0;
			currentSong = songs[rand];
			// For example, a 180 s clip with songDelay 8 gives songLength 188, so the next pick
			// comes 8 s after the clip ends.
			songLength = currentSong.length + songDelay;
			canPlay = true;
			GetComponent<AudioSource>().clip = currentSong;
			GetComponent<AudioSource>().Play();
		}
		else
		{
			print ("Same song repeated, trying again.");
			playNewSong();
		}
	}
	
	[RPC]
	public void startBossSong ()
	{
		fadeOut = true;
		usingBossMusic = true;
	}
	
	[RPC]
	public IEnumerator setBossSong ()
	{
		yield return new WaitForSeconds (0.5f);
		GetComponent<AudioSource>().clip = bossSong;
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().Play();
		fadeIn = true;
	}
	
	[RPC]
	public void stopBossSong ()
	{
		// It only acts while the boss clip is loaded, so the call does not fade normal music.
		if (GetComponent<AudioSource>().clip == bossSong)
		{
			fadeOut = true;
			usingBossMusic = false;
		}
	}
	
	public IEnumerator backToNormal ()
	{
		yield return new WaitForSeconds (0.5f);
		// Looping is turned off again so normal songs end and the counter can move on.
		GetComponent<AudioSource>().loop = false;
		playNewSong();
		fadeIn = true;
	}
}
