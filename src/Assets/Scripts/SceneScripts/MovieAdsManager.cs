/*
 * Offers the player a rewarded movie ad. show_AskPlayWindow opens a question window.
 * touchDown_Play then either shows an offline notice, plays the ad when the ad manager reports it
 * ready, or swaps the question for a "not ready" window. The touch flags are thin wrappers over
 * static ActiveManager fields, so any screen that reads ActiveManager sees the same values.
 */
using UnityEngine;

namespace openUp
{
    public class MovieAdsManager : MonoBehaviour
    {
        GetClass getClass;

        [SerializeField] TextWindowParts askPlayMaioParts;
        [SerializeField] TextWindowParts notReadyMaioParts;
        public TextWindowParts thanksForWatchingParts;

        /// <summary>
        /// Passed unchanged to ShowTheMovieAds, so every ad started from this component asks for
        /// the RedHeart reward.
        /// </summary>
        MaioManager.RewardType thisRewardType = MaioManager.RewardType.RedHeart;

        public bool isTouchActive_MainScreen
        {
            get
            {
                return ActiveManager.isTouchActive_MainPanel;
            }
            set
            {
                ActiveManager.isTouchActive_MainPanel = value;
            }
        }

        bool isTouchActive_TextFrame
        {
            get
            {
                return ActiveManager.isTouchActive_TextFrame;
            }
            set
            {
                ActiveManager.isTouchActive_TextFrame = value;
            }
        }

        bool isTouchActive_3dArea
        {
            get
            {
                return ActiveManager.isTouchActive_3dArea;
            }
            set
            {
                ActiveManager.isTouchActive_3dArea = value;
            }
        }

        MaioManager maioManager
        {
            get
            {
                return MaioManager.self;
            }
        }

        /// <summary>
        /// Unlocks the main-screen touch flag before opening the question window, so the window's
        /// buttons can respond.
        /// </summary>
        public void show_AskPlayWindow()
        {
            isTouchActive_MainScreen = true;

            getClass.textWindowManager.openTheWindowWithSE(askPlayMaioParts);
        }

        /// <summary>
        /// Acts only while the text window accepts touches. The network check comes first, so an ad
        /// is never requested offline. Closing the question window before ShowTheMovieAds keeps it
        /// from staying on screen behind the ad.
        /// </summary>
        public void touchDown_Play()
        {
            if (getClass.textWindowManager.isTouchActive)
            {
                if (!CheckKit.isNetWork_Online)
                {
                    OffLineWindowManager.showOffLineWindow(getClass.getHierarchy.mainPanel);
                }
                else
                {
                    if (maioManager.isReadyTheAds())
                    {
                        askPlayMaioParts.touchDown_Close();
                        maioManager.ShowTheMovieAds(thisRewardType);
                    }
                    else
                    {
                        // Runs as a coroutine on this component, which moves the question window
                        // over to notReadyMaioParts instead of closing it.
                        StartCoroutine(askPlayMaioParts.changeToNextWindow_IE(notReadyMaioParts));
                    }
                }
            }


        }
        /// <summary>
        /// getClass is set only here, so touchDown_Play and show_AskPlayWindow must not run before
        /// Start.
        /// </summary>
        void Start()
        {
            getClass = GetClass.self;
        }
    }
}
