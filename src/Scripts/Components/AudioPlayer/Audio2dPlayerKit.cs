/*
 * Plays 2D sound through static pools of AudioSource components added to attachObject. init must
 * be called once attachObject is set and before any play call, because the pool lists are created
 * there. Sound effects use the first idle source, add a new one while the pool holds fewer than
 * 15, or are dropped with a log. Background music uses looping sources, and that pool grows
 * without an upper limit. fadeOutBGM hands every playing music source to its own FadeOutAudio
 * component.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Audio2dPlayerKit : MonoBehaviour {

	/// <summary>
	/// Every source created by this class is added to this object, so it must be assigned before
	/// init.
	/// </summary>
	public static GameObject attachObject;
	/// <summary>
	/// The SE pool starts with 5 sources and grows on demand up to the limit below; past it, new
	/// sound effects are skipped.
	/// </summary>
	private static int makeSourceNumber_SE = 5;
	private static int limitSourceNumber_SE = 15;

	/// <summary>
	/// Once set, later init calls do nothing, even if attachObject has changed since.
	/// </summary>
	public static bool isInitialized = false;

	private static List<AudioSource> audioSourceList_BGM;
	private static List<AudioSource> audioSourceList_SE;


	/// <summary>
	/// Creates 5 SE sources and 3 BGM sources. spatialBlend 0 makes all of them fully 2D, and only
	/// the BGM sources loop.
	/// </summary>
	public static void init () {

		if (isInitialized == false) {
			isInitialized = true;

			audioSourceList_SE = new List<AudioSource> ();

			for (int i = 0; i < makeSourceNumber_SE; i++) {
				AudioSource audioSource = attachObject.AddComponent<AudioSource> ();
				audioSource.spatialBlend = 0.0f;
				audioSourceList_SE.Add(audioSource);
			}

			audioSourceList_BGM = new List<AudioSource> ();

			for (int i = 0; i < 3; i++) {
				AudioSource audioSource = attachObject.AddComponent<AudioSource> ();
				audioSource.spatialBlend = 0.0f;
				audioSource.loop = true;
				audioSourceList_BGM.Add(audioSource);
			}
		}
	}

	public static void playSE (AudioMaterial audioMaterial){

		// Uses the material's own volume as the one-shot volume.
		playSE (audioMaterial, audioMaterial.volume);
	}

	/// <summary>
	/// Example: with all 5 starting sources busy, the count 5 is below 15, so a sixth source is
	/// added and plays the sound. With 15 busy sources the call only logs.
	/// </summary>
	public static void playSE (AudioMaterial audioMaterial, float volume) {

		int ID = 0;
		bool isFoundReady = false;

		for (int i = 0; i < audioSourceList_SE.Count; i++) {
			if (!audioSourceList_SE[i].isPlaying) {
				ID = i;
				isFoundReady = true;
				break;
			}
		}

		AudioSource targetAudioSource = null;


		if (isFoundReady) {
			targetAudioSource = audioSourceList_SE[ID];

			// Pitch belongs to the whole source, so it is assigned only when the material's value
			// differs from the source's current value.
			if (targetAudioSource.pitch != audioMaterial.pitchSpeed) {

				targetAudioSource.pitch = audioMaterial.pitchSpeed;
			}

			// The source volume is reset to 1 so that the volume passed to PlayOneShot, used as a
			// scale, is the volume actually heard.
			targetAudioSource.volume = 1.0f;
			targetAudioSource.PlayOneShot (audioMaterial.audioClip, volume);

		} else if (audioSourceList_SE.Count < limitSourceNumber_SE){

			Debug.Log("Audio2dPlayerKit : Add NewAudioSource forSE");

			targetAudioSource = attachObject.AddComponent<AudioSource> ();
			targetAudioSource.spatialBlend = 0.0f;
			audioSourceList_SE.Add(targetAudioSource);

			if (targetAudioSource.pitch != audioMaterial.pitchSpeed) {

				targetAudioSource.pitch = audioMaterial.pitchSpeed;
			}

			targetAudioSource.PlayOneShot(audioMaterial.audioClip, volume);

		} else {

			Debug.Log("Error! Audio2dPlayerKit : None Ready AudioSource");
		}
	}


	/// <summary>
	/// Unlike playSE, this assigns the clip to the source and starts it with PlayDelayed, using the
	/// material's own volume instead of a one-shot scale.
	/// </summary>
	public static void playSEwithDelay (AudioMaterial audioMaterial, float delayTime) {
		
		int ID = 0;
		bool isFoundReady = false;
		
		for (int i = 0; i < audioSourceList_SE.Count; i++) {
			if (!audioSourceList_SE[i].isPlaying) {
				ID = i;
				isFoundReady = true;
				break;
			}
		}
		
		AudioSource targetAudioSource = null;
		
		
		if (isFoundReady) {
			targetAudioSource = audioSourceList_SE[ID];
			
			if (targetAudioSource.pitch != audioMaterial.pitchSpeed) {
				
				targetAudioSource.pitch = audioMaterial.pitchSpeed;
			}

			targetAudioSource.clip = audioMaterial.audioClip;
			targetAudioSource.volume = audioMaterial.volume;
			targetAudioSource.PlayDelayed(delayTime);
			
		} else if (audioSourceList_SE.Count < limitSourceNumber_SE){
			
			Debug.Log("Audio2dPlayerKit : Add NewAudioSource forSE");
			
			targetAudioSource = attachObject.AddComponent<AudioSource> ();
			targetAudioSource.spatialBlend = 0.0f;
			audioSourceList_SE.Add(targetAudioSource);
			
			if (targetAudioSource.pitch != audioMaterial.pitchSpeed) {
				
				targetAudioSource.pitch = audioMaterial.pitchSpeed;
			}

			targetAudioSource.clip = audioMaterial.audioClip;
			targetAudioSource.volume = audioMaterial.volume;
			targetAudioSource.PlayDelayed(delayTime);
			
		} else {
			
			Debug.Log("Error! Audio2dPlayerKit : None Ready AudioSource");
		}
	}

	/// <summary>
	/// Plays on the first BGM source that is not playing. When all are busy it adds a new looping
	/// source, with no upper limit. A null clip only logs and plays nothing.
	/// </summary>
	public static void playBGM (AudioClip audioClip, float soundVolume, float pitchSpeed) {

		int ID = 0;
		bool isFoundReady = false;

		if (audioClip != null) {
			
			for (int i = 0; i < audioSourceList_BGM.Count; i++) {
				if (!audioSourceList_BGM [i].isPlaying) {
					ID = i;
					isFoundReady = true;
					break;
				}
			}

			AudioSource targetAudioSource = null;

			if (isFoundReady) {


				targetAudioSource = audioSourceList_BGM[ID];

				targetAudioSource.volume = soundVolume;
			
				if (targetAudioSource.pitch != pitchSpeed) {
			
					targetAudioSource.pitch = pitchSpeed;
				}
			
				targetAudioSource.clip = audioClip;
				targetAudioSource.Play ();

			} else {

				Debug.Log("Audio2dPlayerKit : Add NewAudioSource forBGM");

				targetAudioSource = attachObject.AddComponent<AudioSource> ();
				targetAudioSource.spatialBlend = 0.0f;
				targetAudioSource.loop = true;
				audioSourceList_BGM.Add(targetAudioSource);

				targetAudioSource.volume = soundVolume;
				
				if (targetAudioSource.pitch != pitchSpeed) {
					
					targetAudioSource.pitch = pitchSpeed;
				}
				
				targetAudioSource.clip = audioClip;
				targetAudioSource.Play ();
				
			}

		} else {
					
			Debug.Log("Error! Audio2dPlayerKit : None AudioFile BGM");
		}
	}


	public static void playBGM (string fileName, float soundVolume, float pitchSpeed) {
		// Loads from a Resources folder's Sound subfolder. A missing file or a non-audio asset
		// yields null, which falls into the error branch of the clip overload.
		string loadPath = "Sound/" + fileName;
		AudioClip tmpAudioClip = Resources.Load (loadPath) as AudioClip;
		
		playBGM (tmpAudioClip, soundVolume, pitchSpeed);
	}

	/// <summary>
	/// Same selection as playBGM, but returns the source that plays; it returns null when the clip
	/// is null, so callers must check.
	/// </summary>
	public static AudioSource playBGMandGetAudioSource (AudioClip audioClip, float soundVolume, float pitchSpeed) {
		
		int ID = 0;
		bool isFoundReady = false;

		AudioSource targetAudioSource = null;

		if (audioClip != null) {
			
			for (int i = 0; i < audioSourceList_BGM.Count; i++) {
				if (!audioSourceList_BGM [i].isPlaying) {
					ID = i;
					isFoundReady = true;
					break;
				}
			}		
			
			if (isFoundReady) {
				
				
				targetAudioSource = audioSourceList_BGM[ID];
				
				targetAudioSource.volume = soundVolume;
				
				if (targetAudioSource.pitch != pitchSpeed) {
					
					targetAudioSource.pitch = pitchSpeed;
				}
				
				targetAudioSource.clip = audioClip;
				targetAudioSource.Play ();
				
			} else {
				
				Debug.Log("Audio2dPlayerKit : Add NewAudioSource forBGM");
				
				targetAudioSource = attachObject.AddComponent<AudioSource> ();
				targetAudioSource.spatialBlend = 0.0f;
				targetAudioSource.loop = true;
				audioSourceList_BGM.Add(targetAudioSource);
				
				targetAudioSource.volume = soundVolume;
				
				if (targetAudioSource.pitch != pitchSpeed) {
					
					targetAudioSource.pitch = pitchSpeed;
				}
				
				targetAudioSource.clip = audioClip;
				targetAudioSource.Play ();
				
			}
			
		} else {
			
			Debug.Log("Error! Audio2dPlayerKit : None AudioFile BGM");
		}

		return targetAudioSource;
	}


	public static AudioSource playBGMandGetAudioSource (string fileName, float soundVolume, float pitchSpeed) {
		string loadPath = "Sound/" + fileName;
		AudioClip tmpAudioClip = Resources.Load (loadPath) as AudioClip;
		
		AudioSource tmpAudioSource = playBGMandGetAudioSource(tmpAudioClip, soundVolume, pitchSpeed);

		return tmpAudioSource;
	}


	/// <summary>
	/// Sources that are not playing are left untouched. Each fade component stops its source,
	/// clears its clip and removes itself when done.
	/// </summary>
	public static void fadeOutBGM (float fadeOutTime, float delayTime) {

		for (int i = 0; i < audioSourceList_BGM.Count; i++) {
			if (audioSourceList_BGM [i].isPlaying) {
				autoRun.FadeOutAudio tmpFadeOut = attachObject.AddComponent<autoRun.FadeOutAudio> ();
				tmpFadeOut.setUpFadeOut (audioSourceList_BGM[i], fadeOutTime, delayTime);
			}
		}
	}


}
