/*
 * Keeps a pool of 15 AudioSources on this object and plays each clip on the first idle one.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundPlay:MonoBehaviour {

	private AudioSource gunSoundSource;
	private List<AudioSource> SoundSourceList = new List<AudioSource>();

	// Use this for initialization
	void Start () {
		for (int i = 0; i < 15; i++) {
			AudioSource SoundSource = gameObject.AddComponent<AudioSource>();
			SoundSource.clip = null;
			SoundSource.volume = 0.5f;
			SoundSource.loop = false;
			SoundSourceList.Add(SoundSource);
		}
		gunSoundSource = gameObject.AddComponent<AudioSource>();
		gunSoundSource.clip = null;
		gunSoundSource.volume = 0.5f;
		gunSoundSource.loop = false;
	}

	public void playSound(AudioClip ac,float volume){
		AudioSource _as = getAS_idle();
		if (_as != null) {
			_as.clip = ac;
			_as.volume = volume;
			_as.loop=false;
			_as.Play();
		}
	}

	public void playSoundLoop(AudioClip ac,float volume)
	{
		AudioSource _as = getAS_idle();
		if (_as != null) {
			_as.clip = ac;
			_as.volume = volume;
			_as.loop=true;
			_as.Play();
		}
	}

	/// <summary>
	/// Returns the first source not playing, or null when all 15 are busy, in which case the clip
	/// is skipped. A looping source stays busy, so each playSoundLoop call holds one slot.
	/// </summary>
	private AudioSource getAS_idle(){
		for (int i = 0; i < SoundSourceList.Count; i++) {
			AudioSource _as = SoundSourceList [i];
			if(!_as.isPlaying){
				return _as;
			}
		}
        return null;
	}
}
