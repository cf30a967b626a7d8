/*
 * Tests of the OtherShop scene, where a visitor enters another player's shop and clears its
 * dishes. visit() plays both sides against one shared server folder: the owner's names and layout
 * are saved and the owner's login id is kept, then a second player starts in a fresh data folder
 * and comeIn() fetches the owner and loads the scene. The fields ownerId and ownerData outlive
 * visit(), so a test can re-enter with comeIn() or restart as the owner. Every folder made by
 * temp() is recorded and deleted in Dispose. clearAll() and seedAdOffer() set up the clean-up
 * success pack for the tests that follow it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DecoKit = buildStore.DecoKit;
using CharaKit = buildStore.CharaKit;
using otherShop;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test and calls Dispose after it, so the folders list and
/// the owner fields belong to one test only.
/// </summary>
public class OtherShopTests : System.IDisposable {
	/// <summary>
	/// ownerId is read after the owner's first server save and before logout; ownerData is the
	/// owner's data folder, which the message test restarts in to read its inbox.
	/// </summary>
	string ownerId, ownerData;
	/// <summary>
	/// Read on each access, so it returns whatever GetClass.self holds at that moment, including
	/// after a scene reload.
	/// </summary>
	GetClass gc { get { return GetClass.self; } }
	readonly List<string> folders = new List<string>();

	public void Dispose() {
		// NCMBSettings is reached through its class name, so ServerFolder is static; resetting it
		// stops this test's server folder from carrying over into the next test.
		NCMB.NCMBSettings.ServerFolder = null;
		foreach (string d in folders) Directory.Delete(d, true);
	}

	string temp() {
		// The GUID in "N" format is 32 hex digits with no hyphens, so each call gets a folder name
		// of its own.
		string d = Path.Combine(Path.GetTempPath(), "othershop-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(d);
		folders.Add(d);
		return d;
	}

	// A second player saves a shop of two tables to the server; the visitor fetches it as GoingOut does and comes in.
	void visit(bool firstTime = false) {
		// Both players start under this one server folder, which is how the visitor can later
		// fetch what the owner saved.
		NCMB.NCMBSettings.ServerFolder = temp();
		ownerData = temp();
		Host.Start(ownerData, "Title");
		UserData.myNickNameForOnline = "Owner";
		UserData.myShopNameForOnline = "SushiOwner";
		// Two chair-and-table pairs, at (3,1)/(3,2) and (4,5)/(3,5); the tests expect one
		// blank-dish balloon per table, so the dish count starts at "2".
		UserData.decoLayoutList = new List<DecoKit.DecoData> {
			new DecoKit.DecoData { type = DecoKit.DecoType.Chair_01_01_01, x = 3, z = 1, angle = 270 },
			new DecoKit.DecoData { type = DecoKit.DecoType.Table_01_01_01, x = 3, z = 2, angle = 270 },
			new DecoKit.DecoData { type = DecoKit.DecoType.Chair_01_01_01, x = 4, z = 5, angle = 180 },
			new DecoKit.DecoData { type = DecoKit.DecoType.Table_01_01_01, x = 3, z = 5, angle = 180 },
		};
		UserData.charaLayoutList = new List<CharaKit.CharaData> { new CharaKit.CharaData { type = CharaKit.CharaType._01_Jackie_01_Apron, x = 1, z = 5 } };
		// Each server call is followed by OnlineTests.answered() before its result is used; here
		// the owner's layout and names are saved and the login id becomes readable.
		NCMB_Kit.updateRankingData();
		OnlineTests.answered();
		ownerId = UserData.loginID;
		NCMB_Kit.logout();

		// The visitor gets a data folder of its own but keeps the shared server folder.
		Host.Start(temp(), "Title");
		UserData.myNickNameForOnline = "Visitor";
		// firstTime decides whether the how-to pages open on entering; the first test then checks
		// that the visit clears this flag.
		UserData.isFirstPlay_OtherShop = firstTime;
		NCMB_Kit.updateRankingData();
		OnlineTests.answered();
		comeIn();
	}

	void comeIn() {
		// Can be called again without visit() to re-enter the same owner's shop, as clearAll and
		// several tests do.
		NCMB_Kit.getUserClass(ownerId);
		OnlineTests.answered();
		Host.Run("load OtherShop");
		Host.wait(4);
	}

	/// <summary>
	/// The blank-dish balloon of the i-th active table, in the order the table set manager lists
	/// them.
	/// </summary>
	GameObject balloon(int i) { return gc.tableSetManager.activeTableList[i].balloonOfBlankDish3D; }

	void touchBalloon(int i) {
		// Converts the balloon's world position to screen pixels; touchFrames with the same start
		// and end point and a zero argument acts as a tap there.
		Vector3 p = Camera.main.WorldToScreenPoint(balloon(i).transform.position);
		Host.touchFrames(p.x, p.y, p.x, p.y, 0);
	}

	void clearAll() {
		// The level is set before re-entering. The loop below allows one second per balloon and
		// the tests read points right after clearAll, so each clear has to finish within that
		// second.
		UserData.putAwayLevel = 6;
		comeIn();
		// Balloons are tapped one at a time, since a tap is refused while another dish is being
		// cleared.
		for (int i = 0; i < gc.tableSetManager.activeTableList.Count; i++) { touchBalloon(i); Host.wait(1); }
	}

	// the one-in-five draw of the success pack's NEXT
	static void seedAdOffer(bool offer) {
		int seed = 0;
		// Range(0, 5) on ints returns 0 to 4, so a 0 is the one-in-five case. Seeds are tried from
		// 1 upward until the first draw matches the wanted offer.
		do Random.InitState(++seed); while ((Random.Range(0, 5) == 0) != offer);
		// Re-seeding with the found seed makes the game's next draw repeat the value that was just
		// checked.
		Random.InitState(seed);
	}

	/// <summary>
	/// The label that shows how many blank dishes are left; it goes from "2" down to "0" as tables
	/// are cleared.
	/// </summary>
	string dishText { get { return Host.find("subAreaFrame/sa_DishNumber").GetComponent<Text>().text; } }

	[Fact]
	public void TheShopIsBuiltFromTheOwnersLayoutWithItsBannerAndTheHowToPagesTheFirstTime() {
		visit(firstTime: true);
		Assert.Equal("Owner", gc.getHierarchy.pt_nickNameText.text);
		Assert.Equal("SushiOwner", gc.getHierarchy.pt_shopNameText.text);
		// Decos come back in the owner's layout order, compared by their x,z positions.
		Assert.Equal(new[] { "3,1", "3,2", "4,5", "3,5" }, gc.decoKit.itemList.Select(g => g.transform.localPosition.x + "," + g.transform.localPosition.z));
		Assert.Equal(new Vector3(1, 0, 5), gc.charaKit.itemList.Single().transform.localPosition);
		Assert.Equal(3, gc.railKit.ObjectsForAttachParts.transform.childCount);
		Assert.Equal("2", dishText);
		Assert.True(balloon(0).activeInHierarchy && balloon(1).activeInHierarchy);
		Assert.False(gc.getHierarchy.profileTitlePack.activeSelf);
		// On a first visit the how-to page and its frame are up, and 3D touches stay off until the
		// pages are closed.
		Assert.True(gc.textFrameManager.htp_PageA01Pack.activeSelf && gc.textFrameManager.textFrame_L.activeSelf);
		Assert.False(gc.eventManager.isTouchActive_3dParts);
		Assert.False(UserData.isFirstPlay_OtherShop);

		// The flag is now false, so re-entering opens no pages and both kinds of touch are on at
		// once.
		comeIn();
		Assert.False(gc.textFrameManager.htp_PageA01Pack.activeSelf);
		Assert.False(gc.textFrameManager.textFrame_L.activeSelf || gc.textFrameManager.blackBackPanelForTF.activeSelf);	// no empty frame on a later visit
		Assert.True(gc.eventManager.isTouchActive_MainScreen && gc.eventManager.isTouchActive_3dParts);
	}

	[Fact]
	public void TheConveyorCarriesDishesAlongTheRails() {
		visit();
		FoodRailManager rail = gc.foodRailManager;
		Assert.Equal(3 + 3, rail.foodDict.Count);
		// one dish from its F piece to its E piece, where it goes down and waits again
		FoodData dish = rail.foodDict[rail.carryingFoodIdList.Last()].GetComponent<FoodData>();
		var last = new Dictionary<int, Vector3>();
		// At most 100 steps of 0.1 seconds, so about ten seconds; the loop stops early once the
		// dish is no longer carried.
		for (int i = 0; i < 100 && rail.carryingFoodIdList.Contains(dish.id); i++) {
			// Keeps the last position seen at each rail-point index, so each entry holds where the
			// dish was just before it moved on.
			last[dish.nowIndexOfRailPointList] = dish.transform.localPosition;
			// While the dish is at rail point 0 or 1, that point records it as its rider.
			if (dish.nowIndexOfRailPointList < 2) Assert.Equal(dish.id, rail.railDataList[dish.nowIndexOfRailPointList].rideFoodId);
			Host.wait(0.1f);
		}
		Assert.Equal(new[] { 0, 1, 2 }, last.Keys);
		// Each recorded point lies within 0.1 of (2, y, k+1), height ignored; for example, index 1
		// has to sit near x=2, z=2.
		for (int k = 0; k < 3; k++) Assert.InRange((last[k] - new Vector3(2, last[k].y, k + 1)).magnitude, 0, 0.1f);
		// Once it has left the rails, the dish is in the waiting list and hidden.
		Assert.Contains(dish.id, rail.waitingFoodIdList);
		Assert.False(dish.gameObject.activeSelf);
	}

	[Fact]
	public void TappingABalloonClearsItsDishAfterThePutAwayTimeAndAllClearedGivesFriendshipPoints() {
		visit();
		GameObject gauge = gc.getHierarchy.putAwayGauge;
		Assert.False(gauge.activeInHierarchy);
		touchBalloon(0);
		Assert.True(gc.eventManager.isPlayingPutAway);
		Host.wait(2);	// level 1: three seconds
		Assert.True(balloon(0).activeSelf && gauge.activeInHierarchy);
		// Two seconds into the three-second clear gives about 2/3, which is about 0.67, inside 0.6
		// to 0.75.
		Assert.InRange(gc.getHierarchy.putAwayGauge.GetComponent<Image>().fillAmount, 0.6f, 0.75f);
		touchBalloon(1);	// refused while one is being cleared
		// 2 + 1.2 = 3.2 seconds, past the three-second clear, so balloon 0 and the gauge are gone.
		Host.wait(1.2f);
		Assert.False(balloon(0).activeSelf || gauge.activeInHierarchy);
		Assert.True(balloon(1).activeSelf);
		Assert.Equal("1", dishText);
		// Points are given only when every table is cleared, not one by one.
		Assert.Equal(0, UserData.stockFriendshipPoint);
		touchBalloon(0);	// an emptied table: nothing
		Assert.False(gc.eventManager.isPlayingPutAway);

		touchBalloon(1);
		// 3.5 seconds covers the three-second clear of the last table; all cleared in a shop that
		// is not a friend's gives 30.
		Host.wait(3.5f);
		Assert.Equal("0", dishText);
		Assert.Equal(30, UserData.stockFriendshipPoint);
		Assert.True(gc.textFrameManager.cleanUpSuccessPack.activeSelf);
		Assert.Equal("30", gc.textFrameManager.cus_GetPointText.text);

		// a friend's shop: 50 the first time of the day, 30 after
		UserData.friendDict = new Dictionary<string, string> { { ownerId, "Owner" } };
		clearAll();
		// 30 + 50 = 80 for the first friend visit of the day.
		Assert.Equal(80, UserData.stockFriendshipPoint);
		clearAll();
		// 80 + 30 = 110 for the second; the owner is recorded once in today's list.
		Assert.Equal(110, UserData.stockFriendshipPoint);
		Assert.Equal(new[] { ownerId }, UserData.recordListOfGoFriendsShopOnToday);
	}

	[Fact]
	public void TheSuccessPackSometimesOffersTheAdBonusWhoseClickGives100Points() {
		visit();
		clearAll();
		// Seeded just before NEXT so that tap's draw offers the ad bonus.
		seedAdOffer(true);
		Host.tap("textFrameManagerObject", "touchDown_CleanUpSuccess_NEXT");
		Host.wait(0.5f);
		Assert.True(gc.textFrameManager.askDisplayAdsBonusPack.activeSelf);
		Host.tap("textFrameManagerObject", "touchDown_AskDisplayAdsBonus_YES");
		Host.wait(1);
		Assert.True(gc.adsBonusManager.adsBonusPack.activeSelf);
		// The spot id is the third space-separated word of the last ad-log line that reports a
		// show.
		string spot = AdsLog.lines.Last(l => l.Contains("i-mobile show")).Split(' ')[2];
		// the thank-you note: none before the click, after it the player's language only
		Assert.False(gc.adsBonusManager.presentImage.activeSelf || gc.adsBonusManager.thankYouSubPack_JP.activeSelf || gc.adsBonusManager.thankYouSubPack_EN.activeSelf);
		Host.Run("click " + spot);
		// 30 from clearing plus 100 from the click gives 130.
		Assert.Equal(130, UserData.stockFriendshipPoint);
		Assert.True(gc.adsBonusManager.presentImage.activeSelf && gc.adsBonusManager.thankYouSubPack_JP.activeSelf);
		Assert.False(gc.adsBonusManager.thankYouSubPack_EN.activeSelf);
		Host.tap("adsBonusManagerObject", "touchDown_Back");
		// Back from the ad bonus pack returns to the menu pack.
		Assert.True(gc.menuManager.menuPack.activeSelf);
		Assert.False(gc.adsBonusManager.adsBonusPack.activeSelf);

		// offline: never offered
		clearAll();
		// The network is cut after clearAll and before NEXT, so the draw is seeded to offer yet
		// the offer is not shown.
		Host.Run("net off");
		seedAdOffer(true);
		Host.tap("textFrameManagerObject", "touchDown_CleanUpSuccess_NEXT");
		Host.wait(0.5f);
		Host.Run("net on");
		Assert.False(gc.textFrameManager.askDisplayAdsBonusPack.activeSelf);
		Assert.True(gc.menuManager.menuPack.activeSelf);
	}

	[Fact]
	public void TheMenuAddsTheOwnerAsAFriendAtMostTwenty() {
		visit();
		// The owner's face icon appears only once BACK has opened the menu.
		Assert.False(gc.menuManager.faceIconImage.gameObject.activeInHierarchy);
		Host.tap("eventManagerObject", "touchDown_BACK");
		Assert.True(gc.menuManager.firstSubPack.activeInHierarchy && gc.menuManager.f_sendMessageBtn.activeInHierarchy && gc.menuManager.faceIconImage.gameObject.activeInHierarchy);
		// The menu shows the very sprite that FaceIconKit returns for the fetched owner's face
		// icon name.
		Assert.Same(FaceIconKit.getSprite(NCMB_Kit.memorizeUserClass.faceIconName), gc.menuManager.faceIconImage.sprite);
		Host.tap("menuManagerObject", "touchDown_AddFriendsList_OfFirst");
		Host.wait(0.5f);
		Assert.True(gc.textFrameManager.becameFriendPack.activeSelf);
		// The owner is stored under the login id with the owner's nickname.
		Assert.Equal("Owner", UserData.friendDict[ownerId]);
		Host.tap("textFrameManagerObject", "touchDown_BecameFriend_CLOSE");
		Host.wait(0.5f);
		// Adding the same owner again opens the already-friend pack instead.
		Host.tap("menuManagerObject", "touchDown_AddFriendsList_OfFirst");
		Host.wait(0.5f);
		Assert.True(gc.textFrameManager.alreadyFriendPack.activeSelf);
		Host.tap("textFrameManagerObject", "touchDown_AlreadyFriend_CLOSE");
		Host.wait(0.5f);

		// Assigning twenty other friends replaces the whole dictionary, the owner included; a
		// twenty-first is refused with the limit pack.
		UserData.friendDict = Enumerable.Range(0, 20).ToDictionary(i => "id" + i, i => "name" + i);
		Host.tap("menuManagerObject", "touchDown_AddFriendsList_OfFirst");
		Host.wait(0.5f);
		Assert.True(gc.textFrameManager.friendListLimitPack.activeSelf);
		Assert.False(UserData.friendDict.ContainsKey(ownerId));
	}

	[Fact]
	public void AMessageIsCheckedThenSentToTheOwnerWhoseNextRankingRefreshShowsIt() {
		visit();
		Host.tap("eventManagerObject", "touchDown_BACK");
		Host.tap("menuManagerObject", "touchDown_SendMessage_OfFirst");
		Host.wait(0.3f);
		MenuManager menu = gc.menuManager;
		Assert.True(menu.messageSubPack.activeSelf);
		// Each text is checked directly: the send button stays hidden for all three, and the error
		// shows only for non-empty text, so "" shows none and the other two show it.
		foreach (string refused in new[] { "", "you shit", "こんにちは" }) {
			menu.m_inputField.text = refused;
			menu.checkWordOfMessage(refused);
			Assert.False(menu.m_sendBtn.activeSelf);
			Assert.Equal(refused != "", menu.m_ErrorText.activeSelf);
		}
		// The accepted text goes through the Host commands, as a player's typing would.
		Host.Run("set m_inputField text Nice shop!");
		Host.tap("menuManagerObject", "checkWordOfMessage", "x");
		Assert.True(menu.m_sendBtn.activeSelf && !menu.m_ErrorText.activeSelf);

		// offline: the failure pack, nothing sent
		Host.Run("net off");
		// Offline the send goes as far as the confirm; YES then brings up the not-connected pack
		// and nothing is stored.
		Host.tap("menuManagerObject", "touchDown_SEND_OfMessage");
		Host.wait(0.5f);
		Host.tap("textFrameManagerObject", "touchDown_AskSendMessage_YES");
		Host.wait(1);
		Assert.True(gc.textFrameManager.notConnectServerPack.activeSelf);
		Host.Run("net on");
		Host.tap("textFrameManagerObject", "touchDown_NotConnectServer_CLOSE");
		Host.wait(0.5f);

		Host.tap("menuManagerObject", "touchDown_SEND_OfMessage");
		Host.wait(0.5f);
		Host.tap("textFrameManagerObject", "touchDown_AskSendMessage_YES");
		Host.wait(1);
		Assert.True(gc.textFrameManager.sendMessagePack.activeSelf);
		Assert.True(gc.textFrameManager.textFrame_L.activeSelf && gc.textFrameManager.blackBackPanelForTF.activeSelf);	// the note inside its frame
		// After one message the menu's send button is hidden.
		Assert.False(menu.f_sendMessageBtn.activeSelf);
		Assert.True(menu.firstSubPack.activeSelf && !menu.messageSubPack.activeSelf);

		// The owner's saved folder is started again; the next ranking refresh brings down exactly
		// one message, from the visitor.
		NCMB_Kit.logout();
		Host.Start(ownerData, "Title");
		NCMB_Kit.updateRankingData();
		OnlineTests.answered();
		var mail = UserData.messageBox.Single();
		Assert.Equal(("Visitor", "Nice shop!"), (mail.nickName, mail.mainText));
	}

	[Fact]
	public void LeavingAsksToGiveUpUntilAllDishesAreCleared() {
		visit();
		Host.tap("eventManagerObject", "touchDown_BACK");
		// While dishes remain, Return asks whether to give up; CANCEL keeps the player in
		// OtherShop.
		Host.tap("menuManagerObject", "touchDown_Return_OfFirst");
		Host.wait(0.5f);
		Assert.True(gc.textFrameManager.askGiveUpPack.activeSelf);
		Host.tap("textFrameManagerObject", "touchDown_AskGiveUp_CANCEL");
		Host.wait(0.5f);
		Assert.Equal("OtherShop", SceneManager.GetActiveScene().name);
		Host.tap("menuManagerObject", "touchDown_Return_OfFirst");
		Host.wait(0.5f);
		Host.tap("textFrameManagerObject", "touchDown_AskGiveUp_OK");
		Host.wait(1.5f);
		Assert.Equal("GoingOut", SceneManager.GetActiveScene().name);

		// clearAll re-enters the shop from GoingOut and clears every table.
		clearAll();
		// Seeded so NEXT draws no ad offer and goes straight to the menu.
		seedAdOffer(false);
		Host.tap("textFrameManagerObject", "touchDown_CleanUpSuccess_NEXT");
		Host.wait(0.5f);
		// With every dish cleared, Return leaves without asking.
		Host.tap("menuManagerObject", "touchDown_Return_OfFirst");
		Host.wait(1.5f);
		Assert.Equal("GoingOut", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void HelpShowsTheHowToPagesButNotWhileADishIsBeingCleared() {
		visit();
		Host.tap("eventManagerObject", "touchDown_HELP");
		Host.wait(0.5f);
		Assert.True(gc.textFrameManager.htp_PageA01Pack.activeSelf && gc.textFrameManager.textFrame_L.activeSelf);
		Assert.False(gc.eventManager.isTouchActive_3dParts);
		// A01 NEXT, A02 BACK, A01 NEXT and A02 NEXT end on page A03.
		foreach (string page in new[] { "PageA01_NEXT", "PageA02_BACK", "PageA01_NEXT", "PageA02_NEXT" }) { Host.tap("textFrameManagerObject", "touchDown_HTP_" + page); Host.wait(0.3f); }
		Assert.True(gc.textFrameManager.htp_PageA03Pack.activeSelf);
		Host.tap("textFrameManagerObject", "touchDown_HTP_PageA03_OK");
		Host.wait(0.5f);
		Assert.False(gc.textFrameManager.htp_PageA03Pack.activeSelf);
		Assert.True(gc.eventManager.isTouchActive_3dParts && gc.eventManager.isTouchActive_MainScreen);

		// Touching a balloon starts a clear; HELP is then ignored and no page opens.
		touchBalloon(0);
		Host.tap("eventManagerObject", "touchDown_HELP");
		Host.wait(0.5f);
		Assert.False(gc.textFrameManager.htp_PageA01Pack.activeSelf);
	}
}
