/*
 * Holds the visit-history entries taken from UserData at Start and handles the back and choose
 * taps for the list panel. Both handlers run only while the shared main-screen touch flag on
 * eventManager is true, and they clear it first, so further taps are ignored until other code sets
 * it again. Back resets the scroll panel, hides listPack and shows the menu after 0.2 seconds.
 * Choose records the tapped row's ID and opens the askGoToShopPack frame.
 */
using System.Collections.Generic;
using UnityEngine;

namespace goingOut{
    public class VisitListManager : MonoBehaviour {
        
        private GetClass getClass;

        // ! ID、時間、ニックネーム
        public List<VisitData> visitList;

            public struct VisitData{
                public string id;
                public string nickName;
                public string timeText;
            }

        // ! pubulic；
        public GameObject listPack;
        public VisitScrollManager visitScrollManager;



        private bool isTouchActive_MainScreen{
            set{getClass.eventManager.isTouchActive_MainScreen = value;}
            get{ return getClass.eventManager.isTouchActive_MainScreen;}
        }

        private bool isTouchActive_TextFrame{
            set{getClass.eventManager.isTouchActive_TextFrame = value;}
            get{ return getClass.eventManager.isTouchActive_TextFrame;}
        }


        public void touchDown_BACK(){

            if(isTouchActive_MainScreen){
                isTouchActive_MainScreen = false;
                Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
                visitScrollManager.resetInPanelPosition();
                listPack.SetActive(false);
                StartCoroutine(getClass.firstMenuManager.display_MenuWithDelay_IE(0.2f));
            }
        }

        public void touchDown_CHOOSE(ItemBaseData_Visit ibd){
            if(isTouchActive_MainScreen){
                isTouchActive_MainScreen = false;
                Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
                // The ID is read from the row's displayed text, which VisitScrollManager fills
                // from VisitData.id.
                getClass.eventManager.memorizeTargetID = ibd.idText.text;
                StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.askGoToShopPack));
            }

        }



        void Start () {
            getClass = GetClass.self;
            visitList = UserData.visitHistoryList;
        }
        


    }

}
