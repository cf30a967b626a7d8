/*
 * Handles the going-out submenu and the panel where a friend ID is typed in. Each handler checks
 * the touch flag shared through getClass.eventManager and clears it before starting a panel swap
 * or a confirmation frame. Every way of picking a destination stores it in
 * eventManager.memorizeTargetID before opening the askGoToShopPack confirmation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace goingOut
{
	public class GoOutManager : MonoBehaviour
	{
		
		GetClass getClass;

		public GameObject menuPack;
		public GameObject looksForPack;

		public InputField inputField;



		bool isTouchActive_MainScreen
		{
			get{ return getClass.eventManager.isTouchActive_MainScreen;}
			set{ getClass.eventManager.isTouchActive_MainScreen = value;}
		}
		bool isTouchActive_TextFrame
		{
			get{ return getClass.eventManager.isTouchActive_TextFrame;}
			set{ getClass.eventManager.isTouchActive_TextFrame = value;}
		}

		/// <summary>
		/// 行き先まかせ
		/// </summary>
		public void touchDown_Menu_Somewhare ()
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);

				// The literal "random" goes into the same field where the other paths store a
				// friend ID.
				getClass.eventManager.memorizeTargetID = "random";
				StartCoroutine (getClass.textFrameManager.display_AnyPackWithFrame_IE (getClass.textFrameManager.askGoToShopPack));
	
			}
		}

		/// <summary>
		/// マイフレンド
		/// </summary>
		public void touchDown_Menu_Friend ()
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);

				StartCoroutine (getClass.eventManager.change_DisplayPack_IE (menuPack, getClass.friendListManager.listPack));
			}
		}

		/// <summary>
		/// IDを知っているフレンド 
		/// </summary>
		public void touchDown_Menu_Looks ()
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);

				StartCoroutine (getClass.eventManager.change_DisplayPack_IE (menuPack, looksForPack));
			}
		}

		/// <summary>
		/// 外出 -> BACK - 外出トップ
		/// </summary>
		public void touchDown_Menu_BACK ()
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);

				StartCoroutine (getClass.eventManager.change_DisplayPack_IE (menuPack, getClass.firstMenuManager.firstMenuPack));
			}
		}

//=================================================

		/// <summary>
		/// IDを知っている -。　外出する
		/// </summary>
		public void touchDown_LooksFor_ToGoOut ()
		{
			// The flag is not cleared on the wrong-length branch, so the player can edit the field
			// and tap again.
			if (isTouchActive_MainScreen) {

				// Only the length is checked. An entry of exactly 11 characters passes whatever
				// those characters are, while 10 or 12 characters plays the ng sound and nothing
				// else happens.
				if (inputField.text.Length != 11) {
					//11ケタじゃなかったら

					Audio2dPlayerKit.playSE (getClass.audioList.ngSE01);

				} else {
					
					isTouchActive_MainScreen = false;
					Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);

					// The typed text goes into the same field the random and friend-list paths
					// fill, ahead of the same confirmation frame.
					getClass.eventManager.memorizeTargetID = inputField.text;
					StartCoroutine (getClass.textFrameManager.display_AnyPackWithFrame_IE (getClass.textFrameManager.askGoToShopPack));
				}


			}
		}

		/// <summary>
		/// IDを知っている -。BACK
		/// </summary>
		public void touchDown_LooksFor_BACK ()
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				
				StartCoroutine (getClass.eventManager.change_DisplayPack_IE (looksForPack, menuPack));
			}
		}



		void Start ()
		{			
			// Every handler reads getClass, so it has to be set here before any button is used.
			getClass = GetClass.self;

		}

	}
}
