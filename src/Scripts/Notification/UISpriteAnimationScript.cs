/*
 * Plays a frame-by-frame sprite animation on this object's UI Image. Frames are added with
 * addFrameSprite or addFrameSpriteList. One of the start methods sets a mode flag and shows frame
 * 0. Update then moves to the next frame each time the accumulated time reaches frameRateTime. At
 * the end of the list it wraps for loop and count modes, reversing the list in round-trip mode;
 * otherwise it stops and clears the Image unless the last frame is to be kept. stopAnimation
 * resets every mode flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UISpriteAnimationScript : MonoBehaviour {

	private List <Sprite> frameSpriteList = new List <Sprite>();

	private float frameRateTime;
	private float playedTime;
	private bool isRoundTrip = false;
	private bool isLoop = false;
	private bool isCountPlay = false;
	private bool isClearListAfter = false;
	private bool isStopLastSprite = false;

	private int nowDisplaySpriteNumber;
	private int playCount;

	public bool isPlaying { get; private set; }

	public static UISpriteAnimationScript getSelfFromObj (GameObject anyObject) {
		UISpriteAnimationScript tmpScript = anyObject.GetComponent <UISpriteAnimationScript>();
		if (tmpScript == null) {
			Debug.Log ("ERROR! UISpriteAnimationScript : No Component self");
		}
		return tmpScript;
	}

	public void addFrameSprite (Sprite addSprite) {
		frameSpriteList.Add (addSprite);
	}

	public void addFrameSpriteList (List <Sprite> addList) {
		for (int i = 0; i < addList.Count; i++) {
			frameSpriteList.Add (addList[i]);
		}
	}

	public void clearFrameSprite () {
		stopAnimation (true);
	}

	/// <summary>
	/// Needs at least one frame, because index 0 is read at once. Mode flags are not reset here, so
	/// any flags left from an earlier start still apply unless stopAnimation ran in between.
	/// </summary>
	public void startAnimation (float rateTime) {
		frameRateTime = rateTime;
		
		isPlaying = true;
		playedTime = 0;

		nowDisplaySpriteNumber = 0;
		setSprite (frameSpriteList [0]);
	}

	public void startLoopAnimation (float rateTime) {
		isLoop = true;

		startAnimation (rateTime);
	}

	public void startRoundTripLoopAnimation (float rateTime) {
		isLoop = true;
		isRoundTrip = true;

		startAnimation (rateTime);
	}

	public void startCountAnimation (float rateTime, int countNumber) {
		// Example: countNumber 3 gives playCount 2. The first wrap leaves 1, and the second wrap
		// leaves 0 and clears isCountPlay, so the third run ends the animation: three runs in all.
		// A countNumber of 1 or less plays once.
		isCountPlay = countNumber > 1;
		playCount = countNumber - 1; // the repeats after the first run

		startAnimation (rateTime);
	}

	public void playAndStopLastFrame (float rateTime) {
		isStopLastSprite = true;

		startAnimation (rateTime);
	}

	public void stopAnimation (bool isClearSpriteList) {
		if (isClearSpriteList) {
			frameSpriteList.Clear();
		}

		isPlaying = false;
		isRoundTrip = false;
		isLoop = false;
		isCountPlay = false;
		isStopLastSprite = false;
	}

	private void setSprite (Sprite newSprite) {
		gameObject.GetComponent <Image>().sprite = newSprite;
	}

	void Start () {
	
	}
	
	void Update () {
		if (isPlaying == true) {
			// The tick that switches frames resets the time without adding this frame's delta, so
			// each frame lasts a little longer than rateTime.
			if (playedTime < frameRateTime) {
				playedTime += Time.deltaTime;
			} else {
				playedTime = 0;

				nowDisplaySpriteNumber ++;
				if (nowDisplaySpriteNumber == frameSpriteList.Count) {
					if (isLoop == true || isCountPlay == true) {
						nowDisplaySpriteNumber = 0;

						// Round trip with frames A B C: A B C, then reverse to C B A and start at
						// index 1, giving B A, then reverse again and show B C. The turning frame
						// is not shown twice in a row.
						if (isRoundTrip == true) {
							nowDisplaySpriteNumber ++;
							frameSpriteList.Reverse();
						} else if (isCountPlay == true) {
							playCount --;
							if (playCount == 0) {
								isCountPlay = false;
							}
						}

						setSprite (frameSpriteList[nowDisplaySpriteNumber]);
					} else {
						isPlaying = false;

						// With playAndStopLastFrame the final sprite stays visible; otherwise the
						// Image is emptied.
						if (isStopLastSprite == false) {
							gameObject.GetComponent <Image>().sprite = null;
						}
						isStopLastSprite = false;
					}
				} else {
					setSprite (frameSpriteList[nowDisplaySpriteNumber]);
				}
			}
		}
	}
}
