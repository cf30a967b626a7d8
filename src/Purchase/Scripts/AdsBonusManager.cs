/*
 * Drives the rewarded-video bonus buttons of the purchase screen. Each touchDown_ handler for a
 * bonus checks three things in turn: the shared main-screen touch flag, the system language, and
 * the unlock flag that MainMenuManager keeps. If all pass, it records the choice and opens that
 * bonus's read-me window. The play handlers all go through showTheMovieAds. Once a text window
 * accepts touches and the network is online, it either closes the read-me window and asks
 * maioManager to show the ad, or swaps the read-me window for the not-ready one. getClass is
 * filled only in Start, so no handler works before then.
 */
using UnityEngine;

namespace purchase
{
	public class AdsBonusManager : MonoBehaviour
    {
        // タイプ
        public enum BonusType
        {
            None,
            Diamond,
            GoldMedal,
            Ticket,
        }
        /// <summary>
        /// Set only when the matching bonus is unlocked and its read-me window opens; it stays None
        /// until then.
        /// </summary>
        public BonusType chooseBonus = BonusType.None;// chooseMode


        // GetClass
        GetClass getClass;


        // SerializeField
        [SerializeField] TextWindowParts readMeParts_Diamond;
        [SerializeField] TextWindowParts readMeParts_GoldMedal;
        [SerializeField] TextWindowParts readMeParts_Ticket;
        [SerializeField] TextWindowParts japanOnlyParts;
        [SerializeField] TextWindowParts notReadyMaioParts;

        // public
        public TextWindowParts successPartsOfDiamond;
        public TextWindowParts successPartsOfGoldMedal;
        public TextWindowParts successPartsOfTicket;


        // MainScreenのtouchActiveを変更・取得する
        public bool isTouchActive_MainScreen
        {
            set
            {
                // Writes a static flag in ActiveManager, so every manager holding the same
                // property sees the same value; the two flag properties below work the same way.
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


        // MaioManagerクラスを取得する
        MaioManager maioManager
        {
            // Read on each access rather than cached, so it returns whatever MaioManager.self
            // holds at call time.
            get { return MaioManager.self; }
        }



        // ボーナスタイプを選択
        public void touchDown_Diamond()
        {
            if (isTouchActive_MainScreen)
            {
                // The language check comes before the unlock check, so on a non-Japanese system
                // even an unlocked bonus shows only the Japan-only window.
                if (CheckKit.isJapaneseSystem == false)
                {
                    getClass.textWindowManager.openTheWindowWithSE(japanOnlyParts);
                    return;
                }

                // isActiveTheDiamond is kept by MainMenuManager, which sets it to true when the
                // remaining time from UserData is 0.
                if (getClass.mainMenuManager.isActiveTheDiamond == true)
                {
                    chooseBonus = BonusType.Diamond;
                    getClass.textWindowManager.openTheWindowWithSE(readMeParts_Diamond);
                }
                else
                {
                    // A locked bonus gets only the rejection sound: no window opens and
                    // chooseBonus keeps its previous value.
                    Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
                }
            }
        }
        public void touchDown_GoldMedal()
        {
            if (isTouchActive_MainScreen)
            {
                if (CheckKit.isJapaneseSystem == false)
                {
                    getClass.textWindowManager.openTheWindowWithSE(japanOnlyParts);
                    return;
                }

                if (getClass.mainMenuManager.isActiveTheGoldMedal == true)
                {
                    chooseBonus = BonusType.GoldMedal;
                    getClass.textWindowManager.openTheWindowWithSE(readMeParts_GoldMedal);
                }
                else
                {
                    Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
                }
            }
        }
        public void touchDown_Ticket()
        {
            if (isTouchActive_MainScreen)
            {
                if (CheckKit.isJapaneseSystem == false)
                {
                    getClass.textWindowManager.openTheWindowWithSE(japanOnlyParts);
                    return;
                }

                if (getClass.mainMenuManager.isActiveTheTicket == true)
                {
                    chooseBonus = BonusType.Ticket;
                    getClass.textWindowManager.openTheWindowWithSE(readMeParts_Ticket);
                }
                else
                {
                    Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
                }
            }
        }




        // 動画広告を起動
        public void touchDown_PlayOfDiamond()
        {
            showTheMovieAds(MaioManager.RewardType.Bonus_Diamond);
        }
        public void touchDown_PlayOfGoldMedal()
        {
            showTheMovieAds(MaioManager.RewardType.Bonus_GoldMedal);
        }
        public void touchDown_PlayOfTicket()
        {
            showTheMovieAds(MaioManager.RewardType.Bonus_Ticket);
        }



        public void showTheMovieAds(MaioManager.RewardType type)
        {
            // Gated on the text window's touch flag rather than the main screen's, since these
            // play handlers are reached from the read-me window the touchDown_ handlers open.
            if (getClass.textWindowManager.isTouchActive)
            {
                if (CheckKit.isNetWork_Online == false)
                {
                    OffLineWindowManager.showOffLineWindow(getClass.getHierarchy.mainPanel);
                }
                else
                {
                    TextWindowParts partsTemp = null;
                    // Any type other than Bonus_Diamond or Bonus_GoldMedal falls through to the
                    // ticket read-me window.
                    if (type == MaioManager.RewardType.Bonus_Diamond)
                    {
                        partsTemp = readMeParts_Diamond;
                    }
                    else if (type == MaioManager.RewardType.Bonus_GoldMedal)
                    {
                        partsTemp = readMeParts_GoldMedal;
                    }
                    else
                    {
                        partsTemp = readMeParts_Ticket;
                    }
                    
                    if (maioManager.isReadyTheAds())
                    {
                        // The read-me window is closed before the ad is requested, so it is not
                        // left open behind the video.
                        partsTemp.touchDown_Close();
                        maioManager.ShowTheMovieAds(type);
                    }
                    else
                    {
                        // Started on this component, so the window swap runs as a coroutine owned
                        // by AdsBonusManager rather than by the window parts.
                        StartCoroutine(partsTemp.changeToNextWindow_IE(notReadyMaioParts));
                    }
                }
            }
        }


        // Use this for initialization
        void Start()
        {
            // クラスを獲得する
            getClass = GetClass.self;
        }
    }
}
