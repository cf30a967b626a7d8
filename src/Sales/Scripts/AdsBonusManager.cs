/*
 * Shows a bonus panel with a medium ad after a half-second delay, registers this object with the
 * ad plugin and rewards the player when the ad is clicked. Either the click handler or the back
 * button hides the ad and removes the observer. The click also shows a thank-you panel in the
 * system language and adds tickets, and back returns to the main menu. The touch flags live on the
 * scene's EventManager, reached through GetClass, so Start must have run before any method here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace sales
{
    public class AdsBonusManager : MonoBehaviour
    {
        private GetClass getClass;

        public GameObject adsBonusPack;
        public GameObject thankYouSubPack_JP;
        public GameObject thankYouSubPack_EN;

        /// <summary>
        /// Forwards to the flag on EventManager, so this script and others read and write one
        /// shared value.
        /// </summary>
        private bool isTouchActive_MainScreen{
            get{return getClass.eventManager.isTouchActive_MainScreen;}
            set{getClass.eventManager.isTouchActive_MainScreen = value;}
        }
        private bool isTouchActive_TextFrame{
            get{return getClass.eventManager.isTouchActive_TextFrame;}
            set{getClass.eventManager.isTouchActive_TextFrame = value;}
        }


        /// <summary>
        /// True only between showing the ad and hiding it, so touchDown_Back skips hiding and
        /// unregistering when the click handler already did both.
        /// </summary>
        bool isDisplayingAds = false;

        public IEnumerator display_AdsBonus_IE(){
            yield return new WaitForSeconds(0.5f);

            adsBonusPack.SetActive(true);

            IMobileKit.display_Medium_320x250_AutoRotation();
            isDisplayingAds = true;

            IMobileSdkAdsUnityPlugin.addObserver ( this.gameObject.name );

            // Touch is turned on only after the panel and ad are up, so a back tap during the 0.5
            // s wait is ignored unless the flag was already set.
            isTouchActive_MainScreen = true;
        }

        //広告がクリックされたとき
        void imobileSdkAdsSpotDidClick(string value)    {
            
            IMobileKit.hide_Medium_320x250_AutoRotation();
            isDisplayingAds = false;
            IMobileSdkAdsUnityPlugin.removeObserver ( this.gameObject.name );

            if(CheckKit.isJapaneseSystem){
                thankYouSubPack_JP.SetActive(true);
            }else{
                thankYouSubPack_EN.SetActive(true);
            }

            // The reward is 5 special tickets per call of this handler.
            UserData.specialTicketStock += 5;
        }

        //戻るボタンを押したとき
        public void touchDown_Back(){
            // Clearing the flag first makes a second tap ignored while the scene change runs.
            if(isTouchActive_MainScreen){
                isTouchActive_MainScreen = false;

                Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

                if(isDisplayingAds){
                    IMobileKit.hide_Medium_320x250_AutoRotation();
                    isDisplayingAds = false;
                    IMobileSdkAdsUnityPlugin.removeObserver ( this.gameObject.name );
                }

                StartCoroutine(getClass.eventManager.changeSceneToMainMenu_IE());
            }
        }

        // Use this for initialization
        void Start(){
            getClass = GetClass.self;
        }

    }
}
