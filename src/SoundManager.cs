/*
 * Holds the game's audio sources and plays them without restarting one that is already playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource walking;
	public AudioSource[] repairSounds;
	public AudioSource climbing;
	public AudioSource pipeset;
	public AudioSource waterflowing;
	public AudioSource waterfade;
	public AudioSource waterStart;
	public AudioSource leak;
	public AudioSource music1;
	public AudioSource music2;

	// Use this for initialization
	void Start () {
	}

	public void PlaySound(AudioSource sound){
		if(sound.isPlaying){
			return;
		}
		sound.Play();
	}

	public void PlayRandomSound(AudioSource[] sounds){
		// Picks one source at random; if that one is already playing, nothing plays rather than
		// trying another.
		int index = Random.Range(0, sounds.Length);
		AudioSource sound = sounds[index];
		if(!sound.isPlaying)
		{
			sound.Play();
		}
	}
}
