/*
 * Drives the i-mobile plugin through static methods for two 320x50 banners, four medium slots and
 * one full-screen interstitial, each tied to its own spot id chosen per platform. Per slot, a
 * ready flag makes registration and start happen once. A showing flag separates the first display,
 * which calls the plugin's show and keeps the returned ad id, from later displays and hides, which
 * only toggle visibility through that id. Display methods prepare their slot themselves, so
 * callers need not prepare in advance. No code here clears a flag, so each slot is registered and
 * built through show at most once while the statics live. In editor mode every per-slot method
 * does nothing.
 */
using UnityEngine;

public class IMobileKit : MonoBehaviour
{
    // [ Only static ]
    static bool isReadyBanner_x50_Upper;
    /// <summary>
    /// Ready flags are set true before a spot is registered, so its register and start calls run at
    /// most once.
    /// </summary>
    static bool isReadyBanner_x50_Lower;
    static bool isReadyTextPopUp;
    static bool isReadyMedium_x250_01;
    static bool isReadyMedium_x250_02;
    static bool isReadyMedium_x250_03;
    static bool isReadyMedium_x250_04;
    static bool isReadyInterstital_x250_01;
    /// <summary>
    /// Showing flags are set on a slot's first display and never cleared; hide acts only once the
    /// flag is true, so it only passes an id that show has returned.
    /// </summary>
    static bool isShowingBanner_x50_Upper;
    static bool isShowingBanner_x50_Lower;
    static bool isShowingMedium_x250_01;
    static bool isShowingMedium_x250_02;
    static bool isShowingMedium_x250_03;
    static bool isShowingMedium_x250_04;
    /// <summary>
    /// Ad ids returned by the plugin's show on first display and reused for every later
    /// setVisibility call; they stay 0 until then.
    /// </summary>
    static int adsId_x50_Upper = 0;
    static int adsId_x50_Lower = 0;
    static int adsId_x250_Medium_01 = 0;
    static int adsId_x250_Medium_02 = 0;
    static int adsId_x250_Medium_03 = 0;
    static int adsId_x250_Medium_04 = 0;
    
    // Setting---->
    private static string IMOBILE_BANNER_PID // (Common)
    {
        // Publisher id shared by every spot, passed first to each register call.
        get {
            if (BodyInformation.isPlaying_iOS) {
                return "YOUR_IMOBILE_PUBLISHER_ID";
            } else {
                return "YOUR_IMOBILE_PUBLISHER_ID"; // Android
            }
        }
    }
    private static string IMOBILE_BANNER_MID // (Common)
    {
        // Media id, also shared by every spot and paired with the publisher id at registration.
        get {
            if (BodyInformation.isPlaying_iOS) {
                return "YOUR_IMOBILE_IOS_MEDIA_ID";
            } else {
                return "YOUR_IMOBILE_ANDROID_MEDIA_ID"; // Android
            }
        }
    }
    public static string IMOBILE_BANNER_x50_UPPER_SID  // 320x50-Normal > Upper
    {
        get {
            if (BodyInformation.isPlaying_iOS) {
                return "YOUR_IMOBILE_IOS_BANNER_UPPER_SPOT_ID";
            } else {
                return "YOUR_IMOBILE_ANDROID_BANNER_UPPER_SPOT_ID"; // Android
            }
        }
    }
    public static string IMOBILE_BANNER_x50_LOWER_SID  // 320x50-Normal > Lower
    {
        get {
            if (BodyInformation.isPlaying_iOS) {
                return "YOUR_IMOBILE_IOS_BANNER_LOWER_SPOT_ID"; // Upper와 다름
            } else {
                return "YOUR_IMOBILE_ANDROID_BANNER_LOWER_SPOT_ID"; // Android // Upper와 다름
            }
        }
    }
    public static string IMOBILE_MEDIUM_x250_01_SID
    {
        get {
            if (BodyInformation.isPlaying_iOS) {
                return "YOUR_IMOBILE_IOS_MEDIUM_01_SPOT_ID";
            } else {
                return "YOUR_IMOBILE_ANDROID_MEDIUM_01_SPOT_ID"; // Android
            }
        }
    }
    public static string IMOBILE_MEDIUM_x250_02_SID
    {
        get {
            if (BodyInformation.isPlaying_iOS) {
                return "YOUR_IMOBILE_IOS_MEDIUM_02_SPOT_ID";
            } else {
                return "YOUR_IMOBILE_ANDROID_MEDIUM_02_SPOT_ID"; // Android
            }
        }
    }
    public static string IMOBILE_MEDIUM_x250_03_SID
    {
        get {
            if (BodyInformation.isPlaying_iOS) {
                return "YOUR_IMOBILE_IOS_MEDIUM_03_SPOT_ID";
            } else {
                return "YOUR_IMOBILE_ANDROID_MEDIUM_03_SPOT_ID"; // Android
            }
        }
    }
    public static string IMOBILE_MEDIUM_x250_04_SID
    {
        get {
            if (BodyInformation.isPlaying_iOS) {
                return "YOUR_IMOBILE_IOS_MEDIUM_04_SPOT_ID";
            } else {
                return "YOUR_IMOBILE_ANDROID_MEDIUM_04_SPOT_ID"; // Android
            }
        }
    }
    /// <summary>
    /// Spot for the full-screen ad, which is registered through registerFullScreen instead of
    /// registerInline.
    /// </summary>
    public static string IMOBILE_INTERSTITIAL_x250_01_SID
    {
        get {
            if (BodyInformation.isPlaying_iOS) {
                return "YOUR_IMOBILE_IOS_INTERSTITIAL_SPOT_ID";
            } else {
                return "YOUR_IMOBILE_ANDROID_INTERSTITIAL_SPOT_ID"; // Android
            }
        }
    }
    // <---- Setting

