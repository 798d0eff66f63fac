/*
 * Acts as a shared sound bank. Start adds 25 AudioSources to this object, loads a named clip into
 * each by index, and makes indices 0 and 15 looping music tracks at 0.4 volume. Other scripts then
 * call the static methods with an index to play, delay, pitch or stop a clip, and most effect
 * players skip playback when the PlayerPrefs key sfxOff is 1. Update ducks music track 15 while
 * certain effects play. Because the array is static, the static methods need Start to have run
 * first.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	/// <summary>
	/// Shared by every static method; it is null until Start runs, and indices 0 to 24 match the
	/// clips loaded below.
	/// </summary>
	static AudioSource[] audioSources;
	
	/// <summary>
	/// Base volumes for the two music tracks; QuietMusic ducks and restores track 15 relative to
	/// musicVolume2.
	/// </summary>
	static float musicVolume;
	static float musicVolume2;

	void Start () {
	
		musicVolume = 0.4f;
		musicVolume2 = 0.4f;
		
		for (int i = 0; i < 25; i++) {
		
			AudioSource audioThing = gameObject.AddComponent<AudioSource>();
			
			audioThing.playOnAwake = false;
		}
	
		// Index order follows component order, so the mapping below assumes these 25 are the only
		// AudioSources on the object.
		audioSources = GetComponents<AudioSource>();
	
		audioSources[0].clip = (AudioClip)Resources.Load("music1");
		audioSources[1].clip = (AudioClip)Resources.Load("punch");
		
		audioSources[2].clip = (AudioClip)Resources.Load("karate1");
		audioSources[3].clip = (AudioClip)Resources.Load("karate2");
		audioSources[4].clip = (AudioClip)Resources.Load("karate3");
		
		audioSources[5].clip = (AudioClip)Resources.Load("squeakIn");
		audioSources[6].clip = (AudioClip)Resources.Load("squeakOut");
		audioSources[7].clip = (AudioClip)Resources.Load("moleup");
		audioSources[8].clip = (AudioClip)Resources.Load("moledown");
		audioSources[9].clip = (AudioClip)Resources.Load("error");
		
		audioSources[10].clip = (AudioClip)Resources.Load("blink");
		audioSources[11].clip = (AudioClip)Resources.Load("horn");
		
		audioSources[12].clip = (AudioClip)Resources.Load("punchhelmet");
		
		audioSources[13].clip = (AudioClip)Resources.Load("tick1");
		audioSources[14].clip = (AudioClip)Resources.Load("tick2");
		
		audioSources[15].clip = (AudioClip)Resources.Load("music2");
		
		audioSources[16].clip = (AudioClip)Resources.Load("bell");
		audioSources[17].clip = (AudioClip)Resources.Load("bell3");
		
		audioSources[18].clip = (AudioClip)Resources.Load("moleup2");
		
		audioSources[19].clip = (AudioClip)Resources.Load("party1");
		audioSources[20].clip = (AudioClip)Resources.Load("party2");
		
		audioSources[21].clip = (AudioClip)Resources.Load("horray");
		
		audioSources[22].clip = (AudioClip)Resources.Load("applauselong");
		audioSources[23].clip = (AudioClip)Resources.Load("applause1");
		audioSources[24].clip = (AudioClip)Resources.Load("applause2");
		
		
		audioSources[0].volume = musicVolume;
		audioSources[0].loop = true;	
		
		audioSources[15].volume = musicVolume2;
		audioSources[15].loop = true;	
		
	}
	
	/// <summary>
	/// The music players ignore sfxOff and reset pitch to 1, because an earlier pitched call leaves
	/// its pitch on the source.
	/// </summary>
	public static void PlayMusic(int soundId) {
		audioSources[soundId].pitch = 1;
		audioSources[soundId].Play();
	}
	
	public static void PlayMusicDelayed(int soundId, float sec) {
		audioSources[soundId].pitch = 1;
		audioSources[soundId].PlayDelayed(sec);
	}
	
	/// <summary>
	/// Sets the pitch of track 15 only while it plays; a call made while it is stopped has no
	/// effect.
	/// </summary>
	public static void musicSpeed(float mod) {
	
		if (audioSources[15].isPlaying) {
	
			audioSources[15].pitch = mod;
		}
	}
		
	/// <summary>
	/// Pitch is reset because each source keeps the last pitch set on it. Volume is not reset, so a
	/// level from an earlier WithVolume call stays in effect.
	/// </summary>
	public static void PlaySound(int soundId) {
		
		if (PlayerPrefs.GetInt("sfxOff") != 1) {
			audioSources[soundId].pitch = 1;
			audioSources[soundId].Play();
		}
	}
	
	public static bool IsPlaying(int soundId) {
	
		return audioSources[soundId].isPlaying;
	}
	
	
	
	public static void PlaySoundWithVolume(int soundId, float vol) {
		
		if (PlayerPrefs.GetInt("sfxOff") != 1) {
			
			audioSources[soundId].volume = vol;
			audioSources[soundId].pitch = 1;
			audioSources[soundId].Play();
		}
	}
	
	
	public static void PlaySoundDelayed(int soundId, float sec) {
		
		if (PlayerPrefs.GetInt("sfxOff") != 1) {
		
			audioSources[soundId].pitch = 1;
			audioSources[soundId].PlayDelayed(sec);
		}
	}
	
	/// <summary>
	/// Pitch is drawn uniformly around 1: a randomAmount of 0.12 gives a pitch between 0.88 and
	/// 1.12.
	/// </summary>
	public static void PlaySoundDelayedRandomPitch(int soundId, float sec, float randomAmount) {
		
		if (PlayerPrefs.GetInt("sfxOff") != 1) {
		
			audioSources[soundId].pitch = Random.Range(1.0f - randomAmount, 1.0f + randomAmount);
			audioSources[soundId].PlayDelayed(sec);
		}
	}
	
	public static void PlaySoundDelayedRandomPitchVolume(int soundId, float sec, float randomAmount, float vol) {
		
		if (PlayerPrefs.GetInt("sfxOff") != 1) {
		
			audioSources[soundId].volume = vol;
			audioSources[soundId].pitch = Random.Range(1.0f - randomAmount, 1.0f + randomAmount);
			audioSources[soundId].PlayDelayed(sec);
		}
	}
	
	
	public static void StopSound(int soundId) {
	
		audioSources[soundId].Stop();
	}
	
	
	public static void PlaySoundWithPitch(int soundId, float pitchAmount) {
		
		if (PlayerPrefs.GetInt("sfxOff") != 1) {
		
			audioSources[soundId].pitch = pitchAmount;
			audioSources[soundId].Play();
		}
	}
	
	
	public static void PlaySoundWithPitchWithVolume(int soundId, float pitchAmount , float vol) {
		
		if (PlayerPrefs.GetInt("sfxOff") != 1) {
		
			audioSources[soundId].volume = vol;
			audioSources[soundId].pitch = pitchAmount;
			audioSources[soundId].Play();
		}
	}
	
	public static void PlaySoundRandomPitch(int soundId, float randomAmount) {
		
		if (PlayerPrefs.GetInt("sfxOff") != 1) {
		
			audioSources[soundId].pitch = Random.Range(1.0f - randomAmount, 1.0f + randomAmount);
			audioSources[soundId].Play();
		}
	}
	
	public static void PlaySoundRandomPitchWithVolume(int soundId, float randomAmount, float vol) {
		
		if (PlayerPrefs.GetInt("sfxOff") != 1) {
		
			audioSources[soundId].volume = vol;
			audioSources[soundId].pitch = Random.Range(1.0f - randomAmount, 1.0f + randomAmount);
			audioSources[soundId].Play();
		}
	}
	
	public static void PlaySoundRandomPitchQuietMusic(int soundId, float randomAmount) {
		
		if (PlayerPrefs.GetInt("sfxOff") != 1) {
			
			audioSources[soundId].pitch = Random.Range(1.0f - randomAmount, 1.0f + randomAmount);
			audioSources[soundId].Play();
			
		}
	}
	
	
	/// <summary>
	/// The two amounts spread pitch and volume around 1 independently of each other.
	/// </summary>
	public static void PlaySoundRandomPitchRandomVolume(int soundId, float randomAmount, float randomAmount2) {
		
		if (PlayerPrefs.GetInt("sfxOff") != 1) {
		
			audioSources[soundId].pitch = Random.Range(1.0f - randomAmount, 1.0f + randomAmount);
			audioSources[soundId].volume = Random.Range(1.0f - randomAmount2, 1.0f + randomAmount2);
			audioSources[soundId].Play();
		}
	}
	
	/// <summary>
	/// While any listed effect plays, track 15 drops at once to 60% of its base, from 0.4 to 0.24.
	/// Otherwise it eases back, closing 1.8 × deltaTime of the gap each frame, about 3% at 60 fps.
	/// </summary>
	void QuietMusic() {
					
		if (audioSources[1].isPlaying || audioSources[5].isPlaying || audioSources[6].isPlaying || 
			audioSources[16].isPlaying || audioSources[17].isPlaying || 
			audioSources[19].isPlaying || audioSources[20].isPlaying ||
			audioSources[22].isPlaying || audioSources[23].isPlaying || audioSources[24].isPlaying) {
				
				audioSources[15].volume = musicVolume2 * 0.6f;
				
			} else {
				
				audioSources[15].volume = Mathf.Lerp(audioSources[15].volume, musicVolume2, 1.8f * Time.deltaTime);
			}
	}
	
	
	/// <summary>
	/// Eases the pitch of track 15 toward 1, closing 10 × deltaTime of the gap per call, which
	/// undoes musicSpeed gradually.
	/// </summary>
	void PitchMusic() {
	
		if (audioSources[15].pitch != 1) {
	
			audioSources[15].pitch = Mathf.Lerp(audioSources[15].pitch, 1.0f, 10 * Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Ducking runs only when effects are enabled, so with sfxOff set to 1, track 15 keeps whatever
	/// volume it last had.
	/// </summary>
	void Update() {
		
		if (PlayerPrefs.GetInt("sfxOff") != 1) {
			QuietMusic();
		}
		
	}
		
}
