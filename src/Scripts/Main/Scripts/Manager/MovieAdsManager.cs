/*
 * Asks the player whether to watch a video ad and plays it through MaioManager with the BlueHeart
 * reward type. Touch flags here come from ActiveManager, not from eventManager. Playing shows an
 * offline notice when there is no network. If an ad is ready, it closes the ask window and plays
 * it; otherwise the ask window changes into the not-ready window.
 */
using UnityEngine;

namespace goingOut
{
    public class MovieAdsManager : MonoBehaviour
    {
        // --- property ---
        GetClass getClass;

        // --- public ---
        [SerializeField]
        private TextWindowParts askPlayMaioParts;
        [SerializeField]
        private TextWindowParts notReadyMaioParts;
        public TextWindowParts thanksForWatchingParts;

        // --- private ---
        MaioManager.RewardType thisRewardType = MaioManager.RewardType.BlueHeart;

        // --- property ---
        public bool isTouchActive_MainScreen
        {
            get { return ActiveManager.isTouchActive_MainPanel; }
            set { ActiveManager.isTouchActive_MainPanel = value; }
        }

        private bool isTouchActive_TextFrame
        {
            get { return ActiveManager.isTouchActive_TextFrame; }
            set { ActiveManager.isTouchActive_TextFrame = value; }
        }

        private bool isTouchActive_3dArea
        {
            get { return ActiveManager.isTouchActive_3dArea; }
            set { ActiveManager.isTouchActive_3dArea = value; }
        }

        // 取得処理をする用
        private MaioManager maioManager
        {
            get { return MaioManager.self; }
        }//maioManager


        // --- method ---
        public void show_AskPlayWindow()
        {
            // Frees the main-panel lock, then opens the ask window with a sound.
            isTouchActive_MainScreen = true;

            getClass.textWindowManager.openTheWindowWithSE(askPlayMaioParts);
        }//show_AskPlayWindow

        // 動画を再生
        public void touchDown_Play()
        {
            // Taps are ignored while the text window is not accepting touches.
            if (getClass.textWindowManager.isTouchActive == false) { return; }


            // オフラインなら注意するだけ
            if (CheckKit.isNetWork_Online == false)
            {
                OffLineWindowManager.showOffLineWindow(getClass.getHierarchy.mainPanel);
                return;
            }

            if (maioManager.isReadyTheAds() == true)
            {
                askPlayMaioParts.touchDown_Close();

                // 動画再生
                maioManager.ShowTheMovieAds(thisRewardType);
            }
            else
            {
                StartCoroutine(askPlayMaioParts.changeToNextWindow_IE(notReadyMaioParts));
            }

        }//touchDown_Play


        private void Start()
        {
            getClass = GetClass.self;
        }//Start

    }//MovieAdsManager

}//namespace
