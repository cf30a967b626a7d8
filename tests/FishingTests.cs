/*
 * Plays the Fishing scene through its result flow by tapping handlers on named objects and waiting
 * for their animations. result() stands in for a cast: it writes the gauge into the game manager
 * and runs the result routine. A full gauge adds a catch to the food stock, while an empty one
 * goes straight to the one-more offer. That offer leads to the bait question, the no-bait window
 * or the reward video, and the bait count is kept in UserData.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using FoodStuffType = FoodStuffKit.FoodStuffType;

public class FishingTests {
	/// <summary>
	/// Each full catch is one of these five.
	/// </summary>
	static readonly FoodStuffType[] fishes = { FoodStuffType.Sake, FoodStuffType.YariIka, FoodStuffType.ZuwaiGani, FoodStuffType.KurumaEbi, FoodStuffType.Katsuo };

	/// <summary>
	/// activeInHierarchy counts an object as hidden when any of its parents is inactive.
	/// </summary>
	static bool shown(string name) { return Host.find(name).activeInHierarchy; }

	// the cast leaves its gauge in the game manager; then the result runs
	static void result(float gauge) {
		Host.Run("set gameManagerObject gotGaugePoint " + gauge);
		Host.tap("resultManager", "showTheGetItem_IE");
		// Four seconds let the result finish showing before anything is checked.
		Host.wait(4);
	}

	[Fact]
	public void FishingLoadsAndGoesBackToMainMenu() {
		Host.Start(null, "Fishing");
		Assert.Equal("Fishing", SceneManager.GetActiveScene().name);
		Host.tap("eventManagerObject", "touchDown_BackToMainMenuBtn");
		Host.wait(2);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AFullGaugeCatchesAFishOfFiveUpTo9999() {
		Host.Start(null, "Fishing");
		// At 9997 each, a catch of 5 would make 10002. The stock stops at 9999, which marks the
		// one fish caught, while the other four stay at 9997.
		UserData.stockFoodDict = fishes.ToDictionary(f => f, f => 9997);
		result(1);
		Dictionary<FoodStuffType, int> stock = UserData.stockFoodDict;
		FoodStuffType caught = fishes.Single(f => stock[f] == 9999);
		Assert.Equal(4, fishes.Count(f => stock[f] == 9997));
		Assert.True(shown("getTheItemParts/windowPack") && shown("getItemPack/modelsSubPack"));
		// Only the caught fish's model is active.
		Assert.Equal(1, Host.find("modelsSubPack").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
		Assert.Contains(FoodStuffKit.getFoodNameForShopping(caught), Host.find("itemNameOfTextParts").GetComponent<Text>().text);
		Assert.EndsWith("x 5", Host.find("itemNameOfTextParts").GetComponent<Text>().text);

		// the catch leads to the one-more offer, which puts the fish away
		Host.tap("getTheItemParts", "touchDown_Next");
		Host.wait(1);
		Assert.True(shown("askOneMoreParts/windowPack"));
		Host.tap("resultManager", "touchDown_YesOfAskOneMoreParts");
		// Answering yes puts the catch away.
		Assert.False(shown("getItemPack"));
	}

	[Fact]
	public void AnEmptyGaugeMissesAndOffersOneMore() {
		Host.Start(null, "Fishing");
		result(0);
		Assert.Empty(UserData.stockFoodDict);
		Assert.True(shown("askOneMoreParts/windowPack"));
		Assert.False(shown("getTheItemParts/windowPack") || shown("getItemPack"));
	}

	[Fact]
	public void OneMoreOpensTheBaitWindowWithBaitElseTheNoBaitWindow() {
		Host.Start(null, "Fishing");
		result(0);
		Host.tap("resultManager", "touchDown_YesOfAskOneMoreParts");
		Host.wait(1);
		Assert.True(shown("noneBaitParts/windowPack") && !shown("askUseBaitParts/windowPack") && !shown("stockTextOfAskUseBaitParts"));
		Assert.True(shown("backToMainMenuBtn"));
		// With no bait, the game manager's gauge is back at 0 and the way back to the main menu is
		// shown.
		Assert.Equal(0f, Host.find("gameManagerObject").GetComponent<fishing.GameManager>().gotGaugePoint);

		// With 3 bait, the offer asks to use one and shows the stock, and yes lowers it to 2.
		UserData.fishingBaitStock = 3;
		Host.tap("noneBaitParts", "touchDown_Close");
		result(0);
		Host.tap("resultManager", "touchDown_YesOfAskOneMoreParts");
		Host.wait(1);
		Assert.True(shown("askUseBaitParts/windowPack") && !shown("noneBaitParts/windowPack"));
		Assert.Equal("3", Host.find("askUseBaitParts/windowPack/stockTextOfAskUseBaitParts").GetComponent<Text>().text);
		Host.tap("eventManagerObject", "touchDown_YesOfAskUseBaitParts");
		Assert.Equal(2, UserData.fishingBaitStock);
		Assert.False(shown("askUseBaitParts/windowPack"));
	}

	[Fact]
	public void TheVideoGivesTenBait() {
		Host.Start(null, "Fishing");
		result(0);
		Host.tap("resultManager", "touchDown_YesOfAskOneMoreParts");
		Host.wait(1);
		// The log is cleared so that only this tap's ad call is checked; starting from no bait,
		// the video leaves exactly 10.
		AdsLog.lines.Clear();
		Host.tap("movieAdsManager", "touchDown_Play");
		Assert.Contains("maio Show DEFAULT_ZONE", AdsLog.lines);
		Assert.Equal(10, UserData.fishingBaitStock);
		Assert.Equal("10", Host.find("stockTextOfAskUseBaitParts").GetComponent<Text>().text);
		Assert.True(shown("thanksForWatchingParts/windowPack") && !shown("noneBaitParts/windowPack"));
		Host.tap("thanksForWatchingParts", "touchDown_Next");
		Host.wait(1);
		Assert.True(shown("askUseBaitParts/windowPack"));
	}
}