    // [1] Only for 320x50 -----------
    public static void startReady_Banner_320x50_Upper()
    {
        // The ready flag is flipped before the plugin calls, so any repeated call, including the
        // one made from display, skips registration.
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (isReadyBanner_x50_Upper == false) {
                isReadyBanner_x50_Upper = true;
                Debug.Log("Banner StartReady 01");
                // Registration with the publisher, media and spot ids comes before start for the
                // same spot id; the numbered log lines show how far the sequence got.
                IMobileSdkAdsUnityPlugin.registerInline(IMOBILE_BANNER_PID, IMOBILE_BANNER_MID, IMOBILE_BANNER_x50_UPPER_SID);
                Debug.Log("Banner StartReady 02");
                IMobileSdkAdsUnityPlugin.start(IMOBILE_BANNER_x50_UPPER_SID);
                Debug.Log("Banner StartReady 03");
            }
        }
    }
    public static void display_Banner_320x50_Upper(bool isAdjustSize)
    {
        if (BodyInformation.isPlaying_EditorMode == false) {
            // On the first display, the flag is set, the spot is prepared and the plugin builds
            // the view at the top left. Later calls take the else branch and only make that view
            // visible again.
            if (isShowingBanner_x50_Upper == false) {
                isShowingBanner_x50_Upper = true;
                startReady_Banner_320x50_Upper();
                Debug.Log("Banner Display 01");
                // The returned id is the only handle kept for this view, and both hide and
                // re-display address it. isAdjustSize goes straight to the plugin and matters only
                // on this first call, since later displays never call show.
                adsId_x50_Upper = IMobileSdkAdsUnityPlugin.show(IMOBILE_BANNER_x50_UPPER_SID, IMobileSdkAdsUnityPlugin.AdType.AD_TYPE_BANNER, IMobileSdkAdsUnityPlugin.AdAlignPosition.AD_ALIGN_POSITION_LEFT, IMobileSdkAdsUnityPlugin.AdValignPosition.AD_VALIGN_POSITION_TOP, isAdjustSize);
                Debug.Log("Banner Display 02");
            } else {
                IMobileSdkAdsUnityPlugin.setVisibility(adsId_x50_Upper, true);
            }
        }
    }
    public static void hide_Banner_320x50_Upper()
    {
        if (BodyInformation.isPlaying_EditorMode == false) {
            // Before any display there is no id to hide, so the call does nothing.
            if (isShowingBanner_x50_Upper) {
                IMobileSdkAdsUnityPlugin.setVisibility(adsId_x50_Upper, false);
            }
        }
    }
    public static void startReady_Banner_320x50_Lower()
    {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (isReadyBanner_x50_Lower == false) {
                isReadyBanner_x50_Lower = true;
                IMobileSdkAdsUnityPlugin.registerInline(IMOBILE_BANNER_PID, IMOBILE_BANNER_MID, IMOBILE_BANNER_x50_LOWER_SID);
                IMobileSdkAdsUnityPlugin.start(IMOBILE_BANNER_x50_LOWER_SID);
            }
        }
    }
    public static void display_Banner_320x50_Lower(bool isAdjustSize)
    {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (isShowingBanner_x50_Lower == false) {
                isShowingBanner_x50_Lower = true;
                startReady_Banner_320x50_Lower();
                // Centered at the bottom edge, while the upper banner is left-aligned at the top.
                adsId_x50_Lower = IMobileSdkAdsUnityPlugin.show(IMOBILE_BANNER_x50_LOWER_SID, IMobileSdkAdsUnityPlugin.AdType.AD_TYPE_BANNER, IMobileSdkAdsUnityPlugin.AdAlignPosition.AD_ALIGN_POSITION_CENTER, IMobileSdkAdsUnityPlugin.AdValignPosition.AD_VALIGN_POSITION_BOTTOM, isAdjustSize);
            } else {
                IMobileSdkAdsUnityPlugin.setVisibility(adsId_x50_Lower, true);
            }
        }
    }
    public static void hide_Banner_320x50_Lower()
    {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (isShowingBanner_x50_Lower) {
                IMobileSdkAdsUnityPlugin.setVisibility(adsId_x50_Lower, false);
            }
        }
    }
    // [2] Only for Medium -----------
    public static void startReady_Medium_320x250_ALL()
    {
        // Prepares all four medium spots up front; each one is still skipped if it is already
        // ready or the app runs in editor mode.
        startReady_Medium_320x250_01();
        startReady_Medium_320x250_02();
        startReady_Medium_320x250_03();
        startReady_Medium_320x250_04();
    }
    /// <summary>
    /// Medium slot last chosen by the rotation, from 1 to 4; 0 means the rotation has not displayed
    /// anything yet.
    /// </summary>
    static int showingAdsIndexOfMedium = 0;
    public static void display_Medium_320x250_AutoRotation()
    {
        int maxIndex = 4;
        // Advance, then wrap: from 0 the first call shows slot 1; after slot 4 the counter reaches
        // 5, is reset to 1, and slot 1 is shown again.
        showingAdsIndexOfMedium += 1;
        if (showingAdsIndexOfMedium > maxIndex) {
            showingAdsIndexOfMedium = 1;
        }
        if (showingAdsIndexOfMedium == 1) {
            display_Medium_320x250_01();
        } else if (showingAdsIndexOfMedium == 2) {
            display_Medium_320x250_02();
        } else if (showingAdsIndexOfMedium == 3) {
            display_Medium_320x250_03();
        } else if (showingAdsIndexOfMedium == 4) {
            display_Medium_320x250_04();
        }
    }
    public static void hide_Medium_320x250_AutoRotation()
    {
        // Hides only the slot the last rotation display chose, so a slot shown earlier in the
        // rotation and not hidden stays visible. With index 0 no branch matches and nothing
        // happens.
        if (showingAdsIndexOfMedium == 1) {
            hide_Medium_320x250_01();
        } else if (showingAdsIndexOfMedium == 2) {
            hide_Medium_320x250_02();
        } else if (showingAdsIndexOfMedium == 3) {
            hide_Medium_320x250_03();
        } else if (showingAdsIndexOfMedium == 4) {
            hide_Medium_320x250_04();
        }
    }
    public static void startReady_Medium_320x250_01()
    {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (isReadyMedium_x250_01 == false) {
                isReadyMedium_x250_01 = true;
                IMobileSdkAdsUnityPlugin.registerInline(IMOBILE_BANNER_PID, IMOBILE_BANNER_MID, IMOBILE_MEDIUM_x250_01_SID);
                IMobileSdkAdsUnityPlugin.start(IMOBILE_MEDIUM_x250_01_SID);
            }
        }
    }
    public static void display_Medium_320x250_01()
    {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (isShowingMedium_x250_01 == false) {
                isShowingMedium_x250_01 = true;
                startReady_Medium_320x250_01();
                // Medium spots are centered in both directions, and this show call takes no
                // size-adjust argument.
                adsId_x250_Medium_01 = IMobileSdkAdsUnityPlugin.show(IMOBILE_MEDIUM_x250_01_SID, IMobileSdkAdsUnityPlugin.AdType.AD_TYPE_MEDIUM_RECTANGLE, IMobileSdkAdsUnityPlugin.AdAlignPosition.AD_ALIGN_POSITION_CENTER, IMobileSdkAdsUnityPlugin.AdValignPosition.AD_VALIGN_POSITION_MIDDLE);
            } else {
                // Reshows the view the plugin created on the first display instead of creating
                // another one.
                IMobileSdkAdsUnityPlugin.setVisibility(adsId_x250_Medium_01, true);
            }
        }
    }
    public static void hide_Medium_320x250_01()
    {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (isShowingMedium_x250_01) {
                IMobileSdkAdsUnityPlugin.setVisibility(adsId_x250_Medium_01, false);
            }
        }
    }
    public static void startReady_Medium_320x250_02()
    {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (isReadyMedium_x250_02 == false) {
                isReadyMedium_x250_02 = true;
                IMobileSdkAdsUnityPlugin.registerInline(IMOBILE_BANNER_PID, IMOBILE_BANNER_MID, IMOBILE_MEDIUM_x250_02_SID);
                IMobileSdkAdsUnityPlugin.start(IMOBILE_MEDIUM_x250_02_SID);
            }
        }
    }
    public static void display_Medium_320x250_02()
    {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (isShowingMedium_x250_02 == false) {
                isShowingMedium_x250_02 = true;
                startReady_Medium_320x250_02();
                adsId_x250_Medium_02 = IMobileSdkAdsUnityPlugin.show(IMOBILE_MEDIUM_x250_02_SID, IMobileSdkAdsUnityPlugin.AdType.AD_TYPE_MEDIUM_RECTANGLE, IMobileSdkAdsUnityPlugin.AdAlignPosition.AD_ALIGN_POSITION_CENTER, IMobileSdkAdsUnityPlugin.AdValignPosition.AD_VALIGN_POSITION_MIDDLE);
            } else {
                IMobileSdkAdsUnityPlugin.setVisibility(adsId_x250_Medium_02, true);
            }
        }
    }
    public static void hide_Medium_320x250_02()
    {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (isShowingMedium_x250_02) {
                IMobileSdkAdsUnityPlugin.setVisibility(adsId_x250_Medium_02, false);
            }
        }
    }
    public static void startReady_Medium_320x250_03()
    {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (isReadyMedium_x250_03 == false) {
                isReadyMedium_x250_03 = true;
                IMobileSdkAdsUnityPlugin.registerInline(IMOBILE_BANNER_PID, IMOBILE_BANNER_MID, IMOBILE_MEDIUM_x250_03_SID);
                IMobileSdkAdsUnityPlugin.start(IMOBILE_MEDIUM_x250_03_SID);
            }
        }
    }
    public static void display_Medium_320x250_03()
    {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (isShowingMedium_x250_03 == false) {
                isShowingMedium_x250_03 = true;
                startReady_Medium_320x250_03();
                adsId_x250_Medium_03 = IMobileSdkAdsUnityPlugin.show(IMOBILE_MEDIUM_x250_03_SID, IMobileSdkAdsUnityPlugin.AdType.AD_TYPE_MEDIUM_RECTANGLE, IMobileSdkAdsUnityPlugin.AdAlignPosition.AD_ALIGN_POSITION_CENTER, IMobileSdkAdsUnityPlugin.AdValignPosition.AD_VALIGN_POSITION_MIDDLE);
            } else {
                IMobileSdkAdsUnityPlugin.setVisibility(adsId_x250_Medium_03, true);
            }
        }
    }
    public static void hide_Medium_320x250_03()
    {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (isShowingMedium_x250_03) {
                IMobileSdkAdsUnityPlugin.setVisibility(adsId_x250_Medium_03, false);
            }
        }
    }
    public static void startReady_Medium_320x250_04()
    {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (isReadyMedium_x250_04 == false) {
                isReadyMedium_x250_04 = true;
                IMobileSdkAdsUnityPlugin.registerInline(IMOBILE_BANNER_PID, IMOBILE_BANNER_MID, IMOBILE_MEDIUM_x250_04_SID);
                IMobileSdkAdsUnityPlugin.start(IMOBILE_MEDIUM_x250_04_SID);
            }
        }
    }
    public static void display_Medium_320x250_04()
    {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (isShowingMedium_x250_04 == false) {
                isShowingMedium_x250_04 = true;
                startReady_Medium_320x250_04();
                adsId_x250_Medium_04 = IMobileSdkAdsUnityPlugin.show(IMOBILE_MEDIUM_x250_04_SID, IMobileSdkAdsUnityPlugin.AdType.AD_TYPE_MEDIUM_RECTANGLE, IMobileSdkAdsUnityPlugin.AdAlignPosition.AD_ALIGN_POSITION_CENTER, IMobileSdkAdsUnityPlugin.AdValignPosition.AD_VALIGN_POSITION_MIDDLE);
            } else {
                IMobileSdkAdsUnityPlugin.setVisibility(adsId_x250_Medium_04, true);
            }
        }
    }
    public static void hide_Medium_320x250_04()
    {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (isShowingMedium_x250_04) {
                IMobileSdkAdsUnityPlugin.setVisibility(adsId_x250_Medium_04, false);
            }
        }
    }
    // [3] Only for Inst (Full) -----------
    public static void startReady_Interstitial_320x250_01()
    {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (isReadyInterstital_x250_01 == false) {
                isReadyInterstital_x250_01 = true;
                // Uses full-screen registration, followed by start, once per run like the inline
                // spots.
                IMobileSdkAdsUnityPlugin.registerFullScreen(IMOBILE_BANNER_PID, IMOBILE_BANNER_MID, IMOBILE_INTERSTITIAL_x250_01_SID);
                IMobileSdkAdsUnityPlugin.start(IMOBILE_INTERSTITIAL_x250_01_SID);
            }
        }
    }
    public static void display_Interstitial_320x250_01()
    {
        if (BodyInformation.isPlaying_EditorMode == false) {
            // There is no showing flag here: every call prepares the spot (only the first time)
            // and asks the plugin to show the interstitial again, keeping no id.
            startReady_Interstitial_320x250_01();
            IMobileSdkAdsUnityPlugin.show(IMOBILE_INTERSTITIAL_x250_01_SID);
        }
    }
}
