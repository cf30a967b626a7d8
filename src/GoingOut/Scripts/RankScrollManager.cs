/*
 * Shows one of the ranking manager's two lists, top or self, chosen by displayRankType, as a
 * vertical scrolling list with only a window of rows active. Start reads the login id before
 * building, so the signed-in user's own row can be recolored. It then sizes the panel, computes
 * the window size and clones one filled row per ranking entry. Each frame, Update turns the
 * panel's upward offset into a first-row index and re-runs the activation pass when it changes.
 * remakeList rebuilds from the chosen list, and resetInPanelPosition scrolls back to the top.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections.Generic;

namespace goingOut {
	public class RankScrollManager : MonoBehaviour {
		private GetClass getClass;

		/// <summary>
		/// Picks which ranking manager list this scroller reads; TopRanking uses the top list and
		/// any other value uses the self list.
		/// </summary>
		public RankingManager.RankType displayRankType;

		private RectTransform selfRectT;
		private float firstSelfY;

		public GameObject itemBase;
		private float itemBaseHeight;	
		/// <summary>
		/// One clone per ranking entry in list order, so index i is entry i.
		/// </summary>
		private List<GameObject> itemBaseList = new List<GameObject>();
		/// <summary>
		/// First row of the active window, kept so Update only reactivates rows when the window
		/// moves.
		/// </summary>
		private int nowShowingFirstItemIndex;

		public int maskWindowHeight = 200;
		private int totalDisplayItemNumber;

		/// <summary>
		/// Read from UserData in Start; rows whose id matches it get myColor.
		/// </summary>
		private string myLoginID;
		private Vector4 myColor = MakeKit.colorFromRGBA_max255 (11, 79, 159, 255);
		//-----------------------------------------------------------------------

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

		//---------------------------------------
		//---------------------------------------
		private float getNowSelfY{
			get { return selfRectT.localPosition.y; }
		}

		//---------------------------------------
		private List<RankingManager.RankData> rankDataList
		{
			get{ 
				List<RankingManager.RankData> ret;
				// Returns the list the ranking manager holds at the moment of the call.
				if (displayRankType == RankingManager.RankType.TopRanking) {
					ret = getClass.rankingManager.topRankDataList;
				} else {
					ret = getClass.rankingManager.selfRankDataList;
				}		
				return ret;
			}
		}

		//---------------------------------------
		private void updateSelfHeightForAllItemBase()
		{
			Vector2 sizeV = selfRectT.sizeDelta;
			// Each row adds height+4, plus a 4-unit top gap; e.g. 10 entries of height 50 give
			// 10*54+4 = 544.
			sizeV.y = (rankDataList.Count * (itemBaseHeight + 4)) + 4;
			selfRectT.sizeDelta = sizeV;
		}

		private void setUpTotalDisplayItemNumber()
		{
			int div = (int)(maskWindowHeight / (itemBaseHeight + 4));
			// Example: mask 200 and row height 50 give 200/54, truncated to 3, so 3+1+4 = 8 rows,
			// capped at the entry count.
			totalDisplayItemNumber = div + 1 + 4;//(余裕を持たせて表示しておかないと、上にスクロールした時、下のアイテムが見えなくなる)

			if (totalDisplayItemNumber > rankDataList.Count) {
				totalDisplayItemNumber = rankDataList.Count;
			}
		}

		//---------------------------------------
		private void setUpItemBaseList()
		{
			int itemTotal = rankDataList.Count;
			Vector3 pos = new Vector3 (-182, -4, 0);

			for (int i = 0; i < itemTotal; i++) {
				// Row i is placed at y = -4 - i*(height+4).
				int posDif = i * ((int)itemBaseHeight + 4);
				int posY = -4 - posDif;
				pos.y = posY;

				GameObject newItem = MakeKit.cloneObject (itemBase, pos, true);
				upDateItemBase(newItem, i);
				//-

				//-------
				itemBaseList.Add (newItem);
				// Clones start hidden; the activation pass turns on the first window.
				newItem.SetActive (false);
			}

			// The template is hidden after cloning.
			itemBase.SetActive(false);
		}

		//--------------------
		private void upDateItemBase(GameObject ib, int index)
		{
			// Fills one row from rankDataList[index]; a negative index only hides the row.
			ItemBaseData_Rank ibr = ib.GetComponent<ItemBaseData_Rank> ();
			ibr.index = index;

			if (index < 0) {
				ib.SetActive (false);			
			} else {

				RankingManager.RankData rank = rankDataList [index];
				//-

				ibr.index = index;
				ibr.faceIconImage.sprite = GetResourcesKit.sprite ("FaceIcon", rank.faceIconName);
				// Rank and total sales are plain integers turned into text, with no formatting.
				ibr.rankText.text = rank.rank.ToString ();
				ibr.nickNameText.text = rank.nickName;
				ibr.idText.text = rank.id;
				ibr.shopNameText.text = rank.shopName;
				ibr.totalSalesText.text = rank.totalSales.ToString ();

				// Only a Japanese system gets the Japanese label here; otherwise the label keeps
				// the template's text.
				if (CheckKit.isJapaneseSystem) {
					ibr.chooseText.text = "えらぶ";
				}

				//-
				if (rank.id == myLoginID) {
					// Only the matching row is colored; other rows keep the template colors
					// because every row is a fresh clone.
					ibr.rankText.color = myColor;
					ibr.nickNameText.color = myColor;
					ibr.shopNameText.color = myColor;
				}
			}
		}

		//---------------------------------------
		private void upDateItemBaseList(int startListIndex)
		{
			// If the entry count does not exceed the window size this is 0, so the list always
			// shows from the top.
			int MaxStartIndex = itemBaseList.Count - totalDisplayItemNumber;//残り何本しか無いのに、表示中の本数があったらインデックスがオーバーしてしまう

			if (startListIndex > MaxStartIndex) {
				startListIndex = MaxStartIndex;
			}

			//---------------------------------------------------------------------------------
			//---------------------------------------------------------------------------------
			nowShowingFirstItemIndex = startListIndex;

			//-1-----------前回最も表示上にあったアイテム以前の表示オブジェクトを隠す
			if (startListIndex > 0) {
				// Hides every row above the new start.
				for (int i = startListIndex-1; i >= 0; i--) {
					GameObject loopItem = itemBaseList [i];

					if (loopItem.activeSelf) {
						loopItem.SetActive (false);
					}
				}
			}

			//----2--------表示上限アイテムになるよう、出し続ける
			int realI = startListIndex;
			// Shows the window's rows, with the check keeping realI inside the list.
			for (int i = 0; i < totalDisplayItemNumber; i++) {

				if (realI < itemBaseList.Count) {
					GameObject loopItem = itemBaseList [realI];
					loopItem.SetActive (true);
				}

				realI++;
			}

			//----3--------表示上限アイテム以降を隠す
			if (realI < itemBaseList.Count) {
				// Hides every row below the window.
				for (; realI < itemBaseList.Count; realI++) {
					GameObject loopItem = itemBaseList [realI];

					if (loopItem.activeSelf) {
						loopItem.SetActive (false);
					}
				}
			}
		}





		//-----------------------------------------------------------
		public void resetInPanelPosition()
		{
			// At the starting y, Update computes index 0, which matches the window set here.
			selfRectT.localPositionSet_y(firstSelfY);
			upDateItemBaseList(0);
		}

		//---------------------------------------
		public void remakeList()
		{
			// Destroying and clearing first means the rebuilt rows reflect the current list and
			// the current login id.
			for (int i = 0; i < itemBaseList.Count; i++) {
				GameObject item = itemBaseList [i];
				UnityEngine.Object.Destroy(item);
			}

			itemBaseList.Clear();

			//--------------
			updateSelfHeightForAllItemBase();
			setUpTotalDisplayItemNumber ();
			setUpItemBaseList();
			upDateItemBaseList(0);
		}

		//---------------------------------------------------
		//---------------------------------------------------
		// Use this for initialization
		void Start () {
			getClass = GetClass.self;

			// Must be read before setUpItemBaseList, because upDateItemBase compares each row's id
			// with it while building.
			myLoginID = UserData.loginID;

			selfRectT = this.gameObject.GetComponent<RectTransform> ();
			firstSelfY = selfRectT.localPosition.y;
			
			//-
			itemBaseHeight = itemBase.GetComponent<RectTransform> ().sizeDelta.y;

			updateSelfHeightForAllItemBase();
			setUpTotalDisplayItemNumber ();
			setUpItemBaseList();
			upDateItemBaseList(0);
		}

		// Update is called once per frame
		void Update () {
			int y = (int)(getNowSelfY - firstSelfY);
			int showStartIndex = 0;
			int dif = (int)itemBaseHeight + 4;
			// No change for the first two rows of travel; beyond that each row of height+4 moves
			// the window down one.
			int limit = dif * 2;

			if (y > limit) {
				// Example: height 50 gives dif 54 and limit 108; y = 250 steps to 196, 142 and 88,
				// so the start index is 3.
				while (y > limit) {	
					y -= dif;
					showStartIndex++;
				}			
			}

			if ( showStartIndex != nowShowingFirstItemIndex) {
				upDateItemBaseList (showStartIndex);
			}		
		}
	}

}
