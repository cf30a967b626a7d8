/*
 * Blinks one target (a UI Image, RawImage, Text, or a Renderer's material) by switching its alpha
 * between a display value and 0, optionally with a linear fade-out between the two. Each static
 * setup method stops any FadeKit and FlashingKit on the object, adds a new component, detects the
 * target and stores timings. setParameters then activates everything and precomputes the fade-out
 * rate. Update runs a phase cycle, Display, then FadeOut (fade-out modes only), then Hide, then
 * back to Display. It counts down flashingNumber on each entry to Hide unless looping; at 0,
 * removeSelf destroys the component and may deactivate the GameObject.
 */
using UnityEngine;
using UnityEngine.UI;


public class FlashingKit : MonoBehaviour {

	// メンバ変数
	private Image selfImage;
	private RawImage selfRawImage;
	private Text selfText;
	private Material selfMaterial;

	/// <summary>
	/// checkObjectType sets at most one of these, selecting the target nowColor reads and writes.
	/// </summary>
	private bool isUIImage = false;
	private bool isUIRawImage = false;
	private bool isUIText = false;
	private bool isMaterial = false;

	private bool isPause = false;
	private bool isPlayOnLoop = false;

	/// <summary>
	/// isNowDisplay marks that the current Display phase has already applied displayAlpha; it stays
	/// true through FadeOut so Hide counts each cycle only once.
	/// </summary>
	private bool isNowDisplay = false;
	private bool isNowFadeOut = false;
	/// <summary>
	/// When set, a FadeOut phase runs between Display and Hide.
	/// </summary>
	private bool isFadeOutMode = false;

	private float displayTime = 0.0f;
	private float fadeOutTime = 0.0f;
	private float hideTime = 0.0f;
	/// <summary>
	/// Seconds spent in the current phase; it is reset when Display starts and when leaving Display
	/// or FadeOut.
	/// </summary>
	public  float playedTime = 0.0f;
	private float delayTime = 0.0f;

	private float displayAlpha = 0.0f;

	/// <summary>
	/// Per-second change used in FadeOut, alpha only: from displayAlpha to 0 over fadeOutTime, e.g.
	/// 0.8 over 0.4 s gives -2 per second.
	/// </summary>
	private Vector4 secondChangeColor;

	/// <summary>
	/// When true, removeSelf deactivates the GameObject at the end; the alpha is left as it was.
	/// </summary>
	private bool isFinallyActiveOFF = true;
	/// <summary>
	/// Remaining display cycles; decremented only when not looping, so loops keep the default of 1.
	/// </summary>
	private int flashingNumber = 1;

	/// <summary>
	/// Current phase, compared against the MODE_ values 1, 2 and 3; starts in Display.
	/// </summary>
	private int playingMode = 1;
	private int MODE_Display{
		get{ return 1; }
	}
	private int MODE_FadeOut{
		get{ return 2; }
	}
	private int MODE_Hide{
		get{ return 3; }
	}

	private Vector4 nowColor {
		get{
			Vector4 rt = Vector4.zero;
			if (isUIImage) {
				rt = selfImage.color;
			} else if (isUIRawImage) {
				rt = selfRawImage.color;
			} else if (isUIText) {
				rt = selfText.color;
			} else {
				rt = selfMaterial.color;
			}
			return rt;
		}
		set{
			if (isUIImage) {
				selfImage.color = value;
			} else if (isUIRawImage) {
				selfRawImage.color = value;
			} else if (isUIText) {
				selfText.color = value;
			} else {
				selfMaterial.color = value;
			}
		}
	}

	/// <summary>
	/// Replaces only the alpha of the target color and keeps RGB.
	/// </summary>
	private float nowColorAlpha {
		get{
			return nowColor.w;
		}
		set{
			Vector4 newColor = nowColor;
			newColor.w = value;
			nowColor = newColor;
		}
	}


	// パブリック関数
	public static void setFlashing( GameObject TargetObject, float DisplayAlpha, float DisplayTime, float HideTime, float DelayTime, int FlashingNumber, bool IsFinallyActiveOFF ){
		// A running FadeKit or earlier FlashingKit is stopped first so only this component changes
		// the color; stopping an old FlashingKit may deactivate the object, which setParameters
		// reactivates.
		FadeKit.stop (TargetObject);
		stop (TargetObject);
		FlashingKit NowFlashingKit = TargetObject.AddComponent<FlashingKit> ();
		if (!NowFlashingKit.checkObjectType ()) {
			Debug.Log ("ERROR! FlashingKit : This object is Incompatible");
			NowFlashingKit.removeSelf ();
			return;
		}
		NowFlashingKit.displayAlpha = DisplayAlpha;
		NowFlashingKit.displayTime = DisplayTime;
		NowFlashingKit.hideTime = HideTime;
		NowFlashingKit.delayTime = DelayTime;
		// Counts display phases; e.g. 3 gives three visible flashes, and the component is removed
		// as soon as the third Hide begins, without waiting hideTime.
		NowFlashingKit.flashingNumber = FlashingNumber;
		NowFlashingKit.isFinallyActiveOFF = IsFinallyActiveOFF;
		NowFlashingKit.setParameters ();
	}

