// Stand-in for the i-mobile ad SDK's Unity plugin (global class IMobileSdkAdsUnityPlugin): spots are registered,
// started and shown without showing anything; each call is written to AdsLog. A click is only what the host sends (sendClick).
using System.Collections.Generic;
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin {

	public enum AdType {
		AD_TYPE_BANNER,
		AD_TYPE_MEDIUM_RECTANGLE
	}
	public enum AdAlignPosition {
		AD_ALIGN_POSITION_LEFT,
		AD_ALIGN_POSITION_CENTER
	}
	public enum AdValignPosition {
		AD_VALIGN_POSITION_TOP,
		AD_VALIGN_POSITION_MIDDLE,
		AD_VALIGN_POSITION_BOTTOM
	}

	static List<string> observerNames = new List<string> ();
	static int lastAdViewId;

	public static void addObserver (string gameObjectName) {
		observerNames.Add (gameObjectName);
		AdsLog.add ("i-mobile addObserver " + gameObjectName);
	}
	public static void removeObserver (string gameObjectName) {
		observerNames.Remove (gameObjectName);
		AdsLog.add ("i-mobile removeObserver " + gameObjectName);
	}

	public static void registerInline (string publisherId, string mediaId, string spotId) {
		AdsLog.add ("i-mobile registerInline " + spotId);
	}
	public static void registerFullScreen (string publisherId, string mediaId, string spotId) {
		AdsLog.add ("i-mobile registerFullScreen " + spotId);
	}
	public static void start (string spotId) {
		AdsLog.add ("i-mobile start " + spotId);
	}

	//full screen ad
	public static void show (string spotId) {
		AdsLog.add ("i-mobile show " + spotId);
	}
	//inline ad: the id of its view, for setVisibility
	public static int show (string spotId, AdType adType, AdAlignPosition alignPosition, AdValignPosition valignPosition) {
		return show (spotId, adType, alignPosition, valignPosition, false);
	}
	public static int show (string spotId, AdType adType, AdAlignPosition alignPosition, AdValignPosition valignPosition, bool sizeAdjust) {
		lastAdViewId++;
		AdsLog.add ("i-mobile show " + spotId + " " + adType + " " + alignPosition + " " + valignPosition + " : view " + lastAdViewId);
		return lastAdViewId;
	}
	public static void setVisibility (int adViewId, bool visible) {
		AdsLog.add ("i-mobile setVisibility view " + adViewId + " " + visible);
	}

	//for the host: the player taps the ad of this spot; the SDK tells each observer by name
	public static void sendClick (string spotId) {
		AdsLog.add ("i-mobile click " + spotId);
		foreach (string name in observerNames.ToArray ()) {
			GameObject observer = GameObject.Find (name);
			if (observer != null) {
				observer.SendMessage ("imobileSdkAdsSpotDidClick", spotId);
			}
		}
	}
}
