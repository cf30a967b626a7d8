/*
 * Controls the purchase menu and the lock state of its three bonus buttons. upDateMenuBtn reads
 * each remaining time from UserData, where 0 means unlocked. It sets the public isActiveThe flags
 * that AdsBonusManager checks and shows or hides the lock covers. While any bonus is locked, a
 * coroutine polls the times every 2 seconds and updates the countdown texts. It unlocks each
 * button as its time reaches 0, and ends when all three are unlocked or hide_mainMenu stops it.
 * touchDown_Back records a notification time when any bonus is available, then starts the scene
 * change.
 */
using UnityEngine;
using System.Collections;

namespace purchase
{
	public class MainMenuManager : MonoBehaviour
    {
        // GetClass
        GetClass getClass;


        // 外部参照する状態
        public bool isActiveTheDiamond = false;
        public bool isActiveTheGoldMedal = false;
        public bool isActiveTheTicket = false;


        // privet
        bool isReloadingCountDown = false;


        // IE保存用
        IEnumerator reloadingCountDown_IE_SAVE;



        // SerializeField
        [SerializeField] GameObject mainMenuPack;
        [SerializeField] GameObject backBtn;
        [SerializeField] GameObject lockCoverOfDiamond;
        [SerializeField] GameObject lockCoverOfGoldMedal;
        [SerializeField] GameObject lockCoverOfTicket;
        [SerializeField] UnityEngine.UI.Text countDownTextOfDiamond;
        [SerializeField] UnityEngine.UI.Text countDownTextOfGoldMedal;
        [SerializeField] UnityEngine.UI.Text countDownTextOfTicket;





        
        // isTouchActive_MainScreen
        public bool isTouchActive_MainScreen
        {
            // MainScreenのtouchActiveを変更・取得する
            set
            {
                ActiveManager.isTouchActive_MainPanel = value;
            }
            get
            {
                return ActiveManager.isTouchActive_MainPanel;
            }
        }

        // TextFrameのtouchActiveを変更・取得する
        bool isTouchActive_TextFrame
        {
            set
            {
                ActiveManager.isTouchActive_TextFrame = value;
            }
            get
            {
                return ActiveManager.isTouchActive_TextFrame;
            }
        }

        // 3dAreaのtouchActiveを変更・取得する
        bool isTouchActive_3dArea
        {
            set
            {
                ActiveManager.isTouchActive_3dArea = value;
            }
            get
            {
                return ActiveManager.isTouchActive_3dArea;
            }
        }





        // mainMenu表示
        public void show_mainMenu()
        {
            mainMenuPack.SetActive(true);

            // Refreshes the locks each time the menu is shown, which also restarts the countdown
            // if hide_mainMenu stopped it.
            upDateMenuBtn();
        }

        // mainMenu非表示
        public void hide_mainMenu()
        {
            mainMenuPack.SetActive(false);

            // isReloadingCountDown is true only while the countdown loop runs; clearing it here
            // lets the next upDateMenuBtn start a fresh coroutine.
            if (isReloadingCountDown)
            {
                isReloadingCountDown = false;
                // The saved enumerator is needed because StopCoroutine must get the same instance
                // that was started.
                StopCoroutine(reloadingCountDown_IE_SAVE);
                reloadingCountDown_IE_SAVE = null;
            }
        }



