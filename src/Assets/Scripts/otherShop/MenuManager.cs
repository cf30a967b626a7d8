/*
 * Drives the profile menu for the user held in NCMB_Kit.memorizeUserClass: adding that user as a
 * friend, writing and sending a message, closing the menu and leaving. Button handlers act only
 * while EventManager.isTouchActive_MainScreen is true and clear it at once to block repeated taps.
 * The flag comes back on after a sub-pack swap, or when TextFrameManager closes the dialog the
 * handler opened. Sending spans both classes: touchDown_SEND_OfMessage opens a confirmation, and
 * its YES handler in TextFrameManager starts sendMessageToServer_IE here.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using System.Collections.Generic;

namespace otherShop
{
	public class MenuManager : MonoBehaviour {
		private GetClass getClass;

		public GameObject menuPack;
		// Submenu Class
		public GameObject firstSubPack;
		public GameObject f_sendMessageBtn;
		public Image faceIconImage;
		public Text nickNameText;
		public Text shopNameText;

		public GameObject messageSubPack;
		public GameObject m_sendBtn;
		public InputField m_inputField;
		public GameObject m_LimitText;
		public GameObject m_ErrorText;


		/// <summary>
		/// Forwards to the shared flag on EventManager, so every handler in the scene sees the same
		/// lock.
		/// </summary>
		private bool isTouchActive_MainScreen {
			get { return getClass.eventManager.isTouchActive_MainScreen; }
			set { getClass.eventManager.isTouchActive_MainScreen = value; }
		}
		private bool isTouchActive_TextFrame {
			get { return getClass.eventManager.isTouchActive_TextFrame; }
			set { getClass.eventManager.isTouchActive_TextFrame = value; }
		}

		/// <summary>
		/// Swaps sub-packs with a 0.2 second gap, then restores the main-screen touch that the
		/// calling handler turned off.
		/// </summary>
		IEnumerator change_DisplayPack_IE(GameObject hidePack, GameObject displayPack) 
		{
			hidePack.SetActive (false);
			yield return new WaitForSeconds (0.2f);
			displayPack.SetActive (true);
			isTouchActive_MainScreen = true;
		}

		public void touchDown_AddFriendsList_OfFirst() 
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				bool isFullFriendsListNum 		= false;
				bool isDoubleWithFriendsList 	= false;

				Dictionary<string, string> friendDict = UserData.friendDict;
				string targetId					= NCMB_Kit.memorizeUserClass.id;
				string targetNickName			= NCMB_Kit.memorizeUserClass.nickName;
				// The list holds at most 20 friends; at 20 or more entries the target is not
				// added.
				if (friendDict.Count >= 20) { isFullFriendsListNum = true; }
				if (friendDict.ContainsKey (targetId)) {isDoubleWithFriendsList= true; }

				if (!isFullFriendsListNum && !isDoubleWithFriendsList) {
					friendDict[targetId] = targetNickName;
					// The modified dictionary is assigned back through the UserData.friendDict
					// property instead of only being edited in place.
					UserData.friendDict = friendDict;
				}
				// An existing friend is reported first, so a target already in a full list gets
				// the already-friend message, not the limit message.
				if (isDoubleWithFriendsList) {
					StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.alreadyFriendPack));
				} else if (isFullFriendsListNum) {
					StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.friendListLimitPack));
				} else {
					StartCoroutine (getClass.textFrameManager.display_AnyPackWithFrame_IE (getClass.textFrameManager.becameFriendPack));
				}
			}
		}
		public void touchDown_SendMessage_OfFirst() 
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				StartCoroutine (change_DisplayPack_IE(firstSubPack, messageSubPack));
			}
		}
		public void touchDown_Return_OfFirst() 
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				// With no empty dishes left the scene changes at once; otherwise the player is
				// first asked to confirm giving up.
				if (getClass.eventManager.emptyDishNumber == 0) {
					StartCoroutine(getClass.eventManager.changeSceneToGoingOut_IE ());
				} else {
					StartCoroutine (getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.askGiveUpPack));
				}
			}
		}
		/// <summary>
		/// Does not clear the main-screen flag; instead it re-enables 3D-part touch and field
		/// dragging and hides the menu.
		/// </summary>
		public void touchDown_CLOSE_OfFirst() 
		{
			if (isTouchActive_MainScreen) {
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				getClass.eventManager.isTouchActive_3dParts = true;
				getClass.fieldDragPlayer.isActive = true;
				menuPack.SetActive (false);
			}
		}

		/// <summary>
		/// The argument is ignored and the text is read from m_inputField. Empty text shows the
		/// limit hint and hides the send button. Other text counts as acceptable only if
		/// FailedWordsChecker.isSafeWords passes and the multibyte check finds nothing. Text that
		/// fails either check shows the error and hides the send button.
		/// </summary>
		public void checkWordOfMessage(string dummyText) 
		{
			string wordToCheck = m_inputField.text;
			bool isSafeWord = false;
			if (wordToCheck == string.Empty) {
				m_ErrorText.SetActive (false);
				m_LimitText.SetActive (true);
				m_sendBtn.SetActive (false);
			} else {
				isSafeWord = FailedWordsChecker.isSafeWords (wordToCheck, true, true);
				if (isSafeWord) {
					if (FailedWordsChecker.isThereMultibyteCharacter (wordToCheck)) {
						isSafeWord = false;
					}
				}
				if (isSafeWord) {
					if (m_ErrorText.activeSelf) m_ErrorText.SetActive(false);
					if (!m_LimitText.activeSelf) m_LimitText.SetActive(true);
					if (!m_sendBtn.activeSelf) m_sendBtn.SetActive(true);
				} else {
					if (!m_ErrorText.activeSelf) m_ErrorText.SetActive(true);
					if (m_LimitText.activeSelf) m_LimitText.SetActive(false);
					if (m_sendBtn.activeSelf) m_sendBtn.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Started by TextFrameManager's YES handler for the send confirmation. It polls
		/// NCMB_Kit.isRunning every 0.5 seconds and then reads NCMB_Kit.result. Failure and OffLine
		/// both show the connection error. Any other result hides the send button, returns to the
		/// first sub-pack and shows the sent message.
		/// </summary>
		public IEnumerator sendMessageToServer_IE() 
		{
			getClass.loadingScreenPlayer.display_ConnectingToServerScreen ();
			string targetId = NCMB_Kit.memorizeUserClass.id;
			string message = m_inputField.text;
			NCMB_Kit.sendMessage (targetId, message);
			while (NCMB_Kit.isRunning) {
				yield return new WaitForSeconds (0.5f);
			}
			getClass.loadingScreenPlayer.hide_Screen ();
			if (NCMB_Kit.result == NCMB_Kit.ResultType.Failure) {
				StartCoroutine (getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.notConnectServerPack));
			} else if (NCMB_Kit.result == NCMB_Kit.ResultType.OffLine) {
				StartCoroutine (getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.notConnectServerPack));
			} else {
				f_sendMessageBtn.SetActive (false);
				messageSubPack.SetActive (false);
				firstSubPack.SetActive (true);
				StartCoroutine (getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.sendMessagePack));
			}
		}

		public void touchDown_BACK_OfMessage() 
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				StartCoroutine (change_DisplayPack_IE(messageSubPack, firstSubPack));
			}
		}
		public void touchDown_SEND_OfMessage() 
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				StartCoroutine (getClass.textFrameManager.display_AnyPackWithFrame_IE (getClass.textFrameManager.askSendMessagePack));
			}
		}

		/// <summary>
		/// Fills the profile header from NCMB_Kit.memorizeUserClass; getClass is set here, and the
		/// handlers depend on it, so none of them may run before Start.
		/// </summary>
		void Start()
		{
			getClass = GetClass.self;
			Sprite faceIconSprite = FaceIconKit.getSprite (NCMB_Kit.memorizeUserClass.faceIconName);
			faceIconImage.sprite = faceIconSprite;
			nickNameText.text = NCMB_Kit.memorizeUserClass.nickName;
			shopNameText.text = NCMB_Kit.memorizeUserClass.shopName;
		}
	}
}
