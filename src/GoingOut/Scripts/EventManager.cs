/*
 * Drives the going-out scene's startup and its server round-trips. Start turns off all touch input
 * through ActiveManager and runs startUpScene_IE. That coroutine starts the banner and BGM, then
 * sends the user to the offline notice, first-time name setup, name remake, ranking refresh or
 * plain touch enable. The server coroutines call NCMB_Kit, poll isRunning every 0.5 s while a
 * loading screen is shown, then branch on NCMB_Kit.result to show an error pack or go ahead.
 * Main-screen touch is turned back on only in the paths that end here; error paths leave it to the
 * text frame flow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using fishing;

namespace goingOut {

    public class EventManager : MonoBehaviour {

        GetClass getClass;

        /// <summary>
        /// These properties pass straight through to ActiveManager's static flags, so the state is
        /// shared with every other script that uses ActiveManager.
        /// </summary>
        public bool isTouchActive_MainScreen {
            get => ActiveManager.isTouchActive_MainPanel;
            set => ActiveManager.isTouchActive_MainPanel = value;
        }
        public bool isTouchActive_TextFrame {
            get => ActiveManager.isTouchActive_TextFrame;
            set => ActiveManager.isTouchActive_TextFrame = value;
        }
        public bool isTouchActive_3dArea {
            get => ActiveManager.isTouchActive_3dArea;
            set => ActiveManager.isTouchActive_3dArea = value;
        }
        GoogleMobileAdsManager gmaMng {
            get => GoogleMobileAdsManager.self;
        }

        /// <summary>
        /// Swaps one pack for another with a 0.2 s gap, then turns main-screen touch back on.
        /// </summary>
        public IEnumerator change_DisplayPack_IE(GameObject hidePack, GameObject displayPack) {
            hidePack.SetActive(false);
            yield return new WaitForSeconds(0.2f);
            displayPack.SetActive(true);
            isTouchActive_MainScreen = true;
        }

        /// <summary>
        /// Set by other code before goToTheTargetShop_IE runs; the value "random" asks for a random
        /// user instead of a specific ID.
        /// </summary>
        public string memorizeTargetID = string.Empty;

        /// <summary>
        /// Waits 0.3 s, fetches the target user, then either shows an error pack or spends a blue
        /// heart and changes scene to the other shop.
        /// </summary>
        public IEnumerator goToTheTargetShop_IE() {
            yield return new WaitForSeconds(0.3f);

            getClass.loadingScreenPlayer.display_ConnectingToServerScreen();
            if (memorizeTargetID == "random") {
                NCMB_Kit.getUserClassAtRandom();
            }
            else {
                NCMB_Kit.getUserClass(memorizeTargetID);
            }
            // NCMB_Kit reports completion only through isRunning and result, so the coroutine
            // polls every 0.5 s until the request ends.
            while (NCMB_Kit.isRunning) {
                yield return new WaitForSeconds(0.5f);
            }
            getClass.loadingScreenPlayer.hide_Screen();

            if (NCMB_Kit.result == NCMB_Kit.ResultType.Failure) {
                GameObject packToShow = null;
                // Whether looksForPack is active chooses which failure message appears: the
                // not-found pack while it is active, otherwise the no-connection pack.
                if (getClass.goOutManager.looksForPack.activeSelf) {
                    packToShow = getClass.textFrameManager.notFoundTargetIdPack;
                }
                else {
                    packToShow = getClass.textFrameManager.notConnectToServerPack;
                }
                StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(
                    packToShow
                ));
            }
            else if (NCMB_Kit.result == NCMB_Kit.ResultType.OffLine) {
                StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(
                    getClass.textFrameManager.offLinePack
                ));
            }
            else {
                // A fetched user whose appVer is higher than this app's version stops the visit
                // with a version error.
                if (NCMB_Kit.memorizeUserClass.appVer > UserData.nowVersionOfApp) {
                    StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(
                        getClass.textFrameManager.appVersionErrorPack
                    ));
                }
                else {
                    // The loss time is stamped only when the count is exactly 4 before spending;
                    // then one is taken off, for example 4 is stored as 3 along with the current
                    // time.
                    if (getClass.heartAreaManager.activeHeartNumber == 4) {
                        UserData.firstLostTimeOfBlueHeart = DateTime.Now;
                    }
                    UserData.activeBlueHeartNumber = getClass.heartAreaManager.activeHeartNumber - 1;

                    StartCoroutine(changeSceneToOtherShop_IE());
                }
            }
        }

        /// <summary>
        /// The first poll waits out any NCMB_Kit request already running, because the kit tracks a
        /// single isRunning and result; only then does updateRankingData start.
        /// </summary>
        public IEnumerator upDateRankingData_IE() {
            getClass.loadingScreenPlayer.display_UpDateRankingScreen();
            while (NCMB_Kit.isRunning) {
                yield return new WaitForSeconds(0.5f);
            }

            NCMB_Kit.updateRankingData();
            while (NCMB_Kit.isRunning) {
                yield return new WaitForSeconds(0.5f);
            }
            getClass.loadingScreenPlayer.hide_Screen();

            if (NCMB_Kit.result == NCMB_Kit.ResultType.Failure) {
                StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(
                    getClass.textFrameManager.rankingErrorPack
                ));
            }
            else if (NCMB_Kit.result == NCMB_Kit.ResultType.OffLine) {
                StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(
                    getClass.textFrameManager.offLinePack
                ));
            }
            else {
                // On success, the refreshed UserData values are handed to each manager before the
                // texts are redrawn and touch is turned back on.
                getClass.subAreaManager.upDateTextOfRanking();
                getClass.rankingManager.topRankDataList = UserData.topRankDataList;
                getClass.rankingManager.selfRankDataList = UserData.selfRankDataList;

                getClass.invitationManager.myIdText.text = UserData.loginID;
                getClass.visitListManager.visitList = UserData.visitHistoryList;
                getClass.messageBoxManager.messageList = UserData.messageBox;

                getClass.firstMenuManager.upDateAllText();
                isTouchActive_MainScreen = true;
            }
        }

        public IEnumerator changeSceneToOtherShop_IE() {
            yield return new WaitForSeconds(0.2f);
            SceneFadeChanger.start(SceneName.otherShop, 0.5f, 0.5f);
        }
        /// <summary>
        /// Waits 0.2 s, shows the upper banner unless the device is an iPad, fades out the current
        /// BGM over 0.4 s, queues the title BGM for after the fade, then starts the fade to the
        /// main menu.
        /// </summary>
        public IEnumerator changeSceneToMainMenu_IE() {
            yield return new WaitForSeconds(0.2f);

            if (!BodyInformation.isPlaying_iPad) {
                gmaMng.display_Banner_320x50_Upper();
            }

            Audio2dPlayerKit.fadeOutBGM(0.4f, 0);

            SceneFadeChanger.playBGM_AfterDisplay(
                "TitleBGM_Dova_Porisupikaderi", 0.4f, 1.0f
            );

            SceneFadeChanger.start(SceneName.mainMenu, 0.5f, 0.5f);
        }

        /// <summary>
        /// Hides and readies the upper banner, refreshes the sub-area texts and starts the BGM,
        /// then waits 0.5 s before the network checks.
        /// </summary>
        IEnumerator startUpScene_IE() {
            gmaMng.hide_Banner_320x50_Upper(true);
            gmaMng.startReady_Banner_320x50_Upper();
            getClass.subAreaManager.upDateAllText();
            Audio2dPlayerKit.playBGM("GoingOutBGM_DOVA_GT_K", 0.6f, 1.0f);

            yield return new WaitForSeconds(0.5f);

            if (!CheckKit.isNetWork_Online) {
                StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(
                    getClass.textFrameManager.offLinePack
                ));
            }
            else {
                // The checks run in order: no NCMB ID leads to first-time name setup; a multibyte
                // character in either online name leads to the remake prompt; old ranking data
                // leads to a refresh; only when none of these hold is touch turned on here.
                if (!UserData.isHaveID_OfNCMB) {
                    getClass.textFrameManager.nowMakeNameMode =
                        TextFrameManager.MakeNameMode.First;
                    StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(
                        getClass.textFrameManager.htp_Page01Pack
                    ));
                }
                else if (FailedWordsChecker.isThereMultibyteCharacter(UserData.myNickNameForOnline) ||
                         FailedWordsChecker.isThereMultibyteCharacter(UserData.myShopNameForOnline)) {

                    getClass.textFrameManager.nowMakeNameMode =
                        TextFrameManager.MakeNameMode.Error;
                    StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(
                        getClass.textFrameManager.pleaseRemakeNamePack
                    ));
                }
                else if (UserData.isOldRankingData) {
                    StartCoroutine(upDateRankingData_IE());
                }
                else {
                    isTouchActive_MainScreen = true;
                }
            }
        }

        void Start() {
            getClass = GetClass.self;
            // All touch is disabled before the startup coroutine, so nothing can be tapped until
            // one of its branches or a later flow turns it back on.
            ActiveManager.changeAllActiveState(false);
            StartCoroutine(startUpScene_IE());
        }
    }

}
