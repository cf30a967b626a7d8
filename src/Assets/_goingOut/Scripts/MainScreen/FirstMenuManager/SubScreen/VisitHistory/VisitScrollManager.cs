/*
 * Builds one cloned row for each visit entry under this RectTransform and keeps only a window of
 * those rows active as the content scrolls. Start and remakeList size the content to the entry
 * count, work out how many rows to show, clone every row at 4-unit spacing and then activate the
 * first window. Update turns the upward distance from the starting y into a first-row index and
 * refreshes the rows only when that index changes. Entries are read through
 * getClass.visitListManager each time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace goingOut{
    public class VisitScrollManager : MonoBehaviour {

        private GetClass getClass;

        // ! IS Prefab
        public GameObject itemBase;

        // ! self
        private RectTransform selfRectT;
        /// <summary>
        /// The local y recorded at Start; scroll distance and resetInPanelPosition both measure
        /// from it.
        /// </summary>
        private float firstSelfY;

        // ! preItem
        private List<GameObject> itemBaseList = new List<GameObject>();
        private float itemBaseHeight;
        private int nowShowingFirstItemIndex;
        private int totalDisplayItemNumber;

        // ! マスクウィンドウの大きさ uは200
        public int maskWindowHeight = 200;


        private bool isTouchActive_MainScreen{
            set{getClass.eventManager.isTouchActive_MainScreen = value;}
            get{ return getClass.eventManager.isTouchActive_MainScreen;}
        }

        private bool isTouchActive_TextFrame{
            set{getClass.eventManager.isTouchActive_TextFrame = value;}
            get{ return getClass.eventManager.isTouchActive_TextFrame;}
        }


        private float getNowSelfY{
            get{
                return selfRectT.localPosition.y;
            }
        }

        private List<VisitListManager.VisitData> visitList{
            get{return getClass.visitListManager.visitList;}
        }




        private void updateSelfHeightForAllItemBase(){
            // ! selfのy値をtow * （itemB＋4）+4にする
            Vector2 sizeDelta = selfRectT.sizeDelta;
            
            // Each row takes a 4-unit gap above it, and one more gap follows the last row: with 3
            // entries of height 40 this gives 3*44+4 = 136.
            sizeDelta.y =   visitList.Count * (itemBaseHeight + 4) + 4;
            
            selfRectT.sizeDelta = sizeDelta;
        }

        private void setUpTotalDisplayItemNumber(){
            // ! miteru number
            int number = (int)(maskWindowHeight/(itemBaseHeight + 4));
            // Counts the rows that fully fit the mask, then adds one partly visible row and 4
            // spare rows. With height 40, 200/44 is 4.54, cast to 4, giving 9, which is capped at
            // the entry count.
            totalDisplayItemNumber = number + 1 + 4;
            if(totalDisplayItemNumber > visitList.Count){
                totalDisplayItemNumber = visitList.Count;
            }
        }

        private void setUpItemBaseList(){

            bool isJP = CheckKit.isJapaneseSystem;
            // Row i is placed at x -182 and y = -4 - i*(height+4); with height 40, row 2 sits at
            // -92.
            Vector3 vec = new Vector3(-182,-4,0);
            for(int i = 0; i < visitList.Count; i++){

                int displayItemSpace = i * ((int)itemBaseHeight + 4);
                int y = -4 - displayItemSpace;
                vec.y = y;



                GameObject itemBase_d = MakeKit.cloneObject(itemBase,vec,true);
                ItemBaseData_Visit ibd = itemBase_d.GetComponent<ItemBaseData_Visit>();


                // ! data入れる
                VisitListManager.VisitData data = visitList[i];
                ibd.index = i;
                ibd.nickNameText.text = data.nickName;
                ibd.idText.text = data.id;
                ibd.timeText.text = data.timeText;
                if(isJP){
                    // The Japanese choose label is set only on Japanese systems; otherwise the
                    // prefab's text stays.
                    ibd.chooseText.text = "えらぶ";
                }


                itemBaseList.Add(itemBase_d);
                // Every clone starts inactive, and upDateItemBaseList switches on the window.
                itemBase_d.SetActive(false);



            }


            // Hides the template itself so it does not show as an extra row.
            itemBase.SetActive(false);
                
            

        }




        private void upDateItemBaseList(int startListIndex){

            // Clamps the start so the window does not run past the last row: with 20 rows and 9
            // shown, the start is at most 11.
            int minusNum = itemBaseList.Count - totalDisplayItemNumber;
            if(startListIndex > minusNum){
                startListIndex = minusNum;
            }
            nowShowingFirstItemIndex = startListIndex;


            // ! Firstitemのちょっとできしたにあるやつとちょっとできかにあるやつは表示されてないといけない

            if(startListIndex > 0){
                
                // Rows before the window are turned off, rows inside it are turned on, and rows
                // after it are turned off.
                for(int i = startListIndex-1; i >= 0; i--){
                    GameObject itemBs = itemBaseList[i];
                    if(itemBs.activeSelf){
                        itemBs.SetActive(false);
                    }
                }
            }


            int itemIndex = startListIndex;

            for(int i = 0; i < totalDisplayItemNumber; i++){
                if(itemIndex < itemBaseList.Count){
                    GameObject itemBs = itemBaseList[itemIndex];
                    itemBs.SetActive(true);
                }
                itemIndex ++;
            }

            if(itemIndex < itemBaseList.Count){
                for(; itemIndex < itemBaseList.Count; itemIndex++){
                    GameObject itemBs = itemBaseList[itemIndex];
                    if(itemBs.activeSelf){
                        itemBs.SetActive(false);
                    }
                }
            }


        }








        // ! selfposを戻して、表示ものを最初のやつにする
        public void resetInPanelPosition(){
            selfRectT.localPositionSet_y(firstSelfY);

            upDateItemBaseList(0);
        }

        public void remakeList(){

            // Object.Destroy removes the clones at the end of the frame; the list is then rebuilt
            // from the current visitList.
            for(int i = 0; i< itemBaseList.Count ; i++){
                GameObject itemB_d = itemBaseList[i];
                Object.Destroy(itemB_d);
            }
            itemBaseList.Clear();


            updateSelfHeightForAllItemBase();
            setUpTotalDisplayItemNumber();
            setUpItemBaseList();
            upDateItemBaseList(0);



        }



        void Start () {
            getClass = GetClass.self;
            selfRectT = gameObject.GetComponent<RectTransform> ();
            firstSelfY = selfRectT.localPosition.y;
            itemBaseHeight = itemBase.GetComponent<RectTransform>().sizeDelta.y;
            updateSelfHeightForAllItemBase();
            setUpTotalDisplayItemNumber();
            setUpItemBaseList();
            upDateItemBaseList(0);



            
        }
        
        void Update () {
            // disY is positive when the content has moved up. Each row's worth of distance beyond
            // two rows advances the index. With height 40 (itemB 44, circleUnit 88), disY 100
            // gives 1, and disY 200 gives 3, so about two rows above the view stay active.
            int disY = (int) (getNowSelfY - firstSelfY);

            int num = 0;

            int itemB = (int)itemBaseHeight + 4;

            int circleUnit = itemB * 2;
            if(disY > circleUnit){
                while(disY > circleUnit){
                    disY -= itemB;
                    num ++;
                }
            }
            

            // Skips the activation pass on frames where the first index is unchanged.
            if(num != nowShowingFirstItemIndex){
                upDateItemBaseList(num);
            }


            
        }


    }

}
