/*
 * Shows the friend list manager's dictionary as a vertical scrolling list, one row per friend,
 * with only a window of rows active. Start reads the panel's starting y and the row template
 * height, sizes the panel, computes the window size, clones one row per friend and activates the
 * first window. It then sets isMakedList. Update converts the panel's upward offset into a
 * first-row index and re-runs the activation pass when that index changes. remakeList rebuilds the
 * rows only after Start has run, and resetInPanelPosition returns the panel to its starting y.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections.Generic;

namespace goingOut {
	public class FriendScrollManager : MonoBehaviour {
		private GetClass getClass;

		private RectTransform selfRectT;
		/// <summary>
		/// Starting panel y; all scroll offsets and resets are relative to it.
		/// </summary>
		private float firstSelfY;

		public GameObject itemBase;
		private float itemBaseHeight;	
		/// <summary>
		/// Holds one clone per friend in dictionary enumeration order; a list index equals the
		/// row's position index.
		/// </summary>
		private List<GameObject> itemBaseList = new List<GameObject>();
		/// <summary>
		/// Start index of the current active window, compared in Update to avoid redundant passes.
		/// </summary>
		private int nowShowingFirstItemIndex;

		public int maskWindowHeight = 200;
		private int totalDisplayItemNumber;

		/// <summary>
		/// Set at the end of Start; until then remakeList does nothing, and Start does the first
		/// build itself.
		/// </summary>
		public bool isMakedList;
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

		private Dictionary<string, string> friendDict
		{
			get{ return getClass.friendListManager.friendDict; }
		}

		//---------------------------------------
		private void updateSelfHeightForAllItemBase()
		{
			Vector2 sizeV = selfRectT.sizeDelta;
			// Height covers every row plus 4-unit gaps; e.g. 5 friends with row height 40 give
			// 5*44+4 = 224.
			sizeV.y = (friendDict.Count * (itemBaseHeight + 4)) + 4;
			selfRectT.sizeDelta = sizeV;
		}

		private void setUpTotalDisplayItemNumber()
		{
			int div = (int)(maskWindowHeight / (itemBaseHeight + 4));
			// Example: mask 200 and row height 30 give 200/34, truncated to 5, so 5+1+4 = 10 rows,
			// capped at the friend count.
			totalDisplayItemNumber = div + 1 + 4;//(余裕を持たせて表示しておかないと、上にスクロールした時、下のアイテムが見えなくなる)

			if (totalDisplayItemNumber > friendDict.Count) {
				totalDisplayItemNumber = friendDict.Count;
			}
		}

		//---------------------------------------
		private void setUpItemBaseList()
		{
			Vector3 pos = new Vector3 (-182, -4, 0);

			int index = 0;
			foreach (KeyValuePair<string, string> pair in friendDict) {
				
				// Row i is placed at y = -4 - i*(height+4), which keeps a 4-unit gap between rows.
				int posDif = index * ((int)itemBaseHeight + 4);
				int posY = -4 - posDif;
				pos.y = posY;

				GameObject newItem = MakeKit.cloneObject (itemBase, pos, true);
				ItemBaseData_Friend ibd = newItem.GetComponent<ItemBaseData_Friend> ();
				//-

				ibd.index = index;
				// The nickname comes from the dictionary value and the id from its key.
				ibd.nickNameText.text = pair.Value;
				ibd.idText.text = pair.Key;

				//-------
				itemBaseList.Add (newItem);
				// Clones start hidden; upDateItemBaseList activates the first window right after
				// setup.
				newItem.SetActive (false);

				index++;
			}

			// The template is hidden so only clones appear.
			itemBase.SetActive(false);
		}

		//---------------------------------------
		private void upDateItemBaseList(int startListIndex)
		{
			// If the friend count does not exceed the window size, this is 0 and the list always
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
				// Hides every row above the window, walking upward from the row just before the
				// new start.
				for (int i = startListIndex-1; i >= 0; i--) {
					GameObject loopItem = itemBaseList [i];

					if (loopItem.activeSelf) {
						loopItem.SetActive (false);
					}
				}
			}

			//----2--------表示上限アイテムになるよう、出し続ける
			int realI = startListIndex;
			// Turns on the window's rows; realI ends one past the last row shown.
			for (int i = 0; i < totalDisplayItemNumber; i++) {

				if (realI < itemBaseList.Count) {
					GameObject loopItem = itemBaseList [realI];
					loopItem.SetActive (true);
				}

				realI++;
			}

			//----3--------表示上限アイテム以降を隠す
			if (realI < itemBaseList.Count) {
				// Hides every remaining row below the window.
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
			// Moving the panel back to its starting y makes Update compute index 0, which matches
			// the window set here.
			selfRectT.localPositionSet_y(firstSelfY);
			upDateItemBaseList(0);
		}

		//---------------------------------------
		public void remakeList()
		{
			// Destroy happens on the old clones before clear, and the rebuild follows the same
			// order as Start.
			if (isMakedList) {
				for (int i = 0; i < itemBaseList.Count; i++) {
					GameObject item = itemBaseList [i];
					UnityEngine.Object.Destroy (item);
				}

				itemBaseList.Clear ();

				//--------------
				updateSelfHeightForAllItemBase ();
				setUpTotalDisplayItemNumber ();
				setUpItemBaseList ();
				upDateItemBaseList (0);
			}
		}

		//---------------------------------------------------
		//---------------------------------------------------
		// Use this for initialization
		void Start () {
			getClass = GetClass.self;

			selfRectT = this.gameObject.GetComponent<RectTransform> ();
			firstSelfY = selfRectT.localPosition.y;
			
			//-
			itemBaseHeight = itemBase.GetComponent<RectTransform> ().sizeDelta.y;

			updateSelfHeightForAllItemBase();
			setUpTotalDisplayItemNumber ();
			setUpItemBaseList();
			upDateItemBaseList(0);

			// Set only after the first build, so remakeList cannot run on fields Start has not
			// filled yet.
			isMakedList = true;
		}

		// Update is called once per frame
		void Update () {
			int y = (int)(getNowSelfY - firstSelfY);
			int showStartIndex = 0;
			int dif = (int)itemBaseHeight + 4;
			// The first two rows of travel change nothing; past that, each row of height+4 moves
			// the window down one.
			int limit = dif * 2;

			// Example: row height 30 gives dif 34 and limit 68; y = 150 steps to 116, 82 and 48,
			// so the start index is 3.
			if (y > limit) {
				while (y > limit) {	
					y -= dif;
					showStartIndex++;
				}			
			}

			// The comparison uses the possibly clamped index stored by the last pass.
			if ( showStartIndex != nowShowingFirstItemIndex) {
				upDateItemBaseList (showStartIndex);
			}		
		}
	}

}
