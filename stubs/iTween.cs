// Stand-in for the iTween animation library (global class iTween): MoveTo, ScaleTo, RotateTo, Stop
// and the ease types the game uses. A tween is an iTween component on the moved object, run by the simulated clock.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType {
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
		easeOutCubic,
		easeOutBack,
		easeOutBounce,
		linear
	}

	enum TweenType {
		Move,
		Scale,
		Rotate
	}

	TweenType type;
	Hashtable args;
	bool isLocal;
	float time;
	float delay;
	EaseType easeType;
	float runningTime;
	bool isRunning;
	Vector3 startValue;
	Vector3 endValue;

	public static void MoveTo (GameObject target, Hashtable args) {
		launch (target, args, TweenType.Move);
	}
	public static void ScaleTo (GameObject target, Hashtable args) {
		launch (target, args, TweenType.Scale);
	}
	public static void RotateTo (GameObject target, Hashtable args) {
		launch (target, args, TweenType.Rotate);
	}

	public static void Stop (GameObject target) {
		foreach (iTween item in target.GetComponents<iTween> ()) {
			item.dispose ();
		}
	}

	static void launch (GameObject target, Hashtable args, TweenType type) {
		//iTween reads its keys in lower case ("easeType" == "easetype")
		Hashtable cleanArgs = new Hashtable ();
		foreach (DictionaryEntry entry in args) {
			cleanArgs [((string)entry.Key).ToLower ()] = entry.Value;
		}
		iTween tween = target.AddComponent<iTween> ();
		tween.type = type;
		tween.args = cleanArgs;
		// Each of these four keys must be present and of the exact type (a float, not an int; an
		// EaseType, not a name), or launch throws; iTween fills in defaults and converts ints,
		// doubles and ease names.
		tween.isLocal = (bool)cleanArgs ["islocal"];
		tween.time = (float)cleanArgs ["time"];
		tween.delay = (float)cleanArgs ["delay"];
		tween.easeType = (EaseType)cleanArgs ["easetype"];
	}

	void Update () {
		if (!isRunning) {
			delay -= Time.deltaTime;
			if (delay > 0f) {
				return;
			}
			tweenStart ();
		} else {
			runningTime += Time.deltaTime;
		}
		if (runningTime >= time) {
			tweenComplete ();
		} else {
			float rate = ease (runningTime / time);
			apply (startValue + (endValue - startValue) * rate);
		}
	}

	void tweenStart () {
		//a running tween of the same kind on this object gives way to the new one
		foreach (iTween item in GetComponents<iTween> ()) {
			if (item != this && item.isRunning && item.type == type) {
				item.dispose ();
			}
		}
		isRunning = true;
		startValue = current ();
		// Only the x, y and z keys give the target; iTween's position, scale and rotation keys are
		// not read here, so with them alone the value stays put.
		endValue = new Vector3 (axis ("x", startValue.x), axis ("y", startValue.y), axis ("z", startValue.z));
		if (type == TweenType.Rotate) {
			endValue = new Vector3 (clerp (startValue.x, endValue.x), clerp (startValue.y, endValue.y), clerp (startValue.z, endValue.z));
		}
	}

	void tweenComplete () {
		apply (endValue);
		dispose ();
		if (args.Contains ("oncomplete")) {
			GameObject target = args.Contains ("oncompletetarget") ? (GameObject)args ["oncompletetarget"] : gameObject;
			if (args.Contains ("oncompleteparams")) {
				target.SendMessage ((string)args ["oncomplete"], args ["oncompleteparams"]);
			} else {
				target.SendMessage ((string)args ["oncomplete"]);
			}
		}
	}

	void dispose () {
		isRunning = false;
		enabled = false;
		Destroy (this);
	}

	float axis (string key, float now) {
		return args.Contains (key) ? (float)args [key] : now;
	}

	//the shortest way round, as iTween turns
	static float clerp (float start, float end) {
		if (end - start < -180f) {
			return end + 360f;
		} else if (end - start > 180f) {
			return end - 360f;
		}
		return end;
	}

	Vector3 current () {
		if (type == TweenType.Scale) {
			return transform.localScale;
		} else if (type == TweenType.Rotate) {
			return isLocal ? transform.localEulerAngles : transform.eulerAngles;
		}
		return isLocal ? transform.localPosition : transform.position;
	}

	void apply (Vector3 value) {
		if (type == TweenType.Scale) {
			transform.localScale = value;
		} else if (type == TweenType.Rotate) {
			if (isLocal) {
				transform.localEulerAngles = value;
			} else {
				transform.eulerAngles = value;
			}
		} else if (isLocal) {
			transform.localPosition = value;
		} else {
			transform.position = value;
		}
	}

	float ease (float t) {
		switch (easeType) {
		case EaseType.easeInQuad:
			return t * t;
		case EaseType.easeOutQuad:
			return -t * (t - 2f);
		case EaseType.easeInOutQuad:
			t *= 2f;
			if (t < 1f) {
				return 0.5f * t * t;
			}
			t -= 1f;
			return -0.5f * (t * (t - 2f) - 1f);
		case EaseType.easeOutCubic:
			t -= 1f;
			return t * t * t + 1f;
		case EaseType.easeOutBack:
			t -= 1f;
			return t * t * (2.70158f * t + 1.70158f) + 1f;
		case EaseType.easeOutBounce:
			if (t < 1f / 2.75f) {
				return 7.5625f * t * t;
			} else if (t < 2f / 2.75f) {
				t -= 1.5f / 2.75f;
				return 7.5625f * t * t + 0.75f;
			} else if (t < 2.5f / 2.75f) {
				t -= 2.25f / 2.75f;
				return 7.5625f * t * t + 0.9375f;
			}
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}
		return t;
	}
}
