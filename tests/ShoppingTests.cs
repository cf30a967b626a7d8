/*
 * Tests of the Shopping scene, where diamonds unlock foods and gold medals buy lots of dishes.
 * startShopping() starts in SpecialGame, sets the stocks, then loads Shopping, so the scene reads
 * them as it starts; reload() loads it again after a test changes saved values. openDetail() goes
 * from the first menu through the food list to one food's detail. The tests trace the prices, caps
 * and refunds through the slider and stock values on screen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using FoodStuffType = FoodStuffKit.FoodStuffType;

public class ShoppingTests {
	/// <summary>
	/// The name of the object whose handlers most of the taps call.
	/// </summary>
	const string em = "eventManagerObject";

	// the player's stocks are saved before the scene loads, as an earlier scene would leave them
	static void startShopping(int diamonds, int gold, int tickets) {
		Host.Start(null, "SpecialGame");
		UserData.diamondStock = diamonds;
		UserData.goldMedalStock = gold;
		UserData.specialTicketStock = tickets;
		// The scene is loaded only after the stocks are set.
		reload();
	}

	static void reload() {
		Host.Run("load Shopping");
		Host.wait(1);
	}

	static string text(string name) { return Host.find(name).GetComponent<Text>().text; }
	static bool shown(string name) { return Host.find(name).activeInHierarchy; }

	static void openDetail(string food) {
		Host.tap(em, "touchDown_FM_Buy");
		Host.wait(1);
		Host.tap(em, "touchDown_BR_FL_IB_Choose_" + food);
		Host.wait(1);
	}

	[Fact]
	public void StartupShowsTheStocksDimsTheBonusAndPlaysTheBgm() {
		startShopping(150, 2300, 4);
		Assert.Equal(new[] { "150", "2300", "---" }, new[] { text("sa_DiamondStockText"), text("sa_GoldMedalStockText"), text("sa_RankingNumberText") });
		// With four tickets the bonus image's red channel is 150/255, compared to three decimal
		// places; with five it becomes 1.
		Assert.Equal(150f / 255f, Host.find("fm_Bonus_Image").GetComponent<Image>().color.r, 3);
		AudioSource bgm = Audio2dPlayerKit.attachObject.GetComponents<AudioSource>().Single(a => a.isPlaying && a.loop);
		Assert.Equal("ShoppingBGM_Dova_ComposerB", bgm.clip.name);
		Assert.True(shown("firstMenuPack") && !shown("buyRightPack_FoodList"));

		// a player id: the rank; five tickets: the bonus lit; offline: OFFLINE
		AES_Kit.saveToPlayerPrefs(UserData.KEY_NCMB_LoginID_AES, "player1");
		UserData.myRankingNumber = 12;
		UserData.specialTicketStock = 5;
		reload();
		Assert.Equal("12", text("sa_RankingNumberText"));
		Assert.Equal(1f, Host.find("fm_Bonus_Image").GetComponent<Image>().color.r, 3);
		// The finally block turns the network back on even if the assertion fails.
		try {
			Host.Run("net off");
			reload();
			Assert.Equal("OFFLINE", text("sa_RankingNumberText"));
		} finally { Host.Run("net on"); }
	}

	[Fact]
	public void TheFoodListOpensAFoodsDetailAndCloses() {
		startShopping(0, 0, 0);
		// A stock set before the reload shows in the detail as "30".
		UserData.stockFoodDict = new Dictionary<FoodStuffType, int> { { FoodStuffType.Katsuo, 30 } };
		reload();
		Host.tap(em, "touchDown_FM_Buy");
		Host.wait(1);
		Assert.True(shown("buyRightPack_FoodList") && !shown("firstMenuPack"));

		Host.tap(em, "touchDown_BR_FL_IB_Choose_Katsuo");
		Host.wait(1);
		Assert.Equal(FoodStuffKit.getFoodNameForShopping(FoodStuffType.Katsuo), text("bl_SecondText_Name"));
		Assert.Equal(FoodStuffKit.getFoodDescriptionTextForShopping(FoodStuffType.Katsuo), text("bl_SecondText_Lower"));
		string[] shownValues = { "br_FD_FullPriceText", "br_FD_FullDishText", "br_FD_SellingPriceText", "br_FD_CostText", "br_FD_ProfitText", "br_FD_StockText" };
		// Ten dishes a lot for 500 makes a cost of 50 a dish; profit is selling price less cost,
		// 100 - 50 = 50.
		Assert.Equal(new[] { "500", "10", "100", "50", "50", "30" }, shownValues.Select(text));
		Assert.True(shown("katsuo_WithOsara_3dSet") && !shown("buyRightPack_FoodList"));

		Host.tap(em, "touchDown_BR_FD_Back");
		Host.wait(1);
		Assert.True(shown("buyRightPack_FoodList") && !shown("buyRightPack_FoodDetail") && !shown("katsuo_WithOsara_3dSet"));
		Host.tap(em, "touchDown_BR_FL_BackToFirstMenu");
		Host.wait(1);
		Assert.True(shown("firstMenuPack") && shown("backToHomeBtn") && !shown("buyRightPack_FoodList"));
	}

	[Fact]
	public void DiamondsUnlockALockedFood() {
		startShopping(150, 0, 0);
		openDetail("Sake");
		Assert.Equal("100", text("tf_CLF_DiamondCostText"));
		Host.tap(em, "touchDown_TF_CLF_Yes");
		Host.wait(1);
		// Sake costs 100 diamonds, so 150 - 100 = 50 is left, and its lock cover is gone.
		Assert.Equal(50, UserData.diamondStock);
		Assert.True(UserData.unLockDictOfFoodStuff[FoodStuffType.Sake]);
		Assert.Equal("50", text("sa_DiamondStockText"));
		Assert.True(shown("tf_FoodUnlockingPack") && !shown("bl_FL_IB_Lock_Sake"));

		Host.tap(em, "touchDown_TF_FU_Close");
		Host.wait(1);
		Host.tap(em, "touchDown_BR_FL_IB_Choose_Sake");
		Host.wait(1);
		Assert.True(shown("buyRightPack_FoodDetail"));
	}

	[Fact]
	public void TooFewDiamondsShowTheNoDiamondPackWhoseBuyGoesToPurchase() {
		startShopping(150, 0, 0);
		openDetail("Maguro");
		Host.tap(em, "touchDown_TF_CLF_Yes");
		Host.wait(1);
		Assert.True(shown("tf_NoneDamondPack") && shown("bl_FL_IB_Lock_Maguro"));
		// Too few diamonds change nothing: the stock stays 150 and no unlock entry is made.
		Assert.Equal(150, UserData.diamondStock);
		Assert.False(UserData.unLockDictOfFoodStuff.ContainsKey(FoodStuffType.Maguro));

		Host.tap(em, "touchDown_TF_ND_Buy");
		Host.wait(2);
		Assert.Equal("Purchase", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void GoldBuysLotsWithTheSlider() {
		startShopping(0, 2300, 0);
		openDetail("Katsuo");
		Host.tap(em, "touchDown_BR_FD_Buy");
		Host.wait(1);
		Slider slider = Host.find("tf_BSF_Slider").GetComponent<Slider>();
		// 2300 / 500 = 4.6, so at most four lots; the slider starts at one.
		Assert.Equal(new[] { 1f, 4f }, new[] { slider.value, slider.maxValue });
		for (int i = 0; i < 4; i++) Host.tap("textFrameManagerObject", "touchDown_BSF_PlusOne");
		// The fourth PlusOne stops at the maximum, 4.
		Assert.Equal(4f, slider.value);
		Host.tap("textFrameManagerObject", "touchDown_BSF_MinusOne");
		Host.Run("set tf_BSF_Slider value 2");
		// MinusOne brings it to 3, then the slider is set to 2: 2 lots × 500 = 1000.
		Assert.Equal(new[] { "2", "1000" }, new[] { text("tf_BSF_BuyNumberText"), text("tf_BSF_TotalText") });

		Host.tap(em, "touchDown_TF_BSF_Buy");
		Host.wait(1);
		// 2300 - 1000 = 1300 gold, and 2 × 10 = 20 dishes in stock.
		Assert.Equal(1300, UserData.goldMedalStock);
		Assert.Equal(20, UserData.stockFoodDict[FoodStuffType.Katsuo]);
		Assert.Equal(new[] { "1300", "20" }, new[] { text("sa_GoldMedalStockText"), text("br_FD_StockText") });
		Assert.True(shown("tf_CompletionBuyPack"));
	}

	[Fact]
	public void TheSliderStopsAt99LotsAndTheStockAt9999WithoutChargingForDishesOverIt() {
		startShopping(0, 100000, 0);
		UserData.stockFoodDict = new Dictionary<FoodStuffType, int> { { FoodStuffType.Katsuo, 9990 } };
		reload();
		openDetail("Katsuo");
		Host.tap(em, "touchDown_BR_FD_Buy");
		Host.wait(1);
		Slider slider = Host.find("tf_BSF_Slider").GetComponent<Slider>();
		// The gold would cover 100000 / 500 = 200 lots, but the slider stops at 99.
		Assert.Equal(99f, slider.maxValue);
		Host.tap("textFrameManagerObject", "touchDown_BSF_MinusOne");
		// The slider cannot go below one lot.
		Assert.Equal(1f, slider.value);

		Host.tap(em, "touchDown_TF_BSF_Buy");
		Host.wait(1);
		// a lot of 10 for 500: the one dish over the cap is paid back (50)
		Assert.Equal(9999, UserData.stockFoodDict[FoodStuffType.Katsuo]);
		// 9990 + 10 would be 10000, so the stock stops at 9999 and the one dish over is paid back:
		// 100000 - 500 + 50 = 99550.
		Assert.Equal(99550, UserData.goldMedalStock);
		// At the stock cap the buy button is hidden.
		Assert.False(shown("br_FD_BuyBtn"));
	}

	[Fact]
	public void TooLittleGoldShowsTheNoGoldPackWhoseBuyGoesToPurchase() {
		startShopping(0, 499, 0);
		openDetail("Katsuo");
		Host.tap(em, "touchDown_BR_FD_Buy");
		Host.wait(1);
		// 499 is one short of a single lot, so the no-gold pack opens instead of the buy frame.
		Assert.True(shown("tf_NoneGoldMedalPack") && !shown("tf_BuySomeFoodPack"));
		Assert.Equal(499, UserData.goldMedalStock);
		Assert.False(UserData.stockFoodDict.ContainsKey(FoodStuffType.Katsuo));

		Host.tap(em, "touchDown_TF_NGM_Buy");
		Host.wait(2);
		Assert.Equal("Purchase", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void BonusLoadsSpecialGameWithFiveTicketsElseShowsTheTicketsHeld() {
		startShopping(0, 0, 4);
		Host.tap(em, "touchDown_FM_Bonus");
		Host.wait(1);
		Assert.True(shown("noneSPTicketPack"));
		// With four tickets the pack shows how many are held rather than starting the bonus.
		Assert.Equal("4", text("noneSPTicketText03"));
		Host.tap(em, "touchDown_NoneSPTicket_Close");
		Host.wait(1);
		Assert.False(shown("textFrame_L"));

		UserData.specialTicketStock = 5;
		Host.tap(em, "touchDown_FM_Bonus");
		Host.wait(2);
		// Five tickets load SpecialGame, whose audio list component must be present.
		Assert.Equal("SpecialGame", SceneManager.GetActiveScene().name);
		Assert.NotNull(Host.find("audioListObject").GetComponent<specialGame.AudioList>());
	}

	[Fact]
	public void HomeReturnsToMainMenu() {
		startShopping(0, 0, 0);
		Host.tap(em, "touchDown_BackToHomeBtn");
		Host.wait(2);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}
}
