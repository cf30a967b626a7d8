/*
 * Handles the ranking screen's buttons and switches between the top-ranking and self-ranking
 * views. Each handler runs only while the main-screen touch flag is set and clears it first, so a
 * second tap cannot start another action at the same time. Switching views resets the hidden
 * view's scroller and swaps the sub-packs. BACK closes the screen and schedules the first menu.
 * CHOOSE on another player's row saves that id and opens the go-to-shop prompt. Start takes both
 * ranking lists from UserData, and the two RankScrollManagers read them from here.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

namespace goingOut {
	public class RankingManager : MonoBehaviour {
		private GetClass getClass;

		/// <summary>
		/// Same list objects UserData holds, assigned in Start; a List is a reference type, so the
		/// two are shared.
		/// </summary>
		public List<RankData> topRankDataList;
		public List<RankData> selfRankDataList;

		/// <summary>
		/// One ranking entry; id is compared with the login id to mark and block the player's own
		/// row.
		/// </summary>
		public struct RankData {
			public int rank;
			public string nickName;
			public string id;
			public string faceIconName;
			public string shopName;
			public int totalSales;
		}

		/// <summary>
		/// The view currently shown; BACK sets it to TopRanking, so the screen reopens on the top
		/// list.
		/// </summary>
		public RankType displayType;
		public enum RankType 
		{
			TopRanking,
			SelfRanking,
		}

		public GameObject listPack;
		public GameObject topRankingSubPack;
		public GameObject selfRankingSubPack;

		public RankScrollManager topRankScrollManager;
		public RankScrollManager selfRankScrollManager;

		private int choosedRankIndex;

		//-----------------------------------------------------------

		private bool isTouchActive_MainScreen
		{
			set{ getClass.eventManager.isTouchActive_MainScreen = value; }
			get{ return getClass.eventManager.isTouchActive_MainScreen; }
		}

		private bool isTouchActive_TextFrame
		{
			set{ getClass.eventManager.isTouchActive_TextFrame = value; }
			get{ return getClass.eventManager.isTouchActive_TextFrame; }
		}
		//-----------------------------------------------------------
		public void touchDown_BACK()
		{
			// The touch flag stays false on leaving this method; only the menu coroutine is
			// started.
			if (isTouchActive_MainScreen) {		
				isTouchActive_MainScreen = false;
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

				// Only the view being shown is reset and hidden, since the other one is already
				// hidden.
				if (displayType == RankType.TopRanking) {
					topRankScrollManager.resetInPanelPosition();
					topRankingSubPack.SetActive(false);
				} else {
					selfRankScrollManager.resetInPanelPosition();
					selfRankingSubPack.SetActive(false);
				}
		
				listPack.SetActive(false);
				displayType = RankType.TopRanking;

				// Shows the first menu after a 0.2-second delay.
				StartCoroutine(getClass.firstMenuManager.display_MenuWithDelay_IE(0.2f));
			}
		}

		//-----------------------------------------------------------
		public void touchDown_TopRanking()
		{
			if (isTouchActive_MainScreen) {		
				isTouchActive_MainScreen = false;
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

				// Does nothing except play the sound if the top view is already showing; the flag
				// is restored either way.
				if (displayType == RankType.SelfRanking) {
					displayType = RankType.TopRanking;
					selfRankScrollManager.resetInPanelPosition();
					selfRankingSubPack.SetActive(false);
					topRankingSubPack.SetActive(true);				
				}

				isTouchActive_MainScreen = true;
			}
		}

		//-----------------------------------------------------------
		public void touchDown_SelfRanking()
		{
			if (isTouchActive_MainScreen) {		
				isTouchActive_MainScreen = false;
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

				// Mirror of touchDown_TopRanking: switches only from the top view, then restores
				// the touch flag.
				if (displayType == RankType.TopRanking) {
					displayType = RankType.SelfRanking;
					topRankScrollManager.resetInPanelPosition();
					topRankingSubPack.SetActive(false);
					selfRankingSubPack.SetActive(true);
				}

				isTouchActive_MainScreen = true;
			}
		}

		//-----------------------------------------------------------
		public void touchDown_CHOOSE(ItemBaseData_Rank ibd)
		{
			if (isTouchActive_MainScreen) {

				// The row is matched by its displayed id text; the player's own row plays the
				// refusal sound and nothing changes.
				if (ibd.idText.text == UserData.loginID) {
					Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
				} else {
					
					isTouchActive_MainScreen = false;
					Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);				
					// The chosen id is stored on the event manager, and the main-screen touch flag
					// stays false while the prompt opens.
					getClass.eventManager.memorizeTargetID = ibd.idText.text;

					StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.askGoToShopPack));
				}
			}
		}	
		//---------------------------------------------------
		//---------------------------------------------------
		// Use this for initialization
		void Start () {
			getClass = GetClass.self;
			// Both lists are taken by reference from UserData; the two RankScrollManagers read
			// them through this manager.
			topRankDataList = UserData.topRankDataList;
			selfRankDataList = UserData.selfRankDataList;
		}
		
		// Update is called once per frame
		void Update () {	
			
		}
	}
}
