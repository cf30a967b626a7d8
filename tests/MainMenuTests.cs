/*
 * Checks the MainMenu startup sequence (welcome, tutorial, login bonus, chance bonus, notices,
 * interstitial) and where each menu button leads. Each state is set up by writing UserData and
 * PlayerPrefs, then restarting the scene with startUp() inside one host session. This class has no
 * per-test server folder; the one online test makes and deletes its own.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests {
	static bool active(string name) { return Host.find(name).activeInHierarchy; }
	static string text(string name) { return Host.find(name).GetComponent<Text>().text; }

	// the first play done; today's login bonus taken; no notice left: the menu opens at once
	static void returningPlayer() {
		UserData.isFirstPlay_ThisGame(true);
		UserData.upDateLoginDay();
		UserData.timeOfTheLastNotifiedOfChanceBonus = DateTime.Now;
		UserData.isNoticeOfInvitation = false;
		UserData.isNoticeOfReview = false;
	}

	/// <summary>
	/// Saves the last login as DateTime.ToBinary text for midnight of the day that many days ago. A
	/// negative count puts it in the future.
	/// </summary>
	static void lastLoginDaysAgo(int days) { PlayerPrefs.SetString("lastLoginDay", DateTime.Today.AddDays(-days).ToBinary().ToString()); }

	/// <summary>
	/// Reloads MainMenu in the running session, so the values just written are read at startup.
	/// </summary>
	static void startUp() { Host.Run("load MainMenu"); Host.wait(1f); }

	[Fact]
	public void StartUpShowsTheWelcomeThenADaysLoginBonusThenEachNoticeElseTheInterstitial() {
		Host.Start(null, "MainMenu");
		Host.wait(1f);
		// A fresh player sees the welcome pack first.
		Assert.True(active("fg_WelcomePack"));

		UserData.isFirstPlay_ThisGame(true);
		// A login one day ago, together with the finished first play, gives the daily login bonus.
		// Taking it clears the first-play-today flag and sets the going-out notice.
		lastLoginDaysAgo(1);
		startUp();
		Assert.True(active("loginBonusPack"));
		Assert.False(UserData.isFirstPlay_ToDay);
		Assert.True(UserData.isNoticeOfGoingOut);

		startUp();
		// The chance bonus comes next; stamping its time now makes the following starts skip it.
		Assert.True(active("chanceBonusPack"));
		UserData.timeOfTheLastNotifiedOfChanceBonus = DateTime.Now;
		// The notices appear one per start in this order. The review request comes twice, while
		// the going-out and invitation notices each come once and are cleared.
		foreach (string pack in new[] { "letGoingOutPack", "invitationPack", "askReviewPack", "askReviewPack" }) {
			startUp();
			Assert.True(active(pack));
		}
		Assert.False(UserData.isNoticeOfGoingOut || UserData.isNoticeOfInvitation);

		UserData.isNoticeOfReview = false;
		AdsLog.lines.Clear();
		startUp();
		Assert.True(Host.find("eventManagerObject").GetComponent<mainmenu.EventManager>().isTouchActive_MainScreen);
		// With nothing left to show, the start opens the main screen and logs an interstitial.
		Assert.Contains(AdsLog.lines, l => l.Contains("interstitial"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void StartUpRefreshesAnHourOldRankingOnlineWithAnId() {
		Host.Start(null, "Title");
		NCMB.NCMBSettings.ServerFolder = Path.Combine(Path.GetTempPath(), "mainmenu-server-" + Guid.NewGuid());
		returningPlayer();
		// Registers on the server so the player has an id, while the ranking still counts as old.
		NCMB_Kit.updateMyRank();
		OnlineTests.answered();
		Assert.True(UserData.isHaveID_OfNCMB);
		Assert.True(UserData.isOldRankingData);

		Host.Run("net off");
		startUp();
		Assert.Equal("OFFLINE", text("rankingText"));
		// Offline, the rank shows "OFFLINE" and the ranking stays old.
		Assert.True(UserData.isOldRankingData);

		Host.Run("net on");
		// Rank 0 makes a stale display: after 0.6 s the updating screen is up and the text is not
		// yet "1", and a second later the ranking is loaded, the screen is gone, and the ranking
		// is no longer old.
		UserData.myRankingNumber = 0;
		Host.Run("load MainMenu");
		Host.wait(0.6f);
		Assert.Contains(Engine.allObjects, g => g.name.StartsWith("UpdatingRankingScreenSet"));
		Assert.NotEqual("1", text("rankingText"));
		Host.wait(1f);
		Assert.Equal("1", text("rankingText"));
		Assert.DoesNotContain(Engine.allObjects, g => g.name.StartsWith("UpdatingRankingScreenSet"));
		Assert.False(UserData.isOldRankingData);
		Assert.Empty(Engine.errors);
		// The server folder is removed here, since the class has no Dispose.
		System.IO.Directory.Delete(NCMB.NCMBSettings.ServerFolder, true);
		NCMB.NCMBSettings.ServerFolder = null;
	}

	[Fact]
	public void TheTutorialEndsInTwoThousandGoldMedalsThenTheLoginBonus() {
		Host.Start(null, "MainMenu");
		Host.wait(1f);
		// The full tutorial path ends by giving 2000 gold medals, saved and shown.
		foreach (string button in new[] { "FG_Welcome_NEXT", "FG_ReadMe_OK", "FG_Rule_YES", "FG_Start_YES", "FG_HowToPlay01_NEXT", "FG_HowToPlay02_NEXT", "FG_HowToPlay03_OK" }) {
			Host.tap("textFrameManagerObject", "touchDown_" + button);
			Host.wait(0.5f);
		}
		Assert.True(active("fg_GiveCoinPack"));
		Assert.Equal(2000, UserData.goldMedalStock);
		Assert.Equal("2000", text("stockGoldMedalText"));

		Host.tap("textFrameManagerObject", "touchDown_FG_GiveCoin_OK");
		// The four-second wait covers the run-up to the first stamp.
		Host.wait(4f);
		Assert.True(active("getStamp01"));
		Host.tap("loginBonusManagerObject", "touchDown_Screen");
		Host.wait(1f);
		Assert.False(UserData.isFirstPlay_ThisGame(false));
		Host.tap("textFrameManagerObject", "touchDown_LB_GetItem_CLOSE");
		Host.wait(1f);
		// A first-time player is not offered the chance bonus after the first stamp.
		Assert.False(active("chanceBonusPack"));
		Assert.True(Host.find("eventManagerObject").GetComponent<mainmenu.EventManager>().isTouchActive_MainScreen);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheTutorialsNoAnswers_StartNoGivesTheMedalsAtOnce_RuleNoGoesBackToTitle() {
		Host.Start(null, "MainMenu");
		Host.wait(1f);
		// Answering no at the start question skips the how-to pages and goes straight to the
		// medals.
		foreach (string button in new[] { "FG_Welcome_NEXT", "FG_ReadMe_OK", "FG_Rule_YES", "FG_Start_NO" }) {
			Host.tap("textFrameManagerObject", "touchDown_" + button);
			Host.wait(0.5f);
		}
		Assert.True(active("fg_GiveCoinPack"));
		Assert.Equal(2000, UserData.goldMedalStock);

		startUp();
		// Answering no to the rules leaves for Title.
		foreach (string button in new[] { "FG_Welcome_NEXT", "FG_ReadMe_OK", "FG_Rule_NO" }) {
			Host.tap("textFrameManagerObject", "touchDown_" + button);
			Host.wait(0.5f);
		}
		Host.wait(1f);
		Assert.Equal("Title", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TheLoginBonusStampsTheDayWrappingAfterTenAndGivesThatDaysDiamonds() {
		Host.Start(null, "Title");
		returningPlayer();
		lastLoginDaysAgo(1);
		// Index 9 stamps day 10, which pays 10 diamonds.
		UserData.nowLoginBonusIndex = 9;
		startUp();
		Host.wait(3f);
		Assert.True(active("getStamp10") && active("getStamp09") && active("pleaseTouchDisplayLine"));
		Host.tap("loginBonusManagerObject", "touchDown_Screen");
		Host.wait(1f);
		Assert.False(active("loginBonusPack"));
		Assert.True(active("lb_GetItemText10"));
		Assert.Equal(10, UserData.diamondStock);
		Assert.Equal("10", text("stockDiamondText"));

		lastLoginDaysAgo(1);
		startUp();
		Host.wait(3f);
		// The next day wraps to stamp 1, which pays 15 − 10 = 5 diamonds.
		Assert.Equal(1, UserData.nowLoginBonusIndex);
		Assert.True(active("getStamp01"));
		Assert.False(active("getStamp02"));
		Host.tap("loginBonusManagerObject", "touchDown_Screen");
		Host.wait(1f);
		Assert.True(active("lb_GetItemText01"));
		Assert.Equal(15, UserData.diamondStock);
		// a returning player is offered the chance bonus after the stamp
		Host.tap("textFrameManagerObject", "touchDown_LB_GetItem_CLOSE");
		Host.wait(0.5f);
		Assert.True(active("chanceBonusPack"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ABadLoginClockGivesNoBonus() {
		Host.Start(null, "Title");
		returningPlayer();
		// A last login one day in the future gives no bonus and leaves the index at 0, and the
		// main screen opens at once.
		lastLoginDaysAgo(-1);
		startUp();
		Host.wait(3f);
		Assert.False(active("loginBonusPack"));
		Assert.Equal(0, UserData.nowLoginBonusIndex);
		Assert.True(Host.find("eventManagerObject").GetComponent<mainmenu.EventManager>().isTouchActive_MainScreen);
	}

	[Theory]
	[InlineData("touchDown_ML_OpenUp", "OpenUp")]
	[InlineData("touchDown_ML_Shopping", "Shopping")]
	[InlineData("touchDown_ML_Fishing", "Fishing")]
	[InlineData("touchDown_ML_Remodeling", "Norvanix")]
	[InlineData("touchDown_ML_GoingOut", "GoingOut")]
	public void EachMenuButtonGoesToItsScene(string button, string scene) {
		Host.Start(null, "Title");
		returningPlayer();
		startUp();
		Host.tap("eventManagerObject", button);
		Host.wait(1.5f);
		Assert.Equal(scene, SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TheOtherMenuShowsTheCopyrightOpensTheAddressesGoesToPurchaseAndBack() {
		Host.Start(null, "Title");
		returningPlayer();
		startUp();
		Host.tap("eventManagerObject", "touchDown_MM_Other");
		Host.wait(0.5f);
		Assert.True(active("menuPack"));
		Assert.False(active("mainMenuPack"));
		Host.tap("otherMenuManagerObject", "touchDown_Copyright");
		Host.wait(0.5f);
		Assert.True(active("copyrightPack"));
		Host.tap("textFrameManagerObject", "touchDown_Copyright_CLOSE");
		Host.wait(0.5f);
		Assert.False(active("copyrightPack"));

		// Cleared so the count below covers exactly the three external-link buttons.
		Application.openedURLs.Clear();
		Host.tap("otherMenuManagerObject", "touchDown_OfficialBlog");
		Host.tap("otherMenuManagerObject", "touchDown_OtherBearsApps");
		Host.tap("otherMenuManagerObject", "touchDown_DallaLinProject");
		Assert.Equal(3, Application.openedURLs.Count);

		Host.tap("otherMenuManagerObject", "touchDown_BACK");
		Host.wait(0.5f);
		Assert.False(active("menuPack"));
		Assert.True(active("mainMenuPack"));

		Host.tap("eventManagerObject", "touchDown_MM_Other");
		Host.wait(0.5f);
		Host.tap("otherMenuManagerObject", "touchDown_BonusPage");
		Host.wait(1.5f);
		Assert.Equal("Purchase", SceneManager.GetActiveScene().name);
		Host.wait(0.5f);
		// The Purchase scene's back button returns to MainMenu.
		Host.tap("mainMenuManager_", "touchDown_Back");
		Host.wait(1.5f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TheNoticePrompts() {
		Host.Start(null, "Title");
		returningPlayer();
		UserData.timeOfTheLastNotifiedOfChanceBonus = DateTime.MinValue;
		startUp();
		Host.tap("textFrameManagerObject", "touchDown_ChanceBonus_NO");
		// Declining the chance bonus stamps the current time.
		Assert.True((DateTime.Now - UserData.timeOfTheLastNotifiedOfChanceBonus).TotalMinutes < 1);
		UserData.timeOfTheLastNotifiedOfChanceBonus = DateTime.MinValue;
		startUp();
		Host.tap("textFrameManagerObject", "touchDown_ChanceBonus_YES");
		Host.wait(1.5f);
		Assert.Equal("Purchase", SceneManager.GetActiveScene().name);

		returningPlayer();
		UserData.isNoticeOfGoingOut = true;
		startUp();
		Host.tap("textFrameManagerObject", "touchDown_LetGoingOut_YES");
		Host.wait(1.5f);
		Assert.Equal("GoingOut", SceneManager.GetActiveScene().name);

		UserData.isNoticeOfInvitation = true;
		startUp();
		Host.tap("textFrameManagerObject", "touchDown_Invitation_YES");
		Host.wait(1.5f);
		Assert.Equal("GoingOut", SceneManager.GetActiveScene().name);

		UserData.isNoticeOfReview = true;
		startUp();
		Application.openedURLs.Clear();
		Host.tap("textFrameManagerObject", "touchDown_AskReview_YES");
		// Agreeing to review pays 10 diamonds, opens one address, shows the thanks pack in
		// Japanese, and clears the review notice.
		Assert.Equal(10, UserData.diamondStock);
		Assert.Equal("10", text("stockDiamondText"));
		Assert.True(active("thanksForReviewPack") && active("thr_Text_JP"));
		Assert.Single(Application.openedURLs);
		Assert.False(UserData.isNoticeOfReview);
	}

	[Fact]
	public void StartedAsAnAndroidPhoneTheDebugScreenSizeComesFromTheDisplayDensity() {
		Host.Start(null, "MainMenu", "platform android");
		Assert.True(BodyInformation.isPlaying_Android);
		// Started as an Android phone, the debug screen size is half of 640 × 1136, giving 320 ×
		// 568.
		Assert.Equal(640 / 2, BodyInformation.debugScreenSize.w);
		Assert.Equal(1136 / 2, BodyInformation.debugScreenSize.h);
		Assert.Empty(Engine.errors);
	}
}
