/*
 * Fades an AudioSource linearly to silence after a delay, then stops it, clears its clip and
 * removes this component. setUpFadeOut must run before the first Update.
 */
using UnityEngine;

namespace autoRun{
	public class FadeOutAudio : MonoBehaviour {
		

		AudioSource _audio;

		float fadeOutTime;
		float delayTime;
		float playedTime;
		float secondChangeVol;
		float nowVol;

		public void setUpFadeOut(AudioSource targetAudio, float FadeOutTime, float DelayTime){

			_audio = targetAudio;
			fadeOutTime = FadeOutTime;
			delayTime = DelayTime;

			playedTime = 0;

			nowVol = targetAudio.volume;

			// Volume change per second; for example, volume 0.8 over 2 seconds gives -0.4 per
			// second.
			secondChangeVol = (0 - nowVol) / fadeOutTime;
		}

		void Update(){

			if (delayTime > 0) {
				
				delayTime -= Time.deltaTime;
			
			} else if (playedTime > fadeOutTime || nowVol < 0){

				_audio.Stop ();
				_audio.clip = null;
				Destroy( this );

			} else {
				
				playedTime += Time.deltaTime;
				nowVol = secondChangeVol * Time.deltaTime + nowVol;

				_audio.volume = nowVol;
			}

		}
	}

}
