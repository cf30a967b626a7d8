/*
 * Runs the screen where the player picks which stored foods to take along. A row of up to five
 * take slots mirrors takeFoodList_01, and only the first foodSlotLevel slots accept food. A
 * five-wide window of owned foods (count > 0 in stockFoodDict) can be paged one step at a time.
 * Dragging a stock icon onto a take slot appends or replaces a food, and a long press on a filled
 * take slot asks whether to remove it. The shared main-screen touch flag works as a lock: each
 * interaction clears it when it starts and sets it again when it ends. touchID,
 * touchingTouchTrigger and the removal index carry state from a touch-down to the coroutine or
 * handler that finishes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using EventTriggerSupporter;

namespace openUp
{
    public class FoodListManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Start from GetClass.self; every handler reaches other managers through it,
        /// so none may run before Start.
        /// </summary>
        GetClass getClass;

        /// <summary>
        /// Shown in empty take and stock slots; the matching stock trigger overlay copies it too.
        /// </summary>
        public Sprite noneFoodSprite;
        /// <summary>
        /// Covers take slots at or beyond foodSlotLevel; upDateTakeFoodList leaves those slots
        /// alone so the cover stays.
        /// </summary>
        public Sprite lockSprite;

        public Image takeFoodImage_01;
        public Image takeFoodImage_02;
        public Image takeFoodImage_03;
        public Image takeFoodImage_04;
        public Image takeFoodImage_05;

        public GameObject takeFoodNumberText_01;
        public GameObject takeFoodNumberText_02;
        public GameObject takeFoodNumberText_03;
        public GameObject takeFoodNumberText_04;
        public GameObject takeFoodNumberText_05;

        public GameObject takeFoodNameText_01;
        public GameObject takeFoodNameText_02;
        public GameObject takeFoodNameText_03;
        public GameObject takeFoodNameText_04;
        public GameObject takeFoodNameText_05;

        /// <summary>
        /// Number of usable take slots. Slots 1 and 2 are never locked, and slot n (3 to 5) is
        /// usable only when this is at least n. Start overwrites the default of 2 from UserData.
        /// </summary>
        int foodSlotLevel = 2;

        /// <summary>
        /// Touch that is driving the current long press or drag; the polling coroutines and
        /// touchUp_StockFood read it.
        /// </summary>
        int touchID;
        /// <summary>
        /// Position in stockFoodTypeList shown in the first stock slot; Back and Next move it by
        /// one.
        /// </summary>
        int nowFirstIndexOfShowingStockList = 0;
        /// <summary>
        /// Slot chosen by the last long press; removeTakeFoodFromList consumes it later.
        /// </summary>
        int indexOfTakeFoodOfRemoveCandidate;

        /// <summary>
        /// Stock trigger being dragged; set in touchDown_StockFood and cleared at the end of
        /// touchUp_StockFood.
        /// </summary>
        GameObject touchingTouchTrigger;

        /// <summary>
        /// Foods placed in take slots, in order: slot i shows element i, so the list never has
        /// gaps.
        /// </summary>
        List<FoodStuffKit.FoodStuffType> takeFoodList_01;
        /// <summary>
        /// Loaded in Start and written back in touchDown_START; no method here changes its
        /// contents.
        /// </summary>
        List<FoodStuffKit.FoodStuffType> takeFoodList_02;

        /// <summary>
        /// removeTakeFoodFromList removes an entry only while this is true.
        /// </summary>
        bool isTakeFoodList_01 = true;

        /// <summary>
        /// Owned count per food. The display and well-sell paths treat a missing key as 0.
        /// </summary>
        Dictionary<FoodStuffKit.FoodStuffType, int> stockFoodDict;

        /// <summary>
        /// Local position of the dragged trigger before it jumped to the finger; touchUp_StockFood
        /// puts it back there.
        /// </summary>
        Vector3 memorizeFirstVec3OfTouchTrigger = new Vector3();

        public Image stockFoodImage_01;
        public Image stockFoodImage_02;
        public Image stockFoodImage_03;
        public Image stockFoodImage_04;
        public Image stockFoodImage_05;

        /// <summary>
        /// Touch overlays over the stock slots. They sit at alpha 0 and carry the slot's sprite, so
        /// when a drag makes one opaque it looks like the food being carried.
        /// </summary>
        public Image stockFoodTriggerImage_01;
        public Image stockFoodTriggerImage_02;
        public Image stockFoodTriggerImage_03;
        public Image stockFoodTriggerImage_04;
        public Image stockFoodTriggerImage_05;

        public GameObject stockFoodNumberText_01;
        public GameObject stockFoodNumberText_02;
        public GameObject stockFoodNumberText_03;
        public GameObject stockFoodNumberText_04;
        public GameObject stockFoodNumberText_05;

        public GameObject stockFoodNameText_01;
        public GameObject stockFoodNameText_02;
        public GameObject stockFoodNameText_03;
        public GameObject stockFoodNameText_04;
        public GameObject stockFoodNameText_05;

        public Image wellSellIcon_01;
        public Image wellSellIcon_02;
        public Image wellSellIcon_03;
        public Image wellSellIcon_04;
        public Image wellSellIcon_05;

        /// <summary>
        /// Ring n follows entry n of the quest's well-sell list, not take slot n.
        /// </summary>
        public GameObject wellSellRing_01;
        public GameObject wellSellRing_02;
        public GameObject wellSellRing_03;
        public GameObject wellSellRing_04;
        public GameObject wellSellRing_05;

        /// <summary>
        /// Filled once in Start with every food whose count is above 0, in the dictionary's
        /// enumeration order.
        /// </summary>
        List<FoodStuffKit.FoodStuffType> stockFoodTypeList = new List<FoodStuffKit.FoodStuffType>();

        /// <summary>
        /// Forwards to the flag on eventManager that other managers share, so clearing it here
        /// blocks their handlers as well.
        /// </summary>
        bool isTouchActive_MainScreen
        {
            get
            {
                return getClass.eventManager.isTouchActive_MainScreen;
            }
            set
            {
                getClass.eventManager.isTouchActive_MainScreen = value;
            }
        }

        bool isTouchActive_TextFrame
        {
            get
            {
                return getClass.eventManager.isTouchActive_TextFrame;
            }
            set
            {
                getClass.eventManager.isTouchActive_TextFrame = value;
            }
        }

        /// <summary>
        /// Worked example: with foodSlotLevel 3, slots 4 and 5 get the lock sprite and have their
        /// count text hidden, and slot 3 stays open.
        /// </summary>
        void addLockCoverToTakeFoodSlot()
        {
            if (foodSlotLevel < 3)
            {
                takeFoodImage_03.sprite = lockSprite;
                takeFoodNumberText_03.SetActive(false);
            }

            if (foodSlotLevel < 4)
            {
                takeFoodImage_04.sprite = lockSprite;
                takeFoodNumberText_04.SetActive(false);
            }

            if (foodSlotLevel < 5)
            {
                takeFoodImage_05.sprite = lockSprite;
                takeFoodNumberText_05.SetActive(false);
            }
        }
		
		/// <summary>
		/// Redraws take slots 1 through foodSlotLevel from takeFoodList_01 and leaves locked slots
		/// untouched. Example: with 1 food and level 3, slot 1 shows the food, slots 2 and 3 are
		/// blanked, and slots 4 and 5 keep their lock.
		/// </summary>
		void upDateTakeFoodList()
        {
            int takeFoodCount = takeFoodList_01.Count;

            if (takeFoodCount > 0)
            {
                setFoodImageToSlot(takeFoodImage_01, takeFoodNumberText_01, takeFoodNameText_01, takeFoodList_01[0]);
            }
            else
            {
                setBlankToSlot(takeFoodImage_01, takeFoodNumberText_01, takeFoodNameText_01);
            }

            if (takeFoodCount > 1)
            {
                setFoodImageToSlot(takeFoodImage_02, takeFoodNumberText_02, takeFoodNameText_02, takeFoodList_01[1]);
            }
            else
            {
                setBlankToSlot(takeFoodImage_02, takeFoodNumberText_02, takeFoodNameText_02);
            }

            if (foodSlotLevel >= 3)
            {
                if (takeFoodCount > 2)
                {
                    setFoodImageToSlot(takeFoodImage_03, takeFoodNumberText_03, takeFoodNameText_03, takeFoodList_01[2]);
                }
                else
                {
                    setBlankToSlot(takeFoodImage_03, takeFoodNumberText_03, takeFoodNameText_03);
                }
            }

            if (foodSlotLevel >= 4)
            {
                if (takeFoodCount > 3)
                {
                    setFoodImageToSlot(takeFoodImage_04, takeFoodNumberText_04, takeFoodNameText_04, takeFoodList_01[3]);
                }
                else
                {
                    setBlankToSlot(takeFoodImage_04, takeFoodNumberText_04, takeFoodNameText_04);
                }
            }

            if (foodSlotLevel >= 5)
            {
                if (takeFoodCount > 4)
                {
                    setFoodImageToSlot(takeFoodImage_05, takeFoodNumberText_05, takeFoodNameText_05, takeFoodList_01[4]);
                }
                else
                {
                    setBlankToSlot(takeFoodImage_05, takeFoodNumberText_05, takeFoodNameText_05);
                }
            }

            // Rings are refreshed only when the current quest has a well-sell list.
            if(QuestKit.memorizeQuestData.wellSellList != null)
            {
                upDateWellSellRing();
            }
		}
		
		/// <summary>
		/// For each of the five well-sell foods, its ring shows only if that food is in the take
		/// list and at least one is owned. Indices 0 to 4 are read directly, so wellSellList must
		/// hold at least five entries. Example: if wellSellList[1] is taken but its count is 0,
		/// ring 2 stays hidden.
		/// </summary>
		public void upDateWellSellRing()
        {
            FoodStuffKit.FoodStuffType wellSellFood01 = QuestKit.memorizeQuestData.wellSellList[0];
			int fixStockNum01 = 0;
			if(stockFoodDict.ContainsKey(wellSellFood01))
			{
				fixStockNum01 = stockFoodDict[wellSellFood01];
			}
			
			if(takeFoodList_01.Contains(wellSellFood01) && fixStockNum01 > 0)
			{
				wellSellRing_01.SetActive(true);
			}
			else
			{
				wellSellRing_01.SetActive(false);
			}

            FoodStuffKit.FoodStuffType wellSellFood02 = QuestKit.memorizeQuestData.wellSellList[1];
			int fixStockNum02 = 0;
			if(stockFoodDict.ContainsKey(wellSellFood02))
			{
				fixStockNum02 = stockFoodDict[wellSellFood02];
			}
			
			if(takeFoodList_01.Contains(wellSellFood02) && fixStockNum02 > 0)
			{
				wellSellRing_02.SetActive(true);
			}
			else
			{
				wellSellRing_02.SetActive(false);
			}

            FoodStuffKit.FoodStuffType wellSellFood03 = QuestKit.memorizeQuestData.wellSellList[2];
			int fixStockNum03 = 0;
			if(stockFoodDict.ContainsKey(wellSellFood03))
			{
				fixStockNum03 = stockFoodDict[wellSellFood03];
			}
			
			if(takeFoodList_01.Contains(wellSellFood03) && fixStockNum03 > 0)
			{
				wellSellRing_03.SetActive(true);
			}
			else
			{
				wellSellRing_03.SetActive(false);
			}

            FoodStuffKit.FoodStuffType wellSellFood04 = QuestKit.memorizeQuestData.wellSellList[3];
			int fixStockNum04 = 0;
			if(stockFoodDict.ContainsKey(wellSellFood04))
			{
				fixStockNum04 = stockFoodDict[wellSellFood04];
			}
			
			if(takeFoodList_01.Contains(wellSellFood04) && fixStockNum04 > 0)
			{
				wellSellRing_04.SetActive(true);
			}
			else
			{
				wellSellRing_04.SetActive(false);
			}

            FoodStuffKit.FoodStuffType wellSellFood05 = QuestKit.memorizeQuestData.wellSellList[4];
			int fixStockNum05 = 0;
			if(stockFoodDict.ContainsKey(wellSellFood05))
			{
				fixStockNum05 = stockFoodDict[wellSellFood05];
			}
			
			if(takeFoodList_01.Contains(wellSellFood05) && fixStockNum05 > 0)
			{
				wellSellRing_05.SetActive(true);
			}
			else
			{
				wellSellRing_05.SetActive(false);
			}
        }

        /// <summary>
        /// Plays a sound only; no state changes.
        /// </summary>
        public void touchDown_First()
        {
            if (isTouchActive_MainScreen)
            {
                Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            }
        }

        /// <summary>
        /// Fills the five stock slots starting at nowFirstIndexOfShowingStockList, and blanks slots
        /// that run past the end. Example: with 7 foods and a start index of 4, slots 1 to 3 show
        /// foods 4, 5 and 6, and slots 4 and 5 are blank.
        /// </summary>
        void upDateStockFoodList()
        {
            int index = nowFirstIndexOfShowingStockList;

            for (int i = 0; i < 5; i++)
            {
                bool isCheckOver = true;
                // Placeholder so the variable is assigned; it is used only when isCheckOver is
                // false, and then it is replaced by a real entry.
                FoodStuffKit.FoodStuffType type = FoodStuffKit.FoodStuffType.Maguro;

                if (index < stockFoodTypeList.Count)
                {
                    isCheckOver = false;
                    type = stockFoodTypeList[index];
                }

                Image iconImage;
                Image touchTriggerImage;
                GameObject numberText;
                GameObject nameText;

                if (i == 0)
                {
                    iconImage = stockFoodImage_01;
                    touchTriggerImage = stockFoodTriggerImage_01;
                    numberText = stockFoodNumberText_01;
                    nameText = stockFoodNameText_01;
                }
                else if (i == 1)
                {
                    iconImage = stockFoodImage_02;
                    touchTriggerImage = stockFoodTriggerImage_02;
                    numberText = stockFoodNumberText_02;
                    nameText = stockFoodNameText_02;
                }
                else if (i == 2)
                {
                    iconImage = stockFoodImage_03;
                    touchTriggerImage = stockFoodTriggerImage_03;
                    numberText = stockFoodNumberText_03;
                    nameText = stockFoodNameText_03;
                }
                else if (i == 3)
                {
                    iconImage = stockFoodImage_04;
                    touchTriggerImage = stockFoodTriggerImage_04;
                    numberText = stockFoodNumberText_04;
                    nameText = stockFoodNameText_04;
                }
                else
                {
                    iconImage = stockFoodImage_05;
                    touchTriggerImage = stockFoodTriggerImage_05;
                    numberText = stockFoodNumberText_05;
                    nameText = stockFoodNameText_05;
                }

                if (isCheckOver)
                {
                    setBlankToSlot(iconImage, numberText, nameText);
                }
                else
                {
                    setFoodImageToSlot(iconImage, numberText, nameText, type);
                }

                // The overlay copies the icon, including the blank sprite, so a later drag shows
                // the same picture.
                touchTriggerImage.sprite = iconImage.sprite;

                index ++;
            }
        }

        /// <summary>
        /// Only the sprite is set directly; both texts are cleared through coroutines started on
        /// this component.
        /// </summary>
        void setBlankToSlot(Image iconImage, GameObject numberText, GameObject nameText)
        {
            iconImage.sprite = noneFoodSprite;

            StartCoroutine(ChangeObjectKit.UITextStringAfterOneFrame_IE(numberText, string.Empty));
            StartCoroutine(ChangeObjectKit.UITextStringAfterOneFrame_IE(nameText, string.Empty));
        }

        /// <summary>
        /// The count text reads "x" followed by the owned count, for example 3 gives "x3"; a food
        /// missing from stockFoodDict shows "x0".
        /// </summary>
        void setFoodImageToSlot(Image iconImage, GameObject numberText, GameObject nameText, FoodStuffKit.FoodStuffType type)
        {
            iconImage.sprite = FoodStuffKit.getIconSprite(type);

            int num = 0;
            if (stockFoodDict.ContainsKey(type))
            {
                num = stockFoodDict[type];
            }

            StartCoroutine(ChangeObjectKit.UITextStringAfterOneFrame_IE(numberText, "x" + num));
            StartCoroutine(ChangeObjectKit.UITextStringAfterOneFrame_IE(nameText, FoodStuffKit.getFoodNameForOpenUp(type)));
        }

        /// <summary>
        /// Starts a long press on a take slot. Locked slots (index &gt;= foodSlotLevel) and empty
        /// ones (index &gt;= Count) are ignored without a sound. On a hit the main screen is
        /// locked, and checkTouchingStageOfTakeFood_IE decides what happens next.
        /// </summary>
        public void touchDown_TakeFood(GameObject touchTrigger)
        {
            if (isTouchActive_MainScreen)
            {
                MemorizeNumbers mNumbers = MemorizeNumbers.getSelf(touchTrigger);

                if (mNumbers.index < foodSlotLevel)
                {
                    List<FoodStuffKit.FoodStuffType> target = takeFoodList_01;

                    if (mNumbers.index < target.Count)
                    {
                        isTouchActive_MainScreen = false;
                        Audio2dPlayerKit.playSE(getClass.audioList.attachSE01);
                        
                        // Picks whichever active touch overlaps this slot's rectangle, so the
                        // timer follows the finger that pressed it.
                        touchID = ScreenTouchChecker.getOverlapTouchID(touchTrigger.GetComponent<RectTransform>());
                        getClass.touchingTimeCounter.start(touchID);
                        StartCoroutine(checkTouchingStageOfTakeFood_IE());

                        indexOfTakeFoodOfRemoveCandidate = mNumbers.index;
                    }
                }
            }
        }

        /// <summary>
        /// Polls the touch timer once per frame. On Completion it shows the removal question and
        /// leaves the main screen locked. On Standby, the press ended early, so it unlocks. Any
        /// other status keeps waiting.
        /// </summary>
        IEnumerator checkTouchingStageOfTakeFood_IE()
        {
            bool isReload = true;

            while (isReload)
            {
                if (getClass.touchingTimeCounter.nowStatus == TouchingTimeCounter.Status.Completion)
                {
                    isReload = false;

                    TextFrameManager textManager = getClass.textFrameManager;
                    StartCoroutine(textManager.display_AnyPackWithFrame_IE(textManager.askRemoveTakeFoodPack));
                }
                else if (getClass.touchingTimeCounter.nowStatus == TouchingTimeCounter.Status.Standby)
                {
                    isReload = false;
                    isTouchActive_MainScreen = true;
                }

                yield return null;
            }
        }



		/// <summary>
		/// Uses the index stored by the last long press; RemoveAt shifts later foods left. Example:
		/// [A, B, C] with index 1 becomes [A, C], so slot 2 now shows C and slot 3 is blanked.
		/// </summary>
		public void removeTakeFoodFromList()
        {
            if (isTakeFoodList_01)
            {
                takeFoodList_01.RemoveAt(indexOfTakeFoodOfRemoveCandidate);
            }

            upDateTakeFoodList();
		}
		
        /// <summary>
        /// Starts dragging a stock food. The slot index plus the window start gives the list index,
        /// for example start 2 plus slot index 2 gives entry 4. Touches on blank slots past the end
        /// of the list are ignored.
        /// </summary>
        public void touchDown_StockFood(GameObject touchTrigger)
        {
            if (isTouchActive_MainScreen)
            {
                MemorizeNumbers mNumbers = MemorizeNumbers.getSelf(touchTrigger);

                int indexOfAllFood = nowFirstIndexOfShowingStockList + mNumbers.index;

                if(indexOfAllFood < stockFoodTypeList.Count)
                {
                    isTouchActive_MainScreen = false;

                    Audio2dPlayerKit.playSE(getClass.audioList.touchSE01);

                    RectTransform rt = touchTrigger.GetComponent<RectTransform>();
                    
                    touchID = ScreenTouchChecker.getOverlapTouchID(rt);

                    Vector2 touchPosition =  ScreenTouchChecker.getTouchPositionFromID(touchID);

                    touchingTouchTrigger = touchTrigger;

                    // Makes the overlay visible so the player sees the food under the finger.
                    ChangeObjectKit.alpha(touchTrigger, 1f);

                    // The local position is saved before the overlay is moved to the touch point,
                    // so it can be restored on release.
                    memorizeFirstVec3OfTouchTrigger = rt.localPosition;
                    rt.position = touchPosition;

                    ChangeObjectKit.mostDownSiblingIndex(touchTrigger.transform.parent.gameObject);

                    // The overlay's DragEvent is switched on and bound to the same touch, so it
                    // follows that finger.
                    DragEvent dragEvent = touchTrigger.GetComponent<DragEvent>();
                    dragEvent.isActive = true;
                    dragEvent.touchDownWithTouchID(touchID);

                    StartCoroutine(checkingTouchUpOfDrag_IE());
                }

            }

        }

        /// <summary>
        /// Checks once per frame until the touch stops dragging, then calls touchUp_StockFood
        /// exactly once.
        /// </summary>
        IEnumerator checkingTouchUpOfDrag_IE()
        {
            bool isDragging = true;

            while (isDragging)
            {
                if (!ScreenTouchChecker.isDragging(touchID))
                {
                    isDragging = false;

                    touchUp_StockFood();
                }

                yield return null;
            }
        }

        /// <summary>
        /// Ends a drag: it stops the DragEvent, puts the overlay back hidden at its saved spot,
        /// then hit-tests the release point against the five take slots in order, and the first
        /// match wins.
        /// </summary>
        public void touchUp_StockFood()
        {
            DragEvent dragEvent = touchingTouchTrigger.GetComponent<DragEvent>();
            // The release point comes from touchID, the touch that started the drag.
            Vector2 touchPosition = ScreenTouchChecker.getTouchPositionFromID(touchID);

            dragEvent.stopDragging();

            touchingTouchTrigger.GetComponent<RectTransform>().localPosition = memorizeFirstVec3OfTouchTrigger;
            ChangeObjectKit.alpha(touchingTouchTrigger, 0f);

            int overlapIndexOfTakeFood = -1;

            if (CheckKit.isOverlapToRectT(touchPosition, takeFoodImage_01.GetComponent<RectTransform>()))
            {
                overlapIndexOfTakeFood = 0;
            }
            else if (CheckKit.isOverlapToRectT(touchPosition, takeFoodImage_02.GetComponent<RectTransform>()))
            {
                overlapIndexOfTakeFood = 1;
            }
            else if (CheckKit.isOverlapToRectT(touchPosition, takeFoodImage_03.GetComponent<RectTransform>()))
            {
                overlapIndexOfTakeFood = 2;
            }
            else if (CheckKit.isOverlapToRectT(touchPosition, takeFoodImage_04.GetComponent<RectTransform>()))
            {
                overlapIndexOfTakeFood = 3;
            }
            else if (CheckKit.isOverlapToRectT(touchPosition, takeFoodImage_05.GetComponent<RectTransform>()))
            {
                overlapIndexOfTakeFood = 4;
            }

            // A release outside every take slot changes nothing apart from the cleanup at the end.
            if (overlapIndexOfTakeFood != -1)
            {
                // Dropping on a locked slot only plays the NG sound.
                if (overlapIndexOfTakeFood >= foodSlotLevel)
                {
                    Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
                }
                else
                {
                    MemorizeNumbers mNumbers = MemorizeNumbers.getSelf(touchingTouchTrigger);
                    FoodStuffKit.FoodStuffType stockFoodType = stockFoodTypeList[nowFirstIndexOfShowingStockList + mNumbers.index];

                    // The same food may appear in only one take slot; a duplicate drop is rejected
                    // with the NG sound.
                    bool isFoodOverlap = false;

                    for (int i = 0; i < takeFoodList_01.Count; i++)
                    {
                        if (takeFoodList_01[i] == stockFoodType)
                        {
                            isFoodOverlap = true;
                            break;
                        }
                    }

                    if (isFoodOverlap)
                    {
                        Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
                    }
                    else
                    {
                        Audio2dPlayerKit.playSE(getClass.audioList.putSE01);

                        // A drop past the end of the list appends instead of placing at that
                        // index, so no gaps appear. Example: with [A], dropping X on slot 3 gives
                        // [A, X], shown in slots 1 and 2. Owned counts are not changed.
                        if (overlapIndexOfTakeFood >= takeFoodList_01.Count)
                        {
                            takeFoodList_01.Add(stockFoodType);
                        }
                        else
                        {
                            takeFoodList_01[overlapIndexOfTakeFood] = stockFoodType;
                        }

                        upDateTakeFoodList();
                    }

                }

            }

            // Runs on every outcome, so the main screen is always unlocked after a drag.
            touchingTouchTrigger = null;
            isTouchActive_MainScreen = true;
        }

        /// <summary>
        /// Moves the stock window back by one; at the start it only plays the NG sound.
        /// </summary>
        public void touchDown_Back()
        {
            if (isTouchActive_MainScreen)
            {
                if (nowFirstIndexOfShowingStockList > 0)
                {
                    Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

                    nowFirstIndexOfShowingStockList--;

                    upDateStockFoodList();
                }
                else
                {
                    Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
                }
            }
        }

        /// <summary>
        /// Moves forward only while entries remain beyond the window. Example: with 7 foods, index
        /// 2 shows entries 2 to 6, and since 2 + 5 is not below 7, Next stops there.
        /// </summary>
        public void touchDown_Next()
        {
            if (isTouchActive_MainScreen)
            {
                if (nowFirstIndexOfShowingStockList + 5 < stockFoodTypeList.Count)
                {
                    Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

                    nowFirstIndexOfShowingStockList++;

                    upDateStockFoodList();
                }
                else
                {
                    Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
                }
            }
        }

        /// <summary>
        /// Shows a warning when the take list is empty or every taken food has a count of 0;
        /// otherwise it saves both lists and asks to start. Each taken food is looked up with the
        /// direct indexer, so it must be a key in stockFoodDict. The main screen is left locked in
        /// both branches.
        /// </summary>
        public void touchDown_START()
        {
            if (isTouchActive_MainScreen)
            {
                isTouchActive_MainScreen = false;
                Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

                bool showWarning = true;
                if(takeFoodList_01.Count > 0)
                {
                    for (int i = 0; i < takeFoodList_01.Count; i++)
                    {
                        FoodStuffKit.FoodStuffType foodType = takeFoodList_01[i];
                        int num = stockFoodDict[foodType];
                        if (num > 0)
                        {
                            showWarning = false;
                            break;
                        }
                    }
                }

                TextFrameManager textManager = getClass.textFrameManager;
                if (showWarning)
                {
                    StartCoroutine(textManager.display_AnyPackWithFrame_IE(textManager.noneTakeFoodPack));
                }
                else
                {
                    // The take lists are written back to UserData only on this path.
                    UserData.takeFoodList_01 = takeFoodList_01;
                    UserData.takeFoodList_02 = takeFoodList_02;

                    StartCoroutine(textManager.display_AnyPackWithFrame_IE(textManager.askStartGamePack));
                }
            }
        }

        public void touchDown_HELP()
        {
            if (isTouchActive_MainScreen)
            {
                isTouchActive_MainScreen = false;
                Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

                StartCoroutine(
                    getClass.textFrameManager.display_AnyPackWithFrame_IE(
                        getClass.textFrameManager.htp_PageB01Pack
                        )
                    );
            }
        }

        /// <summary>
        /// nowPage is updated before the transition coroutine starts.
        /// </summary>
        public void touchDown_BACK()
        {
            if (isTouchActive_MainScreen)
            {
                isTouchActive_MainScreen = false;
                Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
                getClass.eventManager.nowPage = EventManager.PageType.QuestList;

                StartCoroutine(changeToQuestList_IE());
            }
        }

        /// <summary>
        /// Hides the food list and slides the heart frame in, waits 0.2 s while that 0.3 s slide is
        /// still moving, then shows the quest list and only afterwards unlocks touches.
        /// </summary>
        IEnumerator changeToQuestList_IE()
        {
            getClass.getHierarchy.foodListPack.SetActive(false);

            getClass.heartAreaManager.display_Frame();

            yield return new WaitForSeconds(0.2f);

            getClass.getHierarchy.questListPack.SetActive(true);

            isTouchActive_MainScreen = true;
        }

        /// <summary>
        /// stockFoodDict has to be loaded before stockFoodTypeList is built, and that list has to
        /// exist before upDateStockFoodList reads it.
        /// </summary>
        void Start()
        {
            getClass = GetClass.self;

            foodSlotLevel = UserData.foodSlotLevel;
            takeFoodList_01 = UserData.takeFoodList_01;
            takeFoodList_02 = UserData.takeFoodList_02;
            stockFoodDict = UserData.stockFoodDict;

            foreach (KeyValuePair<FoodStuffKit.FoodStuffType, int> pair in stockFoodDict)
            {
                if (pair.Value > 0)
                {
                    stockFoodTypeList.Add(pair.Key);
                }
            }

            addLockCoverToTakeFoodSlot();
            upDateTakeFoodList();
            upDateStockFoodList();
        }
    }
}
