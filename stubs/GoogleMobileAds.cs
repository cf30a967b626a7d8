// Stand-in for the Google Mobile Ads Unity plugin (namespace GoogleMobileAds.Api): banners and an interstitial
// that show nothing (the interstitial loads only when online); each load, show, hide and destroy is written to AdsLog
// (shared with the i-mobile and maio stand-ins).
using System;
using System.Collections.Generic;
using UnityEngine;

//what the ad stand-ins were asked to do, in order; the host and tests read it
public static class AdsLog {
	public static List<string> lines = new List<string> ();

	public static void add (string line) {
		lines.Add (line);
		Debug.Log ("ADS : " + line);
	}
}

namespace GoogleMobileAds.Api {

	public enum AdPosition {
		TopLeft,
		Bottom,
		Center
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize (320, 50);
		public static readonly AdSize MediumRectangle = new AdSize (300, 250);

		int width;
		int height;

		public AdSize (int width, int height) {
			this.width = width;
			this.height = height;
		}

		public override string ToString () {
			return width + "x" + height;
		}
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class BannerView {
		string name;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) {
			name = "GMA banner " + adSize + " " + position + " [" + adUnitId + "]";
		}
		public void LoadAd (AdRequest request) {
			AdsLog.add (name + " : load");
		}
		public void Show () {
			AdsLog.add (name + " : show");
		}
		public void Hide () {
			AdsLog.add (name + " : hide");
		}
		public void Destroy () {
			AdsLog.add (name + " : destroy");
		}
	}

	public class InterstitialAd {
		string name;
		bool isLoaded;

		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd (string adUnitId) {
			name = "GMA interstitial [" + adUnitId + "]";
		}
		public void LoadAd (AdRequest request) {
			// Loads at once, judged only by reachability; the real plugin loads over the network
			// and reports through its load events later.
			isLoaded = Application.internetReachability != NetworkReachability.NotReachable;
			AdsLog.add (name + (isLoaded ? " : load" : " : load failed"));
		}
		public bool IsLoaded () {
			return isLoaded;
		}
		//the player closes it at once
		public void Show () {
			isLoaded = false;
			AdsLog.add (name + " : show");
			if (OnAdClosed != null) {
				OnAdClosed (this, EventArgs.Empty);
			}
		}
		public void Destroy () {
			AdsLog.add (name + " : destroy");
		}
	}
}
