/*
 * Handles maio video ads from a singleton set in Awake. In Start it subscribes to the plugin's
 * events, applies test mode and starts the plugin with the platform's media id. ShowTheMovieAds
 * stores the chosen reward and an optional window only when an ad can be shown, then plays it.
 * When the plugin reports a finished, unskipped ad, the finish handler grants that reward through
 * UserData, refreshes the managers of the scene matching the reward, opens a text window and
 * activates any stored window. Update runs whatever actions sit in _mainQueue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MaioManager : MonoBehaviour
{
    private static MaioManager self_;
    /// <summary>
    /// Logs but still returns null if no instance has run Awake.
    /// </summary>
    public static MaioManager self
    {
        get {
            if (self_ == null) {
                Debug.Log("ERROR! MaioManager : None self");
            }
            return self_;
        }
    }
    
    private static string MEDIA_ID
    {
        get {
            if (BodyInformation.isPlaying_iOS) {
                return "YOUR_MAIO_IOS_MEDIA_ID";
            } else {
                return "YOUR_MAIO_ANDROID_MEDIA_ID";
            }
        }
    }
    public static string ZONE_ID
    {
        get {
            if (BodyInformation.isPlaying_iOS) {
                return "YOUR_MAIO_IOS_ZONE_ID";
            } else {
                return "YOUR_MAIO_ANDROID_ZONE_ID";
            }
        }
    }

    /// <summary>
    /// Read once in Start and passed to Maio.SetAdTestMode; this class does not pass on changes
    /// made after that.
    /// </summary>
    public bool isTestMode;

    public enum RewardType {
        Bonus_Diamond, Bonus_GoldMedal, Bonus_Ticket, FishingBait, RedHeart, BlueHeart
    };
    /// <summary>
    /// Reward granted when the next ad finishes; RedHeart until a caller chooses another.
    /// </summary>
    private RewardType selectedReward = MaioManager.RewardType.RedHeart;
    
    public void ShowTheMovieAds(MaioManager.RewardType type, GameObject successWindow_)
    {
        // show() 호출 전에 canShow()로 광고가 준비되었는지 확인하세요
        if (Maio.CanShow()) {
            // Reward and window are stored only when an ad is about to play, because the finish
            // handler reads them; when no ad is ready, nothing changes and no ad starts.
            selectedReward = type;
            successWindow = successWindow_;
            Maio.Show();
        }
    }
    public void ShowTheMovieAds(MaioManager.RewardType type)
    {
        // show() 호출 전에 canShow()로 광고가 준비되었는지 확인하세요
        if (Maio.CanShow()) {
            selectedReward = type;
            // Cleared so that a window stored by an earlier call is not activated after this ad.
            successWindow = null;
            Maio.Show();
        }
    }
    public bool isReadyTheAds()
    {
        bool resultValue = false;
        // show() 호출 전에 canShow()로 광고가 준비되었는지 확인하세요
        if (Maio.CanShow()) {
            resultValue = true;
        }
        return resultValue;
    }

    /// <summary>
    /// Optional object activated after a rewarded finish; each ShowTheMovieAds call that starts an
    /// ad sets or clears it.
    /// </summary>
    private GameObject successWindow;
    private readonly Queue<Action> _mainQueue = new Queue<Action>();

    void Awake() {
        if (self_ == null) {
            self_ = this;
        } else {
            // Keeps the first instance; a duplicate removes only this component and leaves its
            // GameObject.
            Destroy(this);
            return;
        }
    }

    // Use this for initialization
    void Start()
    {
        MakeKit.log("Start up the maio : " + Maio.PluginVersion);

        // Handlers are attached before Maio.Start so they are in place when the plugin starts
        // raising events; only OnFinishedAd does any work.
        Maio.OnInitialized += delegate () { };
        Maio.OnChangedCanShow += delegate (string zoneId, bool newValue) { };
        Maio.OnStartAd += delegate (string zoneId) { };
        Maio.OnFinishedAd += delegate (string zoneId, int playtime, bool skipped, string rewardParam) {
            // A skipped ad grants nothing and leaves any success window inactive.
            if (skipped == false) {
                // The three bonus rewards share the purchase scene's managers: diamonds +1, gold
                // medals +2000 and tickets +4, each with its own played-time update and success
                // window. Tickets refresh no stock text.
                if (selectedReward == MaioManager.RewardType.Bonus_Diamond
                 || selectedReward == MaioManager.RewardType.Bonus_GoldMedal
                 || selectedReward == MaioManager.RewardType.Bonus_Ticket) {
                    purchase.GetClass getAdClass = purchase.GetClass.self;
                    TextWindowParts obtainParts = null;
                    if (selectedReward == MaioManager.RewardType.Bonus_Diamond) {
                        UserData.diamondStock += 1;
                        UserData.upDatePlayedTimePruchaseDiamondBonus();
                        getAdClass.subAreaManager.upDateTextOfDiamond();
                        obtainParts = getAdClass.adsBonusManager.successPartsOfDiamond;
                    } else if (selectedReward == MaioManager.RewardType.Bonus_GoldMedal) {
                        UserData.goldMedalStock += 2000;
                        UserData.upDatePlayedTimePruchaseGoldMedalBonus();
                        getAdClass.subAreaManager.upDateTextOfGoldMedal();
                        obtainParts = getAdClass.adsBonusManager.successPartsOfGoldMedal;
                    } else if (selectedReward == MaioManager.RewardType.Bonus_Ticket) {
                        UserData.specialTicketStock += 4;
                        UserData.upDatePlayedTimePruchaseTicketBonus();
                        obtainParts = getAdClass.adsBonusManager.successPartsOfTicket;
                    }
                    // Runs for every bonus type, so the menu buttons and the chosen window reflect
                    // the new stock.
                    getAdClass.mainMenuManager.upDateMenuBtn();
                    getAdClass.textWindowManager.openTheWindow(obtainParts);
                } else if (selectedReward == MaioManager.RewardType.FishingBait) {
                    // Bait adds 10 to the stored stock, e.g. 3 becomes 13, then refreshes the bait
                    // text in the fishing scene.
                    fishing.GetClass getAdClass = fishing.GetClass.self;
                    int baitValue = UserData.fishingBaitStock;
                    baitValue += 10;
                    UserData.fishingBaitStock = baitValue;
                    getAdClass.eventManager.updateStockTextOfAskUseBaitParts();
                    getAdClass.textWindowManager.openTheWindow(getAdClass.movieAdsManager.thanksForWatchingParts);
                } else if (selectedReward == MaioManager.RewardType.RedHeart) {
                    // --------- [UPDATE ACTIVE HEART NUMBER] ---------
                    openUp.GetClass getAdClass = openUp.GetClass.self;
                    // Hearts are set to 4 rather than incremented, both in UserData and in the
                    // scene's heart manager.
                    UserData.activeRedHeartNumber = 4; // No need own, but called many function.
                    getAdClass.heartAreaManager.activeHeartNumber = 4; // Only direct play room use it.
                    getAdClass.heartAreaManager.upDateHeartIcon();
                    getAdClass.heartAreaManager.isHeartMax = true;
                    // A zero TimeSpan formats as 00:00:00, and Substring(3) drops the hours so the
                    // refill timer reads 00:00.
                    string endText = new TimeSpan(0, 0, 0).ToString();
                    getAdClass.heartAreaManager.timeText.text = endText.Substring(3);
                    // --------- [COMMON : SUCCESS] ---------
                    getAdClass.textWindowManager.openTheWindow(getAdClass.movieAdsManager.thanksForWatchingParts);
                } else if (selectedReward == MaioManager.RewardType.BlueHeart) {
                    // --------- [UPDATE ACTIVE HEART NUMBER] ---------
                    goingOut.GetClass getAdClass = goingOut.GetClass.self;
                    UserData.activeBlueHeartNumber = 4; // No need own, but called many function.
                    getAdClass.heartAreaManager.activeHeartNumber = 4; // Only direct play room use it.
                    getAdClass.heartAreaManager.upDateHeartIcon();
                    getAdClass.heartAreaManager.isHeartMax = true;
                    string endText = new TimeSpan(0, 0, 0).ToString();
                    getAdClass.heartAreaManager.timeText.text = endText.Substring(3);
                    // --------- [COMMON : SUCCESS] ---------
                    getAdClass.textWindowManager.openTheWindow(getAdClass.movieAdsManager.thanksForWatchingParts);
                }
                // Runs after whichever reward branch ran, and only when a window was stored for
                // this ad.
                if (successWindow != null) {
                    successWindow.SetActive(true);
                }
            }
        };
        Maio.OnClickedAd += delegate (string zoneId) { };
        Maio.OnClosedAd += delegate (string zoneId) { };
        Maio.OnFailed += delegate (string zoneId, Maio.FailReason reason) { };

        // [1] // 광고 테스트 수행은 이곳에서
        Maio.SetAdTestMode(isTestMode);
        // Test mode is applied before the plugin is started with the platform's media id.
        Maio.Start(MEDIA_ID);
    }

    void Update()
    {
        // Drains the queue completely each frame; the lock covers only the dequeue, so each action
        // runs without holding it.
        while (_mainQueue.Count > 0)
        {
            Action action;
            lock (_mainQueue)
            {
                action = _mainQueue.Dequeue();
            }
            action(); // 메인 스레드에서 코드를 실행합니다
        }
    }
}
