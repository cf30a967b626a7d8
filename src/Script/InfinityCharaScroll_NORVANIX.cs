/*
 * Builds a two-column, scrollable grid of character items inside a masked window. Start sizes the
 * content to fit every type, clones one left or right prefab per type, and fills in each clone's
 * icon, price and lock cover. It then shows only a window of clones near the scroll position.
 * Update turns the content's vertical offset into a first visible index and re-runs the visibility
 * pass when it changes. upDateUnLockOfItem marks one type as unlocked both in the saved dictionary
 * and on its clone.
 */
using System.Collections.Generic;
using UnityEngine;

namespace norvanix {
    public class InfinityCharaScroll_NORVANIX : MonoBehaviour {

        // BaseのPreFab
        public GameObject itemBase_L;
        public GameObject itemBase_R;

        //マスクウィンドウの大きさ
        public int maskWindowHeight = 230;

        private RectTransform selfRectT;
        private float firstSelfY;
        /// <summary>
        /// Taken from the left prefab in Start and used for both columns. Every row step in this
        /// class is this height plus a 4 unit gap.
        /// </summary>
        private float itemBaseHeight;

        /// <summary>
        /// Touch rects of the clones; left gets even type indexes and right gets odd ones, in
        /// creation order.
        /// </summary>
        public List<RectTransform> leftChooseRectList = new List<RectTransform>();
        public List<RectTransform> rightChooseRectList = new List<RectTransform>();

        // ItemBaseを格納するリスト
        private List<GameObject> itemBaseList = new List<GameObject>();

        // 今現在表示しているItemの先頭のindex
        private int nowShowingFirstItemIndex;
        // 表示するItemの数
        private int totalDisplayItemNumber;

        // ロックされているかどうかのDictionary
        private Dictionary<buildStore.CharaKit.CharaType, bool> unLockDict;


        private float getNowSelfY {
            get {
                return selfRectT.localPosition.y;
            }
        }

        //初期処理：全てのBaseの高さを合計して、scrollBoxの大きさを変更する（selfの高さを変える）
        private void updateSelfHeightForAllItemBase() {
            //アイテムの数を取得
            int itemNum = buildStore.CharaKit.maxCountOfCharaType;
            //アイテムの数の半分
            float preTotalRowNum = itemNum / 2.0f;
            //アイテムが奇数だと行も半端に出るので, 四捨五入
            int totalRowNum = Mathf.RoundToInt(preTotalRowNum + 0.2f);
            //コンテント全体の大きさを取得
            Vector2 tempSelfSizeDelta = selfRectT.sizeDelta;
            //行数 * 一つ分のアイテムベースの高さ + 上下の繋ぎ部の長さ
            tempSelfSizeDelta.y = totalRowNum * (itemBaseHeight + 4) + 4;
            //一旦変数に入れておいた値を再設定
            selfRectT.sizeDelta = tempSelfSizeDelta;
        }



        /// <summary>
        /// Creates one clone per character type, with index i equal to the type value. Even i go in
        /// the left column and odd i in the right, with a new row after each right clone. Example
        /// with a height of 100: items 0 and 1 sit at y -4 and item 2 at y -108.
        /// </summary>
        private void setUpItemBaseList() {

            leftChooseRectList.Clear();
            rightChooseRectList.Clear();

            // リストに追加するItemの数 
            int totalNumOfItem = buildStore.CharaKit.maxCountOfCharaType;

            // 左右のアイテムの生成位置
            Vector3 makePosition_L = new Vector3(-103.0f, -4.0f, 0.0f);
            Vector3 makePosition_R = new Vector3(2.0f, -4.0f, 0.0f);

            // 一番最初は左側を出したいので
            bool isLeft = true;

            // 配置位置のY（縦の列）を計算するための変数
            int positionYNum = 0;

            for (int i = 0; i < totalNumOfItem; i++) {


                // 配置位置のY（縦の列）を計算
                int offsetHeight = positionYNum * ((int)itemBaseHeight + 4);
                // 生成位置のY座標を計算
                int posY = -4 - offsetHeight;


                GameObject tempItemBase;


                if (isLeft) {
                    makePosition_L.y = posY;
                    tempItemBase = MakeKit.cloneObject(itemBase_L, makePosition_L, true);
                } else {
                    makePosition_R.y = posY;
                    tempItemBase = MakeKit.cloneObject(itemBase_R, makePosition_R, true);
                    // The row counter advances only after the right clone, so each left/right pair
                    // shares a y.
                    positionYNum++;
                }

                // 生成したBaseの情報を更新する
                upDateItemBase(tempItemBase, i, isLeft);
                // リストに生成したItemを追加する
                itemBaseList.Add(tempItemBase);


                // SetActive(false)でリストに登録
                tempItemBase.SetActive(false);


                // 左右交互に生成
                if (isLeft) {
                    isLeft = false;
                } else {
                    isLeft = true;
                }
            }


            // ひな形のObjectは非表示
            itemBase_L.SetActive(false);
            // The templates are hidden so only the clones show.
            itemBase_R.SetActive(false);
        }