	public static void setFlashingLoop( GameObject TargetObject, float DisplayAlpha, float DisplayTime, float HideTime, float DelayTime, bool IsFinallyActiveOFF ){
		FadeKit.stop (TargetObject);
		stop (TargetObject);
		FlashingKit NowFlashingKit = TargetObject.AddComponent<FlashingKit> ();
		if (!NowFlashingKit.checkObjectType ()) {
			Debug.Log ("ERROR! FlashingKit : This object is Incompatible");
			NowFlashingKit.removeSelf ();
			return;
		}
		NowFlashingKit.displayAlpha = DisplayAlpha;
		NowFlashingKit.displayTime = DisplayTime;
		NowFlashingKit.hideTime = HideTime;
		NowFlashingKit.delayTime = DelayTime;
		// Loop variants leave flashingNumber at 1 and never decrement it, so the cycle repeats
		// until stop or stopLoop.
		NowFlashingKit.isPlayOnLoop = true;
		NowFlashingKit.isFinallyActiveOFF = IsFinallyActiveOFF;
		NowFlashingKit.setParameters ();
	}

	public static void setFadeOutFlashing( GameObject TargetObject, float DisplayAlpha, float DisplayTime, float FadeOutTime, float HideTime, float DelayTime, int FlashingNumber, bool IsFinallyActiveOFF ){
		FadeKit.stop (TargetObject);
		stop (TargetObject);
		FlashingKit NowFlashingKit = TargetObject.AddComponent<FlashingKit> ();
		if (!NowFlashingKit.checkObjectType ()) {
			Debug.Log ("ERROR! FlashingKit : This object is Incompatible");
			NowFlashingKit.removeSelf ();
			return;
		}
		NowFlashingKit.displayAlpha = DisplayAlpha;
		NowFlashingKit.displayTime = DisplayTime;
		NowFlashingKit.fadeOutTime = FadeOutTime;
		NowFlashingKit.hideTime = HideTime;
		NowFlashingKit.delayTime = DelayTime;
		NowFlashingKit.flashingNumber = FlashingNumber;
		// The fade-out fields are set before setParameters because it derives the fade rate from
		// displayAlpha and fadeOutTime.
		NowFlashingKit.isFadeOutMode = true;
		NowFlashingKit.isFinallyActiveOFF = IsFinallyActiveOFF;
		NowFlashingKit.setParameters ();
	}

	public static void setFadeOutFlashingLoop( GameObject TargetObject, float DisplayAlpha, float DisplayTime, float FadeOutTime, float HideTime, float DelayTime, bool IsFinallyActiveOFF ){
		FadeKit.stop (TargetObject);
		stop (TargetObject);
		FlashingKit NowFlashingKit = TargetObject.AddComponent<FlashingKit> ();
		if (!NowFlashingKit.checkObjectType ()) {
			Debug.Log ("ERROR! FlashingKit : This object is Incompatible");
			NowFlashingKit.removeSelf ();
			return;
		}
		NowFlashingKit.displayAlpha = DisplayAlpha;
		NowFlashingKit.displayTime = DisplayTime;
		NowFlashingKit.fadeOutTime = FadeOutTime;
		NowFlashingKit.hideTime = HideTime;
		NowFlashingKit.delayTime = DelayTime;
		NowFlashingKit.isPlayOnLoop = true;
		NowFlashingKit.isFadeOutMode = true;
		NowFlashingKit.isFinallyActiveOFF = IsFinallyActiveOFF;
		NowFlashingKit.setParameters ();
	}

	public static void play(GameObject TargetObject){
		FlashingKit NowFlashingKit = TargetObject.GetComponent<FlashingKit> ();
		if (NowFlashingKit != null) {
			NowFlashingKit.isPause = false;
		}
	}

	public static void pause(GameObject TargetObject){
		FlashingKit NowFlashingKit = TargetObject.GetComponent<FlashingKit> ();
		if (NowFlashingKit != null) {
			NowFlashingKit.isPause = true;
		}
	}

	/// <summary>
	/// Removal may also deactivate the object, depending on isFinallyActiveOFF.
	/// </summary>
	public static void stop(GameObject TargetObject){
		FlashingKit NowFlashingKit = TargetObject.GetComponent<FlashingKit> ();
		if (NowFlashingKit != null) {
			NowFlashingKit.removeSelf ();
		}
	}

	/// <summary>
	/// With the loop flag cleared, the next Hide phase decrements flashingNumber from 1 to 0 and
	/// the component removes itself.
	/// </summary>
	public static void stopLoop(GameObject TargetObject){
		FlashingKit NowFlashingKit = TargetObject.GetComponent<FlashingKit> ();
		if (NowFlashingKit != null) {
			NowFlashingKit.isPlayOnLoop = false;
		}
	}



