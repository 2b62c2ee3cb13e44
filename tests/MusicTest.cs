/*
 * Runs the music components on their own over stepped time: the random playlist with its boss-song
 * fade, the menu music that survives a level load, and the end song with its delayed start,
 * fade-in and fade-out. The boss song and the end song are driven by SendMessage, as the game
 * would send them.
 */
using UnityEngine;
using Xunit;

public class MusicTest : GameTest
{
	static AudioClip Clip(string name)
	{
		// Each clip lasts 5 seconds, so the playlist must move to another song within the waits
		// below.
		return new AudioClip { name = name, length = 5 };
	}

	[Fact]
	public void ThePlaylistPlaysAtRandomThenFadesToTheBossSongAndBack()
	{
		var music = new GameObject("Music", typeof(AudioSource), typeof(musicManager));
		var manager = music.GetComponent<musicManager>();
		manager.songs = new[] { Clip("a"), Clip("b"), Clip("c") };
		manager.bossSong = Clip("boss");
		manager.followObj = new GameObject("Gameplay Camera");
		var source = music.GetComponent<AudioSource>();
		// After about 8 s, a song from the list is playing. About 13.5 s later, a different song
		// from the list must be playing.
		Seconds(8.1f);
		var first = source.clip;
		Assert.Contains(first, manager.songs);
		Assert.True(source.isPlaying);
		Seconds(13.5f);
		Assert.Contains(source.clip, manager.songs);
		Assert.NotEqual(first, source.clip);

		// A boss starts its fight and, once beaten, ends it, as the bosses send it to "Music".
		GameObject.Find("Music").SendMessage("startBossSong", SendMessageOptions.DontRequireReceiver);
		Seconds(1);
		// One second after startBossSong, the volume is partway down. Four seconds later, the boss
		// song loops at full volume.
		Assert.InRange(source.volume, 0.4f, 0.6f);
		Seconds(4);
		Assert.Equal(manager.bossSong, source.clip);
		Assert.True(source.loop && source.volume == 1);
		GameObject.Find("Music").SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
		// After stopBossSong, play returns to a non-looping song from the list at full volume.
		Seconds(5);
		Assert.Contains(source.clip, manager.songs);
		Assert.False(source.loop);
		Assert.Equal(1f, source.volume);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheMenuMusicOutlivesTheLevelLoadAndFadesAway()
	{
		var music = new GameObject("Music", typeof(AudioSource), typeof(musicSceneFade));
		var menu = new GameObject("menu");
		Seconds(0.5f);
		Application.LoadLevel("game");
		Step(2);
		// The plain menu object is destroyed by the load, but the music survives it and has only
		// begun to fade.
		Assert.False(menu);
		Assert.True(music);
		Assert.InRange(music.GetComponent<AudioSource>().volume, 0.9f, 0.99f);
		Seconds(1);
		// One second later the music object is destroyed.
		Assert.False(music);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheEndSongStartsLateFadesInAndFadesOutWhenThePlayerReachesTheEnd()
	{
		var song = new GameObject("endSong", typeof(AudioSource), typeof(delayMusic), typeof(fadeInMusic), typeof(endMusic));
		var source = song.GetComponent<AudioSource>();
		source.volume = 0;
		var trigger = new GameObject("end", typeof(BoxCollider), typeof(messageTrigger));
		trigger.GetComponent<BoxCollider>().isTrigger = true;
		trigger.GetComponent<messageTrigger>().targetObject = song;
		trigger.GetComponent<messageTrigger>().message = "stopMusic";
		// At 54 frames the song is still silent, and 12 frames later it is playing, partway
		// through its fade-in.
		Seconds(0.9f);
		Assert.False(source.isPlaying);
		Seconds(0.2f);
		Assert.True(source.isPlaying);
		Assert.InRange(source.volume, 0.5f, 0.6f);
		Seconds(1);
		Assert.Equal(1f, source.volume);
		// The volume reaches 1, and fadeInMusic disables itself.
		Assert.False(song.GetComponent<fadeInMusic>().enabled);

		// The player object is created at the origin, inside the end trigger, so messageTrigger
		// sends stopMusic to the song.
		new GameObject("Player", typeof(CharacterController)).tag = "Player";
		Seconds(2);
		Assert.InRange(source.volume, 0.45f, 0.55f);
		Seconds(2.1f);
		// About 4 s after the player arrives, the song object is destroyed.
		Assert.False(song);
		Assert.Empty(Debug.errors);
	}
}
