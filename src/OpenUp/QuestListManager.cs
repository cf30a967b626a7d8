/*
 * Builds the quest list by cloning one template row for each entry in QuestKit.questDataList, then
 * handles a row tap, help and back. A tap stores the quest in QuestKit.memorizeQuestData and
 * copies its well-sell icons to the food list. It then swaps the quest pack for the food list
 * pack. Every handler here clears the event manager's touch flag; only the food-list coroutine
 * sets it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace openUp {
	public class QuestListManager : MonoBehaviour {
		private GetClass getClass;

		public GameObject itemBase;
		/// <summary>
		/// Read from the template's RectTransform in Start, before any rows are placed.
		/// </summary>
		private float itemBaseHeight;

		private bool isTouchActive_MainScreen
		{
			set{ getClass.eventManager.isTouchActive_MainScreen = value; }
			get{ return getClass.eventManager.isTouchActive_MainScreen; }
		}

		//---------------------------------------
		private void setUpItemBaseList()
		{
			Vector3 pos = itemBase.transform.localPosition;

			for (int i = 0; i < QuestKit.questDataList.Length; i++) {
				// Rows step down by the height plus 4. With a height of 100, row 2 sits 208 below
				// the template.
				pos.y = itemBase.transform.localPosition.y - i * (itemBaseHeight + 4);

				GameObject newItem = MakeKit.cloneObject (itemBase, pos, true);
				// Names start at quest_1, one more than the list index.
				newItem.name = "quest_" + (i + 1);
				upDateItemBase (newItem, i);
			}

			// The template is hidden after cloning, so only the filled rows show.
			itemBase.SetActive (false);
		}

		private void upDateItemBase(GameObject ib, int index)
		{
			ItemBaseData_Quest ibq = ib.GetComponent<ItemBaseData_Quest> ();
			QuestKit.QuestData quest = QuestKit.questDataList [index];

			// touchDown_Quest later uses listIndex to find the quest again.
			ibq.listIndex = index;
			ibq.visitorsText.text = quest.visitors.ToString ();
			// Whole minutes, then seconds padded to two digits, so a 150 s limit shows 2:30.
			ibq.timeText.text = ((int)quest.timeLimit / 60).ToString () + ":" + ((int)quest.timeLimit % 60).ToString ("00");
			ibq.rewardText.text = quest.rewardGoldMedal.ToString ();
			ibq.spRewardText.text = quest.rewardDiamond.ToString ();

			ibq.wellSellIcon_01.sprite = FoodStuffKit.getIconSprite (quest.wellSellList [0]);
			ibq.wellSellIcon_02.sprite = FoodStuffKit.getIconSprite (quest.wellSellList [1]);
			ibq.wellSellIcon_03.sprite = FoodStuffKit.getIconSprite (quest.wellSellList [2]);
			ibq.wellSellIcon_04.sprite = FoodStuffKit.getIconSprite (quest.wellSellList [3]);
			ibq.wellSellIcon_05.sprite = FoodStuffKit.getIconSprite (quest.wellSellList [4]);
		}

		//-----------------------------------------------------------
		//クエストを選ぶ(itemBaseのボタンから)
		public void touchDown_Quest(GameObject ib)
		{
			//ハートが無ければ動画視聴を促す
			if (isTouchActive_MainScreen && getClass.heartAreaManager.activeHeartNumber == 0) {
				// With no hearts left, the ad prompt opens and the touch flag is left as it was.
				getClass.movieAdsManager.show_AskPlayWindow ();
			}
			else if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);

				// Copies the quest struct out of the table by the row's stored index.
				QuestKit.memorizeQuestData = QuestKit.questDataList [ib.GetComponent<ItemBaseData_Quest> ().listIndex];
				getClass.eventManager.nowPage = EventManager.PageType.FoodList;

				StartCoroutine (changeToFoodList_IE ());
			}
		}

		IEnumerator changeToFoodList_IE()
		{
			//食材リストに、よく売れる食材を表示
			FoodListManager flm = getClass.foodListManager;
			// The food list gets the same five icons as the chosen row, in the same order.
			List<FoodStuffKit.FoodStuffType> wellSellList = QuestKit.memorizeQuestData.wellSellList;
			flm.wellSellIcon_01.sprite = FoodStuffKit.getIconSprite (wellSellList [0]);
			flm.wellSellIcon_02.sprite = FoodStuffKit.getIconSprite (wellSellList [1]);
			flm.wellSellIcon_03.sprite = FoodStuffKit.getIconSprite (wellSellList [2]);
			flm.wellSellIcon_04.sprite = FoodStuffKit.getIconSprite (wellSellList [3]);
			flm.wellSellIcon_05.sprite = FoodStuffKit.getIconSprite (wellSellList [4]);
			flm.upDateWellSellRing ();

			getClass.getHierarchy.questListPack.SetActive (false);

			getClass.heartAreaManager.hide_Frame ();

			// Touches stay off during the 0.2 s pause and come back only after the food list pack
			// is shown.
			yield return new WaitForSeconds (0.2f);

			getClass.getHierarchy.foodListPack.SetActive (true);

			isTouchActive_MainScreen = true;
		}

		public void touchDown_HELP()
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);

				StartCoroutine (getClass.textFrameManager.display_AnyPackWithFrame_IE (getClass.textFrameManager.htp_PageA01Pack));
			}
		}

		public void touchDown_BACK()
		{
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);

				StartCoroutine (getClass.eventManager.changeSceneToMainMenu_IE ());
			}
		}

		//---------------------------------------------------
		void Start () {
			getClass = GetClass.self;

			// sizeDelta.y is the row height only when the template's anchors do not stretch it
			// vertically.
			itemBaseHeight = itemBase.GetComponent<RectTransform> ().sizeDelta.y;

			setUpItemBaseList ();
		}
	}
}