        /// <summary>
        /// Rows that fit the mask, plus 1 partial row and 4 spare rows, times 2 columns. Example:
        /// 230 / (100 + 4) = 2.2, truncated to 2, gives (2 + 1 + 4) * 2 = 14 items.
        /// </summary>
        private void setUpTotalDisplayItemNumber() {
            
            int winRowNumber = (int)(maskWindowHeight / (itemBaseHeight + 4));
            totalDisplayItemNumber = (winRowNumber + 1 + 4) * 2;

            int totalNumOfItem = buildStore.CharaKit.maxCountOfCharaType;
            // Capped at the type count, so that upDateItemBaseList's count minus this value is
            // never negative.
            if ( totalDisplayItemNumber > totalNumOfItem ) {
                totalDisplayItemNumber = totalNumOfItem;
            }
        }




        /// <summary>
        /// Writes type data into one clone's ItemBaseData_NORVANIX: icon sprite, price text, the
        /// choose label, the lock state and its touch rect.
        /// </summary>
        private void upDateItemBase( GameObject itemBase, int typeIndex, bool isLeft ) {

            //ItemBaseからScriptを取得
            ItemBaseData_NORVANIX itemBaseData =
                itemBase.GetComponent<ItemBaseData_NORVANIX>();

            // 　Data更新
            itemBaseData.typeIndex = typeIndex;

            // 　typeIndex が 負の数であれば、非表示
            if ( typeIndex < 0 ) {
                itemBase.SetActive( false );
            } else {

                // icon画像を更新
                itemBaseData.iconImage.sprite =
                    buildStore.CharaKit.getIconSprite( typeIndex );

                // price text を更新
                buildStore.CharaKit.CharaType charaType =
                    (buildStore.CharaKit.CharaType)typeIndex;
                int itemPrice = buildStore.CharaKit.getPrice( charaType );
                itemBaseData.priceText.text = itemPrice.ToString();

                // choose text　日本语対応
				if ( CheckKit.isJapaneseSystem ) {
					// The choose label is replaced only on a Japanese system; otherwise the
					// prefab's own text stays.
					itemBaseData.chooseText.text = "えらぶ";	
				}





                // lock play
                // ロックされているかどうかのDictionaryから、
                if ( unLockDict.ContainsKey( charaType ) ) {
                    itemBaseData.isUnLock = unLockDict[ charaType ];
                } else {
                    // A type absent from the saved dictionary counts as locked.
                    itemBaseData.isUnLock = false;
                }

                // 　ロック画像をon-offを決める
                if ( itemBaseData.isUnLock ) {
                    itemBaseData.lockCover.SetActive( false );
                } else {
                    itemBaseData.lockCover.SetActive( true );
                }




                // isLeft bool で、どっちのRectList にAddするか

                if ( isLeft ) {
                    // Registered in the same order as itemBaseList, so list position maps back to
                    // type index.
                    leftChooseRectList.Add( itemBaseData.touchTriggerRectT );
                } else {
                    rightChooseRectList.Add( itemBaseData.touchTriggerRectT );
                }
            }
        }


        /// <summary>
        /// Shows totalDisplayItemNumber clones from the clamped start index and deactivates all
        /// others. Example: 20 clones, 14 shown, start 10 is clamped to 6, so clones 6 to 19 go on
        /// and 0 to 5 go off.
        /// </summary>
        private void upDateItemBaseList( int startListIndex ) {

            // リストで表示している To 
            int maxStartIndex = itemBaseList.Count - totalDisplayItemNumber;

            if ( startListIndex > maxStartIndex ) {
                startListIndex = maxStartIndex;
            }


            // Stores the clamped start, which is what Update compares against.
            nowShowingFirstItemIndex = startListIndex;


            // 先頭以外のOFF
            if ( startListIndex > 0 ) {

                // Clones before the window are turned off, walking back to index 0.
                for (int i = startListIndex - 1; i >= 0; i--) {
                    
                    GameObject tempItemBase = itemBaseList[i];

                    if (tempItemBase.activeSelf) {
                        tempItemBase.SetActive(false);
                    }
                }
            }


            // 見せる範囲分のアイテムON
            for (int i = 0; i < totalDisplayItemNumber; i++) {

                // The bound check skips indexes past the end when the window runs off the list.
                if (startListIndex < itemBaseList.Count) {
                    
                    GameObject tempItemBase = itemBaseList[startListIndex];

                    tempItemBase.SetActive(true);
                }
                startListIndex++;
            }


            // 最後以外のOFF ： 今回のListには必要ないが SetActive 残りを非表示
            if ( startListIndex < itemBaseList.Count ) {
                
                // Clones after the window are turned off; activeSelf is checked first so only
                // those still on are changed.
                for ( ; startListIndex < itemBaseList.Count; startListIndex++ ) {
                    
                    GameObject tempItemBase = itemBaseList[startListIndex];

                    if ( tempItemBase.activeSelf ) {
                        tempItemBase.SetActive( false );
                    }
                }
            }
        }





