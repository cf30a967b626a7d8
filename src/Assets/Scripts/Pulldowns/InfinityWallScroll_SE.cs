/*
 * Shows the wall stock as a horizontal strip of textured tiles with stock counts, keeping only a
 * window of them active. Start sizes the content rect for all entries, clones the template per
 * stock entry at its slot, and shows the first window. Update measures how far the content has
 * moved left since Start, derives a first tile index, and only reruns the activation pass when it
 * changes. changeStock edits the count on one tile.
 */
using EventTriggerSupporter;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace buildStore
{
    public class InfinityWallScroll_SE : MonoBehaviour
    {
        GetClass getClass;

        // -----

        public int maskWindowWidth = 600;

        public GameObject itemBase;

        /// <summary>
        /// Clones in dictionary enumeration order; list index, itemIndex and slot position agree
        /// for each one.
        /// </summary>
        List<GameObject> itemBaseList = new List<GameObject>();

        RectTransform selfRectT;

        /// <summary>
        /// Captured in Start before any scrolling, so Update measures travel relative to it.
        /// </summary>
        float firstSelfX;

        private float getNowSelfX
        {
            get
            {
                return selfRectT.localPosition.x;
            }
        }

        // ----

        float itemBaseWidth;



        int totalItemIndex;

        /// <summary>
        /// Content width equals tile width times entry count, e.g. 25 walls of 120 gives 3000, so
        /// the scroll range covers every slot.
        /// </summary>
        private void updateSelfWidthForAllItemBase()
        {
            var newSelfSize = selfRectT.sizeDelta;
            newSelfSize.x = itemBaseWidth * totalItemIndex;
            selfRectT.sizeDelta = newSelfSize;
        }

        private void setUpItemBaseList()
        {
            var nowInsPos = new Vector3(0, 0, 0);

            int baseIndex = 0;
            foreach (KeyValuePair<WallKit.WallType, int> info in stockDict)
            {
                // The width is truncated to int here, so a fractional width makes the slot spacing
                // differ from the content sizing.
                int insNum = baseIndex * (int)itemBaseWidth;
                nowInsPos.x = insNum;
                var ins = MakeKit.cloneObject(itemBase, nowInsPos, true);

                var bData = ins.GetComponent<ItemBaseData_SE>();

                Texture itemImage = WallKit.getTexture(info.Key);
                bData.iconRawImage.texture = itemImage;
                bData.triggerRawImage.texture = itemImage;

                bData.itemIndex = baseIndex;
                bData.typeIndex = (int)info.Key;

                bData.activeStockText.text = "x" + info.Value;
                bData.activeStockNumber = info.Value;

                itemBaseList.Add(ins);

                ins.SetActive(false);

                baseIndex++;
            }

            itemBase.SetActive(false);
        }



        int nowShowingFirstItemIndex;


        int totalDisplayItemNumber;

        private void setUpTotalDisplayItemNumber()
        {
            // The int mask width divided by the float tile width is truncated, e.g. 600 / 130
            // gives 4, so 9 tiles stay active.
            int num = (int)(maskWindowWidth / itemBaseWidth);
            totalDisplayItemNumber = num + 1 + 4;
        }

        private void upDateItemBaseList(int startListIndex)
        {
            // Highest start that still shows a full window, e.g. 25 tiles and a window of 9 gives
            // 16. Negative when there are fewer tiles than the window, in which case the start is
            // used as given.
            int notDisplayBufferMin = itemBaseList.Count - totalDisplayItemNumber;
            if (startListIndex > notDisplayBufferMin)
            {
                if (notDisplayBufferMin >= 0)
                {
                    startListIndex = notDisplayBufferMin;
                }
            }

            nowShowingFirstItemIndex = startListIndex;

            // Hide every tile before the window, walking down from just before the start.
            if (startListIndex > 0)
            {
                for (int i = startListIndex - 1; i >= 0; i--)
                {
                    var obj = itemBaseList[i];
                    if (obj.activeSelf)
                    {
                        obj.SetActive(false);
                    }
                }
            }

            for (int i = 0; i < totalDisplayItemNumber; i++)
            {
                if (startListIndex < itemBaseList.Count)
                {
                    var obj = itemBaseList[startListIndex];
                    obj.SetActive(true);
                }
                startListIndex++;
            }

            if (startListIndex < itemBaseList.Count)
            {
                for (int i = startListIndex; i < itemBaseList.Count; i++)
                {
                    var obj = itemBaseList[i];
                    if (obj.activeSelf)
                    {
                        obj.SetActive(false);
                    }
                }
            }
        }



        Dictionary<WallKit.WallType, int> stockDict;

        /// <summary>
        /// Adds plus to the shown count of the first tile whose typeIndex matches and updates its
        /// label; the stock dictionary is not written here, and a type with no tile changes
        /// nothing.
        /// </summary>
        public void changeStock(WallKit.WallType type, int plus)
        {
            for (var i = 0; i < itemBaseList.Count; i++)
            {
                var obj = itemBaseList[i];
                ItemBaseData_SE bData = obj.GetComponent<ItemBaseData_SE>();
                if ((int)type == bData.typeIndex)
                {
                    bData.activeStockNumber += plus;
                    bData.activeStockText.text = "x" + bData.activeStockNumber;

                    break;
                }
            }
        }


        // Start is called before the first frame update
        void Start()
        {
            getClass = GetClass.self;

            selfRectT = gameObject.GetComponent<RectTransform>();
            firstSelfX = selfRectT.localPosition.x;

            stockDict = getClass.wallKit.stockDict;

            totalItemIndex = stockDict.Count;

            itemBaseWidth = itemBase.GetComponent<RectTransform>().sizeDelta.x;

            updateSelfWidthForAllItemBase();
            setUpTotalDisplayItemNumber();
            setUpItemBaseList();

            upDateItemBaseList(0);
        }

        // Update is called once per frame
        void Update()
        {
            int moveNum = (int)(firstSelfX - getNowSelfX);

            int firstItemIndex = 0;
            // After two tile widths of travel each further full width moves the first index by
            // one, e.g. width 130 and 400 moved gives 270, 140, so index 2. Rightward travel gives
            // index 0.
            if (moveNum > itemBaseWidth * 2)
            {
                //2セット分残して１
                int twoItemsWidth = (int)(itemBaseWidth * 2);
                while (moveNum > twoItemsWidth)
                {
                    moveNum -= (int)itemBaseWidth;
                    firstItemIndex += 1;
                }
            }

            if (firstItemIndex != nowShowingFirstItemIndex)
            {
                upDateItemBaseList(firstItemIndex);
            }

        }
    }
}
