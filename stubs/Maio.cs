// Stand-in for the maio video-ad SDK's Unity plugin (global class Maio): the ad is ready once started,
// and Show plays it to its end at once, not skipped; each call is written to AdsLog.
using System;

public static class Maio {

	public enum FailReason {
		Unknown
	}

	public static event Action OnInitialized;
	public static event Action<string, bool> OnChangedCanShow;
	public static event Action<string> OnStartAd;
	public static event Action<string, int, bool, string> OnFinishedAd;
	public static event Action<string> OnClosedAd;
	//never raised here: no one clicks, nothing fails
#pragma warning disable 0067
	public static event Action<string> OnClickedAd;
	public static event Action<string, FailReason> OnFailed;
#pragma warning restore 0067

	const string zoneId = "DEFAULT_ZONE";
	const int playtime = 30;
	static bool isStarted;

	public static string PluginVersion {
		get {
			return "stand-in";
		}
	}

	public static void SetAdTestMode (bool adTestMode) {
		AdsLog.add ("maio SetAdTestMode " + adTestMode);
	}

	public static void Start (string mediaId) {
		isStarted = true;
		AdsLog.add ("maio Start " + mediaId);
		// Both events fire within Start here; the real SDK raises them later, once it has fetched
		// its ads.
		if (OnInitialized != null) {
			OnInitialized ();
		}
		if (OnChangedCanShow != null) {
			OnChangedCanShow (zoneId, true);
		}
	}

	public static bool CanShow () {
		return isStarted;
	}

	public static void Show () {
		AdsLog.add ("maio Show " + zoneId);
		if (OnStartAd != null) {
			OnStartAd (zoneId);
		}
		if (OnFinishedAd != null) {
			OnFinishedAd (zoneId, playtime, false, "");
		}
		if (OnClosedAd != null) {
			OnClosedAd (zoneId);
		}
	}
}
