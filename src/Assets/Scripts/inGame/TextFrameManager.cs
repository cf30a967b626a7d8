/*
 * Drives the in-game text frame dialogs: a frame and a dimming back panel animate in and out, and
 * content packs are shown inside them, such as confirmations, notices and two how-to-play page
 * sequences. Button handlers read and write touch flags held on the event manager through two
 * wrapper properties, so this class and the event manager share one lock. Each handler clears the
 * text-frame flag before acting, which blocks repeated taps. display_AnyPackWithFrame_IE and
 * changeDisplayPack_IE set that flag again once the new pack is up, while hide_AnyPackWithFrame_IE
 * hands control back by setting the main-screen flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NCMB;

namespace openUp {

public class TextFrameManager : MonoBehaviour {

	// ------------------------------------------------------------
	#region オブジェクト参照
	private GetClass getClass;	
	#endregion

	#region アクセスキー
	/// <summary>
	/// Forwards to the event manager's flag rather than holding a copy, so every reader sees the
	/// same value.
	/// </summary>
	private bool isTouchActive_MainScreen {
		set {
			getClass.eventManager.isTouchActive_MainScreen = value;	}	
		get {
			return getClass.eventManager.isTouchActive_MainScreen;	}	}
	private bool isTouchActive_TextFrame {
		set {
			getClass.eventManager.isTouchActive_TextFrame = value;	}	
		get {
			return getClass.eventManager.isTouchActive_TextFrame;	}	}

	#endregion

	// ------------------------------------------------------------
	#region フレーム単体の表示/非表示メソッド

	public void display_FrameOnly () {
		// Activating the frame and then zeroing its alpha keeps it from flashing at full opacity
		// before the fade starts.
		textFrame_L.SetActive (true);
		ChangeObjectKit.alpha (textFrame_L, 0);
		RectTransform rc = textFrame_L.GetComponent<RectTransform>();
		rc.localScale = new Vector3 (0.9f, 0.9f, 1.0f);	// 小さくして表示

		// Grows from 0.9 to 1.0 and fades from 0 to 1 together over 0.3 seconds, the same length
		// that display_AnyPackWithFrame_IE waits for.
		iTween.ScaleTo (textFrame_L, iTweenSupporter.timeHashXY (1.0f, 1.0f, true, 0.3f, 0, iTween.EaseType.easeOutQuad));
		FadeKit.AlphaTo (textFrame_L, 1.0f, 0.3f, 0, false);		
	}

	public IEnumerator hide_FrameOnly_IE () {
		// Shrinks to 0.8 and fades out over 0.2 seconds; the extra 0.05 second wait lets both
		// tweens finish before the object is deactivated.
		iTween.ScaleTo (textFrame_L, iTweenSupporter.timeHashXY (0.8f, 0.8f, true, 0.2f, 0, iTween.EaseType.linear));
		FadeKit.AlphaTo (textFrame_L, 0f, 0.2f, 0, false);
		yield return new WaitForSeconds (0.2f + 0.05f);
		textFrame_L.SetActive (false);
	}

	#endregion

	#region BlackBackPanelの表示/非表示メソッド

	public void display_BlackBackPanelOnly () {
		blackBackPanelForTF.SetActive (true);
		ChangeObjectKit.alpha (blackBackPanelForTF, 0);
		// Fades the panel from 0 to a partial alpha of 0.49019608 over 0.3 seconds, so the scene
		// behind is dimmed rather than hidden.
		FadeKit.AlphaTo (blackBackPanelForTF, 0.49019608f, 0.3f, 0, false);		
	}

	/// <summary>
	/// Uses the same 0.2 plus 0.05 second timing as hide_FrameOnly_IE, so the frame and the panel
	/// vanish together.
	/// </summary>
	public IEnumerator hide_BlackBackPanelOnly_IE () {
		FadeKit.AlphaTo (blackBackPanelForTF, 0f, 0.2f, 0, false);
		yield return new WaitForSeconds (0.2f + 0.05f);
		blackBackPanelForTF.SetActive (false);
	}

	#endregion

	// ------------------------------------------------------------
	#region 外部呼び出し用メソッド
	public GameObject textFrame_L;
	public GameObject blackBackPanelForTF;

	public GameObject askRemoveTakeFoodPack;
	public GameObject noneTakeFoodPack;
	public GameObject askStartGamePack;
	public GameObject offLinePack;

	public GameObject htp_PageA01Pack;
	public GameObject htp_PageA02Pack;
	public GameObject htp_PageA03Pack;
	public GameObject htp_PageB01Pack;
	public GameObject htp_PageB02Pack;

	/// <summary>
	/// Starts both animations without waiting on them, then after 0.3 seconds shows the pack and
	/// unlocks its buttons; callers run it with StartCoroutine.
	/// </summary>
	public IEnumerator display_AnyPackWithFrame_IE (GameObject pack) {
		display_FrameOnly ();
		display_BlackBackPanelOnly ();
		yield return new WaitForSeconds (0.3f);		// フレームが展開するのを待ってから
		pack.SetActive (true);
		isTouchActive_TextFrame = true;
	}

	public IEnumerator hide_AnyPackWithFrame_IE (GameObject pack) {
		// Both hides run as separate parallel coroutines while the pack disappears at once; the
		// 0.3 second wait outlasts their 0.25 seconds before the main screen is unlocked.
		StartCoroutine (hide_FrameOnly_IE());
		StartCoroutine (hide_BlackBackPanelOnly_IE());
		pack.SetActive (false);
		yield return new WaitForSeconds (0.3f);		// フレームが閉まるのを待ってから
		isTouchActive_MainScreen = true;
	}

	/// <summary>
	/// Swaps pages inside an open frame without animating the frame itself; the text-frame flag
	/// comes back only after the 0.2 second gap.
	/// </summary>
	private IEnumerator changeDisplayPack_IE (GameObject hidePack, GameObject displayPack) {
		hidePack.SetActive (false);
		yield return new WaitForSeconds (0.2f);
		displayPack.SetActive (true);
		isTouchActive_TextFrame = true;
	}
	#endregion

	// ------------------------------------------------------------
	#region タッチ時の各メソッド
	public void touchDown_AskRemoveTakeFood_NO () {
		// Clearing the flag first means a second tap during the close animation is ignored.
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
			StartCoroutine (hide_AnyPackWithFrame_IE (askRemoveTakeFoodPack));
			}
	}

	public void touchDown_AskRemoveTakeFood_YES () {
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
			StartCoroutine (hide_AnyPackWithFrame_IE (askRemoveTakeFoodPack));
			// Runs right away while the close animation plays on.
			getClass.foodListManager.removeTakeFoodFromList ();
			}
	}

	public void touchDown_NoneTakeFood_CLOSE () {
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
			StartCoroutine (hide_AnyPackWithFrame_IE (noneTakeFoodPack));
			}
	}

	public void touchDown_AskStartGame_NO () {
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
			StartCoroutine (hide_AnyPackWithFrame_IE (askStartGamePack));
			}
	}

	public void touchDown_AskStartGame_YES () {
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);

			// Example: with 4 active hearts the current time is stored and activeRedHeartNumber
			// becomes 3; with 2 hearts it becomes 1 and no time is stored.
			if (getClass.heartAreaManager.activeHeartNumber == 4) {
				UserData.firstLostTimeOfRedHeart = System.DateTime.Now;
				}
			UserData.activeRedHeartNumber = getClass.heartAreaManager.activeHeartNumber - 1;
			// This path neither closes the frame nor unlocks the text frame; the scene change
			// takes over from here.
			StartCoroutine (getClass.eventManager.changeSceneToSales_IE ());
			}
	}

	public void touchDown_OffLine_CLOSE () {
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
			StartCoroutine (hide_AnyPackWithFrame_IE (offLinePack));
			}
	}

	public void touchDown_HTP_PageA01_NEXT () {
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
			// Page sequence A runs A01 to A02 to A03, with BACK on the later pages; OK on A03
			// closes the frame.
			StartCoroutine (changeDisplayPack_IE (htp_PageA01Pack, htp_PageA02Pack));
			}
	}

	public void touchDown_HTP_PageA02_BACK () {
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
			StartCoroutine (changeDisplayPack_IE (htp_PageA02Pack, htp_PageA01Pack));
			}
	}

	public void touchDown_HTP_PageA02_NEXT () {
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
			StartCoroutine (changeDisplayPack_IE (htp_PageA02Pack, htp_PageA03Pack));
			}
	}

	public void touchDown_HTP_PageA03_BACK () {
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
			StartCoroutine (changeDisplayPack_IE (htp_PageA03Pack, htp_PageA02Pack));
			}
	}

	public void touchDown_HTP_PageA03_OK () {
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
			StartCoroutine (hide_AnyPackWithFrame_IE (htp_PageA03Pack));
			}
	}

	/// <summary>
	/// Sequence B has two pages, and OK on B02 closes the frame.
	/// </summary>
	public void touchDown_HTP_PageB01_NEXT () {
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
			StartCoroutine (changeDisplayPack_IE (htp_PageB01Pack, htp_PageB02Pack));
			}
	}

	public void touchDown_HTP_PageB02_BACK () {
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
			StartCoroutine (changeDisplayPack_IE (htp_PageB02Pack, htp_PageB01Pack));
			}
	}

	public void touchDown_HTP_PageB02_OK () {
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
			StartCoroutine (hide_AnyPackWithFrame_IE (htp_PageB02Pack));
			}
	}

	#endregion

	// ------------------------------------------------------------
	#region Standard methods
	void Start () {
		// Resolved here, so no handler or wrapper property may be used before Start has run.
		getClass = GetClass.self;
		}

	#endregion
	}
}
