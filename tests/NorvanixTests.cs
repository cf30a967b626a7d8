/*
 * Drives the Norvanix scene through Host taps, touches and waits, then checks panels, texts and
 * UserData. The helpers pair a tap on one manager object with the wait that follows it, and
 * startInCategories sets the flags and money so the category menu opens with no how-to. Catalogue
 * items are reached by screen position through touchItem. itemsOf reads back only the spawned
 * entries of a panel, so the checks on counts, prices and lock covers see the built list.
 */
using System.Linq;

using norvanix;
using HallKit = buildStore.HallKit;
using WallKit = buildStore.WallKit;
using FloorKit = buildStore.FloorKit;
using RailKit = buildStore.RailKit;
using DecoKit = buildStore.DecoKit;
using CharaKit = buildStore.CharaKit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Norvanix, the parts shop: menus, the catalogues, unlocking with diamonds, buying with gold
/// medals, the other list (shop size, staff levels) and the help pages.</summary>
public class NorvanixTests {
	/// <summary>
	/// Read from GetClass.self on every access instead of being cached, so after Host.Start or a
	/// scene load the tests reach the managers of the current scene.
	/// </summary>
	static norvanix.TextFrameManager tf { get { return GetClass.self.textFrameManager; } }
	static PartsListManager pl { get { return GetClass.self.partsListManager; } }

	/// <summary>
	/// Each helper names the object that takes the tap. Only tapTF also asserts that the engine
	/// logged no error, and tapEvent waits a full second where the others wait half of one.
	/// </summary>
	static void tapTF(string method) { Host.tap("textFrameManagerObject", method); Host.wait(0.5f); Assert.Empty(Engine.errors); }
	static void tapEvent(string method) { Host.tap("eventManagerObject", method); Host.wait(1f); }
	static void tapParts(string method) { Host.tap("partsListManagerObject", method); Host.wait(0.5f); }
	static void tapOther(string method) { Host.tap("otherListManagerObject", method); Host.wait(0.5f); }

	/// <summary>A player past both first-visit how-tos, with money, in the category menu.</summary>
	static void startInCategories(int diamonds, int gold) {
		Host.Start(null, "Norvanix");
		// Both first-play flags are cleared, so neither how-to A on the first menu nor how-to B on
		// the category menu opens. The stocks are set right after, before the first wait.
		UserData.isFirstPlay_NORVANIX_A = false;
		UserData.isFirstPlay_NORVANIX_B = false;
		UserData.diamondStock = diamonds;
		UserData.goldMedalStock = gold;
		Host.wait(1f);
		tapEvent("touchDown_FirstMenu_Buy");
	}

	/// <summary>A finger on the catalogue's item: two a row, the first row at y 896 (host/Setup_Norvanix.cs).</summary>
	static void touchItem(int index) {
		// Touches down and up at one point with no time between. Even indices go to x 217 and odd
		// ones to x 322, and the row is index / 2 in integer division. Item 5 is therefore at
		// (322, 896 - 2 * 104) = (322, 688).
		Host.touchFrames(index % 2 == 0 ? 217 : 322, 896 - index / 2 * 104, index % 2 == 0 ? 217 : 322, 896 - index / 2 * 104, 0f);
	}

	static void unlockItem(int index) {
		// Chooses the item, asks to unlock it, confirms and closes the notice, so the item stays
		// chosen for a following touchDown_IL_BuyThis.
		touchItem(index);
		tapParts("touchDown_IL_ToUnLock");
		tapTF("touchDown_ChooseLocked_Yes");
		tapTF("touchDown_ItemUnLocking_CLOSE");
	}

	static ItemBaseData_NORVANIX[] itemsOf(GameObject inPanel) {
		// Passing true also returns inactive objects, and Unity names instantiated copies with a
		// (Clone) suffix, so the filter keeps only the entries spawned into the panel.
		return inPanel.GetComponentsInChildren<ItemBaseData_NORVANIX>(true).Where(d => d.name.EndsWith("(Clone)")).ToArray();
	}

