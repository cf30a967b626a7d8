/*
 * Drives the OpenUp scene. open resets the quest memory and the first-play flag, fills seven stock
 * foods, lets a test change the save data, and only then loads the scene, so the scene starts from
 * the changed data. Foods move by Host drags that end in a tap on the dragged trigger, and each
 * drag's Host output is searched for the put or ng sound to tell acceptance from refusal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using openUp;
using Food = FoodStuffKit.FoodStuffType;

// OpenUp: hearts, the quest list, taking foods by drag (slots at y 800, stock at y 400, x 80 + 120 per place:
// host/Setup_OpenUp.cs), removing one by a long press, START, the video prompt, help pages and BACK.
public class OpenUpTests {
	static GetClass getClass { get { return GetClass.self; } }
	static FoodListManager flm { get { return GetClass.self.foodListManager; } }
	static HeartAreaManager hearts { get { return GetClass.self.heartAreaManager; } }
	static TextFrameManager frame { get { return GetClass.self.textFrameManager; } }
	/// <summary>
	/// Place 1 is x 80 and each place adds 120, so place 5 is x 560. Stock and slots share these x
	/// places.
	/// </summary>
	static int x(int place) { return 80 + 120 * (place - 1); }

	// the save data first (stock from UserData), then the scene
	static void open(Action saveData = null) {
		Host.Start(null, "Title");
		QuestKit.memorizeQuestData = default(QuestKit.QuestData);
		UserData.isFirstPlay_QuestListOfOpenUp = false;
		// The assertions read the stock in this order: Maguro at place 1, Sake 2, Katsuo 3, Ikura
		// 4, Tamago 5, then ChocoDonut and NormalDonut on later pages.
		UserData.stockFoodDict = new Dictionary<Food, int> {
			{ Food.Maguro, 3 }, { Food.Sake, 2 }, { Food.Katsuo, 1 }, { Food.Ikura, 4 }, { Food.Tamago, 2 }, { Food.ChocoDonut, 1 }, { Food.NormalDonut, 3 } };
		if (saveData != null) saveData();
		Host.Run("load OpenUp");
		Host.wait(1f);
	}

	static void chooseQuest(int n) { Host.Run("tap questListManagerObject touchDown_Quest quest_" + n); Host.wait(0.5f); }
	static string dragStock(int item, int slot) {
		// Drags from the stock place at y 400 to the slot at y 800 and returns the Host output for
		// the sound checks.
		return Host.Run("drag " + x(item) + " 400 " + x(slot) + " 800 tap foodListManagerObject touchDown_StockFood stockFoodTriggerImage_0" + item);
	}
	static string text(GameObject go) { return go.GetComponent<Text>().text; }
	static string name(Food f) { return FoodStuffKit.getFoodNameForOpenUp(f); }

	[Fact]
	public void HeartsComeBackOneEach15MinutesAwayCountDownAndOneMoreWhenItRunsOut() {
		// One heart was left 30.5 minutes ago. Two full 15-minute steps give 3 hearts, and 0.5
		// minute into the third step leaves about 14.5 minutes, so the timer starts with 14:.
		open(() => { UserData.activeRedHeartNumber = 1; UserData.firstLostTimeOfRedHeart = DateTime.Now.AddMinutes(-30.5); });
		Assert.Equal(3, hearts.activeHeartNumber);
		Assert.Equal(3, UserData.activeRedHeartNumber);
		Assert.StartsWith("14:", hearts.timeText.text);
		Assert.Same(hearts.heartSpriteOfRed, hearts.heart_03.sprite);
		Assert.Same(hearts.heartSpriteOfGray, hearts.heart_04.sprite);

		// Moving the first-lost time back to 15 minutes ago completes another step within a frame.
		// The fourth heart turns red, and at the maximum the timer reads 00:00.
		Host.set("heartAreaManagerObject", "firstLostTimeOfHeart", DateTime.Now.AddMinutes(-15).ToString(CultureInfo.InvariantCulture));
		Host.wait(0.1f);
		Assert.Equal(4, UserData.activeRedHeartNumber);
		Assert.Equal("00:00", hearts.timeText.text);
		Assert.Same(hearts.heartSpriteOfRed, hearts.heart_04.sprite);

		// long away: no more than 4
		open(() => { UserData.activeRedHeartNumber = 1; UserData.firstLostTimeOfRedHeart = DateTime.Now.AddHours(-5); });
		// Five hours would be 20 steps, yet the count stops at 4.
		Assert.Equal(4, UserData.activeRedHeartNumber);
		Assert.True(hearts.isHeartMax);
	}

	[Fact]
	public void TheQuestListShowsEachQuestAndChoosingOneOpensTheFoodList() {
		open();
		Assert.False(frame.textFrame_L.activeSelf || frame.blackBackPanelForTF.activeSelf);	// no empty frame on a later visit
		QuestKit.QuestData third = QuestKit.questDataList[2];
		GameObject row = Host.find("quest_3");
		ItemBaseData_Quest data = row.GetComponent<ItemBaseData_Quest>();
		Assert.Equal(third.visitors.ToString(), data.visitorsText.text);
		// timeLimit is shown as minutes and zero-padded seconds, so 90 would read 1:30.
		Assert.Equal((int)third.timeLimit / 60 + ":" + ((int)third.timeLimit % 60).ToString("00"), data.timeText.text);
		Assert.Equal(third.rewardGoldMedal.ToString(), data.rewardText.text);
		Assert.Equal(third.rewardDiamond.ToString(), data.spRewardText.text);
		Assert.Same(FoodStuffKit.getIconSprite(third.wellSellList[4]), data.wellSellIcon_05.sprite);
		float heartFrameY = hearts.heartAreaFrame.transform.localPosition.y;

		chooseQuest(3);
		Assert.Equal(third.visitors, QuestKit.memorizeQuestData.visitors);
		Assert.Equal(third.delayOfMakeVisitor, QuestKit.memorizeQuestData.delayOfMakeVisitor);
		Assert.False(getClass.getHierarchy.questListPack.activeSelf);
		Assert.True(getClass.getHierarchy.foodListPack.activeSelf);
		// Opening the food list raises the heart frame and shows the quest's first well-sell icon.
		Assert.True(hearts.heartAreaFrame.transform.localPosition.y > heartFrameY);
		Assert.Same(FoodStuffKit.getIconSprite(third.wellSellList[0]), flm.wellSellIcon_01.sprite);
		Assert.Equal(EventManager.PageType.FoodList, getClass.eventManager.nowPage);
	}

	[Fact]
	public void DraggingStockFoodsIntoSlotsTakesThemPagesTheStockAndRingsTheWellSellOnes() {
		open();
		chooseQuest(2);	// well sell: Maguro, Ikura, YariIka, Tamago, NormalDonut
		Assert.Contains("sound putSE01", dragStock(1, 1));
		Assert.Contains("sound putSE01", dragStock(2, 2));
		Assert.Equal(name(Food.Maguro), text(flm.takeFoodNameText_01));
		Assert.Equal("x2", text(flm.takeFoodNumberText_02));
		Assert.Same(FoodStuffKit.getIconSprite(Food.Sake), flm.takeFoodImage_02.sprite);
		// The rings follow the quest's well-sell list, not the slots. Ring 01 lights for Maguro,
		// and ring 02 stays off while YariIka is untaken. Later, ring 05 lights for NormalDonut
		// and ring 01 goes off once Maguro is replaced.
		Assert.True(flm.wellSellRing_01.activeSelf);
		Assert.False(flm.wellSellRing_02.activeSelf);
		// the dragged item is back in its place
		Assert.Equal(new Vector3(x(1), 400, 0), flm.stockFoodTriggerImage_01.transform.position);

		// a drop on a taken slot puts the new food there
		Assert.Contains("sound putSE01", dragStock(4, 2));
		Assert.Equal(name(Food.Ikura), text(flm.takeFoodNameText_02));

		// 7 foods, 5 shown: two pages on, then no more
		Host.Run("tap foodListManagerObject touchDown_Next");
		Host.Run("tap foodListManagerObject touchDown_Next");
		Assert.Contains("sound ngSE01", Host.Run("tap foodListManagerObject touchDown_Next"));
		Assert.Equal(name(Food.Katsuo), text(flm.stockFoodNameText_01));
		Assert.Equal(name(Food.NormalDonut), text(flm.stockFoodNameText_05));
		Assert.Contains("sound putSE01", dragStock(5, 1));
		Assert.Equal(name(Food.NormalDonut), text(flm.takeFoodNameText_01));
		Assert.False(flm.wellSellRing_01.activeSelf);
		Assert.True(flm.wellSellRing_05.activeSelf);
		Host.Run("tap foodListManagerObject touchDown_Back");
		Host.Run("tap foodListManagerObject touchDown_Back");
		Assert.Contains("sound ngSE01", Host.Run("tap foodListManagerObject touchDown_Back"));
		Assert.Equal(name(Food.Maguro), text(flm.stockFoodNameText_01));
	}

	[Fact]
	public void ALockedSlotOrAFoodAlreadyTakenIsRefused() {
		// Slot level 3 leaves slot 4 locked, so a drop there is refused and the slots stay as they
		// were.
		open(() => UserData.foodSlotLevel = 3);
		chooseQuest(1);
		Assert.Same(flm.lockSprite, flm.takeFoodImage_04.sprite);
		Assert.Contains("sound ngSE01", dragStock(1, 4));
		Assert.Same(flm.noneFoodSprite, flm.takeFoodImage_01.sprite);
		Assert.Same(flm.lockSprite, flm.takeFoodImage_04.sprite);

		Assert.Contains("sound putSE01", dragStock(1, 3));	// the third slot is open at level 3: taken as the first
		// Maguro is already taken, so a second drop of it is refused and slot 2 stays empty.
		Assert.Contains("sound ngSE01", dragStock(1, 2));
		Assert.Same(flm.noneFoodSprite, flm.takeFoodImage_02.sprite);
		Assert.Equal(name(Food.Maguro), text(flm.takeFoodNameText_01));
		// and the screen takes the next finger
		Assert.Contains("sound putSE01", dragStock(2, 2));
	}

	[Fact]
	public void ALongPressOnATakenFoodAndYesRemovesIt() {
		open(() => UserData.takeFoodList_01 = new List<Food> { Food.Maguro, Food.Sake });
		chooseQuest(1);
		// a short press asks nothing
		Host.Run("hold " + x(1) + " 800 0.5 tap foodListManagerObject touchDown_TakeFood takeFoodImage_01");
		Host.wait(0.5f);
		Assert.False(frame.askRemoveTakeFoodPack.activeSelf);
		Assert.True(getClass.eventManager.isTouchActive_MainScreen);

		// A 2.5 s hold asks. YES removes Maguro from slot 1, Sake moves up, and slot 2 empties.
		Host.Run("hold " + x(1) + " 800 2.5 tap foodListManagerObject touchDown_TakeFood takeFoodImage_01");
		Host.wait(0.5f);
		Assert.True(frame.askRemoveTakeFoodPack.activeSelf);
		Host.Run("tap textFrameManagerObject touchDown_AskRemoveTakeFood_YES");
		Host.wait(0.5f);
		Assert.False(frame.askRemoveTakeFoodPack.activeSelf);
		Assert.Equal(name(Food.Sake), text(flm.takeFoodNameText_01));
		Assert.Same(flm.noneFoodSprite, flm.takeFoodImage_02.sprite);
		Assert.True(getClass.eventManager.isTouchActive_MainScreen);
	}

	[Fact]
	public void StartWithTakenFoodsSavesThemAndYesTakesAHeartAndOpensTheShop() {
		open();
		chooseQuest(1);
		// Maguro goes to slot 1 and Katsuo, from place 3, to slot 2. Removing slot 1 then moves
		// Katsuo to the front.
		dragStock(1, 1);
		dragStock(3, 2);
		Host.Run("hold " + x(1) + " 800 2.5 tap foodListManagerObject touchDown_TakeFood takeFoodImage_01");
		Host.wait(0.5f);
		Host.Run("tap textFrameManagerObject touchDown_AskRemoveTakeFood_YES");
		Host.wait(0.5f);

		Host.Run("tap foodListManagerObject touchDown_START");
		Host.wait(0.5f);
		// START saves the taken foods before its question is answered. YES spends one of the 4
		// hearts and stamps the loss time with now.
		Assert.True(frame.askStartGamePack.activeSelf);
		Assert.Equal(new List<Food> { Food.Katsuo }, UserData.takeFoodList_01);
		Host.Run("tap textFrameManagerObject touchDown_AskStartGame_YES");
		Host.wait(2f);
		Assert.Equal("Sales", SceneManager.GetActiveScene().name);
		Assert.Equal(3, UserData.activeRedHeartNumber);
		Assert.True((DateTime.Now - UserData.firstLostTimeOfRedHeart).TotalMinutes < 1);
	}

	[Fact]
	public void StartWithNoTakenFoodInStockShowsTheNoFoodPack() {
		// nothing taken
		open();
		chooseQuest(1);
		Host.Run("tap foodListManagerObject touchDown_START");
		Host.wait(0.5f);
		Assert.True(frame.noneTakeFoodPack.activeSelf);
		Assert.False(frame.askStartGamePack.activeSelf);

		// taken, but none left in stock
		open(() => {
			// A taken food with zero stock counts as nothing taken. The same pack opens, and
			// closing it keeps all 4 hearts and the scene.
			UserData.stockFoodDict = new Dictionary<Food, int> { { Food.Maguro, 0 }, { Food.Sake, 2 } };
			UserData.takeFoodList_01 = new List<Food> { Food.Maguro };
		});
		chooseQuest(1);
		Host.Run("tap foodListManagerObject touchDown_START");
		Host.wait(0.5f);
		Assert.True(frame.noneTakeFoodPack.activeSelf);
		Host.Run("tap textFrameManagerObject touchDown_NoneTakeFood_CLOSE");
		Host.wait(0.5f);
		Assert.False(frame.noneTakeFoodPack.activeSelf);
		Assert.Equal(4, UserData.activeRedHeartNumber);
		Assert.Equal("OpenUp", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void WithNoHeartsTheVideoPromptRefillsThemToFour() {
		open(() => { UserData.activeRedHeartNumber = 0; UserData.firstLostTimeOfRedHeart = DateTime.Now.AddMinutes(-5); });
		// With 0 hearts the video prompt opens with the scene, and choosing a quest brings it back
		// instead of the food list.
		GameObject ask = Host.find("askPlayMaioParts").GetComponent<TextWindowParts>().windowPack;
		Assert.True(ask.activeSelf);
		// no quest without a heart: the prompt again
		Host.Run("tap askPlayMaioParts touchDown_Close");
		chooseQuest(1);
		Assert.True(ask.activeSelf);
		Assert.False(getClass.getHierarchy.foodListPack.activeSelf);

		// Playing refills to 4, turns heart_01 red and shows the thanks window. After it closes,
		// the quest opens.
		Host.Run("tap movieAdsManager touchDown_Play");
		Assert.Equal(4, UserData.activeRedHeartNumber);
		Assert.Equal(4, hearts.activeHeartNumber);
		Assert.Same(hearts.heartSpriteOfRed, hearts.heart_01.sprite);
		Assert.True(getClass.movieAdsManager.thanksForWatchingParts.windowPack.activeSelf);
		Host.Run("tap thanksForWatchingParts touchDown_Close");
		chooseQuest(1);
		Assert.True(getClass.getHierarchy.foodListPack.activeSelf);
	}

	[Fact]
	public void HelpPagesTurnAndBackLeadsToTheQuestListThenTheMainMenu() {
		open();
		Host.Run("tap questListManagerObject touchDown_HELP");
		Host.wait(0.5f);
		Assert.True(frame.htp_PageA01Pack.activeSelf);
		// A03_BACK returns to page 2, so A02_NEXT is needed again before A03_OK closes the frame.
		foreach (string page in new[] { "A01_NEXT", "A02_NEXT", "A03_BACK", "A02_NEXT", "A03_OK" }) {
			Host.Run("tap textFrameManagerObject touchDown_HTP_Page" + page);
			Host.wait(0.5f);
		}
		Assert.False(frame.htp_PageA03Pack.activeSelf);
		Assert.False(frame.textFrame_L.activeSelf);

		chooseQuest(1);
		Host.Run("tap foodListManagerObject touchDown_HELP");
		Host.wait(0.5f);
		Assert.True(frame.htp_PageB01Pack.activeSelf);
		Host.Run("tap textFrameManagerObject touchDown_HTP_PageB01_NEXT");
		Host.wait(0.5f);
		Assert.True(frame.htp_PageB02Pack.activeSelf);
		Host.Run("tap textFrameManagerObject touchDown_HTP_PageB02_OK");
		Host.wait(0.5f);

		float heartFrameY = hearts.heartAreaFrame.transform.localPosition.y;
		// BACK from the food list lowers the heart frame and returns to the quest list. BACK there
		// leaves for MainMenu within the 2 s wait.
		Host.Run("tap foodListManagerObject touchDown_BACK");
		Host.wait(0.5f);
		Assert.False(getClass.getHierarchy.foodListPack.activeSelf);
		Assert.True(getClass.getHierarchy.questListPack.activeSelf);
		Assert.True(hearts.heartAreaFrame.transform.localPosition.y < heartFrameY);
		Assert.Equal(EventManager.PageType.QuestList, getClass.eventManager.nowPage);

		Host.Run("tap questListManagerObject touchDown_BACK");
		Host.wait(2f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}
}
