/*
 * Shows the message box manager's message list as a vertical scrolling list, with only a window of
 * rows active at a time. Start records the panel's starting y and the template row height, sizes
 * the panel, computes the window size, then clones one row per message and fills it through
 * upDateItemBase. Each frame, Update turns the panel's upward offset into a first-row index and
 * re-runs the activation pass when it changes. upDateTheReadColor recolors each row's time text
 * from its message's read flag without rebuilding. remakeList rebuilds every row, and
 * resetInPanelPosition scrolls back to the top.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections.Generic;

namespace goingOut {
	public class MessageScrollManager : MonoBehaviour {
		private GetClass getClass;

		private RectTransform selfRectT;
		/// <summary>
		/// Starting panel y; Update's scroll offset and resetInPanelPosition both use it.
		/// </summary>
		private float firstSelfY;

		public GameObject itemBase;
		private float itemBaseHeight;	
		/// <summary>
		/// One clone per message in list order, so index i here is message i.
		/// </summary>
		private List<GameObject> itemBaseList = new List<GameObject>();
		/// <summary>
		/// First row of the active window; Update compares against it before re-running the
		/// activation pass.
		/// </summary>
		private int nowShowingFirstItemIndex;

		public int maskWindowHeight = 200;
		private int totalDisplayItemNumber;

		/// <summary>
		/// Time-text color for unread messages; oldMailColor below is used once a message is read.
		/// </summary>
		private Vector4 newMailColor = MakeKit.colorFromRGBA_max255 (159, 44, 11, 255);
		private Vector4 oldMailColor = MakeKit.colorFromRGBA_max255 (75, 75, 75, 255);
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

		private List<MessageBoxManager.MessageData> messageList
		{
			get{ return getClass.messageBoxManager.messageList; }
		}

		//---------------------------------------
		private void updateSelfHeightForAllItemBase()
		{
			Vector2 sizeV = selfRectT.sizeDelta;
			// Panel height is rows times (height+4) plus 4; e.g. 4 messages of height 60 give
			// 4*64+4 = 260.
			sizeV.y = (messageList.Count * (itemBaseHeight + 4)) + 4;
			selfRectT.sizeDelta = sizeV;
		}

		private void setUpTotalDisplayItemNumber()
		{
			int div = (int)(maskWindowHeight / (itemBaseHeight + 4));
			// Example: mask 200 and row height 60 give 200/64, truncated to 3, so 3+1+4 = 8 rows,
			// capped at the message count.
			totalDisplayItemNumber = div + 1 + 4;//(余裕を持たせて表示しておかないと、上にスクロールした時、下のアイテムが見えなくなる)

			if (totalDisplayItemNumber > messageList.Count) {
				totalDisplayItemNumber = messageList.Count;
			}
		}

		//---------------------------------------
		private void setUpItemBaseList()
		{
			// Rows are built by index, so upDateItemBase can read the message at the same
			// position.
			int itemTotal = messageList.Count;
			Vector3 pos = new Vector3 (-182, -4, 0);

			for (int i = 0; i < itemTotal; i++) {
				// Row i goes at y = -4 - i*(height+4).
				int posDif = i * ((int)itemBaseHeight + 4);
				int posY = -4 - posDif;
				pos.y = posY;

				GameObject newItem = MakeKit.cloneObject (itemBase, pos, true);
				upDateItemBase(newItem, i);
				//-

				//-------
				itemBaseList.Add (newItem);
				// Clones start hidden; the activation pass shows the first window.
				newItem.SetActive (false);
			}

			// The template is hidden once the clones exist.
			itemBase.SetActive(false);
		}

		//--------------------
		private void upDateItemBase(GameObject ib, int index)
		{
			// Fills one row from messageList[index]; a negative index only hides the row and
			// leaves its fields as they were.
			ItemBaseData_Message ibm = ib.GetComponent<ItemBaseData_Message> ();
			ibm.index = index;

			if (index < 0) {
				ib.SetActive (false);			
			} else {
				MessageBoxManager.MessageData message = messageList[index];
				//-

				ibm.faceIconImage.sprite = GetResourcesKit.sprite ("FaceIcon", message.faceIconName);
				// The send time is shown as year/month/day followed by hours and minutes in
				// 24-hour form.
				ibm.timeText.text = message.timeOfSend.ToString("yyyy/MM/dd HH:mm");

				// Unread messages get newMailColor and read ones get oldMailColor;
				// upDateTheReadColor applies the same rule later.
				if (message.isAlreadyRead) {
					ibm.timeText.color = oldMailColor;
				} else {
					ibm.timeText.color = newMailColor;
				}
				
				ibm.nickNameText.text = message.nickName;
				ibm.idText.text = message.visitorID;

				// The Japanese label is used on a Japanese system; every other system gets "READ".
				if (CheckKit.isJapaneseSystem) {
					ibm.readText.text = "よむ";
				} else {
					ibm.readText.text = "READ";
				}
				
				//---------------記事用の調整-------------
				string showText = string.Empty;
				// Bodies longer than 16 characters are cut to the first 16 and get "..." appended;
				// e.g. a 20-character body shows as 19 characters.
				if (message.mainText.Length > 16) {
					showText = message.mainText.Substring (0, 16) + "...";
				} else {
					showText = message.mainText;
				}

				ibm.mainText.text = showText;
			}
		}

		//---------------------------------------
		private void upDateItemBaseList(int startListIndex)
		{
			// With no more messages than the window size this is 0, so the list always starts at
			// the first message.
			int MaxStartIndex = itemBaseList.Count - totalDisplayItemNumber;//残り何本しか無いのに、表示中の本数があったらインデックスがオーバーしてしまう

			if (startListIndex > MaxStartIndex) {
				startListIndex = MaxStartIndex;
			}

			//---------------------------------------------------------------------------------
			//---------------------------------------------------------------------------------
			nowShowingFirstItemIndex = startListIndex;

			//-1-----------前回最も表示上にあったアイテム以前の表示オブジェクトを隠す
			if (startListIndex > 0) {
				// Hides every row before the new start.
				for (int i = startListIndex-1; i >= 0; i--) {
					GameObject loopItem = itemBaseList [i];

					if (loopItem.activeSelf) {
						loopItem.SetActive (false);
					}
				}
			}

			//----2--------表示上限アイテムになるよう、出し続ける
			int realI = startListIndex;
			// Shows the window's rows; realI stops one past the last shown row.
			for (int i = 0; i < totalDisplayItemNumber; i++) {

				if (realI < itemBaseList.Count) {
					GameObject loopItem = itemBaseList [realI];
					loopItem.SetActive (true);
				}

				realI++;
			}

			//----3--------表示上限アイテム以降を隠す
			if (realI < itemBaseList.Count) {
				// Hides every row after the window.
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
			// Returning to the starting y makes Update compute index 0, which agrees with the
			// window set here.
			selfRectT.localPositionSet_y(firstSelfY);
			upDateItemBaseList(0);
		}

		//---------------------------------------
		public void upDateTheReadColor()
		{		
			// Relies on itemBaseList having one row per message, which holds after Start or
			// remakeList while the message list has not grown since.
			for (int i = 0; i < messageList.Count; i++) {
				MessageBoxManager.MessageData loopData = messageList [i];
				GameObject loopItem = itemBaseList [i];
				ItemBaseData_Message ibm = loopItem.GetComponent<ItemBaseData_Message> ();

				if (loopData.isAlreadyRead) {
					ibm.timeText.color = oldMailColor;
				} else {
					ibm.timeText.color = newMailColor;
				}
			}
		} 

		//---------------------------------------
		public void remakeList()
		{
			// Old rows are destroyed and the list is emptied before the rebuild, so texts and
			// colors come fresh from the current messages.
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

			selfRectT = this.gameObject.GetComponent<RectTransform> ();
			firstSelfY = selfRectT.localPosition.y;

			//-
			itemBaseHeight = itemBase.GetComponent<RectTransform> ().sizeDelta.y;

			// itemBaseHeight must already be read, because every step below spaces or counts rows
			// with it.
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
			// No change until the panel passes two rows of travel; after that each row of height+4
			// moves the window by one.
			int limit = dif * 2;

			if (y > limit) {
				// Example: height 60 gives dif 64 and limit 128; y = 300 steps to 236, 172 and
				// 108, so the start index is 3.
				while (y > limit) {	
					y -= dif;
					showStartIndex++;
				}			
			}

			// Compared with the stored, possibly clamped index from the last pass.
			if ( showStartIndex != nowShowingFirstItemIndex) {
				upDateItemBaseList (showStartIndex);
			}		
		}
	}

}
