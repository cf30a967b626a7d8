/*
 * Drives the first menu of the going-out screen. Each button handler plays a sound and swaps
 * firstMenuPack for another panel or a confirmation frame. upDateAllText fills in the ranking
 * update time, the point count and one hint line. All handlers share a single touch flag kept on
 * getClass.eventManager: a handler runs only while the flag is true and clears it at once, so a
 * second tap during a transition is ignored. On the paths that use changeToNewScreenFromMenu_IE or
 * display_MenuWithDelay_IE, the flag is set back to true only after the new panel is shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace goingOut
{
	public class FirstMenuManager : MonoBehaviour
	{
		/// <summary>
		/// Set in Start from GetClass.self. Every property and handler reads through it, so none of
		/// them can work before Start has run.
		/// </summary>
		GetClass getClass;

		public GameObject firstMenuPack;
		public Text lastUpDateTimeText; //最終アップデート時刻（ランキング）
		public Text friendshipPointText; //所持しているふれあいポイントの点数
		public GameObject if_YouGotMailText;
		public GameObject if_InvitationText;
		public GameObject if_ExchangePointText;
		public GameObject if_NormalText;
		public GameObject newMessageMark; //ふれあい箱の横に表示されている new! 

		/// <summary>
		/// Forwards to eventManager, so this menu and the other managers read and write one shared
		/// flag rather than each keeping their own.
		/// </summary>
		bool isTouchActive_MainScreen {
			get{ return getClass.eventManager.isTouchActive_MainScreen;}
			set{ getClass.eventManager.isTouchActive_MainScreen = value;}
		}
		bool isTouchActive_TextFrame {
			get{ return getClass.eventManager.isTouchActive_TextFrame;}
			set{ getClass.eventManager.isTouchActive_TextFrame = value;}
		}

		//戻るボタン
		public void touchDown_BACK ()
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);

				StartCoroutine (getClass.eventManager.changeSceneToMainMenu_IE ());
			}
		}

		//ランキングボタン 
		public void touchDown_Ranking ()
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				// The top-ranking sub panel is switched on before the ranking list panel appears,
				// so the list opens with it already visible.
				getClass.rankingManager.topRankingSubPack.SetActive (true);

				StartCoroutine (changeToNewScreenFromMenu_IE (getClass.rankingManager.listPack));
			}
		}


		//外出メニュー
		public void touchDown_GoOut ()
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);

				StartCoroutine (getClass.eventManager.change_DisplayPack_IE (firstMenuPack, getClass.goOutManager.menuPack));
			}
		}

		//招待へようこそメニュー 
		public void touchDown_Invitation ()
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);

				StartCoroutine (getClass.eventManager.change_DisplayPack_IE (firstMenuPack, getClass.invitationManager.menuPack));
			}

		}

		//ふれあい箱
		public void touchDown_MessageBox ()
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);

				StartCoroutine (changeToNewScreenFromMenu_IE (getClass.messageBoxManager.listPack));
			}
		}

		//訪問履歴
		public void touchDown_VisitHistory ()
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);

				StartCoroutine (changeToNewScreenFromMenu_IE (getClass.visitListManager.listPack));
			}
		}

		//フレンド一覧
		public void touchDown_FriendList ()
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				StartCoroutine (changeToNewScreenFromMenu_IE (getClass.friendListManager.listPack));
			}
		}

		//マイプロフィール
		public void touchDown_MyProfile ()
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);

				//ちょっと更新だけかけておく。
				getClass.myProfileManager.upDateMyProfile (); 
				StartCoroutine (changeToNewScreenFromMenu_IE (getClass.myProfileManager.firstMenuPack));
			}
		}



		//ふれあいポイント変換
		public void touchDown_ChangeFriendshipPoint ()
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);

				StartCoroutine (getClass.textFrameManager.display_AnyPackWithFrame_IE (getClass.textFrameManager.askChangePointPack));
			}
		}

		public void upDateAllText ()
		{
			//最終更新時刻（ランキング）
			string lastUpdateT;
			// Without that ID the placeholder is shown instead of a time. Otherwise the last
			// ranking load time prints as month/day hour:minute.
			if (UserData.isHaveID_OfNCMB) {
				lastUpdateT = UserData.lastLoadTimeOfRanking.ToString ("MM/dd HH:mm");
			} else {
				lastUpdateT = "--/-- --:--";
			}
			lastUpDateTimeText.text = lastUpdateT;

			//ふれあいポイント
			int stockPoint;
			stockPoint = UserData.stockFriendshipPoint;
			friendshipPointText.text = stockPoint.ToString ();


			//外出メニュー下のメッセージの更新
			if_YouGotMailText.SetActive (false);
			if_InvitationText.SetActive (false);
			if_ExchangePointText.SetActive (false);
			if_NormalText.SetActive (false);
			newMessageMark.SetActive (false);

			// Priority order is new mail, then a stock of 100 points or more, then the invitation
			// hint, then the normal text. For example, with no new mail and 120 points the
			// exchange text shows whatever the invitation count is.
			if (getClass.messageBoxManager.isGotNewMail) {
				newMessageMark.SetActive (true);
				if_YouGotMailText.SetActive (true);
			} else if (stockPoint >= 100) {
				if_ExchangePointText.SetActive (true);
			} else if (UnityEngine.Random.Range (1, 3) == 1 && UserData.totalInvitationNumber < 10) {
				if_InvitationText.SetActive (true);
			} else {
				if_NormalText.SetActive (true);
			}


		}

		/// <summary>
		/// Shows the menu after delayTime seconds, refreshes its texts, then re-enables touch.
		/// FriendListManager hides its list first and passes 0.2 to match the transition time used
		/// here.
		/// </summary>
		public IEnumerator display_MenuWithDelay_IE (float delayTime)
		{
			yield return new WaitForSeconds (delayTime);

			firstMenuPack.SetActive (true);

			//テキストアップデート
			upDateAllText ();

			isTouchActive_MainScreen = true;
		}

		/// <summary>
		/// Hides the menu, waits 0.2 seconds, shows the target panel and only then re-enables
		/// touch, so taps during the gap are ignored.
		/// </summary>
		IEnumerator changeToNewScreenFromMenu_IE (GameObject newScreenPack)
		{
			firstMenuPack.SetActive (false);
			yield return new WaitForSeconds (0.2f);

			newScreenPack.SetActive (true);

			isTouchActive_MainScreen = true;

		}




		void Start ()
		{
			// Must come before upDateAllText, which reaches messageBoxManager through getClass.
			getClass = GetClass.self;

			//メールマークの点灯演出
			FlashingKit.setFadeOutFlashingLoop (newMessageMark, 1f, 0.5f, 0.5f, 0f, 0f, false);

			//最終更新時刻（ランキング）
			upDateAllText ();
		}
	}
}
