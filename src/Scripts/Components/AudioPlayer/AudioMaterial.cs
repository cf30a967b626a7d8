/*
 * ScriptableObject holding a clip together with the volume and pitch that Audio2dPlayerKit applies
 * when playing it.
 */
using UnityEngine;

public class AudioMaterial : ScriptableObject {

	public float volume = 1.0f;
	public float pitchSpeed = 1.0f;

	public AudioClip audioClip;

	public void inputAudioClip (AudioClip anyClip){
		
		this.audioClip = anyClip;
	}

	public bool isLoop;
	public bool isMute;
	public bool isSound2D;
	public bool isSound3D;
}