	// プライベート関数
	private void setParameters(){
		if (this.gameObject.activeSelf == false) {
			this.gameObject.SetActive (true);
		}
		updateEnabled (true);
		if (isFadeOutMode) {
			// Start and end share the current RGB and differ only in alpha, so the fade-out leaves
			// the color itself untouched.
			Vector4 start = nowColor;
			Vector4 end = start;
			start.w = displayAlpha;
			end.w = 0.0f;
			secondChangeColor = (end - start) / fadeOutTime;
		}
		// During a delay the target is hidden at alpha 0 until the first Display phase applies
		// displayAlpha.
		if (delayTime > 0.0f) {
			nowColorAlpha = 0.0f;
		}
	}

	private bool checkObjectType(){
		bool isCorrect = true;
		// Same priority as FadeKit: Image, RawImage, Text, then a Renderer with a material; only
		// the first match is used.
		if (this.gameObject.GetComponent<Image> () != null) {
			isUIImage = true;
			selfImage = this.gameObject.GetComponent<Image> ();
		} else if (this.gameObject.GetComponent<RawImage> () != null) {
			isUIRawImage = true;
			selfRawImage = this.gameObject.GetComponent<RawImage> ();
		} else if (this.gameObject.GetComponent<Text> () != null) {
			isUIText = true;
			selfText = this.gameObject.GetComponent<Text> ();
		} else if (this.gameObject.GetComponent<Renderer> () != null && this.gameObject.GetComponent<Renderer> ().material != null) {
			isMaterial = true;
			selfMaterial = this.gameObject.GetComponent<Renderer> ().material;
		} else {
			isCorrect = false;
		}
		return isCorrect;
	}

	private void updateEnabled(bool IsON){
		if (IsON) {
			if (isUIImage) {
				if (selfImage.enabled == false) {
					selfImage.enabled = true;
				}
			} else if (isUIRawImage) {
				if (selfRawImage.enabled == false) {
					selfRawImage.enabled = true;
				}
			} else if (isUIText) {
				if (selfText.enabled == false) {
					selfText.enabled = true;
				}
			} else if (isMaterial) {
				if (this.gameObject.GetComponent<Renderer> ().enabled == false) {
					this.gameObject.GetComponent<Renderer> ().enabled = true;
				}
			}
			if (this.gameObject.activeSelf == false) {
				this.gameObject.SetActive (true);
			}
		} else {
			// Turning off only deactivates the object, and only when isFinallyActiveOFF is set;
			// the component and Renderer stay enabled.
			if (isFinallyActiveOFF) {
				this.gameObject.SetActive (false);
			}
		}
	}

	private void removeSelf(){
		updateEnabled (false);
		// Pausing and dropping references stops any Update that runs before the deferred Destroy
		// completes.
		isPause = true;
		selfImage = null;
		selfRawImage = null;
		selfText = null;
		selfMaterial = null;
		Destroy (this);
	}

	// Update is called once per frame
	void Update () {
		if (!isPause) {
			if (delayTime > 0.0f) {		//	delay
				delayTime -= Time.deltaTime;
			} else {					//	start
				// Time accumulates before the phase checks; Display resets it on its first frame
				// so the full displayTime is shown.
				playedTime += Time.deltaTime;
				if (playingMode == MODE_Display) {
					if (!isNowDisplay) {
						isNowDisplay = true;
						nowColorAlpha = displayAlpha;
						playedTime = 0.0f;
					}
					// Display lasts displayTime; e.g. 0.3 s at 60 fps is about 18 frames at
					// displayAlpha.
					if (playedTime > displayTime) {
						if (isFadeOutMode) {
							playingMode = MODE_FadeOut;
						} else {
							playingMode = MODE_Hide;
							nowColorAlpha = 0.0f;
						}
						playedTime = 0.0f;
					}
				} else if (playingMode == MODE_FadeOut) {
					nowColor = (secondChangeColor * Time.deltaTime) + nowColor;
					// Ends when alpha drops below 0 or fadeOutTime has passed; alpha is then
					// forced to exactly 0.
					if (nowColor.w < 0.0f || playedTime > fadeOutTime) {
						playingMode = MODE_Hide;
						nowColorAlpha = 0.0f;
						playedTime = 0.0f;
					}
				} else if (playingMode == MODE_Hide) {
					// The first Hide frame of each cycle consumes one flash; isNowDisplay keeps
					// later Hide frames from decrementing again.
					if (isNowDisplay) {
						isNowDisplay = false;
						if (!isPlayOnLoop) {	//	decrement
							flashingNumber--;
						}
					}
					// While flashes remain, Hide waits hideTime before returning to Display; at 0
					// the component is removed on the same frame.
					if (flashingNumber > 0) {
						if (playedTime > hideTime) {
							playingMode = MODE_Display;
						}
					} else {
						removeSelf ();
					}
				}
			}
		}
	}
}
