/*
 * Wraps Google Mobile Ads banner, medium-rectangle and interstitial views behind prepare, display
 * and hide calls, with one instance kept as a static singleton set in Awake. For each view, the
 * prepare method creates and loads it only when none exists and leaves banners hidden, and the
 * display method prepares it and then shows it. The hide method either hides the view or destroys
 * it and clears the field, so the next display builds a fresh one. Unit ids are chosen per
 * platform from BodyInformation, and in editor mode every public method does nothing. The
 * interstitial is rebuilt after it has been shown or when it is not loaded, and unforced display
 * calls only show it every second time.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class GoogleMobileAdsManager : MonoBehaviour
{
    private static GoogleMobileAdsManager self_;
    /// <summary>
    /// Logs when no instance has run Awake yet but still returns null, so callers need the manager
    /// present in the scene.
    /// </summary>
    public static GoogleMobileAdsManager self
    {
        get {
            if (self_ == null) {
                Debug.Log("ERROR! GMAManager : None self");
            }
            return self_;
        }
    }
    
    // [1] Setting
    public string GMA_BANNER_x50_UPPER_UID
    {
        get {
            if (BodyInformation.isPlaying_iOS) {
                return "YOUR_GMA_BANNER_UPPER_IOS_UNIT_ID";
            } else {
                return "YOUR_GMA_BANNER_UPPER_ANDROID_UNIT_ID";
            }
        }
    }
    public string GMA_BANNER_x50_LOWER_UID
    {
        get {
            if (BodyInformation.isPlaying_iOS) {
                return "";
            } else {
                return "";
            }
        }
    }
    public string GMA_MEDIUM_x250_UID
    {
        get {
            if (BodyInformation.isPlaying_iOS) {
                return "YOUR_GMA_MEDIUM_IOS_UNIT_ID";
            } else {
                return "YOUR_GMA_MEDIUM_ANDROID_UNIT_ID";
            }
        }
    }
    public string GMA_FULLSCREEN_INST_UID
    {
        get {
            if (BodyInformation.isPlaying_iOS) {
                return "YOUR_GMA_INTERSTITIAL_IOS_UNIT_ID";
            } else {
                return "YOUR_GMA_INTERSTITIAL_ANDROID_UNIT_ID";
            }
        }
    }
    
    /// <summary>
    /// Number of unforced display calls skipped before an interstitial is attempted; with 1, calls
    /// alternate between skip and show.
    /// </summary>
    private int skipCountOfInst = 1;
    // [1] Only for 320x50 [*] Normal ---------------
    private BannerView bannerView_Upper;
    public void startReady_Banner_320x50_Upper() {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (bannerView_Upper == null) {
                // Created and loaded once per field value; repeated prepare calls reuse the view
                // until a destroying hide sets the field back to null.
                bannerView_Upper = new BannerView(GMA_BANNER_x50_UPPER_UID, AdSize.Banner, AdPosition.TopLeft);
                AdRequest request = new AdRequest.Builder().Build();
                bannerView_Upper.LoadAd(request);
                // Hidden right after loading, so preparing never puts a banner on screen; only
                // display shows it.
                bannerView_Upper.Hide();
            }
        }
    }
    public void display_Banner_320x50_Upper() {
        if (BodyInformation.isPlaying_EditorMode == false) {
            startReady_Banner_320x50_Upper();
            // Outside editor mode, startReady has just created the view if it was missing, so the
            // field is set here.
            bannerView_Upper.Show();
        }
    }
    public void hide_Banner_320x50_Upper(bool isDestroy) {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (bannerView_Upper != null) {
                // Destroying releases the view, and nulling the field makes the next startReady or
                // display build and load a new one; plain Hide keeps the loaded ad for reuse.
                if (isDestroy) {
                    bannerView_Upper.Destroy();
                    bannerView_Upper = null;
                } else {
                    bannerView_Upper.Hide();
                }
            }
        }
    }
    private BannerView bannerView_Lower;
    public void startReady_Banner_320x50_Lower() {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (bannerView_Lower == null) {
                // Same lifecycle as the upper banner but anchored at the bottom.
                bannerView_Lower = new BannerView(GMA_BANNER_x50_LOWER_UID, AdSize.Banner, AdPosition.Bottom);
                AdRequest request = new AdRequest.Builder().Build();
                bannerView_Lower.LoadAd(request);
                bannerView_Lower.Hide();
            }
        }
    }
    public void display_Banner_320x50_Lower() {
        if (BodyInformation.isPlaying_EditorMode == false) {
            startReady_Banner_320x50_Lower();
            bannerView_Lower.Show();
        }
    }
    public void hide_Banner_320x50_Lower(bool isDestroy) {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (bannerView_Lower != null) {
                if (isDestroy) {
                    bannerView_Lower.Destroy();
                    bannerView_Lower = null;
                } else {
                    bannerView_Lower.Hide();
                }
            }
        }
    }
    // [1] Only for Medium Normal -----------
    private BannerView bannerView_Medium;
    public void startReady_Medium_320x250() {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (bannerView_Medium == null) {
                // Centered on screen; otherwise it follows the same create-once, hide-or-destroy
                // lifecycle as the banners.
                bannerView_Medium = new BannerView(GMA_MEDIUM_x250_UID, AdSize.MediumRectangle, AdPosition.Center);
                AdRequest request = new AdRequest.Builder().Build();
                bannerView_Medium.LoadAd(request);
                bannerView_Medium.Hide();
            }
        }
    }
    public void display_Medium_320x250() {
        if (BodyInformation.isPlaying_EditorMode == false) {
            startReady_Medium_320x250();
            bannerView_Medium.Show();
        }
    }
    public void hide_Medium_320x250(bool isDestroy) {
        if (BodyInformation.isPlaying_EditorMode == false) {
            if (bannerView_Medium != null) {
                if (isDestroy) {
                    bannerView_Medium.Destroy();
                    bannerView_Medium = null;
                } else {
                    bannerView_Medium.Hide();
                }
            }
        }
    }
    // [2] Only for Inst (Full) ----------------------
    private InterstitialAd interstitialAd;
    /// <summary>
    /// Counts unforced display calls since the last show attempt; reset to 0 whenever a show is
    /// attempted.
    /// </summary>
    private int callsCountOfInst;
    /// <summary>
    /// Marks the current interstitial as already shown, which makes the next startReady discard it
    /// and request a replacement.
    /// </summary>
    private bool isDisplayedInstAd;
    public void startReady_FullScreen_Inst() {
        if (BodyInformation.isPlaying_EditorMode == false) {
            // An existing ad is discarded when it has been shown or has not finished loading; the
            // flag is cleared with it, and the block below then loads a replacement.
            if (interstitialAd != null && (isDisplayedInstAd || interstitialAd.IsLoaded() == false)) {
                interstitialAd.Destroy();
                interstitialAd = null;
                isDisplayedInstAd = false;
            }

            if (interstitialAd == null) {
                interstitialAd = new InterstitialAd(GMA_FULLSCREEN_INST_UID);
                AdRequest request = new AdRequest.Builder().Build();
                interstitialAd.LoadAd(request);
                // The close handler is attached to each new instance, so closing any shown ad
                // triggers HandleAdClosed and a reload.
                interstitialAd.OnAdClosed += HandleAdClosed;
            }
        }
    }
    public void display_FullScreen_Inst(bool isForced) {
        if (BodyInformation.isPlaying_EditorMode == false) {
            startReady_FullScreen_Inst();
            // Trace with skipCountOfInst 1: the first unforced call sees 0 < 1 and only bumps the
            // counter to 1. The second sees 1 < 1 false, resets to 0 and shows the ad if loaded. A
            // forced call always takes the show branch.
            if (callsCountOfInst < skipCountOfInst && isForced == false) {
                callsCountOfInst += 1;
            } else {
                callsCountOfInst = 0;
                // If the ad has not loaded yet, nothing is shown, but the counter has already been
                // reset, so the attempt still counts.
                if (interstitialAd.IsLoaded()) {
                    isDisplayedInstAd = true;
                    interstitialAd.Show();
                }
            }
        }
    }
    
    void Awake() {
        // Keeps the first instance as the singleton; a later duplicate removes only this
        // component, not its GameObject.
        if (self_ == null) {
            self_ = this;
        } else {
            Destroy(this);
            return;
        }
        // Starts true, so the first startReady that finds an existing interstitial treats it as
        // spent and replaces it.
        isDisplayedInstAd = true;
    }

    void HandleAdClosed(object sender, EventArgs e)
    {
        // isDisplayedInstAd is still true from display, so this destroys the closed ad and
        // requests a new one.
        startReady_FullScreen_Inst();
        Debug.Log("GMAManager : Call [ AdClosed ]");
    }
}
