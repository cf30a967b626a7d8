/*
 * Plays a short burst effect on a UI panel and then removes it. The static play method
 * instantiates the "UIEffect/UIEffectMaker01" prefab under the panel, moves it to the given point,
 * attaches a new instance of this component and calls addEffectObject. addEffectObject finds ten
 * named children and starts their tweens: the first scales and fades in place, and the other nine
 * move outward with a random spin, scale down to 0.8 and fade. It also sets isActive, so Update
 * starts counting and, after 0.8 seconds, destroys the children, the prefab object and the
 * component.
 */
using UnityEngine;

public class UIEffectMaker01 : MonoBehaviour {

	/// <summary>
	/// Children found by name in addEffectObject; Update destroys each of them.
	/// </summary>
	private GameObject effect01;
	private GameObject effect02;
	private GameObject effect03;
	private GameObject effect04;
	private GameObject effect05;
	private GameObject effect06;
	private GameObject effect07;
	private GameObject effect08;
	private GameObject effect09;
	private GameObject effect10;

	/// <summary>
	/// Stays false until addEffectObject has run, so this component's Update does nothing until
	/// then.
	/// </summary>
	private bool isActive = false;
	/// <summary>
	/// Seconds counted by Update since the effect started.
	/// </summary>
	private float playedTime = 0;

	/// <summary>
	/// parentPanel itself must not be null, because GetComponent is called on it before any other
	/// check; a panel without a RectTransform only logs and returns.
	/// </summary>
	public static void play (GameObject parentPanel, Vector2 playPoint) {
		if (parentPanel.GetComponent <RectTransform>() == null) {
			Debug.Log ("ERROR! UIEffectMaker01 : None parentPanel");
			return;
		}
		GameObject tmpPrehab = GetResourcesKit.makePrehabContents ("UIEffect", "UIEffectMaker01", parentPanel, true);

		// playPoint is applied as world-space x and y, and the prefab keeps its own z.
		tmpPrehab.transform.position = new Vector3 (playPoint.x, playPoint.y, tmpPrehab.transform.position.z);

		// The component is added here at runtime, so its timer starts only after addEffectObject
		// sets isActive.
		UIEffectMaker01 tmpSelf = tmpPrehab.AddComponent <UIEffectMaker01>();
		tmpSelf.addEffectObject ();
	}

	// ============================================================
	// ============================================================

