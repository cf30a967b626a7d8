/*
 * Plays the result sequence after a fishing round. showTheGetItem_IE repositions the camera and
 * characters, then rolls success with a chance equal to the gauge percentage. On success it picks
 * a random food type, adds 5 to its stock capped at 9999, shows its 3D model spinning back and
 * forth, and opens the item window. On failure it fades in a message, closes the black band and
 * opens the play-again prompt. hideTheGetItem stops the spin loop and hides the model, and
 * touchDown_YesOfAskOneMoreParts calls it before starting a replay and choosing the next window by
 * bait stock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using goingOut;

namespace fishing {
    
    public class ResultManager : MonoBehaviour {

        GetClass getClass;

        public bool isTouchActive_MainScreen {
            get => ActiveManager.isTouchActive_MainPanel;
            set => ActiveManager.isTouchActive_MainPanel = value;
        }
        bool isTouchActive_TextFrame {
            get => ActiveManager.isTouchActive_TextFrame;
            set => ActiveManager.isTouchActive_TextFrame = value;
        }
        bool isTouchActive_3dArea {
            get => ActiveManager.isTouchActive_3dArea;
            set => ActiveManager.isTouchActive_3dArea = value;
        }

        /// <summary>
        /// Controls loopRotateTheGetItem_IE; hideTheGetItem clears it to end the loop, and it also
        /// tells hideTheGetItem whether there is anything to hide.
        /// </summary>
        public bool isPlayngLoopRotateTheGetItem;

        [SerializeField] GameObject getItemPack = default;
        [SerializeField] GameObject modelsSubPack = default;
        [SerializeField] GameObject blackBackLine = default;
        [SerializeField] GameObject sake_3D = default;
        [SerializeField] GameObject yariIka_3D = default;
        [SerializeField] GameObject zuwaiGani_3D = default;
        [SerializeField] GameObject kurumaEbi_3D = default;
        [SerializeField] GameObject katsuo_3D = default;

        [SerializeField] GameObject wasNotPossibleToGetTextObj = default;
        [SerializeField] TextWindowParts getTheItemParts = default;
        [SerializeField] Text itemNameOfTextParts = default;

        [SerializeField] TextWindowParts askOneMoreParts = default;

        /// <summary>
        /// Camera position, angle and orthographic size are fixed values for the result view.
        /// </summary>
        public IEnumerator showTheGetItem_IE() {
            GameObject mainCamera = getClass.getHierarchy.mainCamera;
            mainCamera.transform.position = new Vector3(10.8f, 9.6f, -26);
            mainCamera.transform.eulerAngles = new Vector3(3.1f, 18, 0);
            mainCamera.GetComponent<Camera>().orthographicSize = 6.7f;

            {
                // The first Jackie object is shown at x 150 playing its Wait animation.
                GameObject jackie = getClass.openingManager.jackieObj_1nd;
                jackie.SetActive(true);
                jackie.transform.positionSet_x(150);
            }
            getClass.openingManager.changeAnimationStateOfJackie(
                OpeningManager.JackiesAnimation.Wait, true
            );

            {
                // The second Jackie is moved 100 to the right with IsHitBefore set for 0.5 s, then
                // returned to its original x, has the flag cleared and is hidden.
                GameObject jackie = getClass.gameManager.jackieObj_2nd;
                float firstPosi_x = jackie.transform.position.x;
                jackie.transform.positionSet_x(firstPosi_x + 100);
                jackie.GetComponent<Animator>().SetBool("IsHitAfter", false);
                jackie.GetComponent<Animator>().SetBool("IsHitBefore", true);

                yield return new WaitForSeconds(0.5f);

                jackie.transform.positionSet_x(firstPosi_x);
                jackie.GetComponent<Animator>().SetBool("IsHitBefore", false);
                jackie.SetActive(false);
            }

            bool isSuccessGetItem = false;
            // The cast truncates, so a gauge of 0.37 gives 37; Random.Range(1, 101) returns 1 to
            // 100, so success needs a roll of 37 or less, a 37% chance. A percentage of 0 or less
            // always fails, and 100 or more always succeeds.
            int percentage = (int)(getClass.gameManager.gotGaugePoint * 100);
            if (percentage > 0) {
                int random = Random.Range(1, 101);
                if (random <= percentage) {
                    isSuccessGetItem = true;
                }
            }

            getItemPack.SetActive(true);
            // The band starts at Y scale 2 and grows to 15 over 0.3 s; the 0.3 s wait that follows
            // matches the tween.
            blackBackLine.transform.SetLocalScaleY(2);
            iTween.ScaleTo(blackBackLine,
                iTweenSupporter.timeHashY(15, true, 0.3f, 0, iTween.EaseType.easeOutCubic)
            );

            yield return new WaitForSeconds(0.3f);

            if (isSuccessGetItem) {

                Audio2dPlayerKit.playSE(getClass.audioList.getItemSE01);

                FoodStuffKit.FoodStuffType getType = FoodStuffKit.FoodStuffType.Sake;
                string itemName = string.Empty;
                bool isJapan = CheckKit.isJapaneseSystem;
                int plusStockNumber = 0;

                // Random.Range(1, 9) returns 1 to 8. Rolls 1 to 4 (4/8) split evenly between
                // YariIka and KurumaEbi, 1/4 each; rolls 5 to 7 give Katsuo (3/8); a roll of 8
                // splits between Sake and ZuwaiGani, 1/16 each. Random.Range(1, 3) returns 1 or 2.
                int random = Random.Range(1, 9);
                if (random <= 4) {
                    if (Random.Range(1, 3) == 1) {
                        getType = FoodStuffKit.FoodStuffType.YariIka;
                    }
                    else {
                        getType = FoodStuffKit.FoodStuffType.KurumaEbi;
                    }
                }
                else if (random <= 7) {
                    getType = FoodStuffKit.FoodStuffType.Katsuo;
                }
                else {
                    if (Random.Range(1, 3) == 1) {
                        getType = FoodStuffKit.FoodStuffType.Sake;
                    }
                    else {
                        getType = FoodStuffKit.FoodStuffType.ZuwaiGani;
                    }
                }

                // Each type turns on its own model and label; every branch adds 5, and the
                // Japanese or English label follows the system language.
                if (getType == FoodStuffKit.FoodStuffType.Sake) {
                    sake_3D.SetActive(true);
                    plusStockNumber = 5;
                    if (isJapan) itemName = "「 サーモン 」x 5";
                    else itemName = "” Salmon ” x 5";
                }
                else if (getType == FoodStuffKit.FoodStuffType.ZuwaiGani) {
                    zuwaiGani_3D.SetActive(true);
                    plusStockNumber = 5;
                    if (isJapan) itemName = "「 ズワイガニ 」x 5";
                    else itemName = "” Snow crab ” x 5";
                }
                else if (getType == FoodStuffKit.FoodStuffType.Katsuo) {
                    katsuo_3D.SetActive(true);
                    plusStockNumber = 5;
                    if (isJapan) itemName = "「 カツオ 」x 5";
                    else itemName = "” Bonito ” x 5";
                }
                else if (getType == FoodStuffKit.FoodStuffType.YariIka) {
                    yariIka_3D.SetActive(true);
                    plusStockNumber = 5;
                    if (isJapan) itemName = "「 ヤリイカ 」x 5";
                    else itemName = "” Spear squid ” x 5";
                }
                else if (getType == FoodStuffKit.FoodStuffType.KurumaEbi) {
                    kurumaEbi_3D.SetActive(true);
                    plusStockNumber = 5;
                    if (isJapan) itemName = "「 クルマエビ 」x 5";
                    else itemName = "” Prawn ” x 5";
                }

                {
                    // Stock is capped at 9999: for example, 9997 + 5 = 10002 is clamped to 9999. A
                    // count already at 9999 or more is left as it is and not written back. A
                    // missing key starts at 5. Writing back only when isChange is set avoids an
                    // unneeded store through UserData.
                    Dictionary<FoodStuffKit.FoodStuffType, int> stockDict = UserData.stockFoodDict;
                    bool isChange = false;
                    if (stockDict.ContainsKey(getType)) {
                        if (stockDict[getType] < 9999) {
                            isChange = true;
                            stockDict[getType] += plusStockNumber;
                            if (stockDict[getType] > 9999) {
                                stockDict[getType] = 9999;
                            }
                        }
                    }
                    else {
                        isChange = true;
                        stockDict[getType] = plusStockNumber;
                    }
                    if (isChange) {
                        UserData.stockFoodDict = stockDict;
                    }
                }

                // The models grow from 0.1 to full size over 0.5 s, and the 0.5 s wait lets the
                // grow finish before the rotation loop starts.
                modelsSubPack.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                iTween.ScaleTo(modelsSubPack,
                    iTweenSupporter.timeHashXYZ(1, 1, 1,
                        true, 0.5f, 0, iTween.EaseType.easeOutBack
                    )
                );

                yield return new WaitForSeconds(0.5f);

                StartCoroutine(loopRotateTheGetItem_IE());

                yield return new WaitForSeconds(1.0f);

                itemNameOfTextParts.text = itemName;
                getClass.textWindowManager.openTheWindow(getTheItemParts);
            }
            else {
                // Failure path: fade the message in over 0.2 s, hold it 2 s, fade it out while
                // shrinking the band to 0.05 over 0.2 s, then after 0.35 s hide the pack and open
                // the play-again window.
                Audio2dPlayerKit.playSE(getClass.audioList.missSE02);

                wasNotPossibleToGetTextObj.SetActive(true);
                ChangeObjectKit.alpha(wasNotPossibleToGetTextObj, 0);
                FadeKit.AlphaTo(wasNotPossibleToGetTextObj,
                    1, 0.2f, 0, false
                );

                yield return new WaitForSeconds(2.0f);

                FadeKit.AlphaTo(wasNotPossibleToGetTextObj,
                    0, 0.3f, 0, false
                );
                iTween.ScaleTo(blackBackLine,
                    iTweenSupporter.timeHashY(0.05f, true, 0.2f, 0, iTween.EaseType.linear)
                );

                yield return new WaitForSeconds(0.35f);

                getItemPack.SetActive(false);
                getClass.textWindowManager.openTheWindow(askOneMoreParts);
            }
        }
        /// <summary>
        /// Alternates the Y rotation target between 40 and 0 with 1.5 s tweens. The 1.51 s wait
        /// lets each tween finish before the next starts. After the flag is cleared, the loop exits
        /// at its next check and leaves Y at 20.
        /// </summary>
        IEnumerator loopRotateTheGetItem_IE() {
            isPlayngLoopRotateTheGetItem = true;
            bool isPlus = false;
            while (isPlayngLoopRotateTheGetItem) {
                if (isPlus) {
                    iTween.RotateTo(modelsSubPack,
                        iTweenSupporter.timeHashY(40,
                            true, 1.5f, 0, iTween.EaseType.easeInOutQuad
                        )
                    );
                    isPlus = false;
                }
                else {
                    iTween.RotateTo(modelsSubPack,
                        iTweenSupporter.timeHashY(0,
                            true, 1.5f, 0, iTween.EaseType.easeInOutQuad
                        )
                    );
                    isPlus = true;
                }
                yield return new WaitForSeconds(1.51f);
            }
            modelsSubPack.transform.eulerAngleSet_y(20);
        }
        /// <summary>
        /// Does nothing unless the rotation loop was started, so after the failure path, where the
        /// pack was already hidden, it is a no-op.
        /// </summary>
        void hideTheGetItem() {
            if (isPlayngLoopRotateTheGetItem) {
                isPlayngLoopRotateTheGetItem = false;

                iTween.Stop(modelsSubPack);

                // Every model that is still active is turned off, so the next result starts with
                // none showing.
                foreach (Transform child in modelsSubPack.transform) {
                    if (child.gameObject.activeSelf) {
                        child.gameObject.SetActive(false);
                    }
                }

                getItemPack.SetActive(false);
            }
        }

        /// <summary>
        /// The text window's touch flag is cleared first to block repeated taps. A replay follows,
        /// and any bait in stock leads to the use-bait prompt (with its count refreshed), otherwise
        /// to the no-bait window.
        /// </summary>
        public void touchDown_YesOfAskOneMoreParts() {
            if (getClass.textWindowManager.isTouchActive) {
                getClass.textWindowManager.isTouchActive = false;

                hideTheGetItem();

                getClass.openingManager.startTheReplay();
                getClass.eventManager.show_BackToMainMenuBtn();

                if (UserData.fishingBaitStock > 0) {
                    getClass.eventManager.updateStockTextOfAskUseBaitParts();
                    StartCoroutine(askOneMoreParts.changeToNextWindow_IE(
                        getClass.eventManager.askUseBaitParts
                    ));
                }
                else {
                    StartCoroutine(askOneMoreParts.changeToNextWindow_IE(
                        getClass.eventManager.noneBaitParts
                    ));
                }
            }
        }

        void Start() {
            getClass = GetClass.self;
        }
    }

}
