/*
 * Shows and hides modal message packs inside a shared frame over a dimmed backdrop, and handles
 * the buttons on those packs. Opening animates the frame and backdrop for 0.3 seconds, then
 * activates the pack and turns on EventManager.isTouchActive_TextFrame. Closing runs both
 * fade-outs, hides the pack and, after 0.3 seconds, turns on isTouchActive_MainScreen, which is
 * how touch returns to MenuManager after a dialog. Each button handler first checks and clears the
 * text-frame flag, so later taps are ignored until something sets it again.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

namespace otherShop
{
	public class TextFrameManager : MonoBehaviour {
		private GetClass getClass;

		public GameObject textFrame_L;
		public GameObject blackBackPanelForTF;

		//Message
		public GameObject friendListLimitPack;
		public GameObject becameFriendPack;
		public GameObject alreadyFriendPack;
		public GameObject askSendMessagePack;
		public GameObject sendMessagePack;
		public GameObject notConnectServerPack;
		//Other
		public GameObject cleanUpSuccessPack;
		public Text cus_GetPointText;
		public GameObject askDisplayAdsBonusPack;
		public GameObject askGiveUpPack;
		//HowToPlay 3/
		public GameObject htp_PageA01Pack;
		public GameObject htp_PageA02Pack;
		public GameObject htp_PageA03Pack;

		private bool isTouchActive_MainScreen {
			get { return getClass.eventManager.isTouchActive_MainScreen; }
			set { getClass.eventManager.isTouchActive_MainScreen = value; }
		}
		private bool isTouchActive_TextFrame {
			get { return getClass.eventManager.isTouchActive_TextFrame; }
			set { getClass.eventManager.isTouchActive_TextFrame = value; }
		}

		/// <summary>
		/// Starts the frame at zero alpha and 90% scale, then grows it to full size while fading in
		/// over 0.3 seconds; both tweens run without being waited on.
		/// </summary>
		public void display_FrameOnly() 
		{
			textFrame_L.SetActive (true);
			ChangeObjectKit.alpha (textFrame_L, 0.0f);
			textFrame_L.GetComponent<RectTransform> ().localScale = new Vector3(0.9f,0.9f,1f);
			iTween.ScaleTo (textFrame_L, iTweenSupporter.timeHashXY(1.0f, 1.0f, true, 0.3f, 0.0f, iTween.EaseType.easeOutQuad ));
			FadeKit.AlphaTo (textFrame_L, 1f, 0.3f, 0.0f, false);
		}
		/// <summary>
		/// Shrinks the frame to 80% and fades it out over 0.2 seconds, then waits 0.25 seconds so
		/// the tweens finish before the frame is deactivated.
		/// </summary>
		public IEnumerator hide_FrameOnly_IE() 
		{
			iTween.ScaleTo (textFrame_L, iTweenSupporter.timeHashXY(0.8f, 0.8f, true, 0.2f, 0.0f, iTween.EaseType.linear));
			FadeKit.AlphaTo (textFrame_L, 0f, 0.2f, 0.0f, false);
			yield return new WaitForSeconds (0.25f);
			textFrame_L.SetActive (false);
		}
		public void display_BlackBackPanelOnly() 
		{
			blackBackPanelForTF.SetActive (true);
			ChangeObjectKit.alpha (blackBackPanelForTF, 0.0f);
			// Fades the backdrop to 125/255, about 0.49 alpha, so the scene stays visible behind
			// the frame.
			FadeKit.AlphaTo (blackBackPanelForTF, 125 / 255f, 0.3f, 0.0f, false);
		}
		public IEnumerator hide_BlackBackPanelOnly_IE() 
		{
			FadeKit.AlphaTo (blackBackPanelForTF, 0f , 0.2f , 0.0f, false);
			yield return new WaitForSeconds (0.25f);
			blackBackPanelForTF.SetActive (false);
		}

		/// <summary>
		/// The 0.3 second wait matches the opening animations, so the pack and its buttons appear
		/// only once the frame has reached full size.
		/// </summary>
		public IEnumerator display_AnyPackWithFrame_IE(GameObject pack) 
		{
			display_FrameOnly ();
			display_BlackBackPanelOnly ();
			yield return new WaitForSeconds (0.3f);
			pack.SetActive (true);
			isTouchActive_TextFrame = true;
		}
		/// <summary>
		/// Both hide coroutines are started without being awaited, and the pack disappears at once.
		/// The 0.3 second wait outlasts their 0.25 second runs before main-screen touch is
		/// restored, and the text-frame flag stays off.
		/// </summary>
		public IEnumerator hide_AnyPackWithFrame_IE(GameObject pack) 
		{
			StartCoroutine (hide_FrameOnly_IE());
			StartCoroutine (hide_BlackBackPanelOnly_IE ());
			pack.SetActive (false);
			yield return new WaitForSeconds (0.3f);
			isTouchActive_MainScreen = true;
		}

		/// <summary>
		/// Replaces one pack with another inside the frame, which stays open, and re-enables
		/// text-frame touch after 0.2 seconds; main-screen touch stays off.
		/// </summary>
		private IEnumerator changeDisplayPack_IE(GameObject hidePack, GameObject displayPack) 
		{
			hidePack.SetActive (false);
			yield return new WaitForSeconds (0.2f);
			displayPack.SetActive (true);
			isTouchActive_TextFrame = true;
		}

		public void touchDown_BecameFriend_CLOSE() 
		{
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				StartCoroutine (hide_AnyPackWithFrame_IE(becameFriendPack));
			}
		}
		public void touchDown_AlreadyFriend_CLOSE() 
		{
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				StartCoroutine (hide_AnyPackWithFrame_IE(alreadyFriendPack));
			}
		}
		public void touchDown_FriendListLimit_CLOSE() 
		{
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				StartCoroutine (hide_AnyPackWithFrame_IE(friendListLimitPack));
			}
		}

		public void touchDown_AskSendMessage_NO() 
		{
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				StartCoroutine (hide_AnyPackWithFrame_IE(askSendMessagePack));
			}
		}
		/// <summary>
		/// Closing the dialog and sending run side by side, both hosted on this component; the send
		/// coroutine shows the connecting screen while the frame fades.
		/// </summary>
		public void touchDown_AskSendMessage_YES() 
		{
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				StartCoroutine (hide_AnyPackWithFrame_IE(askSendMessagePack));
				StartCoroutine (getClass.menuManager.sendMessageToServer_IE ());
			}
		}
		public void touchDown_SendMessage_CLOSE() 
		{
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				StartCoroutine (hide_AnyPackWithFrame_IE(sendMessagePack));
			}
		}
		public void touchDown_NotConnectServer_CLOSE() 
		{
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				StartCoroutine (hide_AnyPackWithFrame_IE(notConnectServerPack));
			}
		}

		/// <summary>
		/// Random.Range(0, 5) returns 0 to 4, so the ads offer appears on about one press in five
		/// and only while online; otherwise the menu is shown again and the dialog closes.
		/// </summary>
		public void touchDown_CleanUpSuccess_NEXT() 
		{
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				if (Random.Range (0, 5) == 0 && CheckKit.isNetWork_Online) {
					StartCoroutine (changeDisplayPack_IE (cleanUpSuccessPack, askDisplayAdsBonusPack));
				} else {
					getClass.menuManager.menuPack.SetActive (true);
					StartCoroutine (hide_AnyPackWithFrame_IE (cleanUpSuccessPack));
				}
			}
		}
		public void touchDown_AskDisplayAdsBonus_NO() 
		{
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				getClass.menuManager.menuPack.SetActive (true);
				StartCoroutine (hide_AnyPackWithFrame_IE(askDisplayAdsBonusPack));
			}
		}
		public void touchDown_AskDisplayAdsBonus_YES() 
		{
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				StartCoroutine (hide_AnyPackWithFrame_IE(askDisplayAdsBonusPack));
				// Runs in parallel with closing the ask pack, so the frame fades while
				// AdsBonusManager takes over.
				StartCoroutine (getClass.adsBonusManager.display_AdsBonus_IE());
			}
		}
		public void touchDown_AskGiveUp_CANCEL() 
		{
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				StartCoroutine (hide_AnyPackWithFrame_IE(askGiveUpPack));
			}
		}
		/// <summary>
		/// Leaves the scene without closing the dialog or restoring either touch flag.
		/// </summary>
		public void touchDown_AskGiveUp_OK() 
		{
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				StartCoroutine (getClass.eventManager.changeSceneToGoingOut_IE ());
			}
		}

		/// <summary>
		/// The three how-to-play pages form a linear sequence, A01 to A02 to A03, paged with
		/// changeDisplayPack_IE so the frame stays open between pages.
		/// </summary>
		public void touchDown_HTP_PageA01_NEXT() 
		{
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				StartCoroutine (changeDisplayPack_IE(htp_PageA01Pack, htp_PageA02Pack));
			}
		}
		public void touchDown_HTP_PageA02_BACK() 
		{
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				StartCoroutine (changeDisplayPack_IE(htp_PageA02Pack, htp_PageA01Pack));
			}
		}
		public void touchDown_HTP_PageA02_NEXT() 
		{
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				StartCoroutine (changeDisplayPack_IE(htp_PageA02Pack, htp_PageA03Pack));
			}
		}
		public void touchDown_HTP_PageA03_BACK() 
		{
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				StartCoroutine (changeDisplayPack_IE(htp_PageA03Pack, htp_PageA02Pack));
			}
		}
		/// <summary>
		/// The last page closes the frame and, like MenuManager's close handler, hands input to the
		/// 3D parts and field dragging.
		/// </summary>
		public void touchDown_HTP_PageA03_OK() 
		{
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				StartCoroutine (hide_AnyPackWithFrame_IE(htp_PageA03Pack));
				getClass.eventManager.isTouchActive_3dParts = true;
				getClass.fieldDragPlayer.isActive = true;
			}
		}

		/// <summary>
		/// Only caches GetClass.self; every handler depends on it, so none may run before Start.
		/// </summary>
		void Start() 
		{
			getClass = GetClass.self;
		}
	}
}
