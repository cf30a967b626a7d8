/*
 * Tweens a UI object's local position, local scale and color toward targets over a given time.
 * Each of the three is a separate channel that Update advances once per frame. A start call such
 * as changePosition records the current value, stores the target and works out a constant change
 * per second; Update then adds that change times Time.deltaTime to the live component value until
 * the target is reached or the time runs out. Flags set by the wrapper methods decide what happens
 * then: snap to the target, jump back to the start, reverse, repeat or keep going. Awake must run
 * first, because every read and write picks its component through the flags it sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAnimationScript : MonoBehaviour {

	//selfObject's Component
	private bool isSelfUIImage = false;
	private bool isSelfUIRawImage = false;
	private bool isSelfUIText = false;
	private bool isSelfUIButton = false;
	private bool isSelfUICanvas = false;

	//Vector3
	private Vector3 startPosition = new Vector3(0,0,0);
	/// <summary>
	/// Holds the value written in the latest frame; when a round trip reverses, startPosition and
	/// endPosition are swapped in place.
	/// </summary>
	private Vector3 nowPosition = new Vector3(0,0,0);
	private Vector3 endPosition = new Vector3(0,0,0);
	/// <summary>
	/// Change per second, (endPosition - startPosition) / playTime_Position; going from (0,0,0) to
	/// (100,0,0) over 2 seconds gives (50,0,0).
	/// </summary>
	private Vector3 secondChangePosition = new Vector3(0,0,0);

	/// <summary>
	/// Same roles as the position vectors; changeScale always sets the z of endScale to 1.
	/// </summary>
	private Vector3 startScale = new Vector3 (0, 0, 0);
	private Vector3 nowScale = new Vector3(0,0,0);
	private Vector3 endScale = new Vector3(0,0,0);
	private Vector3 secondChangeScale = new Vector3(0,0,0);


	//Vector4(UI Image Color)
	private Vector4 startColor = new Vector4(0,0,0,0);
	/// <summary>
	/// Colors are kept as Vector4 with x, y, z, w holding red, green, blue and alpha; they convert
	/// to and from Color implicitly.
	/// </summary>
	private Vector4 nowColor = new Vector4(0,0,0,0);
	private Vector4 endColor = new Vector4(0,0,0,0);
	/// <summary>
	/// Change per channel per second; fading alpha from 1 to 0 over 0.5 seconds gives a w of -2.
	/// </summary>
	private Vector4 secondChangeColor = new Vector4(0,0,0,0);


	//user Value
	private float playTime_Position = 0f;
	/// <summary>
	/// Seconds left before motion starts. It counts down only while the channel is playing, and
	/// playedTime_Position does not advance until it reaches zero.
	/// </summary>
	private float delayTime_Position = 0f; //Delay
	/// <summary>
	/// Seconds left before a stop requested by stopChangePositionWithDelay takes effect.
	/// </summary>
	private float stopDelayTime_Position = 0f;
	/// <summary>
	/// Seconds of motion in the current leg. Update compares it with playTime_Position and resets
	/// it to zero when a leg restarts or reverses.
	/// </summary>
	private float playedTime_Position = 0f;

	private bool isPlayingPosition = false;
	private bool isPlayOnLoopPosition = false;
	private bool isRoundTripPlayPosition = false; //Back & Forth
	private bool isAfterResetToStartPosition = false;
	private bool isDelayStopPosition = false;
	/// <summary>
	/// When set, Update skips the end check, so the position keeps moving at the same rate until a
	/// stop call.
	/// </summary>
	private bool isEndlessPlayPosition = false;

	/// <summary>
	/// True during the return leg of a round trip, so reaching the end of that leg stops the
	/// channel or loops it instead of reversing it a second time.
	/// </summary>
	private bool isReturnChangePosition = false;


	/// <summary>
	/// Scale uses the same fields with the same meanings as position.
	/// </summary>
	private float playTime_Scale = 0f;
	private float delayTime_Scale = 0f; //Delay
	private float stopDelayTime_Scale = 0f;
	private float playedTime_Scale = 0f;

	private bool isPlayingScale = false;
	private bool isPlayOnLoopScale = false;
	private bool isRoundTripPlayScale = false; //Back & Forth
	private bool isAfterResetToStartScale = false;
	private bool isDelayStopScale = false;
	private bool isEndlessPlayScale = false;

	private bool isReturnChangeScale = false;


	/// <summary>
	/// Color has the same fields as position except for an endless flag, so a color change always
	/// ends, resets, reverses or loops.
	/// </summary>
	private float playTime_Color = 0f;
	private float delayTime_Color = 0f; //Delay
	private float stopDelayTime_Color = 0f;
	private float playedTime_Color = 0f;

	private bool isPlayingColor = false;
	private bool isPlayOnLoopColor = false;
	private bool isRoundTripPlayColor = false; //Back & Forth
	private bool isAfterResetToStartColor = false;
	private bool isDelayStopColor = false;

	private bool isReturnChangeColor = false;





	//set default value to variables of component//
	//===========================================//
	private void Awake()
	{
		// Only the first match in this order sets a flag. An object that carries both an Image and
		// a Button is therefore handled as an Image, and only its Image color is animated.
		if (this.gameObject.GetComponent<Image>() != null)
		{
			isSelfUIImage = true;
		}
		else if (this.gameObject.GetComponent<RawImage>() != null)
		{
			isSelfUIRawImage = true;
		}
		else if (this.gameObject.GetComponent<Text>() != null)
		{
			isSelfUIText = true;
		}
		else if (this.gameObject.GetComponent<Button>() != null)
		{
			isSelfUIButton = true;
		}
		else if (this.gameObject.GetComponent<Canvas>() != null)
		{
			isSelfUICanvas = true;
		}
	}
	//===========================================//





	//static Function Implementation//
	//==============================//
	public static UIAnimationScript getSelfFromObj(GameObject anyObject)
	{
		// Logs an error and returns null when the object has no UIAnimationScript, so callers must
		// check the result.
		UIAnimationScript tempSelf = anyObject.GetComponent<UIAnimationScript>();
		if (tempSelf == null)
		{
			Debug.Log ("ERROR! UIAnimationScript : No Component self");
		}
		return tempSelf;
	}
	//==============================//


	//automation function of animation//
	//===============================//
	private void Update()
	{
		// The three channels run one after another in each frame and share no state, so position,
		// scale and color can animate at the same time with different timings.
		if (isPlayingPosition == true) {
			// The frame in which the delay passes zero only subtracts; motion starts on the next
			// frame.
			if (delayTime_Position > 0.0f) {
				delayTime_Position -= Time.deltaTime;
			}
			else {
				// The step adds to the live transform value rather than interpolating from
				// startPosition. If something else moves the object during the tween, the offset
				// carries over until the end snap.
				nowPosition = getNowLocalPosition ();
				nowPosition = nowPosition + secondChangePosition * Time.deltaTime;
				setNowLocalPosition (nowPosition);

				playedTime_Position += Time.deltaTime;

				if (isEndlessPlayPosition == false)
				{
					// Either reaching endPosition or running past playTime_Position ends the
					// current leg; at 60 frames per second a 2-second leg lasts about 120 frames.
					if (nowPosition == endPosition || playedTime_Position > playTime_Position) {
						if (isAfterResetToStartPosition == true) {
							setNowLocalPosition(startPosition);
						}
						else {
							// The last step usually stops short of the target or overshoots it, so
							// the position is snapped to endPosition. Keeping nowPosition equal to
							// it makes a reversed leg start exactly at the target.
							if (nowPosition != endPosition) {
								setNowLocalPosition(endPosition);
								nowPosition = endPosition;
							}
						}

						// First end of a round trip: start and end swap and the rate is recomputed
						// for the way back. Going from (0,0,0) to (100,0,0) over 2 seconds, the
						// return rate becomes (-50,0,0).
						if (isRoundTripPlayPosition == true && isReturnChangePosition == false) {
							endPosition = startPosition;
							startPosition = nowPosition;
							secondChangePosition = (endPosition - startPosition) / playTime_Position;

							isReturnChangePosition = true;
							playedTime_Position = 0.0f;
						}
						else if (isPlayOnLoopPosition == true) {
							// Loop with reset to start: playTime and the rate stay the same, so
							// the next frame runs the same leg again from startPosition.
							playedTime_Position = 0.0f;
							// End of the return leg in a looping round trip: the ends swap again
							// and the return flag clears, so the forward and return legs keep
							// alternating.
							if (isRoundTripPlayPosition == true) {
								endPosition = startPosition;
								startPosition = nowPosition;
								secondChangePosition = (endPosition - startPosition) / playTime_Position;

								isReturnChangePosition = false;
							}
						}
						else {
							stopChangePosition ();
						}
					}
				}
			}


			//stopChangePosition_WithDelay
			if (isDelayStopPosition == true) {
				// The stop countdown runs every frame while playing, even during the start delay.
				// A stop delay shorter than the start delay can therefore end the channel before
				// it moves at all.
				if (stopDelayTime_Position > 0.0f) {
					stopDelayTime_Position -= Time.deltaTime;
				}
				else {
					stopChangePosition ();
				}
			}
		}


		// The scale channel follows the same steps as the position channel above.
		if (isPlayingScale == true) {
			if (delayTime_Scale > 0.0f) {
				delayTime_Scale -= Time.deltaTime;
			}
			else {
				nowScale = getNowLocalScale();
				nowScale = nowScale + secondChangeScale * Time.deltaTime;
				setNowLocalScale(nowScale);

				playedTime_Scale += Time.deltaTime;

				if (isEndlessPlayScale == false)
				{
					if (nowScale == endScale || playedTime_Scale > playTime_Scale) {
						if (isAfterResetToStartScale == true) {
							setNowLocalScale(startScale);
						}
						else {
							if (nowScale != endScale) {
								setNowLocalScale(endScale);
								nowScale = endScale;
							}
						}

						if (isRoundTripPlayScale == true && isReturnChangeScale == false) {
							endScale = startScale;
							startScale = nowScale;
							secondChangeScale = (endScale - startScale) / playTime_Scale;

							isReturnChangeScale = true;
							playedTime_Scale = 0.0f;
						}
						else if (isPlayOnLoopScale == true) {
							playedTime_Scale = 0.0f;
							if (isRoundTripPlayScale == true) {
								endScale = startScale;
								startScale = nowScale;
								secondChangeScale = (endScale - startScale) / playTime_Scale;

								isReturnChangeScale = false;
							}
						}
						else {
							stopChangeScale ();
						}
					}
				}
			}


			//stopChangeScale_WithDelay
			if (isDelayStopScale == true) {
				if (stopDelayTime_Scale > 0.0f) {
					stopDelayTime_Scale -= Time.deltaTime;
				}
				else {
					stopChangeScale ();
				}
			}
		}


		// The color channel follows the same steps as the position channel but has no endless
		// mode. It writes the color only to an Image, RawImage or Text.
		if (isPlayingColor == true) {
			if (delayTime_Color > 0.0f) {
				delayTime_Color -= Time.deltaTime;
			}
			else {
				// The next color is computed from the component's current color, so changes made
				// elsewhere during the fade carry over.
				nowColor = getNextColor_forUpdateCode();
				if (isSelfUIImage == true) {
					this.gameObject.GetComponent<Image> ().color = nowColor;
				}
				else if (isSelfUIRawImage == true) {
					this.gameObject.GetComponent<RawImage>().color = nowColor;
				}
				else if (isSelfUIText == true) {
					this.gameObject.GetComponent<Text> ().color = nowColor;
				}

				playedTime_Color += Time.deltaTime;

				// Same end rule as position; the reset and snap branches write the color to
				// whichever graphic Awake found.
				if (nowColor == endColor || playedTime_Color > playTime_Color) {
					if (isAfterResetToStartColor == true) {
						if (isSelfUIImage == true) {
							this.gameObject.GetComponent<Image> ().color = startColor;
						}
						else if (isSelfUIRawImage == true) {
							this.gameObject.GetComponent<RawImage>().color = startColor;
						}
						else if (isSelfUIText == true) {
							this.gameObject.GetComponent<Text> ().color = startColor;
						}
					}
					else {
						if (nowColor != endColor) {
							if (isSelfUIImage == true) {
								this.gameObject.GetComponent<Image> ().color = endColor;
							}
							else if (isSelfUIRawImage == true) {
								this.gameObject.GetComponent<RawImage>().color = endColor;
							}
							else if (isSelfUIText == true) {
								this.gameObject.GetComponent<Text> ().color = endColor;
							}
							nowColor = endColor;
						}
					}

					// Reversing swaps the start and end colors and recomputes the rate per
					// channel, just as the position channel does.
					if (isRoundTripPlayColor == true && isReturnChangeColor == false) {
						endColor = startColor;
						startColor = nowColor;
						secondChangeColor = (endColor - startColor) / playTime_Color;

						isReturnChangeColor = true;
						playedTime_Color = 0.0f;
					}
					else if (isPlayOnLoopColor == true) {
						playedTime_Color = 0.0f;
						if (isRoundTripPlayColor == true) {
							endColor = startColor;
							startColor = nowColor;
							secondChangeColor = (endColor - startColor) / playTime_Color;

							isReturnChangeColor = false;
						}
					}
					else {
						// stopChangeColor may also disable the graphic if its final alpha is zero.
						stopChangeColor ();
					}
				}
			}


			//stopChangeColor_WithDelay
			if (isDelayStopColor == true) {
				if (stopDelayTime_Color > 0.0f) {
					stopDelayTime_Color -= Time.deltaTime;
				}
				else {
					stopChangeColor ();
				}
			}
		}
	}



	//=============================//



	//Position Function Implementation//
	//================================//
	public Vector3 getNowLocalPosition()
	{
		// Image, RawImage and Text are read through their rectTransform and Button through its
		// transform. Any other object falls through to the Canvas branch.
		Vector3 returnValue;

		if (isSelfUIImage == true) {
			returnValue = this.gameObject.GetComponent<Image>().rectTransform.localPosition;
		}
		else if (isSelfUIRawImage == true) {
			returnValue = this.gameObject.GetComponent<RawImage>().rectTransform.localPosition;
		}
		else if (isSelfUIText == true) {
			returnValue = this.gameObject.GetComponent<Text>().rectTransform.localPosition;
		}
		else if (isSelfUIButton == true) {
			returnValue = this.gameObject.GetComponent<Button> ().transform.localPosition;
		}
		else {
			returnValue = this.gameObject.GetComponent<Canvas> ().transform.localPosition;
		}

		return returnValue;
	}


	/// <summary>
	/// Writes through the same component choice that getNowLocalPosition uses, so a read and a
	/// write in one frame touch the same transform.
	/// </summary>
	public void setNowLocalPosition(Vector3 setPosition)
	{
		if (isSelfUIImage == true) {
			this.gameObject.GetComponent<Image> ().rectTransform.localPosition = setPosition;
		}
		else if (isSelfUIRawImage == true) {
			this.gameObject.GetComponent<RawImage>().rectTransform.localPosition = setPosition;
		}
		else if (isSelfUIText == true) {
			this.gameObject.GetComponent<Text>().rectTransform.localPosition = setPosition;
		}
		else if (isSelfUIButton == true) {
			this.gameObject.GetComponent<Button> ().transform.localPosition = setPosition;
		}
		else {
			this.gameObject.GetComponent<Canvas> ().transform.localPosition = setPosition;
		}
	}



	/// <summary>
	/// Clears every mode flag and both delays, then records the start, the target and the rate. The
	/// wrappers depend on this: they call it first and set their own flags and delay afterwards.
	/// The target z is always 0. With a time of 0 the float division gives infinite or NaN
	/// components.
	/// </summary>
	public void changePosition(float x, float y, float time)
	{
		isPlayingPosition = true;

		if (isPlayOnLoopPosition == true) {
			isPlayOnLoopPosition = false;
		}

		if (isRoundTripPlayPosition == true) {
			isRoundTripPlayPosition = false;
		}

		if (isAfterResetToStartPosition == true) {
			isAfterResetToStartPosition = false;
		}

		if (isDelayStopPosition == true) {
			isDelayStopPosition = false;
		}

		if (isEndlessPlayPosition == true) {
			isEndlessPlayPosition = false;
		}

		if (isReturnChangePosition == true) {
			isReturnChangePosition = false;
		}

		// The start is taken from the live transform, so calling this in the middle of a tween
		// continues from wherever the object is now.
		startPosition = getNowLocalPosition();
		endPosition = new Vector3 (x, y, 0);
		playTime_Position = time;
		secondChangePosition = (endPosition - startPosition) / time;

		playedTime_Position = 0.0f;
		delayTime_Position = 0.0f; //Delay
		stopDelayTime_Position = 0.0f;
	}


	//position fix x or y
	public void changePosition_x(float x, float time)
	{
		// Keeps the current y, so only x moves.
		changePosition(x, getNowLocalPosition().y, time);
	}
	public void changePosition_y(float y, float time)
	{
		changePosition(getNowLocalPosition().x, y, time);
	}


	//position add x or y
	public void changePositionPlus_x(float x, float time)
	{
		// Targets are relative: changePositionPlus_x(30, 1) from x = 10 moves to x = 40 in one
		// second.
		Vector3 tempPosition = getNowLocalPosition ();
		changePosition(tempPosition.x + x, tempPosition.y, time);
	}
	public void changePositionPlus_y(float y, float time)
	{
		Vector3 tempPosition = getNowLocalPosition ();
		changePosition(tempPosition.x, tempPosition.y + y, time);
	}



	/// <summary>
	/// The delay is set after changePosition, which would otherwise reset it to zero.
	/// </summary>
	public void changePositionWithDelay(float x, float y, float time, float delay)
	{
		changePosition(x,y,time);
		delayTime_Position = delay;
	}


	/// <summary>
	/// At the end the object jumps back to where it started instead of staying at the target.
	/// </summary>
	public void changePositionAfterResetToStart(float x, float y, float time)
	{
		changePosition (x, y, time);
		isAfterResetToStartPosition = true;
	}

	public void changePositionWithDelay_AfterResetToStart(float x, float y, float time, float delay)
	{
		changePosition (x, y, time);
		isAfterResetToStartPosition = true;
		delayTime_Position = delay;
	}




	/// <summary>
	/// Loops by jumping back to the start at the end of each leg, so the motion always runs in the
	/// same direction.
	/// </summary>
	public void loopChangePosition(float x, float y, float time)
	{
		changePosition (x, y, time);

		isPlayOnLoopPosition = true;
		isAfterResetToStartPosition = true;
	}

	public void loopChangePosition(float x, float y, float time, float delay)
	{
		changePosition (x, y, time);

		isPlayOnLoopPosition = true;
		isAfterResetToStartPosition = true;

		delayTime_Position = delay;
	}




	//play x, y position back and forth
	public void roundTripChangePosition(float x, float y, float time)
	{
		// Plays once to the target and once back to the start, then stops.
		changePosition (x, y, time);

		isRoundTripPlayPosition = true;
	}

	public void roundTripChangePositionWithDelay(float x, float y, float time, float delay)
	{
		changePosition (x, y, time);

		isRoundTripPlayPosition = true;

		delayTime_Position = delay;
	}





	/// <summary>
	/// Keeps going back and forth with no jump, because the reset-to-start flag stays off.
	/// </summary>
	public void loopRoundTripChangePosition(float x, float y, float time)
	{
		changePosition (x, y, time);

		isPlayOnLoopPosition = true;
		isRoundTripPlayPosition = true;
	}

	public void loopRoundTripChangePosition(float x, float y, float time, float delay)
	{
		changePosition (x, y, time);

		isPlayOnLoopPosition = true;
		isRoundTripPlayPosition = true;

		delayTime_Position = delay;
	}



	/// <summary>
	/// Ignores the target once started: the object keeps moving in the same direction at (target -
	/// start) / time per second.
	/// </summary>
	public void endlessChangePosition(float x, float y, float time)
	{
		changePosition (x, y, time);

		isEndlessPlayPosition = true;
	}

	public void endlessChangePosition(float x, float y, float time, float delay)
	{
		changePosition (x, y, time);

		isEndlessPlayPosition = true;

		delayTime_Position = delay;
	}




	/// <summary>
	/// Leaves the object where it is now, without snapping it to the target. The round-trip, reset
	/// and return flags stay set until the next changePosition clears them.
	/// </summary>
	public void stopChangePosition()
	{
		isPlayingPosition = false;

		isPlayOnLoopPosition = false;
		isDelayStopPosition = false;
		isEndlessPlayPosition = false;

		playedTime_Position = 0.0f;
		delayTime_Position = 0.0f;
		stopDelayTime_Position = 0.0f;
	}

	/// <summary>
	/// Must be called after a change call, because changePosition clears isDelayStopPosition. The
	/// countdown runs only while the channel is playing.
	/// </summary>
	public void stopChangePositionWithDelay(float delay)
	{
		isDelayStopPosition = true;

		stopDelayTime_Position = delay;
	}




	//================================//


	//Scale Function Implementation//
	//================================//
	private Vector3 getNowLocalScale()
	{
		// Uses the same component choice as getNowLocalPosition.
		Vector3 returnValue;

		if (isSelfUIImage == true) {
			returnValue = this.gameObject.GetComponent<Image>().rectTransform.localScale;
		}
		else if (isSelfUIRawImage == true) {
			returnValue = this.gameObject.GetComponent<RawImage>().rectTransform.localScale;
		}
		else if (isSelfUIText == true) {
			returnValue = this.gameObject.GetComponent<Text>().rectTransform.localScale;
		}
		else if (isSelfUIButton == true) {
			returnValue = this.gameObject.GetComponent<Button> ().transform.localScale;
		}
		else {
			returnValue = this.gameObject.GetComponent<Canvas> ().transform.localScale;
		}

		return returnValue;
	}


	private void setNowLocalScale(Vector3 setScale)
	{
		if (isSelfUIImage == true) {
			this.gameObject.GetComponent<Image> ().rectTransform.localScale = setScale;
		}
		else if (isSelfUIRawImage == true) {
			this.gameObject.GetComponent<RawImage> ().rectTransform.localScale = setScale;
		}
		else if (isSelfUIText == true) {
			this.gameObject.GetComponent<Text> ().rectTransform.localScale = setScale;
		}
		else if (isSelfUIButton == true) {
			this.gameObject.GetComponent<Button> ().transform.localScale = setScale;
		}
		else {
			this.gameObject.GetComponent<Canvas> ().transform.localScale = setScale;
		}
	}


	/// <summary>
	/// Same steps as changePosition. The target z is always 1, so a z scale other than 1 is tweened
	/// toward 1.
	/// </summary>
	public void changeScale(float x, float y, float time)
	{
		isPlayingScale = true;

		if (isPlayOnLoopScale == true) {
			isPlayOnLoopScale = false;
		}

		if (isRoundTripPlayScale == true) {
			isRoundTripPlayScale = false;
		}

		if (isAfterResetToStartScale == true) {
			isAfterResetToStartScale = false;
		}

		if (isDelayStopScale == true) {
			isDelayStopScale = false;
		}

		if (isEndlessPlayScale == true) {
			isEndlessPlayScale = false;
		}

		if (isReturnChangeScale == true) {
			isReturnChangeScale = false;
		}

		startScale = getNowLocalScale();
		endScale = new Vector3 (x, y, 1);
		playTime_Scale = time;
		secondChangeScale = (endScale - startScale) / time;

		playedTime_Scale = 0.0f;
		delayTime_Scale = 0.0f; //Delay
		stopDelayTime_Scale = 0.0f;
	}


	//Scale fix x or y
	public void changeScale_x(float x, float time)
	{
		// Keeps the current y scale.
		changeScale(x, getNowLocalScale().y, time);
	}
	public void changeScale_y(float y, float time)
	{
		changeScale(getNowLocalScale().x, y, time);
	}






	/// <summary>
	/// The delay is set after changeScale, which resets it.
	/// </summary>
	public void changeScaleWithDelay(float x, float y, float time, float delay)
	{
		changeScale(x,y,time);
		delayTime_Scale = delay;
	}


	public void changeScaleAfterResetToStart(float x, float y, float time)
	{
		changeScale (x, y, time);
		isAfterResetToStartScale = true;
	}

	public void changeScaleWithDelay_AfterResetToStart(float x, float y, float time, float delay)
	{
		changeScale (x, y, time);
		isAfterResetToStartScale = true;
		delayTime_Scale = delay;
	}




	/// <summary>
	/// Jumps back to the starting scale at the end of each leg.
	/// </summary>
	public void loopChangeScale(float x, float y, float time)
	{
		changeScale (x, y, time);

		isPlayOnLoopScale = true;
		isAfterResetToStartScale = true;
	}

	public void loopChangeScale(float x, float y, float time, float delay)
	{
		changeScale (x, y, time);

		isPlayOnLoopScale = true;
		isAfterResetToStartScale = true;

		delayTime_Scale = delay;
	}




	//play x, y Scale back and forth
	public void roundTripChangeScale(float x, float y, float time)
	{
		// Scales to the target and back once, then stops.
		changeScale (x, y, time);

		isRoundTripPlayScale = true;
	}

	public void roundTripChangeScaleWithDelay(float x, float y, float time, float delay)
	{
		changeScale (x, y, time);

		isRoundTripPlayScale = true;

		delayTime_Scale = delay;
	}





	/// <summary>
	/// Alternates between the starting and target scale until stopped.
	/// </summary>
	public void loopRoundTripChangeScale(float x, float y, float time)
	{
		changeScale (x, y, time);

		isPlayOnLoopScale = true;
		isRoundTripPlayScale = true;
	}

	public void loopRoundTripChangeScale(float x, float y, float time, float delay)
	{
		changeScale (x, y, time);

		isPlayOnLoopScale = true;
		isRoundTripPlayScale = true;

		delayTime_Scale = delay;
	}



	/// <summary>
	/// Keeps scaling at the same rate past the target until stopped.
	/// </summary>
	public void endlessChangeScale(float x, float y, float time)
	{
		changeScale (x, y, time);

		isEndlessPlayScale = true;
	}

	public void endlessChangeScale(float x, float y, float time, float delay)
	{
		changeScale (x, y, time);

		isEndlessPlayScale = true;

		delayTime_Scale = delay;
	}




	/// <summary>
	/// Leaves the scale as it is now.
	/// </summary>
	public void stopChangeScale()
	{
		isPlayingScale = false;

		isPlayOnLoopScale = false;
		isDelayStopScale = false;
		isEndlessPlayScale = false;

		playedTime_Scale = 0.0f;
		delayTime_Scale = 0.0f;
		stopDelayTime_Scale = 0.0f;
	}

	/// <summary>
	/// Like stopChangePositionWithDelay, this must follow the change call.
	/// </summary>
	public void stopChangeScaleWithDelay(float delay)
	{
		isDelayStopScale = true;

		stopDelayTime_Scale = delay;
	}




	//================================//






	//Color Function Implementation//
	//================================//
	private Color getNowColor()
	{
		// Objects without an Image, RawImage or Text get an all-zero color, alpha included.
		Color returnValue;

		if (isSelfUIImage == true) {
			returnValue = this.gameObject.GetComponent<Image> ().color;
		}
		else if (isSelfUIRawImage == true) {
			returnValue = this.gameObject.GetComponent<RawImage> ().color;
		}
		else if (isSelfUIText == true) {
			returnValue = this.gameObject.GetComponent<Text> ().color;
		}
		else {
			returnValue = new Vector4 ();
		}

		return returnValue;
	}



	//if this used out of update function, It's moved to the next stage.//

	//Next Color Calculator//
	private Vector4 getNextColor_forUpdateCode()
	{
		// Private and called only from Update; each call reads the live color and applies one
		// frame of change.
		Color tempColor = getNowColor ();
		float returnRed = secondChangeColor.x * Time.deltaTime + tempColor.r;
		float returnGreen = secondChangeColor.y * Time.deltaTime + tempColor.g;
		float returnBlue = secondChangeColor.z * Time.deltaTime + tempColor.b;
		float returnAlpha = secondChangeColor.w * Time.deltaTime + tempColor.a;
		return new Vector4 (returnRed, returnGreen, returnBlue, returnAlpha);
	}





	/// <summary>
	/// Does nothing on a Button or Canvas object, since those have no color here.
	/// </summary>
	public void changeColor(Color newColor, float time)
	{
		if (isSelfUIButton == true || isSelfUICanvas == true) {
		}
		else {
			isPlayingColor = true;

			// A visible target alpha turns the graphic back on; stopChangeColor turns it off when
			// it ends at alpha 0, and this is what makes a fade-in after a fade-out show up.
			if (newColor.a != 0) {
				if (isSelfUIImage == true) {
					if (this.gameObject.GetComponent<Image> ().enabled == false) {
						this.gameObject.GetComponent<Image> ().enabled = true;
					}
				}
				else if (isSelfUIRawImage == true) {
					if (this.gameObject.GetComponent<RawImage>().enabled == false) {
						this.gameObject.GetComponent<RawImage>().enabled = true;
					}
				}
				else if (isSelfUIText == true) {
					if (this.gameObject.GetComponent<Text> ().enabled == false) {
						this.gameObject.GetComponent<Text> ().enabled = true;
					}
				}
			}

			if (isPlayOnLoopColor == true) {
				isPlayOnLoopColor = false;
			}

			if (isRoundTripPlayColor == true) {
				isRoundTripPlayColor = false;
			}

			if (isAfterResetToStartColor == true) {
				isAfterResetToStartColor = false;
			}

			if (isDelayStopColor == true) {
				isDelayStopColor = false;
			}

			if (isReturnChangeColor == true) {
				isReturnChangeColor = false;
			}

			// The live color becomes the start, so reset and round trip return to the color that
			// was showing when the call was made.
			if (isSelfUIImage == true) {
				startColor = this.gameObject.GetComponent<Image>().color;
			}
			else if (isSelfUIRawImage == true) {
				startColor = this.gameObject.GetComponent<RawImage> ().color;
			}
			else if (isSelfUIText == true) {
				startColor = this.gameObject.GetComponent<Text> ().color;
			}

			endColor = newColor;
			playTime_Color = time;
			// Each channel changes linearly on its own; going from (1,1,1,1) to (1,0,0,1) over 2
			// seconds gives (0,-0.5,-0.5,0).
			secondChangeColor = (endColor - startColor) / time;

			playedTime_Color = 0.0f;
			delayTime_Color = 0.0f; //Delay
			stopDelayTime_Color = 0.0f;
		}
	}


	/// <summary>
	/// The delay is set after changeColor, which resets it.
	/// </summary>
	public void changeColorWithDelay(Color newColor, float time, float delay)
	{
		changeColor(newColor, time);
		delayTime_Color = delay;
	}


	/// <summary>
	/// The color jumps back to the starting color when the fade ends.
	/// </summary>
	public void changeColorAfterResetToStart(Color newColor, float time)
	{
		changeColor(newColor, time);
		isAfterResetToStartColor = true;
	}

	public void changeColorWithDelay_AfterResetToStart(Color newColor, float time, float delay)
	{
		changeColor (newColor, time);
		isAfterResetToStartColor = true;
		delayTime_Color = delay;
	}




	/// <summary>
	/// Repeats the fade from the starting color each time it ends.
	/// </summary>
	public void loopChangeColor(Color newColor, float time)
	{
		changeColor (newColor, time);

		isPlayOnLoopColor = true;
		isAfterResetToStartColor = true;
	}

	public void loopChangeColor(Color newColor, float time, float delay)
	{
		changeColor (newColor, time);

		isPlayOnLoopColor = true;
		isAfterResetToStartColor = true;

		delayTime_Color = delay;
	}




	//play Color back and forth
	public void roundTripChangeColor(Color newColor, float time)
	{
		// Fades to the target and back once, then stops.
		changeColor (newColor, time);

		isRoundTripPlayColor = true;
	}

	public void roundTripChangeColorWithDelay(Color newColor, float time, float delay)
	{
		changeColor (newColor, time);

		isRoundTripPlayColor = true;

		delayTime_Color = delay;
	}





	/// <summary>
	/// Fades back and forth until stopped.
	/// </summary>
	public void loopRoundTripChangeColor(Color newColor, float time)
	{
		changeColor (newColor, time);

		isPlayOnLoopColor = true;
		isRoundTripPlayColor = true;
	}

	public void loopRoundTripChangeColor(Color newColor, float time, float delay)
	{
		changeColor (newColor, time);

		isPlayOnLoopColor = true;
		isRoundTripPlayColor = true;

		delayTime_Color = delay;
	}




	/// <summary>
	/// The round-trip, reset and return flags are left set; the next changeColor clears them.
	/// </summary>
	public void stopChangeColor()
	{
		isPlayingColor = false;

		isPlayOnLoopColor = false;
		isDelayStopColor = false;

		playedTime_Color = 0.0f;
		delayTime_Color = 0.0f;
		stopDelayTime_Color = 0.0f;
		// A fully transparent graphic is disabled so it no longer draws. On a Button or Canvas the
		// color reads as alpha 0, but no branch applies, so nothing changes.
		if (getNowColor ().a == 0) {
			if (isSelfUIImage == true) {
				if (this.gameObject.GetComponent<Image> ().enabled == true) {
					this.gameObject.GetComponent<Image> ().enabled = false;
				}
			}
			else if (isSelfUIRawImage == true) {
				if (this.gameObject.GetComponent<RawImage> ().enabled == true) {
					this.gameObject.GetComponent<RawImage> ().enabled = false;
				}
			}
			else if (isSelfUIText == true) {
				if (this.gameObject.GetComponent<Text> ().enabled == true) {
					this.gameObject.GetComponent<Text> ().enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Must follow the change call, because changeColor clears isDelayStopColor.
	/// </summary>
	public void stopChangeColorWithDelay(float delay)
	{
		isDelayStopColor = true;
		stopDelayTime_Color = delay;
	}



	/// <summary>
	/// Keeps the current red, green and blue and passes newAlpha as the target alpha, so only
	/// transparency fades.
	/// </summary>
	public void changeAlpha(float newAlpha, float time)
	{
		Color tempColor = getNowColor ();
		changeColor(MakeKit.colorFromRGBA(tempColor.r, tempColor.g, tempColor.b, newAlpha), time);
	}



	/// <summary>
	/// changeAlpha goes through changeColor, which resets the delay, so the delay has to be set
	/// afterwards.
	/// </summary>
	public void changeAlphaWithDelay(float newAlpha, float time, float delay)
	{
		changeAlpha(newAlpha, time);
		delayTime_Color = delay;
	}


	/// <summary>
	/// The alpha jumps back to its starting value at the end.
	/// </summary>
	public void changeAlphaAfterResetToStart(float newAlpha, float time)
	{
		changeAlpha(newAlpha, time);
		isAfterResetToStartColor = true;
	}

	public void changeAlphaWithDelay_AfterResetToStart(float newAlpha, float time, float delay)
	{
		changeAlpha(newAlpha, time);
		isAfterResetToStartColor = true;
		delayTime_Color = delay;
	}




	/// <summary>
	/// Repeats the fade from the starting alpha each time it ends.
	/// </summary>
	public void loopChangeAlpha(float newAlpha, float time)
	{
		changeAlpha(newAlpha, time);

		isPlayOnLoopColor = true;
		isAfterResetToStartColor = true;
	}

	public void loopChangeAlpha(float newAlpha, float time, float delay)
	{
		changeAlpha(newAlpha, time);

		isPlayOnLoopColor = true;
		isAfterResetToStartColor = true;

		delayTime_Color = delay;
	}




	//play Alpha back and forth
	public void roundTripChangeAlpha(float newAlpha, float time)
	{
		// Fades to newAlpha and back once, then stops.
		changeAlpha(newAlpha, time);

		isRoundTripPlayColor = true;
	}

	public void roundTripChangeAlphaWithDelay(float newAlpha, float time, float delay)
	{
		changeAlpha(newAlpha, time);

		isRoundTripPlayColor = true;

		delayTime_Color = delay;
	}





	/// <summary>
	/// Fades between the starting alpha and newAlpha until stopped.
	/// </summary>
	public void loopRoundTripChangeAlpha(float newAlpha, float time)
	{
		changeAlpha(newAlpha, time);

		isPlayOnLoopColor = true;
		isRoundTripPlayColor = true;
	}

	public void loopRoundTripChangeAlpha(float newAlpha, float time, float delay)
	{
		changeAlpha(newAlpha, time);

		isPlayOnLoopColor = true;
		isRoundTripPlayColor = true;

		delayTime_Color = delay;
	}




	//================================//
}