	public void addEffectObject () {

		// The children must be named exactly Effect01 to Effect10; if Find returns null, reading
		// .gameObject throws before isActive is set.
		effect01 = gameObject.transform.Find ("Effect01").gameObject;
		effect02 = gameObject.transform.Find ("Effect02").gameObject;
		effect03 = gameObject.transform.Find ("Effect03").gameObject;
		effect04 = gameObject.transform.Find ("Effect04").gameObject;
		effect05 = gameObject.transform.Find ("Effect05").gameObject;
		effect06 = gameObject.transform.Find ("Effect06").gameObject;
		effect07 = gameObject.transform.Find ("Effect07").gameObject;
		effect08 = gameObject.transform.Find ("Effect08").gameObject;
		effect09 = gameObject.transform.Find ("Effect09").gameObject;
		effect10 = gameObject.transform.Find ("Effect10").gameObject;

		isActive = true;


		// effect01 stays in place and only scales to 1 over 0.5 s with easeOutCubic.
		iTween.ScaleTo 
			(effect01, iTweenSupporter.timeHashXY 
				(1f, 1f, true, 0.5f, 0f, iTween.EaseType.easeOutCubic));
		FadeKit.AlphaTo (effect01, 0f, 0.2f, 0.3f, false);


		// effect02 to effect06 share a pattern: each moves to its own x/y target over 0.6 s with
		// easeOutQuad, scales to 0.8 over the same time and gets a random Z rotation.
		iTween.MoveTo 
			(effect02, iTweenSupporter.timeHashXY 
				(-32, 29, true, 0.6f, 0f, iTween.EaseType.easeOutQuad));
		iTween.ScaleTo 
			(effect02, iTweenSupporter.timeHashXY 
				(0.8f, 0.8f, true, 0.6f, 0f, iTween.EaseType.easeOutQuad));
		FadeKit.AlphaTo (effect02, 0f, 0.2f, 0.4f, false);
		// The rotation is set at once, not tweened, so each particle shows a different fixed angle
		// for the whole burst.
		changeRandomRotationZ (effect02);

		iTween.MoveTo 
			(effect03, iTweenSupporter.timeHashXY 
				(20, 40, true, 0.6f, 0f, iTween.EaseType.easeOutQuad));
		iTween.ScaleTo 
			(effect03, iTweenSupporter.timeHashXY 
				(0.8f, 0.8f, true, 0.6f, 0f, iTween.EaseType.easeOutQuad));
		FadeKit.AlphaTo (effect03, 0f, 0.2f, 0.4f, false);
		changeRandomRotationZ (effect03);

		iTween.MoveTo 
			(effect04, iTweenSupporter.timeHashXY 
				(-39, -23, true, 0.6f, 0f, iTween.EaseType.easeOutQuad));
		iTween.ScaleTo 
			(effect04, iTweenSupporter.timeHashXY 
				(0.8f, 0.8f, true, 0.6f, 0f, iTween.EaseType.easeOutQuad));
		FadeKit.AlphaTo (effect04, 0f, 0.2f, 0.4f, false);
		changeRandomRotationZ (effect04);

		iTween.MoveTo 
			(effect05, iTweenSupporter.timeHashXY 
				(44, -7, true, 0.6f, 0f, iTween.EaseType.easeOutQuad));
		iTween.ScaleTo 
			(effect05, iTweenSupporter.timeHashXY 
				(0.8f, 0.8f, true, 0.6f, 0f, iTween.EaseType.easeOutQuad));
		FadeKit.AlphaTo (effect05, 0f, 0.2f, 0.4f, false);
		changeRandomRotationZ (effect05);

		iTween.MoveTo 
			(effect06, iTweenSupporter.timeHashXY 
				(9, -44, true, 0.6f, 0f, iTween.EaseType.easeOutQuad));
		iTween.ScaleTo 
			(effect06, iTweenSupporter.timeHashXY 
				(0.8f, 0.8f, true, 0.6f, 0f, iTween.EaseType.easeOutQuad));
		FadeKit.AlphaTo (effect06, 0f, 0.2f, 0.4f, false);
		changeRandomRotationZ (effect06);

		// effect07 to effect10 use a slower group of 0.7 s with easeOutCubic and a later fade
		// value, so they spread behind the first five.
		iTween.MoveTo 
			(effect07, iTweenSupporter.timeHashXY 
				(-12, 30, true, 0.7f, 0f, iTween.EaseType.easeOutCubic));
		iTween.ScaleTo 
			(effect07, iTweenSupporter.timeHashXY 
				(0.8f, 0.8f, true, 0.7f, 0f, iTween.EaseType.easeOutCubic));
		FadeKit.AlphaTo (effect07, 0f, 0.2f, 0.5f, false);
		changeRandomRotationZ (effect07);

		iTween.MoveTo 
			(effect08, iTweenSupporter.timeHashXY 
				(33, 9, true, 0.7f, 0f, iTween.EaseType.easeOutCubic));
		iTween.ScaleTo 
			(effect08, iTweenSupporter.timeHashXY 
				(0.8f, 0.8f, true, 0.7f, 0f, iTween.EaseType.easeOutCubic));
		FadeKit.AlphaTo (effect08, 0f, 0.2f, 0.5f, false);
		changeRandomRotationZ (effect08);

		iTween.MoveTo 
			(effect09, iTweenSupporter.timeHashXY 
				(-31, -13, true, 0.7f, 0f, iTween.EaseType.easeOutCubic));
		iTween.ScaleTo 
			(effect09, iTweenSupporter.timeHashXY 
				(0.8f, 0.8f, true, 0.7f, 0f, iTween.EaseType.easeOutCubic));
		FadeKit.AlphaTo (effect09, 0f, 0.2f, 0.5f, false);
		changeRandomRotationZ (effect09);

		iTween.MoveTo 
			(effect10, iTweenSupporter.timeHashXY 
				(16, -34, true, 0.7f, 0f, iTween.EaseType.easeOutCubic));
		iTween.ScaleTo 
			(effect10, iTweenSupporter.timeHashXY 
				(0.8f, 0.8f, true, 0.7f, 0f, iTween.EaseType.easeOutCubic));
		FadeKit.AlphaTo (effect10, 0f, 0.2f, 0.5f, false);
		changeRandomRotationZ (effect10);
	}

	// ============================================================
	// ============================================================

	private Vector3 randomRotationZ () {
		Vector3 tmpVector = new Vector3 (0, 0, 0);
		// Random.Range with int arguments excludes the maximum, so z is a whole number of degrees
		// from 0 to 349.
		tmpVector.z = UnityEngine.Random.Range (0, 350);
		return tmpVector;
	}

	private void changeRandomRotationZ (GameObject obj) {
		// Setting all Euler angles also resets x and y rotation to 0.
		obj.GetComponent <RectTransform> ().eulerAngles = randomRotationZ ();
	}

	// ============================================================
	// ============================================================

	void Update () {
		if (isActive) {
			playedTime += Time.deltaTime;
			// 0.8 s is longer than the longest tween (0.7 s); at 60 fps the test first passes on
			// about the 49th frame.
			if (playedTime > 0.8f) {
				// Cleared first so the destroy block runs once, because Destroy only takes effect
				// at the end of the frame and Update could run again before then.
				isActive = false;

				// UIEffectMaker01の削除
				Destroy (effect01.gameObject);
				Destroy (effect02.gameObject);
				Destroy (effect03.gameObject);
				Destroy (effect04.gameObject);
				Destroy (effect05.gameObject);
				Destroy (effect06.gameObject);
				Destroy (effect07.gameObject);
				Destroy (effect08.gameObject);
				Destroy (effect09.gameObject);
				Destroy (effect10.gameObject);

				// Destroying the prefab object also removes the remaining children and this
				// component with it.
				Destroy (gameObject);
				Destroy (this);
			}
		}
	}
}
