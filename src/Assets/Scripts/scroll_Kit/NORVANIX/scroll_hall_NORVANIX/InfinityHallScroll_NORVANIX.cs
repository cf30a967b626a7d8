/*
 * Lays out one cloned card per hall type in a two-column grid inside a scrolling content rect, and
 * keeps only the cards near the visible window active. Start reads the card height and the saved
 * unlock table, sizes the content for every row, clones and fills all cards, then shows the first
 * window. Each frame, Update turns the content's vertical offset from its starting y into a
 * first-item index and refreshes the active range when that index changes. upDateUnLockOfItem
 * marks one card unlocked and writes the table back to UserData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using buildStore;
using UnityEngine.UI;

namespace norvanix{
	public class InfinityHallScroll_NORVANIX : MonoBehaviour {



		public GameObject itemBase_L;
		public GameObject itemBase_R;

		private RectTransform selfRectT;
		private float firstSelfY;
		private float itemBaseHeight;
		/// <summary>
		/// Holds the clamped first index last passed to upDateItemBaseList; Update compares against
		/// it so the cards are only refreshed when the window moves.
		/// </summary>
		private int nowShowingFirstItemIndex;
		/// <summary>
		/// Sets how many cards are kept active at once; setUpTotalDisplayItemNumber must fill it
		/// before the first upDateItemBaseList call.
		/// </summary>
		private int totalDisplayItemNumber;
		private Dictionary<HallKit.HallType,bool> unLockDict;
		public int maskWindowHeight = 230;





		/// <summary>
		/// Filled in item order, so left entry k belongs to item 2k and right entry k to item 2k+1.
		/// </summary>
		public List<RectTransform> leftChooseRectList = new List<RectTransform>();
		public List<RectTransform> rightChooseRectList = new List<RectTransform>();
		/// <summary>
		/// The position of a card in this list equals its hall type index, which upDateUnLockOfItem
		/// relies on.
		/// </summary>
		private List<GameObject> itemBaseList = new List<GameObject>();





		private float getNowSelfY{
			get{ 
				return selfRectT.localPosition.y;
			}
		}


		private void updateSelfHeightForAllItemBase(){
			int hallType_max = HallKit.maxCountOfHallType;
			// Half the count plus 0.2, rounded, gives the rows needed for two columns: 7 types
			// give 3.7, so 4 rows, and 6 types give 3.2, so 3.
			float needRowNumber_f = (float)hallType_max / 2;
			int needRowNumber_i = Mathf.RoundToInt(needRowNumber_f + 0.2f);

			Vector2 newSelfSize = selfRectT.sizeDelta;

			// Each row takes the card height plus a 4-unit gap, with 4 more at the bottom;
			// 100-high cards in 4 rows give 420.
			newSelfSize.y = needRowNumber_i * (itemBaseHeight + 4) + 4;

			selfRectT.sizeDelta = newSelfSize;
		}



		private void setUpItemBaseList(){
			leftChooseRectList.Clear();
			rightChooseRectList.Clear();


			int hallType_max = HallKit.maxCountOfHallType;

			Vector3 pos_L = new Vector3(-103,-4,0);
			Vector3 pos_R = new Vector3(2,-4,0);

			bool isL = true;
			int nowRowNumber = 0;
			GameObject itemBase;
			for (int i = 0; i < hallType_max; i++) {
				// The row only advances after a right-hand card, so with 100-high cards items 0
				// and 1 sit at y -4 and items 2 and 3 at y -108.
				int offsetHeight = nowRowNumber * ((int)itemBaseHeight + 4);

				int posY = -4 - offsetHeight;
				if (isL) {
					pos_L.y = posY;
					itemBase = MakeKit.cloneObject (itemBase_L,pos_L,true);
				} else {
					pos_R.y = posY;
					itemBase = MakeKit.cloneObject (itemBase_R,pos_R,true);
					nowRowNumber++;
				}

				upDateItemBase (itemBase, i, isL);


				itemBaseList.Add (itemBase);



				itemBase.SetActive (false);


				if (isL) {
					isL = false; 
				} else {
					isL = true;
				}
			};


			// The templates are hidden once cloning is done, so only the clones show in the grid.
			itemBase_L.SetActive (false);
			itemBase_R.SetActive (false);
		}


		private void setUpTotalDisplayItemNumber(){
			// The int window height divided by the float row pitch is truncated: 230 / 104 gives 2
			// rows, and one partial row plus four spare rows make 14 cards.
			int winRowNumber = (int)(maskWindowHeight / (itemBaseHeight + 4));
			totalDisplayItemNumber = (winRowNumber + 1 + 4) * 2;
		}


		private void upDateItemBase(GameObject itemBase ,int typeIndex , bool isLeft){
			ItemBaseData_NORVANIX itemBaseData = itemBase.GetComponent<ItemBaseData_NORVANIX> ();

			itemBaseData.typeIndex = typeIndex;

			if (typeIndex < 0) {
				itemBase.SetActive (false);
			} else {
				itemBaseData.iconRawImage.texture = HallKit.getTexture (typeIndex);


				HallKit.HallType nowType = (HallKit.HallType)typeIndex;

				int price = HallKit.getPrice (nowType);
				itemBaseData.priceText.text = price.ToString ();



				if (CheckKit.isJapaneseSystem) {
					itemBaseData.chooseText.text = "えらぶ";
				}



				// A type that has no entry in the table counts as locked.
				if (unLockDict.ContainsKey (nowType)) {
					itemBaseData.isUnLock = unLockDict [nowType];
				} else {
					itemBaseData.isUnLock = false;
				}


				if (itemBaseData.isUnLock) {
					itemBaseData.lockCover.SetActive (false);
				} else {
					itemBaseData.lockCover.SetActive (true);
				}




				if (isLeft) {
					leftChooseRectList.Add (itemBaseData.touchTriggerRectT);
				} else {
					rightChooseRectList.Add (itemBaseData.touchTriggerRectT);
				}

			}
				   
		}


		private void upDateItemBaseList(int startListIndex){
			// Clamping keeps the window from running past the last card: with 20 cards and 14
			// shown, any start above 6 becomes 6, so cards 6 to 19 are active.
			int maxStartIndex = Mathf.Max (itemBaseList.Count - totalDisplayItemNumber, 0);
			if (startListIndex > maxStartIndex) {
				startListIndex = maxStartIndex;
			}

			nowShowingFirstItemIndex = startListIndex;



			if (startListIndex > 0) {
				for (int i = startListIndex - 1; i >= 0; i--) {
					GameObject itemBase = itemBaseList [i];
					if (itemBase.activeSelf) {
						itemBase.SetActive (false);
					}
				}
			}


			for (int i = 0; i < totalDisplayItemNumber; i++) {

				if (startListIndex < itemBaseList.Count) {
					GameObject itemBase = itemBaseList [startListIndex];
					itemBase.SetActive (true);
				}

				startListIndex++;
			}

			// Hides every card after the window, so scrolling back up leaves no stray active cards
			// below.
			if (startListIndex < itemBaseList.Count) {
				for (; startListIndex < itemBaseList.Count; startListIndex++) {
					GameObject itemBase = itemBaseList [startListIndex];
					if (itemBase.activeSelf) {
						itemBase.SetActive (false);
					}
				} 
			}
		
		}





		public void resetInPanelPosition(){
			selfRectT.localPositionSet_y (firstSelfY);
			upDateItemBaseList (0);
		}





		/// <summary>
		/// The type must not already be in the table, because Dictionary.Add throws on a duplicate
		/// key, and the index must lie within the card list.
		/// </summary>
		public void upDateUnLockOfItem(int unLockIndex){

			HallKit.HallType nowType = (HallKit.HallType)unLockIndex;

			unLockDict.Add (nowType, true);
			UserData.hallUnLockDictForNORVANIX = unLockDict;

			GameObject itemBase = itemBaseList [unLockIndex];

			ItemBaseData_NORVANIX itemBaseData = itemBase.GetComponent<ItemBaseData_NORVANIX> ();
			itemBaseData.isUnLock = true;
			itemBaseData.lockCover.SetActive (false);

		}



		// Use this for initialization
		void Start () {
			selfRectT = this.gameObject.GetComponent<RectTransform> ();
			firstSelfY = selfRectT.localPosition.y;

			// The card height is read first because sizing, counting and layout all use it;
			// unLockDict must be set before setUpItemBaseList, since upDateItemBase reads it.
			itemBaseHeight = itemBase_L.GetComponent<RectTransform> ().sizeDelta.y;

			unLockDict = UserData.hallUnLockDictForNORVANIX;


			updateSelfHeightForAllItemBase ();
			setUpTotalDisplayItemNumber ();
			setUpItemBaseList ();

			upDateItemBaseList (0);
		}

		// Update is called once per frame
		void Update () {
			
			// Scrolling the content up raises its y, so this distance grows; at or below two row
			// pitches the index stays 0.
			int distanceFromFirst = (int)(getNowSelfY - firstSelfY);


			int newFirstItemIndex = 0;

			int itemHeight = ((int)itemBaseHeight + 4);

			// Each pitch beyond the first two adds one row of two cards: with pitch 104 and
			// distance 350 the loop runs twice (350, 246, 142), giving index 4, so the active
			// window begins one or two rows above the top visible row.
			if (distanceFromFirst > itemHeight * 2) {
				int heightOfTwoTimes = itemHeight * 2;
				while (distanceFromFirst > heightOfTwoTimes) {
					distanceFromFirst -= itemHeight;
					newFirstItemIndex += 2;
				}
			}


			if (newFirstItemIndex != nowShowingFirstItemIndex) {
				upDateItemBaseList (newFirstItemIndex);
			}

		}
	}


}