	[Fact]
	public void FirstVisitShowsHowToA_BuildGoesToStoreEditor_BackToMainMenu() {
		Host.Start(null, "Norvanix");
		Host.wait(1f);
		// How-to A shows on a first visit and takes two pages. After Build has opened StoreEditor,
		// loading Norvanix again must not show it.
		Assert.True(tf.htp_PageA01Pack.activeSelf);
		tapTF("touchDown_HTP_PageA01_NEXT");
		Assert.True(tf.htp_PageA02Pack.activeSelf);
		tapTF("touchDown_HTP_PageA02_OK");
		Assert.False(tf.textFrame_L.activeSelf);
		tapEvent("touchDown_FirstMenu_Build");
		Host.wait(1f);
		Assert.Equal("StoreEditor", SceneManager.GetActiveScene().name);

		Host.Run("load Norvanix");
		Host.wait(1f);
		Assert.False(tf.htp_PageA01Pack.activeSelf);
		tapEvent("touchDown_FirstMenu_BACK");
		Host.wait(1f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void BuyOpensTheCategoriesWithHowToBOnce_EachCategoryItsCatalogueWithPricesAndLockCovers() {
		Host.Start(null, "Norvanix");
		UserData.isFirstPlay_NORVANIX_A = false;
		Host.wait(1f);
		tapEvent("touchDown_FirstMenu_Buy");
		Assert.True(GetClass.self.getHierarchy.chooseTypeMenuPack.activeSelf);
		// Only flag A is cleared here, so how-to B is expected on the category menu and its four
		// pages are stepped through.
		foreach (string page in new[] { "B01_NEXT", "B02_NEXT", "B03_NEXT", "B04_OK" }) tapTF("touchDown_HTP_Page" + page);
		Assert.False(tf.textFrame_L.activeSelf);

		// For each category: the CTM button suffix, its panel, the expected item count and the
		// price of the type whose enum value is 1, which the second catalogue entry must show.
		var categories = new (string, GameObject, int, int)[] {
			("Entrance", pl.inPanelOfHall, HallKit.maxCountOfHallType, HallKit.getPrice((HallKit.HallType)1)),
			("Wall", pl.inPanelOfWall, WallKit.maxCountOfWallType, WallKit.getPrice((WallKit.WallType)1)),
			("Floor", pl.inPanelOfFloor, FloorKit.maxCountOfFloorType, FloorKit.getPrice((FloorKit.FloorType)1)),
			("Rail", pl.inPanelOfRail, RailKit.maxCountOfRailType, RailKit.getPrice((RailKit.RailType)1)),
			("Deco", pl.inPanelOfDeco, DecoKit.maxCountOfDecoType, DecoKit.getPrice((DecoKit.DecoType)1)),
			("Chara", pl.inPanelOfChara, CharaKit.maxCountOfCharaType, CharaKit.getPrice((CharaKit.CharaType)1)),
		};
		foreach (var (name, inPanel, count, secondPrice) in categories) {
			tapEvent("touchDown_CTM_" + name);
			Assert.True(inPanel.activeInHierarchy, name);
			ItemBaseData_NORVANIX[] items = itemsOf(inPanel);
			Assert.Equal(count, items.Length);
			Assert.Equal(secondPrice.ToString(), items[1].priceText.text);
			// A fresh player sees every item under its lock cover, with the unlock button active.
			Assert.All(items, d => Assert.True(d.lockCover.activeSelf));
			Assert.True(pl.toUnLockBtn.activeSelf);
			tapParts("touchDown_IL_BackToChooseTypeMenu");
			Host.wait(0.5f);
			Assert.False(inPanel.activeInHierarchy);
		}

		tapEvent("touchDown_ChooseTypeMenu_BACK");
		// A second Buy in the same run must not bring how-to B back and must leave the main screen
		// taking touches.
		tapEvent("touchDown_FirstMenu_Buy");
		Assert.False(tf.htp_PageB01Pack.activeSelf);
		Assert.True(GetClass.self.eventManager.isTouchActive_MainScreen);
	}

	[Fact]
	public void UnlockingALockedItemPaysItsDiamonds() {
		startInCategories(12, 0);
		tapEvent("touchDown_CTM_Chara");
		// Item 5 of the character catalogue is _01_Jackie_07_Pants and costs 10 diamonds. 12 - 10
		// leaves 2, the unlock is recorded, its cover goes and the buy button replaces the unlock
		// button.
		touchItem(5);
		Assert.Equal(5, pl.choosedItemIndex);
		tapParts("touchDown_IL_ToUnLock");
		Assert.Equal("10", tf.cl_CostOfUnLockText.text);
		tapTF("touchDown_ChooseLocked_Yes");

		Assert.True(tf.itemUnLockingPack.activeSelf);
		Assert.Equal(2, UserData.diamondStock);
		Assert.True(UserData.charaUnLockDictForNORVANIX[CharaKit.CharaType._01_Jackie_07_Pants]);
		Assert.False(itemsOf(pl.inPanelOfChara)[5].lockCover.activeSelf);
		Assert.False(pl.toUnLockBtn.activeSelf);
		Assert.True(pl.buyThisBtn.activeSelf);
	}

	[Fact]
	public void TooFewDiamondsToUnlockOffersThePackThatLeadsToPurchase() {
		startInCategories(9, 0);
		tapEvent("touchDown_CTM_Chara");
		touchItem(5);
		tapParts("touchDown_IL_ToUnLock");
		tapTF("touchDown_ChooseLocked_Yes");

		// 9 diamonds against the same cost of 10 opens the refusal pack and charges or unlocks
		// nothing. Its Yes leads to the Purchase scene after the 1.5 s wait.
		Assert.True(tf.noneDiamondPack.activeSelf);
		Assert.Equal(9, UserData.diamondStock);
		Assert.Empty(UserData.charaUnLockDictForNORVANIX);
		tapTF("touchDown_NoneDiamond_Yes");
		Host.wait(1.5f);
		Assert.Equal("Purchase", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ACharacterIsBoughtOnceWithGoldMedals() {
		startInCategories(0, 2500);
		tapEvent("touchDown_CTM_Chara");
		unlockItem(1);
		tapParts("touchDown_IL_BuyThis");
		Assert.Equal("1500", tf.obi_PriceText.text);
		tapTF("touchDown_OneBuyItem_BUY");

		// 2500 gold minus a price of 1500 leaves 1000. The character goes into stock, the stock
		// text shows 1, and the buy button hides.
		Assert.True(tf.completionBuyPack.activeSelf);
		Assert.Equal(1000, UserData.goldMedalStock);
		Assert.Contains(CharaKit.CharaType._01_Jackie_02_Pants, UserData.charaStockList);
		Assert.Equal("1", pl.leftArea_StockText.text);
		Assert.False(pl.buyThisBtn.activeSelf);
	}

	[Fact]
	public void ADragUpTheCatalogueBringsItsLaterRowsUnderTheFinger() {
		startInCategories(0, 0);
		tapEvent("touchDown_CTM_Wall");
		Host.Run("drag 270 240 270 940");	// 700 up: the 11th row (items 20, 21) from y -144 to 556
		// x 217 is the even column, so item 20 is chosen only if the catalogue moved exactly with
		// the finger.
		Host.touchFrames(217, 556, 217, 556, 0f);
		Assert.Equal(20, pl.choosedItemIndex);
	}

	[Fact]
	public void ACatalogueWhoseWindowHoldsMoreThanItsItemsShowsThemAll() {
		startInCategories(0, 0);
		Host.Run("set inPanelOfDeco maskWindowHeight 3200");	// 31 rows: 70 items at once, more than the decorations
		tapEvent("touchDown_CTM_Deco");
		// A window taller than the whole list must neither log an error nor leave any entry
		// hidden.
		Assert.Empty(Engine.errors);
		Assert.All(itemsOf(pl.inPanelOfDeco), d => Assert.True(d.gameObject.activeSelf));
	}

	[Fact]
	public void SeveralWallsAreBoughtWithTheSliderUpToWhatGoldAndTheStockCapAllow() {
		startInCategories(0, 1200);
		tapEvent("touchDown_CTM_Wall");
		unlockItem(0);
		// The unlocked wall starts with 10 in stock. At 500 gold each, 1200 gold buys 2, so the
		// slider stops at 2. Two PlusOne taps give 2 for 1000, which leaves 200 gold and a stock
		// of 12.
		Assert.Equal("10", pl.leftArea_StockText.text);
		tapParts("touchDown_IL_BuyThis");
		Assert.Equal(2f, tf.bsi_Slider.maxValue);
		tapTF("touchDown_BSI_PlusOne");
		tapTF("touchDown_BSI_PlusOne");
		Assert.Equal("2", tf.bsi_BuyNumberText.text);
		Assert.Equal("1000", tf.bsi_TotalPriceText.text);
		tapTF("touchDown_BuySomeItem_BUY");
		Assert.Equal(12, UserData.wallStockDict[WallKit.WallType.A_01_White_01]);
		Assert.Equal(200, UserData.goldMedalStock);
		tapTF("touchDown_CompletionBuy_CLOSE");

		// the cap of walls is 50: 38 more, though the gold would buy 100
		UserData.goldMedalStock = 50000;
		tapParts("touchDown_IL_BuyThis");
		Assert.Equal(38f, tf.bsi_Slider.maxValue);
		// The slider is set directly to its maximum. Buying fills the stock to 50, charges 38 *
		// 500 and hides the buy button.
		Host.Run("set bsi_Slider value 38");
		tapTF("touchDown_BuySomeItem_BUY");
		Assert.Equal(50, UserData.wallStockDict[WallKit.WallType.A_01_White_01]);
		Assert.Equal(50000 - 38 * 500, UserData.goldMedalStock);
		Assert.Equal("50", pl.leftArea_StockText.text);
		Assert.False(pl.buyThisBtn.activeSelf);
	}

	[Fact]
	public void TooLittleGoldOffersThePackThatLeadsToPurchase() {
		startInCategories(0, 400);
		tapEvent("touchDown_CTM_Wall");
		unlockItem(0);
		tapParts("touchDown_IL_BuyThis");

		// 400 gold is below the 500 of one wall, so the gold refusal pack opens instead of the
		// slider, nothing is charged, and its YES leads to Purchase.
		Assert.True(tf.noneGoldMedalPack.activeSelf);
		Assert.False(tf.buySomeItemPack.activeSelf);
		Assert.Equal(400, UserData.goldMedalStock);
		tapTF("touchDown_NoneGoldMedal_YES");
		Host.wait(1.5f);
		Assert.Equal("Purchase", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TheOtherListGrowsAndShrinksTheShopAndLevelsUpTheStaffForDiamonds() {
		startInCategories(30, 0);
		tapEvent("touchDown_CTM_Other");
		Assert.Equal("5 x 5", GetClass.self.otherListManager.storeSizeText.text);
		// 30 diamonds pay for two steps of 10. Growing from 5 x 5 to 6 x 6 leaves 20, and raising
		// the runner from level 1 to 2 leaves 10.
		tapOther("touchDown_OL_PlusStoreSize");
		Assert.Equal("10", tf.alu_CostOfLevelUpText.text);
		tapTF("touchDown_AskLevelUp_YES");
		Assert.True(tf.wasLevelUpPack.activeSelf);
		Assert.Equal((6, 6, 20), (UserData.storeSize_x, UserData.storeSize_z, UserData.diamondStock));
		Assert.Equal("6 x 6", GetClass.self.otherListManager.storeSizeText.text);
		tapTF("touchDown_WasLevelUp_CLOSE");

		tapOther("touchDown_OL_Runner");
		Assert.Equal("1.2", tf.alur_SecText.text);
		Assert.Equal("10", tf.alur_CostText.text);
		tapTF("touchDown_AskLvUpRunner_YES");
		Assert.Equal((2, 10), (UserData.runnerLevel, UserData.diamondStock));
		Assert.Equal("Lv.2", GetClass.self.otherListManager.runnerLevelText.text);
		tapTF("touchDown_WasLevelUp_CLOSE");

		// shrinking is free and asks first about putting the interior back to the first shop
		tapOther("touchDown_OL_MinusStoreSize");
		// YES to shrinking first opens the reset-interior pack while the size stays 6. Only its
		// YES sets 5 x 5, charges nothing and lays out 25 floors, one per cell, and 10 walls.
		tapTF("touchDown_AskLevelUp_YES");
		Assert.True(tf.resetInteriorPack.activeSelf);
		Assert.Equal(6, UserData.storeSize_x);
		tapTF("touchDown_ResetInterior_YES");
		Assert.Equal((5, 5, 10), (UserData.storeSize_x, UserData.storeSize_z, UserData.diamondStock));
		Assert.Equal(10, UserData.wallLayoutDict.Count);
		Assert.Equal(25, UserData.floorLayoutDict.Count);
	}

	[Fact]
	public void GrowingTheShopLaysItsNewRowAndColumnInStoreEditorWithTheEntranceOnTheNewEdge() {
		startInCategories(10, 0);
		tapEvent("touchDown_CTM_Other");
		tapOther("touchDown_OL_PlusStoreSize");
		tapTF("touchDown_AskLevelUp_YES");
		Host.Run("load StoreEditor");
		Host.wait(1f);

		// After one growth, StoreEditor holds 1 entrance, 12 walls and 36 = 6 x 6 floors. The
		// entrance stands at x 6 on the new edge and is registered as Hall at that cell, and the
		// white wall and floor stocks read zero.
		Assert.Equal(new[] { 1, 12, 36 }, new[] { "hallParts", "wallParts", "floorParts" }.Select(p => Host.find(p).transform.childCount));
		Assert.Equal(new Vector3(6, 0.01f, 2), Host.find("hallParts").transform.GetChild(0).localPosition);
		Assert.Equal(new Vector3(0, 0, 6), Host.find("wallParts").transform.GetChild(11).localPosition);
		buildStore.GetClass se = buildStore.GetClass.self;
		Assert.Equal("Hall", se.eventManager.partsPosiDictInField[ChangeKit.toString(new Vector3(6, 0, 2))]);
		Assert.Equal((0, 0), (se.wallKit.stockDict[WallKit.WallType.A_01_White_01], se.floorKit.stockDict[FloorKit.FloorType.A_01_White_01]));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheOtherListRefusesWithoutDiamondsAndBeyondItsLimits() {
		startInCategories(9, 0);
		tapEvent("touchDown_CTM_Other");
		tapOther("touchDown_OL_PlusStoreSize");
		tapTF("touchDown_AskLevelUp_YES");
		// 9 diamonds cannot pay the 10 of a growth, so the size and the diamonds stay as they
		// were.
		Assert.True(tf.noneDiamondPack.activeSelf);
		Assert.Equal((5, 9), (UserData.storeSize_x, UserData.diamondStock));
		tapTF("touchDown_NoneDiamond_No");
		Host.wait(0.5f);

		// the smallest shop does not shrink, the largest does not grow, a full staff level stays
		tapOther("touchDown_OL_MinusStoreSize");
		Assert.False(tf.textFrame_L.activeSelf);
		UserData.storeSize_x = UserData.storeSize_z = 20;
		UserData.makeSushiLevel = 6;
		UserData.diamondStock = 1000;
		// With size 20 and sushi level 6 set directly and plenty of diamonds, neither button opens
		// a frame and nothing is charged.
		tapOther("touchDown_OL_PlusStoreSize");
		tapOther("touchDown_OL_MakeSushi");
		Assert.False(tf.textFrame_L.activeSelf);
		Assert.True(GetClass.self.eventManager.isTouchActive_MainScreen);
		Assert.Equal((20, 6, 1000), (UserData.storeSize_x, UserData.makeSushiLevel, UserData.diamondStock));
	}

	[Fact]
	public void TheHelpPagesTurnBothWaysAndClose() {
		startInCategories(0, 0);
		tapEvent("touchDown_ChooseTypeMenu_HELP");
		// From the category menu, HELP shows how-to B, and BACK on its page 3 returns to page 2.
		// From the first menu, HELP shows how-to A, and BACK on page 2 returns to page 1.
		Assert.True(tf.htp_PageB01Pack.activeSelf);
		tapTF("touchDown_HTP_PageB01_NEXT");
		tapTF("touchDown_HTP_PageB02_NEXT");
		tapTF("touchDown_HTP_PageB03_BACK");
		Assert.True(tf.htp_PageB02Pack.activeSelf);
		tapTF("touchDown_HTP_PageB02_NEXT");
		tapTF("touchDown_HTP_PageB03_NEXT");
		tapTF("touchDown_HTP_PageB04_OK");
		Assert.False(tf.textFrame_L.activeSelf);

		tapEvent("touchDown_ChooseTypeMenu_BACK");
		tapEvent("touchDown_FirstMenu_HELP");
		Assert.True(tf.htp_PageA01Pack.activeSelf);
		tapTF("touchDown_HTP_PageA01_NEXT");
		tapTF("touchDown_HTP_PageA02_BACK");
		Assert.True(tf.htp_PageA01Pack.activeSelf);
		tapTF("touchDown_HTP_PageA01_NEXT");
		tapTF("touchDown_HTP_PageA02_OK");
		Assert.False(tf.textFrame_L.activeSelf);
		Assert.True(GetClass.self.eventManager.isTouchActive_MainScreen);
	}
}
