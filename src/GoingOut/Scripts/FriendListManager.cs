/*
 * Runs the friend list, the per-friend submenu and the jump to the block list. Choosing a row
 * records its ID in choosedFriendID. The submenu then uses that ID either as the visit target or,
 * after the removal confirmation, to delete that friend. friendDict is read from UserData in Start
 * and assigned back after each removal. Touch is guarded by the shared flag on
 * getClass.eventManager: each handler clears it, and it is set again when the next panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace goingOut
{
	public class FriendListManager : MonoBehaviour
	{
		
		GetClass getClass;

		public GameObject listPack;
		public FriendScrollManager friendScrollManager;
		public GameObject subMenuPack;

		public Dictionary<string,string> friendDict;
		/// <summary>
		/// Empty until a row is chosen, then set from that row's displayed ID text.
		/// </summary>
		string choosedFriendID = string.Empty;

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

		IEnumerator display_SubMenu_FromList_IE ()
		{
			friendScrollManager.resetInPanelPosition ();

			listPack.SetActive (false);
			yield return new WaitForSeconds (0.2f);

			subMenuPack.SetActive (true);

			isTouchActive_MainScreen = true;

		}

		/// <summary>
		/// Hides the submenu and, after 0.2 seconds, shows the list again. With isDeleteFriend, the
		/// chosen ID is removed from friendDict, the scroll list is rebuilt, and the dictionary is
		/// assigned back to UserData before the list appears. On that path the touch flag is not
		/// re-enabled by this method.
		/// </summary>
		public IEnumerator display_List_FromSubMenu_IE (bool isDeleteFriend)
		{
			subMenuPack.SetActive (false);
			yield return new WaitForSeconds (0.2f);

			if (isDeleteFriend)
			{
				// Dictionary.Remove returns false and changes nothing when the ID is not a key, so
				// an unmatched ID leaves the entries as they were.
				friendDict.Remove(choosedFriendID);
				friendScrollManager.remakeList ();
				UserData.friendDict = friendDict;
			}
		


			listPack.SetActive (true);

			if(!isDeleteFriend)
				isTouchActive_MainScreen = true;

		}


		IEnumerator display_BlockList_IE ()
		{
			// The scroll panel is reset before the list is hidden, as on the other paths that
			// leave the list.
			friendScrollManager.resetInPanelPosition ();
			listPack.SetActive (false);
			yield return new WaitForSeconds (0.2f);

			getClass.blockListManager.listPack.SetActive (true);

			isTouchActive_MainScreen = true;
		}


		//==================== Button==============================
		public void touchDown_BACK_FromList ()
		{
			if (isTouchActive_MainScreen)
			{
				isTouchActive_MainScreen = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);

				friendScrollManager.resetInPanelPosition ();

				listPack.SetActive(false);
				// The list is hidden immediately. The menu coroutine then waits the same 0.2
				// seconds before showing the menu and re-enabling touch.
				StartCoroutine( getClass.firstMenuManager.display_MenuWithDelay_IE (0.2f));
			}
		}

		public void touchDown_CHOOSE_FromList (ItemBaseData_Friend ibd)
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);

				// The ID is taken from the row's displayed text, so it has to equal the friendDict
				// key for a later removal to delete anything.
				choosedFriendID = ibd.idText.text;

				StartCoroutine (display_SubMenu_FromList_IE ());

			}
		}

		public void touchDown_BlockList ()
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				
				StartCoroutine (display_BlockList_IE ());
			}
		}


		public void touchDown_BACK_FromSubMenu ()
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);

				StartCoroutine (display_List_FromSubMenu_IE (false));
			}
		}

		public void touchDown_GoToTheStore ()
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				// Stored in the same field GoOutManager fills, ahead of the shared go-to-shop
				// confirmation.
				getClass.eventManager.memorizeTargetID = choosedFriendID;

				StartCoroutine (getClass.textFrameManager.display_AnyPackWithFrame_IE (getClass.textFrameManager.askGoToShopPack));

			}
		}

		public void touchDown_RemoveFromTheList ()
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);

				StartCoroutine (getClass.textFrameManager.display_AnyPackWithFrame_IE (getClass.textFrameManager.askRemoveFriendPack));

			}
		}



		void Start ()
		{			
			getClass = GetClass.self;

			// Read once here; UserData.friendDict is assigned again after each removal in
			// display_List_FromSubMenu_IE.
			friendDict = UserData.friendDict;

		}

	}
}