		/// <summary>
		/// Passes firstSelfY to localPositionSet_y, then redraws the window from index 0.
		/// </summary>
		public void resetInPanelPosition(){

            // 位置のリセット設定
        	selfRectT.localPositionSet_y( firstSelfY );
            upDateItemBaseList(0);
		}




        public void upDateUnLockOfItem( int unLockIndex ) {

            buildStore.CharaKit.CharaType charaType = 
                (buildStore.CharaKit.CharaType)unLockIndex;

            // Dictionary.Add throws if the type is already a key, so this must be called once per
            // type. The updated dictionary is then assigned back to UserData.
            unLockDict.Add( charaType, true );
            UserData.charaUnLockDictForNORVANIX = unLockDict;


            //Listに入っているオブジェクトから、該当するIndexのオブジェクトを探して
            GameObject unLockObject = itemBaseList[ unLockIndex ];
            //ItemBaseからScriptを取得
            ItemBaseData_NORVANIX itemBaseData =
                unLockObject.GetComponent<ItemBaseData_NORVANIX>();
            
            //ロックの情報を更新
            itemBaseData.isUnLock = true;

            // ロック画像をon-offを決める
            itemBaseData.lockCover.SetActive( false );
        }





        // Use this for initialization
        void Start() {

            // 初期位置の取得
            selfRectT = gameObject.GetComponent<RectTransform>();
            // The starting y is the reference for every Update offset, so it is read before any
            // scrolling.
            firstSelfY = selfRectT.localPosition.y;
            itemBaseHeight = itemBase_L.GetComponent<RectTransform>().sizeDelta.y;



            // Must be loaded before setUpItemBaseList, whose upDateItemBase reads it for every
            // clone.
            unLockDict = UserData.charaUnLockDictForNORVANIX;


            // Rows are half the type count rounded up; the + 0.2 avoids .5 ties. Example: 7 types
            // gives 3.7, rounded to 4 rows, and a height of 4 * 104 + 4 = 420.
            updateSelfHeightForAllItemBase();
            // Runs before the first upDateItemBaseList because the window size must be known.
            setUpTotalDisplayItemNumber();
            setUpItemBaseList();


            // Clones are created inactive, so this first pass is what makes the top window
            // visible.
            upDateItemBaseList( 0 );
        }



        // Update is called once per frame
        void Update() {

            // Offset of the content from its start, truncated to whole units; the loop below turns
            // it into a first visible index.
            int distanceFromFirst = (int)(getNowSelfY - firstSelfY);

            // BaseはLとRのアイテムを持つから、2つで1セット
            int nowShowingItemIndex = 0;

            // アイテムの縦幅 + 4（合間）
            int itemHeight = (int)itemBaseHeight + 4;

            // アイテムの縦幅 * 2より縦が長い(スクロールしている)時だけ処理する
            if (distanceFromFirst > (itemHeight * 2)) {

                int heightOfTwoTimes = itemHeight * 2;

                // Each full row beyond a two-row buffer adds 2 to the index. Example with a row
                // step of 104: 500 becomes 396, 292, then 188, giving index 6.
                while( distanceFromFirst > heightOfTwoTimes ) {

                    // 先頭から、何行分移動しているかを求めて
                    distanceFromFirst -= itemHeight;
                    nowShowingItemIndex += 2;
                }
            }

            // 　今の先頭Itemと同じでなければ処理する
            if (nowShowingItemIndex != nowShowingFirstItemIndex) {

                // Redraws only when the computed start differs from the stored one, so a frame
                // with no row change costs one comparison.
                upDateItemBaseList(nowShowingItemIndex);
            }
        }
    }
}
