/*
 * Tweens the color of one target on a GameObject (a UI Image, RawImage, Text, or a Renderer's
 * material) linearly over time. Each static entry point removes any FadeKit already on the object,
 * adds a fresh one, detects the target, and stores the start color, end color, per-second rate and
 * timing. Update then waits out the delay and adds rate times deltaTime to the color each frame.
 * When a pass finishes it snaps to the end or resets to the start, then either repeats or reverses
 * for loops, or removes the component. removeSelf is the only place Destroy is called, and it can
 * deactivate the object when alpha ended at exactly 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeKit : MonoBehaviour {

	/// <summary>
	/// Set to this only once checkObjectType finds a target; null means the component never got a
	/// target or has already been torn down, which stop uses to skip components awaiting
	/// destruction.
	/// </summary>
	private FadeKit self;
	private Image selfImage;
	private RawImage selfRawImage;
	private Text selfText;
	private Material selfMaterial;

	/// <summary>
	/// checkObjectType sets at most one of these, choosing which cached reference nowColor and
	/// checkEnabled use.
	/// </summary>
	private bool isUIImage = false;
	private bool isUIRawImage = false;
	private bool isUIText = false;
	private bool isMaterial = false;

	/// <summary>
	/// Set by pause and by removeSelf; while true Update does nothing, so a paused fade also holds
	/// its delay countdown.
	/// </summary>
	private bool isPause = false;
	private bool isPlayOnLoop = false;
	private bool isRoundTripPlay = false;
	private bool isResetAfter = false;

	/// <summary>
	/// playTime is the fade length in seconds, playedTime the seconds elapsed in the current pass,
	/// and delayTime the wait remaining before the first pass starts.
	/// </summary>
	private float playTime = 0.0f;
	private float playedTime = 0.0f;
	private float delayTime = 0.0f;

	private Vector4 startColor;
	private Vector4 endColor;
	/// <summary>
	/// Per-second color change, (endColor - startColor) / playTime; for example white to
	/// transparent over 2 s gives (0,0,0,-0.5), so at deltaTime 0.02 alpha drops 0.01 per frame.
	/// </summary>
	private Vector4 secondChangeColor;

	/// <summary>
	/// Reads and writes the color of whichever target checkObjectType chose; with no UI flag set it
	/// falls through to selfMaterial.
	/// </summary>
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
	/// True unless the cached reference for the chosen target type is null (Unity reports destroyed
	/// components as null); logs which one is missing.
	/// </summary>
	private bool isActiveSelfColor{
		get{
			bool flag = true;
			if (isUIImage && selfImage == null) {
				flag = false;
				Debug.Log ("ERROR! FadeKit : Not active selfImageColor");
			} else if (isUIRawImage && selfRawImage == null) {
				flag = false;
				Debug.Log ("ERROR! FadeKit : Not active selfRawImageColor");
			} else if (isUIText && selfText == null) {
				flag = false;
				Debug.Log ("ERROR! FadeKit : Not active selfTextColor");
			} else if (isMaterial && selfMaterial == null) {
				flag = false;
				Debug.Log ("ERROR! FadeKit : Not active selfMaterial");
			}
			return flag;
		}
	}


	// パブリック関数
	public static void ColorTo(GameObject targetObject, Color toColor, float time, float delay, bool afterResetColor){
		//	前に再生されていたFadeKitがあったら削除
		FadeKit removeFadeKitComp = targetObject.GetComponent<FadeKit> ();
		// Destroy in removeSelf takes effect later in the frame, so the new component may briefly
		// sit beside the old one; stop tells them apart by self.
		if (removeFadeKitComp != null) {
			removeFadeKitComp.removeSelf ();
		}
		//	FadeKitを取得
		FadeKit nowFadeKitComp = targetObject.gameObject.AddComponent<FadeKit> ();
		//	タイプチェック
		if(!nowFadeKitComp.checkObjectType()){
			Debug.Log("ERROR! FadeKit : This object is Incompatible");
			nowFadeKitComp.removeSelf ();
			return;
		}
		//	パラメータセット
		nowFadeKitComp.setParameters (toColor, time, delay);
		// Set after setParameters, so it only changes how a pass ends: Update and stop restore
		// startColor instead of keeping the end color.
		nowFadeKitComp.isResetAfter = afterResetColor;
	}


	public static void LoopColorTo(GameObject targetObject, Color toColor, float time, float delay, bool roundTripPlay){
		//	前に再生されていたFadeKitがあったら削除
		FadeKit removeFadeKitComp = targetObject.GetComponent<FadeKit> ();
		if (removeFadeKitComp != null) {
			removeFadeKitComp.removeSelf ();
		}
		//	FadeKitを取得
		FadeKit nowFadeKitComp = targetObject.gameObject.AddComponent<FadeKit> ();
		//	タイプチェック
		if(!nowFadeKitComp.checkObjectType()){
			Debug.Log("ERROR! FadeKit : This object is Incompatible");
			nowFadeKitComp.removeSelf ();
			return;
		}
		//	パラメータセット
		nowFadeKitComp.setParameters (toColor, time, delay);
		// Loop variants leave isResetAfter false, so each pass first snaps to endColor and then
		// either restarts from startColor or reverses.
		nowFadeKitComp.isPlayOnLoop = true;
		nowFadeKitComp.isRoundTripPlay = roundTripPlay;
	}

	public static void ColorFrom(GameObject targetObject, Color fromColor, float time, float delay){
		//	前に再生されていたFadeKitがあったら削除
		FadeKit removeFadeKitComp = targetObject.GetComponent<FadeKit> ();
		if (removeFadeKitComp != null) {
			removeFadeKitComp.removeSelf ();
		}
		//	FadeKitを取得
		FadeKit nowFadeKitComp = targetObject.gameObject.AddComponent<FadeKit> ();
		//	タイプチェック
		if(!nowFadeKitComp.checkObjectType()){
			Debug.Log("ERROR! FadeKit : This object is Incompatible");
			nowFadeKitComp.removeSelf ();
			return;
		}
		//	パラメータセット（戻り）
		Color backColor = nowFadeKitComp.nowColor;
		nowFadeKitComp.nowColor = fromColor;
		nowFadeKitComp.setParameters (backColor, time, delay);
	}


	public static void AlphaTo(GameObject targetObject, float toAlpha, float time, float delay, bool afterResetColor){
		//	前に再生されていたFadeKitがあったら削除
		FadeKit removeFadeKitComp = targetObject.GetComponent<FadeKit> ();
		if (removeFadeKitComp != null) {
			removeFadeKitComp.removeSelf ();
		}
		//	FadeKitを取得
		FadeKit nowFadeKitComp = targetObject.gameObject.AddComponent<FadeKit> ();
		//	タイプチェック
		if(!nowFadeKitComp.checkObjectType()){
			Debug.Log("ERROR! FadeKit : This object is Incompatible");
			nowFadeKitComp.removeSelf ();
			return;
		}
		// Only alpha changes and the current RGB is kept, so the rate has zero RGB parts; e.g.
		// alpha 1 to 0 over 0.5 s is -2 per second.
		Vector4 nextColor = nowFadeKitComp.nowColor;
		nextColor.w = toAlpha;
		//	パラメータセット
		nowFadeKitComp.setParameters (nextColor, time, delay);
		nowFadeKitComp.isResetAfter = afterResetColor;
	}

	public static void LoopAlphaTo(GameObject targetObject, float toAlpha, float time, float delay, bool roundTripPlay){
		//	前に再生されていたFadeKitがあったら削除
		FadeKit removeFadeKitComp = targetObject.GetComponent<FadeKit> ();
		if (removeFadeKitComp != null) {
			removeFadeKitComp.removeSelf ();
		}
		//	FadeKitを取得
		FadeKit nowFadeKitComp = targetObject.gameObject.AddComponent<FadeKit> ();
		//	タイプチェック
		if(!nowFadeKitComp.checkObjectType()){
			Debug.Log("ERROR! FadeKit : This object is Incompatible");
			nowFadeKitComp.removeSelf ();
			return;
		}
		Vector4 nextColor = nowFadeKitComp.nowColor;
		nextColor.w = toAlpha;
		//	パラメータセット
		nowFadeKitComp.setParameters (nextColor, time, delay);
		nowFadeKitComp.isPlayOnLoop = true;
		nowFadeKitComp.isRoundTripPlay = roundTripPlay;
	}

	public static void AlphaFrom(GameObject targetObject, float fromAlpha, float time, float delay){
		//	前に再生されていたFadeKitがあったら削除
		FadeKit removeFadeKitComp = targetObject.GetComponent<FadeKit> ();
		if (removeFadeKitComp != null) {
			removeFadeKitComp.removeSelf ();
		}
		//	FadeKitを取得
		FadeKit nowFadeKitComp = targetObject.gameObject.AddComponent<FadeKit> ();
		//	タイプチェック
		if(!nowFadeKitComp.checkObjectType()){
			Debug.Log("ERROR! FadeKit : This object is Incompatible");
			nowFadeKitComp.removeSelf ();
			return;
		}
		// Same pattern as ColorFrom but for alpha only: the current alpha becomes the target and
		// fromAlpha is applied before setParameters reads the start.
		Vector4 backColor = nowFadeKitComp.nowColor;
		Vector4 nextColor = backColor;
		nextColor.w = fromAlpha;
		//	パラメータセット（戻り）
		nowFadeKitComp.nowColor = nextColor;
		nowFadeKitComp.setParameters (backColor, time, delay);
	}

	/// <summary>
	/// Only clears a pause; it does not restart a finished or removed fade, and it logs if no
	/// FadeKit is present.
	/// </summary>
	public static void play(GameObject targetObject){
		FadeKit nowFadeKitComp = targetObject.GetComponent<FadeKit> ();
		if (nowFadeKitComp == null) {
			Debug.Log ("FadeKit : None self");
		} else if (nowFadeKitComp.isPause) {
			nowFadeKitComp.isPause = false;
		}
	}

	public static void pause(GameObject targetObject){
		FadeKit nowFadeKitComp = targetObject.GetComponent<FadeKit> ();
		if (nowFadeKitComp == null) {
			Debug.Log ("FadeKit : None self");
		} else {
			nowFadeKitComp.isPause = true;
		}
	}

	public static void stop(GameObject targetObject){
		//	削除待ちのFadeKit（selfなし）は飛ばす
		FadeKit nowFadeKitComp = System.Array.Find (targetObject.GetComponents<FadeKit> (), comp => comp.self != null);
		if (nowFadeKitComp != null) {
			// A fade started with afterResetColor returns to its start color when stopped early;
			// otherwise the color stays where it was.
			if (nowFadeKitComp.isResetAfter) {
				nowFadeKitComp.nowColor = nowFadeKitComp.startColor;
			}
			nowFadeKitComp.removeSelf ();
		}
	}

	public static void stopLoop(GameObject targetObject){
		// Clearing the loop flag lets the current pass finish, after which Update calls
		// removeSelf.
		FadeKit nowFadeKitComp = targetObject.GetComponent<FadeKit> ();
		if (nowFadeKitComp == null) {
			Debug.Log ("FadeKit : None self");
		} else {
			nowFadeKitComp.isPlayOnLoop = false;
		}
	}



	// プライベート関数
	private void setParameters(Color _newColor, float _time, float _delay){
		// startColor is read from the target here, so From variants must apply their starting
		// color before this call; checkEnabled(true) then activates the object and enables the
		// target so the fade is visible.
		startColor = nowColor;
		endColor = _newColor;
		playTime = _time;
		delayTime = _delay;
		secondChangeColor = (endColor - startColor) / _time;
		checkEnabled (true);
	}

	private void changeParametersToReturn(){
		// Reverses direction for round-trip loops: the old start becomes the new end and the
		// current color (the end just reached) becomes the new start, with the rate recomputed
		// over the same playTime; e.g. alpha 1 to 0 becomes 0 to 1 at +0.5 per second for 2 s.
		endColor = startColor;
		startColor = nowColor;
		secondChangeColor = (endColor - startColor) / playTime;
	}

	private bool checkObjectType(){
		bool isCorrect = true;
		// Targets are checked in a fixed priority (Image, RawImage, Text, then a Renderer with a
		// material), so an object carrying several uses only the first found; Renderer.material
		// gives this renderer its own material instance, so color changes stay on this object.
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
		if (isCorrect) {
			self = this;
		}
		return isCorrect;
	}

	private void checkEnabled(bool isStartUp){
		// On start-up the object is activated and the chosen component or Renderer enabled; on
		// teardown the object is deactivated only if alpha is exactly 0, so a fade-out to 0 hides
		// the object while a partial fade leaves it active.
		if (isStartUp) {
			if (this.gameObject.activeSelf == false) {
				this.gameObject.SetActive (true);
			}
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
		} else {
			if (nowColor.w == 0.0f) {
				if (this.gameObject.activeSelf) {
					this.gameObject.SetActive (false);
				}
			}
		}
	}

	private void removeSelf(){
		// The self check skips the color read for components that never found a target, and
		// isActiveSelfColor guards against a target destroyed in the meantime.
		if (self != null && isActiveSelfColor) {
			checkEnabled (false);
		}
		// Pausing and dropping references stops any Update that runs before the deferred Destroy
		// completes.
		isPause = true;
		selfImage = null;
		selfRawImage = null;
		selfText = null;
		selfMaterial = null;
		self = null;
		Destroy (this);
	}

	// Update is called once per frame
	void Update () {
		if (!isPause) {
			// The delay counts down by deltaTime and may overshoot below zero; the overshoot is
			// not carried into the fade.
			if (delayTime > 0.0f) {		//	delay
				delayTime -= Time.deltaTime;
			} else {					//	start
				// Linear step using the rate fixed in setParameters or changeParametersToReturn; a
				// color change made elsewhere mid-fade shifts the rest of the path rather than
				// being corrected.
				nowColor = (secondChangeColor * Time.deltaTime) + nowColor;
				playedTime += Time.deltaTime;
				// A pass ends when the color reaches endColor or the elapsed time passes playTime,
				// whichever comes first; the final frame can overshoot, which the snap below
				// corrects.
				if (nowColor == endColor || playedTime > playTime) {	//	end OR limit
					playedTime = 0.0f;
					if (isResetAfter) {
						nowColor = startColor;
					} else {
						if (nowColor != endColor) {
							nowColor = endColor;
						}
					}
					// For loops, a round trip swaps direction; otherwise the color jumps back to
					// startColor to replay the same pass. Non-loops remove the component.
					if (isPlayOnLoop) {
						if (isRoundTripPlay) {
							changeParametersToReturn ();
						} else {
							nowColor = startColor;
						}
					} else {
						removeSelf ();
					}
				}
			}
		}
	}
}
