using UnityEngine;
using System.Collections.Generic;
public class AudioManager : MonoBehaviour {

	/// <summary>
	/// Maps each looping clip to the object playing it, so StopMusic can find and destroy it by
	/// clip.
	/// </summary>
	private static Dictionary<AudioClip,GameObject> musics = new Dictionary<AudioClip, GameObject>();
	/// <summary>
	/// Starts false, so nothing plays until SetMusicValume(true) is called, whatever the saved
	/// setting is.
	/// </summary>
	static bool  MusicValume = false;
	public static  void SetMusicValume(bool state)
	{
		MusicValume = state;
		// Turning sound off destroys every looping music object. Turning it on restarts nothing by
		// itself.
		if (!state) {
			StopAllMusic();
		}
	}

	/// <summary>
	/// Parented to o at its origin, so the sound follows o and goes away with it if o is destroyed
	/// first.
	/// </summary>
	public static void PlayAudio(GameObject o,AudioClip clip,float volume)
	{
		if ( MusicValume) {
			GameObject sound = new GameObject (); //create gameobject
			sound.name = "Audio";
			sound.transform.parent = o.transform;
			sound.transform.localPosition = Vector3.zero;
			sound.transform.localEulerAngles = Vector3.zero;
			AudioSource source = sound.AddComponent<AudioSource> (); //add audiosource component
			source.clip = clip; //add sound clip for audiosource
			source.volume = volume;
			source.Play (); //play clip
			// Freed after the clip length. StopAllMusic does not touch these one-shot sounds, so
			// they play to the end.
			Destroy (sound, clip.length); //delete when sound not playing
		}

	}
	public static void PlayAudio(GameObject o,AudioClip clip)
	{
		PlayAudio(o, clip, 1);
	}
	public static void PlayAudio(AudioClip clip)
	{
		PlayAudio(clip, 1);
	}
	public static void PlayAudio(AudioClip clip,float volume)
	{
		if ( MusicValume) {
			// Not parented, so the sound object sits at the scene root, at the world origin.
			GameObject sound = new GameObject(); //create gameobject
			sound.name = "Audio";
			sound.transform.localPosition = Vector3.zero;
			sound.transform.localEulerAngles = Vector3.zero;
			AudioSource source = sound.AddComponent<AudioSource>(); //add audiosource component
			source.clip = clip; //add sound clip for audiosource
			source.volume = volume;
			source.Play(); //play clip
			Destroy(sound, clip.length ); //delete when sound not playing
		}

	}
	public static void PlayMusic(GameObject o,AudioClip clip)
	{
		if ( MusicValume) {
			GameObject sound = new GameObject (); //create gameobject
			sound.name = "Music";
			sound.transform.parent = o.transform;
			sound.transform.localPosition = Vector3.zero;
			sound.transform.localEulerAngles = Vector3.zero;
			AudioSource source = sound.AddComponent<AudioSource> (); //add audiosource component
			source.clip = clip; //add sound clip for audiosource
			source.loop = true;
			source.Play (); //play clip
			// The old entry for this clip must be removed before Add, which throws on a duplicate
			// key. The new source is already playing, so there is no gap.
			StopMusic (clip);
			musics.Add (clip, sound);
		}
	}
	public static void PlayMusic(AudioClip clip)
	{
		if ( MusicValume) {
			GameObject sound = new GameObject (); //create gameobject
			sound.name = "Music";
			sound.transform.localPosition = Vector3.zero;
			sound.transform.localEulerAngles = Vector3.zero;
			AudioSource source = sound.AddComponent<AudioSource> (); //add audiosource component
			source.clip = clip; //add sound clip for audiosource
			source.loop = true;
			source.Play (); //play clip
			StopMusic (clip);
			musics.Add (clip, sound);
		}
	}

	public static void StopMusic(AudioClip clip)
	{
		if (musics.ContainsKey (clip)) {
			Destroy (musics [clip]);
			musics.Remove (clip);
		}
	}
	public static void StopAllMusic()
	{
		// Destroy is deferred to the end of the frame, so iterating the values here is unaffected.
		// Clear then empties the map.
		foreach (GameObject o in musics.Values) {
			Destroy(o);
		}
		musics.Clear ();
	}
}
