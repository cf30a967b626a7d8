/*
 * Shows the player's online profile and lets them rename themselves or their shop and pick or buy
 * a face icon. Icon names come from FaceIconKit's IconName enum: owned names from UserData form
 * the stock list, and all other names form the buy list. Both lists are drawn into a fixed set of
 * slot objects collected in Start and paged five names at a time from firstIndexOfIconList, which
 * both lists share. Handlers share the eventManager touch lock, which the screen-change coroutines
 * release after a 0.2 second pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace goingOut
{
    public class MyProfileManager : MonoBehaviour
    {
        // --- property ---
        GetClass getClass;

        // --- public ---
        public GameObject firstMenuPack;

        public Image iconImage;
        public Text rankText;
        public Text nickNameText;
        public Text idText;
        public Text shopNameText;
        public Text totalSalesText;

        public GameObject IconListPack;
        public GameObject stockIconSubPack;
        public GameObject buyIconSubPack;

        public GameObject stockIconParent;
        public GameObject buyIconParent;
        public GameObject nowUseMark;

        /// <summary>
        /// Index of the name in the first slot of whichever list is open; reset to 0 when switching
        /// lists or leaving.
        /// </summary>
        public int firstIndexOfIconList;


        /// <summary>
        /// Icon picked from the buy list and its diamond price, stored here when the buy dialog is
        /// opened.
        /// </summary>
        public string choosedIconName = string.Empty;
        public int diamondOfChoosedIcon;

        public List<string> stockIconNameList;
        public List<string> buyIconNameList;


        /// <summary>
        /// Slot objects in child order under each parent; together with the cap of 15, their count
        /// limits how many names show at once.
        /// </summary>
        private List<GameObject> stockIconObjectList = new List<GameObject>();
        private List<GameObject> buyIconObjectList = new List<GameObject>();


        // --- property ---
        private bool isTouchActive_MainScreen
        {
            get { return getClass.eventManager.isTouchActive_MainScreen; }
            set { getClass.eventManager.isTouchActive_MainScreen = value; }
        }

        private bool isTouchActive_TextFrame
        {
            get { return getClass.eventManager.isTouchActive_TextFrame; }
            set { getClass.eventManager.isTouchActive_TextFrame = value; }
        }




        // --- method ---
        // データ更新
        public void upDateMyProfile()
        {
            // Fills every profile field from UserData, so it must be called again after any of
            // those values changes.
            iconImage.sprite = FaceIconKit.getSprite( UserData.myIconNameForOnline );
            rankText.text = UserData.myRankingNumber.ToString();
            nickNameText.text = UserData.myNickNameForOnline;
            idText.text = UserData.loginID;
            shopNameText.text = UserData.myShopNameForOnline;
            totalSalesText.text = UserData.totalSalesScoreForRanking.ToString();
        }//upDateMyProfile

        // メニュー ⇒ アイコン一覧
        public IEnumerator changeScreenToIconListFromFirstMenu_IE()
        {
            firstMenuPack.SetActive(false);
            yield return new WaitForSeconds(0.2f);

            stockIconSubPack.SetActive(true);
            IconListPack.SetActive(true);

            isTouchActive_MainScreen = true;

        }//changeScreenToIconListFromFirstMenu_IE

        // アイコン一覧 ⇒ メニュー
        public IEnumerator changeScreenToFirstMenuFromIconList_IE()
        {
            // Redraws whichever list is open from its start before the screen closes.
            if (stockIconSubPack.activeSelf == true)
            {
                upDateStockIconList(0);
                stockIconSubPack.SetActive(true);
            }
            else if (buyIconSubPack.activeSelf == true)
            {
                upDateBuyIconList(0);
                buyIconSubPack.SetActive(false);
            }

            IconListPack.SetActive(false);
            firstIndexOfIconList = 0;

            yield return new WaitForSeconds(0.2f);


            firstMenuPack.SetActive(true);

            isTouchActive_MainScreen = true;
        }//changeScreenToFirstMenuFromIconList_IE


        // 購入可能アイコンリストを更新
        public void upDateIconNameList()
        {
            // The stock list is taken from UserData as is. The buy list is rebuilt as every enum
            // value from 0 up to maxCountOfIcon minus 1 whose name is not owned, in enum order.
            stockIconNameList = UserData.stockFaceIconNameList;
            var tmpBuyList = new List<string>();

            var max = FaceIconKit.maxCountOfIcon;
            for (var i = 0; i < max; i++)
            {
                var enumData = (FaceIconKit.IconName)i;
                var iconName = enumData.ToString();

                if (stockIconNameList.Contains(iconName) == false)
                {
                    tmpBuyList.Add(iconName);
                }
            }

            buyIconNameList = tmpBuyList;
        }//upDateIconNameList


        // アイコンリストを作成（所持済み）
        public void upDateStockIconList(int firstIndex)
        {
            var nowUseName = UserData.myIconNameForOnline;
            var nowUseIndex = -1;

            // count is the last slot index to fill: names left from firstIndex, minus one, capped
            // at 14, so at most 15 slots are used. Example: 8 owned icons with firstIndex 5 give
            // count 2, so slots 0 to 2 show names 5 to 7 and later slots are hidden.
            var count = stockIconNameList.Count - 1 - firstIndex;

            //15までしか作ってない
            if (count > 14)
            {
                count = 14;
            }

            for (var i = 0; i < stockIconObjectList.Count; i++)
            {
                var iconObject = stockIconObjectList[i];

                if (i <= count)
                {
                    iconObject.SetActive(true);

                    var addIndex = firstIndex + i;

                    var iconName = stockIconNameList[addIndex];
                    var sprite = FaceIconKit.getSprite(iconName);
                    MemorizeImage.getImage(iconObject).sprite = sprite;


                    // Remembers which slot shows the icon currently in use.
                    if (nowUseName == iconName)
                    {
                        nowUseIndex = i;
                    }
                }
                else
                {
                    iconObject.SetActive(false);
                }

            }//for stockIconObjectList

            // The in-use mark is hidden when that icon is not on this page. Otherwise it is moved
            // under the matching slot, centred on it, and reordered among that slot's children.
            if (nowUseIndex < 0)
            {
                nowUseMark.SetActive(false);
            }
            else
            {
                var useObject = stockIconObjectList[nowUseIndex];

                nowUseMark.GetComponent<RectTransform>().SetParent(useObject.transform);
                nowUseMark.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
                nowUseMark.SetActive(true);

                ChangeObjectKit.mostUpSiblingIndex(nowUseMark);
            }

        }//upDateStockIconList

        // アイコンリストを作成（購入可）
        public void upDateBuyIconList(int firstIndex)
        {
            // Same paging as the stock list, with no in-use mark.
            var count = buyIconNameList.Count - 1 - firstIndex;

            //15までしか作ってない
            if (count > 14)
            {
                count = 14;
            }

            for (var i = 0; i < buyIconObjectList.Count; i++)
            {
                var iconObject = buyIconObjectList[i];

                if (i <= count)
                {
                    iconObject.SetActive(true);

                    var addIndex = firstIndex + i;

                    var iconName = buyIconNameList[addIndex];
                    var sprite = FaceIconKit.getSprite(iconName);
                    MemorizeImage.getImage(iconObject).sprite = sprite;

                }
                else
                {
                    iconObject.SetActive(false);
                }

            }//for buyIconObjectList

        }//upDateBuyIconList

        /// <summary>
        /// Hides one sub-pack, waits 0.2 seconds, shows the other and releases the lock.
        /// </summary>
        public IEnumerator changeSubPackOfIconList_IE(GameObject hideSubPack, GameObject displaySubPack)
        {
            hideSubPack.SetActive(false);

            yield return new WaitForSeconds(0.2f);

            displaySubPack.SetActive(true);

            isTouchActive_MainScreen = true;

        }//changeSubPackOfIconList_IE





        // --- タッチ処理 ---
        public void touchDown_BACK_FromFirstMenu()
        {
            if (isTouchActive_MainScreen == false) { return; }
            isTouchActive_MainScreen = false;


            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            firstMenuPack.SetActive(false);
            StartCoroutine(getClass.firstMenuManager.display_MenuWithDelay_IE(0.2f));

        }//touchDown_BACK_FromFirstMenu

        public void touchDown_ChangeNickName()
        {
            if (isTouchActive_MainScreen == false) { return; }
            isTouchActive_MainScreen = false;


            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            // Sets the name dialog to Remake mode and pre-fills the field with the current
            // nickname before opening it.
            getClass.textFrameManager.nowMakeNameMode = TextFrameManager.MakeNameMode.Remake;
            getClass.textFrameManager.mnn_InputField.interactable = true;
            getClass.textFrameManager.mnn_InputField.text = UserData.myNickNameForOnline;
            StartCoroutine( getClass.textFrameManager.display_AnyPackWithFrame_IE (getClass.textFrameManager.makeNickNamePack));

        }//touchDown_ChangeNickName

        public void touchDown_ChangeShopName()
        {
            if (isTouchActive_MainScreen == false) { return; }
            isTouchActive_MainScreen = false;


            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            // Same as the nickname change, using the shop name field and the current shop name.
            getClass.textFrameManager.nowMakeNameMode = TextFrameManager.MakeNameMode.Remake;
            getClass.textFrameManager.msn_InputField.interactable = true;
            getClass.textFrameManager.msn_InputField.text = UserData.myShopNameForOnline;
            StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.makeShopNamePack));
        }//touchDown_ChangeShopName

        public void touchDown_ChangeIcon()
        {
            if (isTouchActive_MainScreen == false) { return; }
            isTouchActive_MainScreen = false;


            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            StartCoroutine( changeScreenToIconListFromFirstMenu_IE() );
        }//touchDown_ChangeIcon

        public void touchDown_BACK_FromIconList()
        {
            if (isTouchActive_MainScreen == false) { return; }
            isTouchActive_MainScreen = false;


            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
           
            StartCoroutine( changeScreenToFirstMenuFromIconList_IE() );

        }//touchDown_BACK_FromIconList


        public void touchDown_BuyTheIcon()
        {
            if (isTouchActive_MainScreen == false) { return; }
            isTouchActive_MainScreen = false;


            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            // Resets paging and redraws the stock list from its start before switching to the buy
            // list.
            firstIndexOfIconList = 0;
            upDateStockIconList(0);

            StartCoroutine(changeSubPackOfIconList_IE(stockIconSubPack, buyIconSubPack));

        }//touchDown_BuyTheIcon

        public void touchDown_StockIconList()
        {
            if (isTouchActive_MainScreen == false) { return; }
            isTouchActive_MainScreen = false;


            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            firstIndexOfIconList = 0;
            // Mirrors the buy button: redraws the buy list from its start before switching back to
            // the stock list.
            upDateBuyIconList(0);

            StartCoroutine(changeSubPackOfIconList_IE(buyIconSubPack, stockIconSubPack));
        }//touchDown_StockIconList

        public void touchDown_Icon_OfStockList(MemorizeNumbers mn)
        {
            // Only checks the lock, so several icons can be tried in a row. The tapped slot's
            // index plus firstIndexOfIconList picks the name, which becomes the online icon, and
            // both the mark and the profile are redrawn.
            if (isTouchActive_MainScreen == false) { return; }


            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            UserData.myIconNameForOnline = stockIconNameList[firstIndexOfIconList + mn.index];
            upDateStockIconList(firstIndexOfIconList);
            upDateMyProfile();
        }//touchDown_Icon_OfStockList

        public void touchDown_Icon_OfBuyList(MemorizeNumbers mn)
        {
            if (isTouchActive_MainScreen == false) { return; }
            isTouchActive_MainScreen = false;


            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            // Buy-list names come from the enum's ToString, so parsing one back gives the value
            // used to look up its unlock price in diamonds.
            var addIndex = firstIndexOfIconList + mn.index;
            choosedIconName = buyIconNameList[addIndex];
            var enumData = (FaceIconKit.IconName)System.Enum.Parse(typeof(FaceIconKit.IconName), choosedIconName);
            diamondOfChoosedIcon = FaceIconKit.diamondOfUnlock(enumData);

            getClass.textFrameManager.abi_iconImage.sprite = FaceIconKit.getSprite( choosedIconName );
            getClass.textFrameManager.abi_diamondText.text = diamondOfChoosedIcon.ToString();

            StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.askBuyIconPack));
        }//touchDown_Icon_OfBuyList

        public void touchDown_ToUp_OfStockList()
        {
            if (isTouchActive_MainScreen == false) { return; }

            // Pages up five names; a first index below 0 is refused with an error sound.
            var tmpFirstIndex = firstIndexOfIconList - 5;

            if (0 > tmpFirstIndex)
            {
                Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
                return;
            }

            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            firstIndexOfIconList = tmpFirstIndex;
            upDateStockIconList(firstIndexOfIconList);

        }//touchDown_ToUp_OfStockList

        public void touchDown_ToDown_OfStockList()
        {
            if (isTouchActive_MainScreen == false) { return; }

            // Pages down five names only while the new first index stays below the count minus 10.
            // Example: with 22 names, moving from 5 to 10 is allowed since 10 is below 12, but
            // moving from 10 to 15 is refused.
            var tmpFirstIndex = firstIndexOfIconList + 5;

            if (stockIconNameList.Count - 10 <= tmpFirstIndex)
            {
                Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
                return;
            }

            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            firstIndexOfIconList = tmpFirstIndex;
            upDateStockIconList(firstIndexOfIconList);

        }//touchDown_ToDown_OfStockList

        public void touchDown_ToUp_OfBuyList()
        {
            if (isTouchActive_MainScreen == false) { return; }

            // Same upward paging rule, applied to the buy list.
            var tmpFirstIndex = firstIndexOfIconList - 5;

            if (0 > tmpFirstIndex)
            {
                Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
                return;
            }

            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            firstIndexOfIconList = tmpFirstIndex;
            upDateBuyIconList(firstIndexOfIconList);
        }//touchDown_ToUp_OfBuyList

        public void touchDown_ToDown_OfBuyList()
        {
            if (isTouchActive_MainScreen == false) { return; }

            // Same downward paging rule, applied to the buy list's count.
            var tmpFirstIndex = firstIndexOfIconList + 5;

            if (buyIconNameList.Count - 10 <= tmpFirstIndex)
            {
                Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
                return;
            }

            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            firstIndexOfIconList = tmpFirstIndex;
            upDateBuyIconList(firstIndexOfIconList);

        }//touchDown_ToDown_OfBuyList




        private void Start()
        {
            getClass = GetClass.self;

            // Collects slot objects in hierarchy order, which decides which slot shows which name.
            foreach (Transform child in stockIconParent.transform)
            {
                stockIconObjectList.Add(child.gameObject);
            }

            foreach (Transform child in buyIconParent.transform)
            {
                buyIconObjectList.Add(child.gameObject);
            }


            // The name lists are built before either slot list is filled, since both fill methods
            // read them.
            upDateIconNameList();
            upDateStockIconList(0);
            upDateBuyIconList(0);
        }//Start

    }//MyProfileManager

}//namespace