        // MenuBtnの更新を促す
        public void upDateMenuBtn()
        {
            // ダイアモンド
            if (UserData.getTimeLeftPurchaseDiamondBonus == 0)
            {
                // For example, a remaining time of 0 unlocks the diamond button at once, while any
                // other value, such as 120, keeps the cover on until the countdown reads 0.
                isActiveTheDiamond = true;
                lockCoverOfDiamond.SetActive(false);
            }
            else
            {
                isActiveTheDiamond = false;
                lockCoverOfDiamond.SetActive(true);
            }

            // 黄金メダル
            if (UserData.getTimeLeftPurchaseGoldMedalBonus == 0)
            {
                isActiveTheGoldMedal = true;
                lockCoverOfGoldMedal.SetActive(false);
            }
            else
            {
                isActiveTheGoldMedal = false;
                lockCoverOfGoldMedal.SetActive(true);
            }

            // プレミアムチケット
            if (UserData.getTimeLeftPurchaseTicketBonus== 0)
            {
                isActiveTheTicket = true;
                lockCoverOfTicket.SetActive(false);
            }
            else
            {
                isActiveTheTicket = false;
                lockCoverOfTicket.SetActive(true);
            }

            // lockカウントダウンの仕組み
            if (isReloadingCountDown == false)
            {
                // StartCoroutine runs the coroutine up to its first yield straight away, so
                // isReloadingCountDown is already set when this method returns; that blocks a
                // second coroutine.
                reloadingCountDown_IE_SAVE = reloadingCountDown_IE();
                StartCoroutine(reloadingCountDown_IE_SAVE);
            }
        }
        // lockカウントダウンの仕組み
        IEnumerator reloadingCountDown_IE()
        {
            // With all three already unlocked, the flag stays false, the loop is skipped and the
            // coroutine ends at once.
            if (isActiveTheDiamond == false || isActiveTheGoldMedal == false || isActiveTheTicket == false)
            {
                isReloadingCountDown = true;
            }

            while (isReloadingCountDown)
            {
                // ダイアモンド
                if (isActiveTheDiamond == false)
                {
                    int timeLeft = UserData.getTimeLeftPurchaseDiamondBonus;
                    if (timeLeft == 0)
                    {
                        isActiveTheDiamond = true;
                        lockCoverOfDiamond.SetActive(false);
                    }
                    else
                    {
                        // The remaining time is shown as a plain integer string and refreshed on
                        // each pass while the bonus stays locked.
                        countDownTextOfDiamond.text = timeLeft.ToString();
                    }
                }

                // 黄金メダル
                if (isActiveTheGoldMedal == false)
                {
                    int timeLeft = UserData.getTimeLeftPurchaseGoldMedalBonus;
                    if (timeLeft == 0)
                    {
                        isActiveTheGoldMedal = true;
                        lockCoverOfGoldMedal.SetActive(false);
                    }
                    else
                    {
                        countDownTextOfGoldMedal.text = timeLeft.ToString();
                    }
                }

                // プレミアムチケット
                if (isActiveTheTicket == false)
                {
                    int timeLeft = UserData.getTimeLeftPurchaseTicketBonus;
                    if (timeLeft == 0)
                    {
                        isActiveTheTicket = true;
                        lockCoverOfTicket.SetActive(false);
                    }
                    else
                    {
                        countDownTextOfTicket.text = timeLeft.ToString();
                    }
                }


                // 終了処理
                if (isActiveTheDiamond && isActiveTheGoldMedal && isActiveTheTicket)
                {
                    // Ending here without a yield exits the loop on the same pass that unlocks the
                    // last bonus.
                    isReloadingCountDown = false;
                }
                else
                {
                    // This is the polling interval, so the countdown texts change at most once
                    // every 2 seconds.
                    yield return new WaitForSeconds(2.0f);
                }
            }
        }


        // 他アプリへのurlを表示
        public void touchDown_OtherApps()
        {
            if (isTouchActive_MainScreen)
            {
                if (CheckKit.isNetWork_Online)
                {
                    Application.OpenURL("http://otherapps.example/?eid=62");
                }
                else
                {
                    // When offline, the offline window is shown on the main panel and no link is
                    // opened.
                    OffLineWindowManager.showOffLineWindow(getClass.getHierarchy.mainPanel);
                }
            }
        }


        // メインメニューへ戻る
        public void touchDown_Back()
        {
            if (isTouchActive_MainScreen)
            {
                // Turned off first so further taps are ignored during the scene change; nothing in
                // this method turns it back on.
                isTouchActive_MainScreen = false;

                Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

                // ボーナス通知時刻を記録
                if (isActiveTheDiamond || isActiveTheGoldMedal || isActiveTheTicket)
                {
                    // Written only when at least one bonus is unlocked at the moment of leaving.
                    UserData.timeOfTheLastNotifiedOfChanceBonus = System.DateTime.Now;
                }

                // Started on this component, so the scene-change coroutine runs here even though
                // EventManager defines it.
                StartCoroutine(getClass.eventManager.changeSceneToMainMenu_IE());
            }
        }




        // Use this for initialization
        void Start()
        {
            // クラスを獲得する
            getClass = GetClass.self;

            // MenuBtnの更新
            upDateMenuBtn();
        }
    }
}
