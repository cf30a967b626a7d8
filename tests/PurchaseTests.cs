/*
 * Tests of the Purchase scene's three video bonuses: Diamond, GoldMedal and Ticket. Each test
 * starts the scene with no data folder, and watch() walks one bonus through its read-me window,
 * the video and the success window. The tests check the reward of each bonus, the countdown and
 * lock cover that follow, the refusals (cooldown, a language other than Japanese, offline), the
 * other-apps link and the way back to the main menu.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PurchaseTests {
	/// <summary>
	/// activeInHierarchy is false when a parent is hidden too, so this reports what the player can
	/// see.
	/// </summary>
	static bool active(string name) { return Host.find(name).activeInHierarchy; }
	static string text(string name) { return Host.find(name).GetComponent<Text>().text; }

	static void startPurchase() { Host.Start(null, "Purchase"); Host.wait(1f); }

	// choose the bonus, watch the video (maio plays it to its end), close the thanks window
	static void watch(string bonus) {
		Host.tap("adsBonusManager_", "touchDown_" + bonus);
		// The read-me window must be open before PlayOf is tapped.
		Assert.True(active("readMeParts_" + bonus + "/windowPack"));
		Host.tap("adsBonusManager_", "touchDown_PlayOf" + bonus);
		Assert.True(active("successPartsOf" + bonus + "/windowPack"));
		Host.tap("successPartsOf" + bonus, "touchDown_Close");
	}

	[Fact]
	public void EachVideoGivesItsRewardAndStartsItsCooldown() {
		startPurchase();
		// No bonus is locked on a fresh start.
		foreach (string bonus in new[] { "Diamond", "GoldMedal", "Ticket" }) Assert.False(active("lockCoverOf" + bonus));

		watch("Diamond");
		Assert.Equal(1, UserData.diamondStock);
		Assert.Equal("1", text("stockDiamondText"));
		watch("GoldMedal");
		Assert.Equal(2000, UserData.goldMedalStock);
		Assert.Equal("2000", text("stockGoldMedalText"));
		watch("Ticket");
		// The Ticket video gives four special tickets.
		Assert.Equal(4, UserData.specialTicketStock);
		Host.wait(2f); // the countdown is redrawn every 2 seconds
		foreach (string bonus in new[] { "Diamond", "GoldMedal", "Ticket" }) {
			Assert.True(active("lockCoverOf" + bonus));
			// The countdown reads 60 right after a video, the same value SaveDataTests gets right
			// after the played time is updated.
			Assert.Equal("60", text("countDownTextOf" + bonus));
		}
		// One video show is logged per bonus watched.
		Assert.Equal(3, AdsLog.lines.Count(l => l.StartsWith("maio Show")));

		// the countdown stands when the scene is opened again
		Host.Run("load Purchase");
		Host.wait(1f);
		Assert.True(active("lockCoverOfGoldMedal"));
		Assert.Equal("60", text("countDownTextOfGoldMedal"));
		// No engine errors were logged during the whole run.
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void RefusalsCooldownPlaysNgJapanOnlyOffline() {
		startPurchase();
		watch("Diamond");
		// Host.Run returns the command's output; a bonus tapped during its cooldown plays the
		// refusal sound and opens no read-me window.
		string output = Host.Run("tap adsBonusManager_ touchDown_Diamond");
		Assert.Contains("sound ngSE01", output);
		Assert.False(active("readMeParts_Diamond/windowPack"));

		// In English the GoldMedal bonus opens the Japan-only window instead of its read-me.
		Host.Run("lang en");
		Host.tap("adsBonusManager_", "touchDown_GoldMedal");
		Assert.True(active("japanOnlyParts/windowPack"));
		Assert.False(active("readMeParts_GoldMedal/windowPack"));
		Host.tap("japanOnlyParts", "touchDown_Close");
		Host.Run("lang ja");

		Host.Run("net off");
		// Offline, Play brings up an offline window and gives nothing.
		Host.tap("adsBonusManager_", "touchDown_GoldMedal");
		Host.tap("adsBonusManager_", "touchDown_PlayOfGoldMedal");
		Host.wait(0.2f);
		Assert.True(active("OffLineWindowSet(Clone)/frame_01"));
		Assert.Equal(0, UserData.goldMedalStock);
		Host.tap("OffLineWindowSet(Clone)", "touchDown_Close");
		Host.wait(0.2f);
		// Closing destroys the window clone, so no object of that name is left.
		Assert.DoesNotContain(Engine.allObjects, g => g.name == "OffLineWindowSet(Clone)");

		// The list is cleared first, so the emptiness check below sees only what the Other Apps
		// tap opened.
		Application.openedURLs.Clear();
		Host.tap("mainMenuManager_", "touchDown_OtherApps");
		Host.wait(0.2f);
		Assert.Empty(Application.openedURLs);
		Assert.True(active("OffLineWindowSet(Clone)/frame_01"));
		Host.Run("net on");
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void OtherAppsOpensItsAddressAndBackReturnsToMainMenu() {
		startPurchase();
		Application.openedURLs.Clear();
		Host.tap("mainMenuManager_", "touchDown_OtherApps");
		// Online, Other Apps opens exactly one address.
		Assert.Single(Application.openedURLs);

		Host.tap("mainMenuManager_", "touchDown_Back");
		Host.wait(1.5f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		// Back records the chance-bonus notice time, within the last minute.
		Assert.True(UserData.timeOfTheLastNotifiedOfChanceBonus > System.DateTime.Now.AddMinutes(-1));
	}
}
