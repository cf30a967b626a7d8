/*
 * Drives the ad and message-window components through a loaded Title scene: each test builds the
 * objects a scene would hold, works them through `Host.Run` taps, `Host.wait` and the `net
 * off`/`net on` switches, and reads the outcome from `activeSelf`, sizes, `PlayerPrefs`,
 * `AdsLog.lines` and `Application.openedURLs`. The `attach`, `closed`, `page` and `windows`
 * helpers set up the objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ComponentScene;
using ads.autoRun;

// Message windows, the banner's back image and the ad windows, on objects of a loaded scene; what was shown
// is read from the objects, AdsLog.lines and Application.openedURLs.
public class Components_AdsWindowTests {
	// a component as a scene file holds it: its serialized fields filled, then woken
	static T attach<T>(string name) where T : Component {
		// The object is turned off before the component is added so that the component is not
		// woken while its serialized fields are still empty; turning it on after
		// `fillSerializedFields` wakes it with them filled.
		GameObject go = make(name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		SceneBuilder.fillSerializedFields(new[] { go });
		go.SetActive(true);
		return c;
	}
	static GameObject closed(string name, Transform parent = null) {
		// A closed pack or panel: it has an `Image`, is parented without keeping its world
		// position, and starts inactive, so the test can see whether the component under test
		// opens it.
		GameObject go = make(name, typeof(Image));
		go.transform.SetParent(parent, false);
		go.SetActive(false);
		return go;
	}

	// ---- TextWindowManager / TextWindowParts ----
	static TextWindowParts page(TextWindowManager manager, string name) {
		TextWindowParts parts = make(name).AddComponent<TextWindowParts>();
		parts.textWindowManager = manager;
		parts.windowPack = closed(name + "Pack", parts.transform);
		return parts;
	}
	static TextWindowParts[] windows() {
		Host.Start(null, "Title");
		// The button clip is named "button", so the "sound button" line that a tap returns shows
		// that the manager played its button sound.
		TextWindowManager manager = make("TextWindowManager").AddComponent<TextWindowManager>();
		manager.buttonSeMtr = new AudioMaterial { audioClip = new AudioClip { name = "button" } };
		manager.blackBackPanel = closed("BlackBackPanel");
		// The two pages are linked both ways, Next from Page1 and Back from Page2, so one manager
		// can turn between them.
		TextWindowParts one = page(manager, "Page1"), two = page(manager, "Page2");
		one.nextToWindowParts = two;
		two.backToWindowParts = one;
		return new[] { one, two };
	}

	[Fact]
	public void TextWindowsOpenTurnPagesAndClose() {
		TextWindowParts[] p = windows();
		TextWindowManager manager = p[0].textWindowManager;
		manager.openTheWindow(p[0]);
		Assert.True(manager.blackBackPanel.activeSelf && p[0].windowPack.activeSelf);
		Assert.Contains("sound button", Host.Run("tap Page1 touchDown_Next"));
		// Right after Next, neither pack is shown. The first Back tap comes while Page2 is still
		// hidden, and 0.1 s later Page2 is open; only the second Back tap returns to Page1.
		Assert.False(p[0].windowPack.activeSelf || p[1].windowPack.activeSelf);
		Host.Run("tap Page2 touchDown_Back");
		Host.wait(0.1f);
		Assert.True(p[1].windowPack.activeSelf);
		Host.Run("tap Page2 touchDown_Back");
		Host.wait(0.1f);
		Assert.True(p[0].windowPack.activeSelf);
		Assert.False(p[1].windowPack.activeSelf);
		Assert.Contains("sound button", Host.Run("tap Page1 touchDown_Close"));
		Assert.False(p[0].windowPack.activeSelf || manager.blackBackPanel.activeSelf);
	}

	[Fact]
	public void TextWindowOpenedLaterTakesNoTouchUntilShown() {
		TextWindowParts[] p = windows();
		TextWindowManager manager = p[0].textWindowManager;
		// The window is opened with a 0.5 s delay. The black back panel shows at once, but the
		// Close tap made during the delay has no effect: at 0.3 s the pack is still hidden, and at
		// 0.6 s it is shown with touch active.
		manager.openTheWindow(p[0], 0.5f);
		Assert.True(manager.blackBackPanel.activeSelf);
		Host.Run("tap Page1 touchDown_Close");
		Host.wait(0.3f);
		Assert.False(p[0].windowPack.activeSelf);
		Host.wait(0.3f);
		Assert.True(p[0].windowPack.activeSelf && manager.isTouchActive);
		manager.openTheWindowWithSE(p[1]);
		Assert.True(p[1].windowPack.activeSelf);
	}

	// ---- BannerBackImageResizeScript ----
	[Fact]
	public void BannerBackImageFitsTheScreenWidthAndMakesRoomBelowIt() {
		Host.Start(null, "Title");
		GameObject canvas = make("Canvas", typeof(Image));
		// With the canvas 640 wide, the test expects the 320×50 banner scaled by 2 to 640×100, the
		// Title object moved from y 400 to 350, and the ScrollPanel's top offset set to -110.
		canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(640, 1136);
		BannerBackImageResizeScript banner = make("BannerBack", typeof(Image)).AddComponent<BannerBackImageResizeScript>();
		banner.GetComponent<RectTransform>().sizeDelta = new Vector2(320, 50);
		banner.parentPanel = canvas;
		banner.object01 = make("Title", typeof(Image));
		banner.object01.transform.localPosition = new Vector3(0, 400, 0);
		banner.adjustSiblingPanelTop01 = make("ScrollPanel", typeof(Image));
		Host.wait(0.1f);
		Assert.Equal(new Vector2(640, 100), banner.GetComponent<RectTransform>().sizeDelta);
		Assert.Equal(new Vector3(0, 350, 0), banner.object01.transform.localPosition);
		Assert.Equal(-110f, banner.adjustSiblingPanelTop01.GetComponent<RectTransform>().offsetMax.y);
	}

	// ---- DallaLinAdManager ----
	[Fact]
	public void DallaLinAdShowsEveryThirdTimeOnlineFadesInAndCloses() {
		Host.Start(null, "Title");
		DallaLinAdManager ad = attach<DallaLinAdManager>("DallaLinAd");
		GameObject pack = ad.transform.Find("adPack").gameObject;
		Assert.False(pack.activeSelf);
		Host.Run("tap DallaLinAd showTheWindow");
		GameObject back = ad.transform.Find("backPanel").gameObject, picture = ad.transform.Find("imageSP").gameObject;
		Assert.True(pack.activeSelf);
		Assert.False(picture.activeSelf);
		Host.wait(0.3f);
		Assert.True(picture.activeSelf);
		// After 0.3 s, the picture is shown and the back panel has faded to an alpha of 200/255.
		Assert.Equal(200f / 255f, back.GetComponent<Image>().color.a, 3);
		Host.Run("tap DallaLinAd touchDown_IMAGE");
		Assert.Equal("http://store.example/ios-sister-app", Application.openedURLs.Last());
		Host.Run("tap DallaLinAd touchDown_CLOSE");
		Assert.False(picture.activeSelf);
		Host.wait(0.3f);
		Assert.False(pack.activeSelf);
		// After the first display, the stored count reads 2. The three further calls, the middle
		// one offline, end with the pack closed; the next call opens it.
		Assert.Equal(2, PlayerPrefs.GetInt(UserData.KEY_DallaLinAdCount));
		Host.Run("tap DallaLinAd showTheWindow");
		Host.Run("net off");
		Host.Run("tap DallaLinAd showTheWindow");
		Host.Run("net on");
		Host.Run("tap DallaLinAd showTheWindow");
		Assert.False(pack.activeSelf);
		Host.Run("tap DallaLinAd showTheWindow");
		Assert.True(pack.activeSelf);
	}

	// ---- MediumAdsDisplayer ----
	static int mediumShows() { return AdsLog.lines.Count(l => l.Contains("300x250") && l.EndsWith(": show")); }

	[Fact]
	public void MediumAdShowsEverySecondTimeOnlineOrWhenForcedAndCloses() {
		Host.Start(null, "Title");
		MediumAdsDisplayer ads = attach<MediumAdsDisplayer>("MediumAds");
		ads.windowPack = closed("MediumPack");
		// The first non-forced show opens the pack. The second non-forced show is skipped, a
		// forced one shows, a forced one offline shows nothing, and the next non-forced one online
		// shows again, giving 3 logged shows.
		Host.Run("tap MediumAds show false");
		Assert.True(ads.windowPack.activeSelf);
		Assert.Equal(1, mediumShows());
		Host.Run("tap MediumAds touchDown_Close");
		Assert.False(ads.windowPack.activeSelf);
		Assert.Contains(AdsLog.lines, l => l.Contains("300x250") && l.EndsWith(": destroy"));
		Host.Run("tap MediumAds show false");
		Assert.False(ads.windowPack.activeSelf);
		Host.Run("tap MediumAds show true");
		Assert.Equal(2, mediumShows());
		Host.Run("tap MediumAds touchDown_Close");
		Host.Run("net off");
		Host.Run("tap MediumAds show true");
		Assert.False(ads.windowPack.activeSelf);
		Host.Run("net on");
		Host.Run("tap MediumAds show false");
		Assert.Equal(3, mediumShows());
	}

	// ---- GoogleMobileAdsManager ----
	[Fact]
	public void AnInterstitialThatFailedToLoadOfflineIsLoadedAgainOnline() {
		Host.Start(null, "Title");
		// The singleton is expected to exist right after `Host.Start`, without any object made by
		// the test.
		GoogleMobileAdsManager gma = GoogleMobileAdsManager.self;
		Host.Run("net off");
		gma.display_FullScreen_Inst(true);
		gma.display_FullScreen_Inst(true);	// the first call's ad is made anew at the second: this one failed too
		Host.Run("net on");
		gma.display_FullScreen_Inst(true);
		Assert.Contains(AdsLog.lines, l => l.Contains("interstitial") && l.EndsWith(": show"));
	}

	// ---- IMobileGetTouchEvents ----
	[Fact]
	public void IMobileTouchEventsReceiveTheClicksOfTheSdkWhileObserving() {
		Host.Start(null, "Title");
		IMobileGetTouchEvents events = make("IMobileEvents").AddComponent<IMobileGetTouchEvents>();
		events.startGetEvents();
		Assert.Contains("i-mobile addObserver IMobileEvents", AdsLog.lines);
		var log = new List<string>();
		// `Debug` output is captured, so the test can check that the SDK's click reached the
		// observing object instead of being logged as having no receiver.
		Debug.output = log.Add;
		IMobileSdkAdsUnityPlugin.sendClick("spot1");
		Assert.DoesNotContain(log, l => l.Contains("has no receiver"));
		events.endGetEvents();
		Assert.Contains("i-mobile removeObserver IMobileEvents", AdsLog.lines);
	}

	// ---- OffLineWindowManager ----
	[Fact]
	public void OffLineWindowFadesInItsNoticeAndClosesItself() {
		Host.Start(null, "Title");
		GameObject mainPanel = make("mainPanel", typeof(Image));
		// The window is a clone placed under `mainPanel`, not a component added to it; the tap
		// below addresses it by its clone name.
		OffLineWindowManager window = OffLineWindowManager.showOffLineWindow(mainPanel);
		Host.wait(0.2f);
		Assert.Empty(Engine.errors);
		Assert.Null(mainPanel.GetComponent<OffLineWindowManager>());
		Assert.Same(mainPanel.transform, window.transform.parent);
		Assert.True(window.frame_01.activeSelf && window.isTouchActive);
		Assert.Equal(0.49019608f, window.blackBackPanel.GetComponent<Image>().color.a, 3);
		Host.Run("tap OffLineWindowSet(Clone) touchDown_Close");
		Assert.False(window.frame_01.activeSelf);
		Host.wait(0.2f);
		// The check uses `==` rather than `Assert.Null`, as the reference itself stays set after
		// the object is destroyed.
		Assert.True(window == null);
		Assert.Equal(0, mainPanel.transform.childCount);
	}
}
