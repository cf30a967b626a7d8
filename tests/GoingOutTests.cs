/*
 * Drives the GoingOut scene end to end through a scripted engine host, as players would, and
 * checks each result against the saved player data (UserData) and the visible UI. Each test gets
 * its own empty NCMB server folder from the constructor, and every player gets a private save
 * folder from folder(). A player is started or restarted with open(), so a test with two players
 * switches between their folders. Every UserData read or write applies to whichever player was
 * started last, and register() and sendMessage() act as that player too. Dispose clears the server
 * setting and deletes every folder handed out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using goingOut;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test and disposes it afterwards, so the server folder set
/// in the constructor is never shared between tests.
/// </summary>
public class GoingOutTests : IDisposable {
	/// <summary>
	/// Every path handed out by folder(), so Dispose can delete them all.
	/// </summary>
	readonly List<string> folders = new List<string>();

	public GoingOutTests() {
		// A fresh server folder for each test: players registered in one test cannot show up in
		// another test's rankings or lookups.
		NCMB.NCMBSettings.ServerFolder = folder();
	}

	/// <summary>
	/// The server setting is cleared before deletion, and only folders that were actually created
	/// are deleted; a path handed out but never written is skipped by the Directory.Exists check.
	/// </summary>
	public void Dispose() {
		NCMB.NCMBSettings.ServerFolder = null;
		foreach (string f in folders) if (Directory.Exists(f)) Directory.Delete(f, true);
	}

	string folder() {
		// The GUID in "N" format is 32 hex digits with no dashes, so names never collide. The
		// folder is only named and recorded here, not created.
		string f = Path.Combine(Path.GetTempPath(), "goingout-" + Guid.NewGuid().ToString("N"));
		folders.Add(f);
		return f;
	}

	/// <summary>
	/// Both shorthands read GetClass.self on every access instead of keeping it.
	/// </summary>
	static GetClass gc { get { return GetClass.self; } }
	static TextFrameManager tf { get { return GetClass.self.textFrameManager; } }
	/// <summary>
	/// Each tap is followed by 0.6 s of scene time, and the asserts right after a tap depend on
	/// that wait.
	/// </summary>
	static void tap(string obj, string method, params string[] args) { Host.tap(obj, method, args); Host.wait(0.6f); }
	/// <summary>
	/// activeInHierarchy, so an object inside a hidden pack counts as hidden even when its own flag
	/// is on. Where only the object's own flag matters, the tests read activeSelf instead.
	/// </summary>
	static bool shown(GameObject go) { return go.activeInHierarchy; }
	static string text(string name) { return Host.find(name).GetComponent<Text>().text; }

	/// <summary>A player's app started again in the GoingOut scene.</summary>
	static void open(string data, params string[] settings) {
		// The data folder becomes the player's saved data, and settings such as "net off" set up
		// the start. The one-second wait lets the scene's startup work finish before any assert.
		Host.Start(data, "GoingOut", settings);
		Host.wait(1f);
	}

	/// <summary>A player without an NCMB id: the how-to pages, a nickname, a shop name; gives the new id.</summary>
	string register(string data, string nick, string shop) {
		// The walk-through needs an unregistered player, so data should be an unused folder. The
		// empty string passed to each word check matches what the input field's callback sends.
		open(data);
		tap("textFrameManagerObject", "touchDown_HowToPlay01_NEXT");
		tap("textFrameManagerObject", "touchDown_HowToPlay02_NEXT");
		tap("textFrameManagerObject", "touchDown_HowToPlay03_NEXT");
		Host.Run("set mnn_InputField text " + nick);
		tap("textFrameManagerObject", "checkWordOfNickNameForMaking", "");
		tap("textFrameManagerObject", "touchDown_MakeNickName_DECIDE");
		Host.Run("set msn_InputField text " + shop);
		tap("textFrameManagerObject", "checkWordOfShopNameForMaking", "");
		tap("textFrameManagerObject", "touchDown_MakeShopName_DECIDE");
		// An extra half second after the shop name is decided, before the new id is read.
		Host.wait(0.5f);
		// loginID belongs to the player started last, so callers keep the returned value before
		// they start another player.
		return UserData.loginID;
	}

	/// <summary>An hour later: the saved ranking is old, so the next start refreshes it.</summary>
	static void anHourLater(string data) {
		// The key is removed from that player's own folder. Without a last-load time, the next
		// open() of that folder reloads the ranking and, with it, the messages and visits.
		PlayerPrefs.UseFolder(data);
		PlayerPrefs.DeleteKey("lastLoadTimeOfRanking");
	}

	/// <summary>The visiting player B sends a message from OtherShop's menu (what its Send button calls).</summary>
	static void sendMessage(string toID, string message) {
		// The message is sent as whichever player was started last. answered() waits for the
		// server call before its result is checked.
		NCMB_Kit.sendMessage(toID, message);
		OnlineTests.answered();
		Assert.Equal(NCMB_Kit.ResultType.Completion, NCMB_Kit.result);
	}

	[Fact]
	public void NewPlayerReadsTheHowToMakesNamesAndIsRegistered() {
		open(folder());
		Assert.True(shown(tf.htp_Page01Pack));
		tap("textFrameManagerObject", "touchDown_HowToPlay01_NEXT");
		tap("textFrameManagerObject", "touchDown_HowToPlay02_NEXT");
		tap("textFrameManagerObject", "touchDown_HowToPlay03_NEXT");
		Assert.True(shown(tf.makeNickNamePack));
		// One word with a refused English word and one with multibyte characters. Each shows the
		// NG text and keeps the decide button hidden.
		foreach (string refused in new[] { "BigShit", "アリス" }) {
			Host.Run("set mnn_InputField text " + refused);
			tap("textFrameManagerObject", "checkWordOfNickNameForMaking", "");
			Assert.True(shown(tf.mnn_NgText));
			Assert.False(shown(tf.mnn_DecideBtn));
		}
		Host.Run("set mnn_InputField text Alice");
		tap("textFrameManagerObject", "checkWordOfNickNameForMaking", "");
		Assert.True(shown(tf.mnn_DecideBtn));
		tap("textFrameManagerObject", "touchDown_MakeNickName_DECIDE");
		Host.Run("set msn_InputField text AliceSushi");
		tap("textFrameManagerObject", "checkWordOfShopNameForMaking", "");
		tap("textFrameManagerObject", "touchDown_MakeShopName_DECIDE");
		Host.wait(0.5f);

		// As the only registered player, Alice gets an 11-character id and is rank 1 in a one-row
		// ranking that has just been loaded.
		Assert.True(UserData.isHaveID_OfNCMB);
		Assert.Equal(11, UserData.loginID.Length);
		Assert.Equal(UserData.loginID, text("myIdText"));
		Assert.Equal("1", gc.subAreaManager.rankingText.text);
		Assert.Equal("Alice", UserData.topRankDataList.Single().nickName);
		Assert.False(UserData.isOldRankingData);
		// the shop-name maker is reset for its next use
		Assert.True(tf.msn_FirstText.activeSelf);
		Assert.False(tf.msn_SafeText.activeSelf || tf.msn_DecideBtn.activeSelf);
		// When registration ends, the main screen accepts touches again.
		Assert.True(gc.eventManager.isTouchActive_MainScreen);
	}

	[Fact]
	public void StartupShowsOfflineRemakesMultibyteNamesAndRefreshesAnOldRanking() {
		string a = folder();
		register(a, "Alice", "AliceSushi");

		// Started offline, the scene shows the offline pack and puts "OFFLINE" where the rank
		// would be. Its back button leaves for MainMenu.
		open(a, "net off");
		Assert.True(shown(tf.offLinePack));
		Assert.Equal("OFFLINE", gc.subAreaManager.rankingText.text);
		tap("textFrameManagerObject", "touchDown_OffLine_BACK");
		Host.wait(1.5f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

		// a fresh ranking is kept
		open(a);
		// A ranking loaded moments earlier by register() is still fresh, so this start keeps its
		// load time instead of reloading.
		DateTime loaded = UserData.lastLoadTimeOfRanking;
		Assert.False(shown(tf.pleaseRemakeNamePack));
		Assert.Equal(loaded, UserData.lastLoadTimeOfRanking);

		// Written into Alice's saved data, because her folder was the last one started. The next
		// start notices the multibyte name and asks for a new one.
		UserData.myNickNameForOnline = "アリス";
		open(a);
		Assert.True(shown(tf.pleaseRemakeNamePack));
		tap("textFrameManagerObject", "touchDown_PleaseRemakeName_NEXT");
		Assert.True(shown(tf.makeNickNamePack));
		Host.Run("set mnn_InputField text Alice2");
		tap("textFrameManagerObject", "checkWordOfNickNameForMaking", "");
		tap("textFrameManagerObject", "touchDown_MakeNickName_DECIDE");
		// The new name is saved and shown in the profile at once.
		Assert.Equal("Alice2", UserData.myNickNameForOnline);
		Assert.Equal("Alice2", gc.myProfileManager.nickNameText.text);

		anHourLater(a);
		open(a);
		// Only after the forced refresh does the server ranking carry the renamed player.
		Assert.False(UserData.isOldRankingData);
		Assert.Equal("Alice2", UserData.topRankDataList.Single().nickName);
	}

	[Fact]
	public void FirstMenuShowsTheRankingTimePointsAndAHintAndExchangesPointsForTickets() {
		string a = folder();
		register(a, "Alice", "AliceSushi");
		// Set before the restart, so the first menu reads 250 points from the saved data.
		UserData.stockFriendshipPoint = 250;
		open(a);
		FirstMenuManager fm = gc.firstMenuManager;
		Assert.Equal(UserData.lastLoadTimeOfRanking.ToString("MM/dd HH:mm"), fm.lastUpDateTimeText.text);
		Assert.Equal("250", fm.friendshipPointText.text);
		Assert.True(shown(fm.if_ExchangePointText));
		// Exactly one of the four hint texts is shown at a time; with points to exchange, it is
		// the exchange hint.
		Assert.Equal(1, new[] { fm.if_YouGotMailText, fm.if_InvitationText, fm.if_ExchangePointText, fm.if_NormalText }.Count(shown));

		tap("firstMenuManagerObject", "touchDown_ChangeFriendshipPoint");
		// The third argument is passed through Host.tap to the handler.
		tap("textFrameManagerObject", "touchDown_AskChangePoint_YES", "getTicketNumberText");
		Assert.True(shown(tf.changedPointPack));
		// 250 points give 2 tickets and leave 50: each ticket costs 100 points, and the remainder
		// is kept.
		Assert.Equal("2", text("getTicketNumberText"));
		Assert.Equal(2, UserData.specialTicketStock);
		Assert.Equal(50, UserData.stockFriendshipPoint);
		Assert.Equal("50", fm.friendshipPointText.text);
		tap("textFrameManagerObject", "touchDown_ChangedPoint_CLOSE");

		tap("firstMenuManagerObject", "touchDown_ChangeFriendshipPoint");
		tap("textFrameManagerObject", "touchDown_AskChangePoint_YES", "getTicketNumberText");
		// With only 50 points the exchange is refused, and the ticket count stays at 2.
		Assert.True(shown(tf.nonePointPack));
		Assert.Equal(2, UserData.specialTicketStock);
	}

	[Fact]
	public void RankingsListTheTopAndAroundThePlayerWithTheOwnRowMarked() {
		string a = folder(), b = folder();
		string idA = register(a, "Alice", "AliceSushi");
		// After this line Bob is the playing player, so "mine" below means Bob's row.
		register(b, "Bob", "BobSushi");
		tap("firstMenuManagerObject", "touchDown_Ranking");
		RankingManager rm = gc.rankingManager;
		ItemBaseData_Rank[] top = rm.topRankScrollManager.GetComponentsInChildren<ItemBaseData_Rank>();
		// Alice, registered first, is ranked 1 and Bob 2.
		Assert.Equal(new[] { "Alice", "Bob" }, top.Select(r => r.nickNameText.text));
		Assert.Equal(new[] { "1", "2" }, top.Select(r => r.rankText.text));
		// The player's own row (Bob, index 1) uses a different name colour from the other rows.
		Color mine = top[1].nickNameText.color, other = top[0].nickNameText.color;
		Assert.NotEqual(mine, other);

		tap("rankingManagerObject", "touchDown_SelfRanking");
		// The self ranking replaces the top-ranking sub pack, and it marks the own row with the
		// same colour.
		Assert.False(shown(rm.topRankingSubPack));
		ItemBaseData_Rank[] self = rm.selfRankScrollManager.GetComponentsInChildren<ItemBaseData_Rank>();
		Assert.Equal(mine, self.Single(r => r.nickNameText.text == "Bob").nickNameText.color);

		// choosing one's own row is refused; another's asks to go there
		rm.touchDown_CHOOSE(self.Single(r => r.nickNameText.text == "Bob"));
		Host.wait(0.6f);
		Assert.False(shown(tf.askGoToShopPack));
		rm.touchDown_CHOOSE(self.Single(r => r.nickNameText.text == "Alice"));
		Host.wait(0.6f);
		Assert.True(shown(tf.askGoToShopPack));
		// Choosing another player's row stores that player's id as the target for the visit.
		Assert.Equal(idA, gc.eventManager.memorizeTargetID);
	}

	[Fact]
	public void AVisitIsRefusedForAnUnknownIdANewerAppNoHeartsAndOffline() {
		string a = folder(), b = folder();
		string idA = register(a, "Alice", "AliceSushi");
		register(b, "Bob", "BobSushi");
		// Types an id into the look-for field, asks to go, confirms, and waits a second for the
		// server answer.
		void visit(string id) {
			Host.Run("set goOutManagerObject/looksForPack/inputField text " + id);
			tap("goOutManagerObject", "touchDown_LooksFor_ToGoOut");
			tap("textFrameManagerObject", "touchDown_AskGoToShop_YES");
			Host.wait(1f);
		}
		tap("firstMenuManagerObject", "touchDown_GoOut");
		tap("goOutManagerObject", "touchDown_Menu_Looks");
		visit("00000000000");
		// An id that no registered player has is answered with the not-found pack.
		Assert.True(shown(tf.notFoundTargetIdPack));
		tap("textFrameManagerObject", "touchDown_NotFoundTargetId_BACK");

		// Changes the AppVer field of Alice's server record directly. Bob's visit is then refused
		// with the app-version error instead of loading her shop.
		new NCMB.NCMBQuery<NCMB.NCMBObject>("UserClass").WhereEqualTo("ID", idA).FindAsync((list, e) => { list[0]["AppVer"] = "2"; list[0].SaveAsync(); });
		visit(idA);
		Assert.True(shown(tf.appVersionErrorPack));
		tap("textFrameManagerObject", "touchDown_AppVersionError_CLOSE");
		// A visit refused for the version costs no blue heart; all four are still there.
		Assert.Equal(4, UserData.activeBlueHeartNumber);

		Host.Run("net off");
		visit(idA);
		Assert.True(shown(tf.offLinePack));
		Host.Run("net on");

		// no hearts: the video offer; watching it fills the four hearts
		UserData.activeBlueHeartNumber = 0;
		UserData.firstLostTimeOfBlueHeart = DateTime.Now;
		open(b);
		tap("firstMenuManagerObject", "touchDown_GoOut");
		tap("goOutManagerObject", "touchDown_Menu_Somewhare");
		// The "go somewhere" menu uses the target id "random" instead of a player id.
		Assert.Equal("random", gc.eventManager.memorizeTargetID);
		tap("textFrameManagerObject", "touchDown_AskGoToShop_YES");
		Assert.Equal("GoingOut", SceneManager.GetActiveScene().name);
		// With no hearts, confirming keeps the player in GoingOut and offers a video. Watching it
		// shows the thanks window and refills all four hearts, both on screen and in the saved
		// data.
		Assert.True(shown(Host.find("askPlayMaioParts/windowPack")));
		tap("getClassObject/movieAdsManager", "touchDown_Play");
		Assert.True(shown(Host.find("thanksForWatchingParts/windowPack")));
		Assert.Equal(4, gc.heartAreaManager.activeHeartNumber);
		Assert.Equal(4, UserData.activeBlueHeartNumber);
	}

	[Fact]
	public void BlueHeartsComeBackWhileAwayAndCountDown() {
		string a = folder();
		// Selects Alice's folder before any start, so the heart values below are saved where
		// open(a) will read them.
		PlayerPrefs.UseFolder(a);
		UserData.activeBlueHeartNumber = 1;
		UserData.firstLostTimeOfBlueHeart = DateTime.Now.AddMinutes(-35);
		open(a);
		HeartAreaManager hm = gc.heartAreaManager;
		// The asserts fit one heart back every fifteen minutes. 35 minutes return two hearts (1 →
		// 3), and 35 − 30 = 5 minutes into the next step leaves about 10:00 on the timer. The
		// regex allows for the seconds used by the start itself.
		Assert.Equal(3, hm.activeHeartNumber);
		Assert.Equal(3, UserData.activeBlueHeartNumber);
		// Returned hearts fill from the low slots: heart 3 is blue and heart 4 is still gray.
		Assert.Equal(hm.heartSpriteOfGray, hm.heart_04.sprite);
		Assert.Equal(hm.heartSpriteOfBlue, hm.heart_03.sprite);
		Assert.Matches("^(09:5[0-9]|10:00)$", hm.timeText.text);
	}

	[Fact]
	public void MessagesArriveWithTheRefreshAndAreReadDeletedAndTheSenderFriendedOrBlocked() {
		string a = folder(), b = folder();
		string idA = register(a, "Alice", "AliceSushi");
		string idB = register(b, "Bob", "BobSushi");
		// Sent as Bob, the player started last.
		sendMessage(idA, "Hello Alice");
		sendMessage(idA, "Second one");
		anHourLater(a);
		open(a);
		MessageBoxManager mb = gc.messageBoxManager;
		// The refresh brings in the messages newest first, and it flags them on the first menu
		// with the new-mail mark and the you-got-mail hint.
		Assert.Equal(new[] { "Second one", "Hello Alice" }, mb.messageList.Select(m => m.mainText));
		Assert.True(shown(gc.firstMenuManager.newMessageMark));
		Assert.True(shown(gc.firstMenuManager.if_YouGotMailText));

		tap("firstMenuManagerObject", "touchDown_MessageBox");
		// Row 1 is the older message, "Hello Alice", from Bob.
		ItemBaseData_Message row = mb.messageScrollManager.GetComponentsInChildren<ItemBaseData_Message>()[1];
		Color unread = row.timeText.color;
		Assert.Equal("Bob", row.nickNameText.text);
		mb.touchDown_READ_FromList(row);
		Host.wait(0.6f);
		Assert.True(shown(mb.readPack));
		Assert.Equal("Hello Alice", mb.messageFrameOfRead.GetComponentInChildren<ItemBaseData_Message>().mainText.text);
		// Reading marks the stored message as read, and the list row changes its time colour.
		Assert.True(UserData.messageBox[1].isAlreadyRead);
		Assert.NotEqual(unread, row.timeText.color);

		tap("messageBoxManagerObject", "touchDown_ToFriend");
		Assert.True(shown(tf.becomeFriendPack));
		Assert.Equal("Bob", UserData.friendDict[idB]);
		tap("textFrameManagerObject", "touchDown_BecomeFriend_CLOSE");
		// Friending the same sender a second time shows the already-friend pack instead of adding
		// him again.
		tap("messageBoxManagerObject", "touchDown_ToFriend");
		Assert.True(shown(tf.alreadyFriendPack));
		tap("textFrameManagerObject", "touchDown_AlreadyFriend_CLOSE");

		// The sender is blocked while he stays a friend, and the store button still asks to visit
		// him.
		tap("messageBoxManagerObject", "touchDown_ToBlockList");
		Assert.True(shown(tf.addedToBlockPack));
		Assert.Equal("Bob", UserData.blockUserDict[idB]);
		tap("textFrameManagerObject", "touchDown_AddedToBlock_CLOSE");
		tap("messageBoxManagerObject", "touchDown_GoToTheStore");
		Assert.True(shown(tf.askGoToShopPack));
		Assert.Equal(idB, gc.eventManager.memorizeTargetID);
		tap("textFrameManagerObject", "touchDown_AskGoToShop_NO");

		tap("messageBoxManagerObject", "touchDown_Delete");
		tap("textFrameManagerObject", "touchDown_AskDeleteMail_YES");
		Assert.True(shown(tf.doneDeleteMailPack));
		// Deleting the open message (the older one) leaves only "Second one", in the saved data
		// and in the list.
		Assert.Equal("Second one", UserData.messageBox.Single().mainText);
		Assert.Single(mb.messageScrollManager.GetComponentsInChildren<ItemBaseData_Message>());
		tap("textFrameManagerObject", "touchDown_DoneDeleteMail_CLOSE");

		tap("messageBoxManagerObject", "touchDown_DeleteAll");
		tap("textFrameManagerObject", "touchDown_AskDeleteAllMail_YES");
		Assert.Empty(UserData.messageBox);
		tap("textFrameManagerObject", "touchDown_DoneDeleteMail_CLOSE");
		// With an empty box, delete-all does not ask for confirmation.
		tap("messageBoxManagerObject", "touchDown_DeleteAll");
		Assert.False(shown(tf.askDeleteAllMailPack));

		// a blocked sender's messages and visits are dropped at the refresh
		open(b);
		sendMessage(idA, "Blocked");
		anHourLater(a);
		open(a);
		Assert.Empty(UserData.messageBox);
	}

	[Fact]
	public void FriendsAreRemovedBlockedUsersUnblockedAndBothListsStopAtTwenty() {
		string a = folder(), b = folder();
		string idA = register(a, "Alice", "AliceSushi");
		string idB = register(b, "Bob", "BobSushi");
		// Written into Bob's data, because his folder was the last one started. open(b) then loads
		// these lists.
		UserData.friendDict = new Dictionary<string, string> { { idA, "Alice" } };
		UserData.blockUserDict = new Dictionary<string, string> { { "00000000000", "Spam" } };
		open(b);
		tap("firstMenuManagerObject", "touchDown_FriendList");
		// The argument names the object path of the cloned row to choose.
		tap("friendListManagerObject", "touchDown_CHOOSE_FromList", "friendScrollManager/itemBase(Clone)");
		tap("friendListManagerObject", "touchDown_GoToTheStore");
		Assert.True(shown(tf.askGoToShopPack));
		Assert.Equal(idA, gc.eventManager.memorizeTargetID);
		tap("textFrameManagerObject", "touchDown_AskGoToShop_NO");
		tap("friendListManagerObject", "touchDown_RemoveFromTheList");
		tap("textFrameManagerObject", "touchDown_AskRemoveFriend_YES");
		Assert.True(shown(tf.doneRemoveFriendPack));
		// Removing the friend empties both the saved dictionary and the scroll list.
		Assert.Empty(UserData.friendDict);
		Assert.Empty(gc.friendListManager.friendScrollManager.GetComponentsInChildren<ItemBaseData_Friend>());
		tap("textFrameManagerObject", "touchDown_DoneRemoveFriend_CLOSE");

		tap("friendListManagerObject", "touchDown_BlockList");
		tap("blockListManagerObject", "touchDown_CHOOSE_FromList", "blockScrollManager/itemBase(Clone)");
		tap("textFrameManagerObject", "touchDown_AskRemoveBlock_YES");
		Assert.True(shown(tf.doneRemoveBlockPack));
		Assert.Empty(UserData.blockUserDict);

		// twenty friends and twenty blocked: a new sender is refused by both
		var twenty = Enumerable.Range(0, 20).ToDictionary(i => "ID" + i.ToString("000000000"), i => "P" + i);
		UserData.friendDict = twenty;
		UserData.blockUserDict = twenty;
		open(b);
		// Bob sends a message to himself, so his own message box has a sender to try to add.
		sendMessage(idB, "Hi");
		anHourLater(b);
		open(b);
		tap("firstMenuManagerObject", "touchDown_MessageBox");
		tap("messageBoxManagerObject", "touchDown_READ_FromList", "messageScrollManager/itemBase(Clone)");
		tap("messageBoxManagerObject", "touchDown_ToFriend");
		Assert.True(shown(tf.friendListLimitPack));
		tap("textFrameManagerObject", "touchDown_FriendListLimit_CLOSE");
		tap("messageBoxManagerObject", "touchDown_ToBlockList");
		Assert.True(shown(tf.blockListLimitPack));
		// Both refusals leave each list at exactly twenty.
		Assert.Equal(20, UserData.friendDict.Count);
		Assert.Equal(20, UserData.blockUserDict.Count);
	}

	[Fact]
	public void TheVisitHistoryShowsWhoCameAndWhenAndLeadsToTheirShop() {
		string a = folder(), b = folder();
		string idA = register(a, "Alice", "AliceSushi");
		string idB = register(b, "Bob", "BobSushi");
		// Bob reads Alice's user record. As the asserts show, this leaves one visit from Bob and
		// one friendship point for Alice after her refresh.
		NCMB_Kit.getUserClass(idA);
		OnlineTests.answered();
		anHourLater(a);
		open(a);
		Assert.Equal(1, UserData.stockFriendshipPoint);
		tap("firstMenuManagerObject", "touchDown_VisitHistory");
		ItemBaseData_Visit row = gc.visitListManager.visitScrollManager.GetComponentsInChildren<ItemBaseData_Visit>().Single();
		Assert.Equal("Bob", row.nickNameText.text);
		Assert.Equal(idB, row.idText.text);
		// The row's time text starts with today's date in yyyy/MM/dd form, ten characters.
		Assert.Equal(DateTime.Now.ToString("yyyy/MM/dd"), row.timeText.text.Substring(0, 10));
		gc.visitListManager.touchDown_CHOOSE(row);
		Host.wait(0.6f);
		Assert.True(shown(tf.askGoToShopPack));
		Assert.Equal(idB, gc.eventManager.memorizeTargetID);
	}

	[Fact]
	public void InvitationsRegisterTheInviterAndPayTheRewardsAndShareLinks() {
		string a = folder(), b = folder();
		string idA = register(a, "Alice", "AliceSushi");
		string idB = register(b, "Bob", "BobSushi");
		tap("firstMenuManagerObject", "touchDown_Invitation");
		// The list is cleared first, so the count below covers only the two share buttons, and
		// each shared address carries Bob's id.
		Application.openedURLs.Clear();
		tap("invitationManagerObject", "touchDown_Menu_Twitter");
		tap("invitationManagerObject", "touchDown_Menu_LINE");
		Assert.Equal(2, Application.openedURLs.Count);
		Assert.All(Application.openedURLs, u => Assert.Contains(idB, u));
		tap("invitationManagerObject", "touchDown_Menu_Reward");
		Assert.True(shown(tf.noneInvitationRewardPack));
		tap("textFrameManagerObject", "touchDown_NoneInvitationReward_CLOSE");

		tap("invitationManagerObject", "touchDown_Menu_Who");
		// Bob's own id and a too-short id are both refused without leaving the look-for pack.
		foreach (string refused in new[] { idB, "123" }) {
			Host.Run("set invitationManagerObject/looksForPack/inputField text " + refused);
			tap("invitationManagerObject", "touchDown_LooksFor_Decision");
			Assert.True(shown(gc.invitationManager.looksForPack));
		}
		Host.Run("set invitationManagerObject/looksForPack/inputField text 00000000000");
		tap("invitationManagerObject", "touchDown_LooksFor_Decision");
		Host.wait(1f);
		Assert.True(shown(tf.notFoundTargetIdPack));
		// A not-found inviter pays nothing.
		Assert.Equal(0, UserData.diamondStock);
		tap("textFrameManagerObject", "touchDown_NotFoundTargetId_BACK");
		Host.Run("set invitationManagerObject/looksForPack/inputField text " + idA);
		tap("invitationManagerObject", "touchDown_LooksFor_Decision");
		Host.wait(1f);
		Assert.True(shown(tf.registerInvitationPack));
		// A registered inviter gives the invited player 5 diamonds and 10 tickets and adds the
		// inviter as a friend. It also marks the player's invitation as registered and hides the
		// who button, so only one inviter can be entered.
		Assert.Equal(5, UserData.diamondStock);
		Assert.Equal(10, UserData.specialTicketStock);
		Assert.Equal("Alice", UserData.friendDict[idA]);
		Assert.False(UserData.isMyInvitationUnregistered);
		Assert.False(shown(gc.invitationManager.whoBtn));

		anHourLater(a);
		open(a);
		// Alice's refresh counts one new invitation.
		Assert.Equal(1, UserData.newInvitationNumber);
		tap("firstMenuManagerObject", "touchDown_Invitation");
		tap("invitationManagerObject", "touchDown_Menu_Reward");
		Assert.True(shown(tf.getNewInvitaitonPack));
		Assert.Equal("1", tf.newInvitationNumberText.text);
		// Collecting pays the inviter 2 diamonds for the one invitation, with no tickets. It
		// resets the new count to 0 while the running total shows 1.
		Assert.Equal(10, UserData.specialTicketStock);
		Assert.Equal(2, UserData.diamondStock);
		Assert.Equal(0, UserData.newInvitationNumber);
		Assert.Equal("1", gc.invitationManager.allInvitationText.text);
	}

	[Fact]
	public void TheProfileShowsTheNamesRenamesChoosesAndBuysFaceIcons() {
		string a = folder();
		string idA = register(a, "Alice", "AliceSushi");
		tap("firstMenuManagerObject", "touchDown_MyProfile");
		MyProfileManager mp = gc.myProfileManager;
		Assert.Equal(new[] { "1", "Alice", idA, "AliceSushi" }, new[] { mp.rankText, mp.nickNameText, mp.idText, mp.shopNameText }.Select(t => t.text));

		tap("myProfileManagerObject", "touchDown_ChangeShopName");
		// The shop-name maker opens with the current shop name already filled in.
		Assert.Equal("AliceSushi", tf.msn_InputField.text);
		Host.Run("set msn_InputField text Sakana");
		tap("textFrameManagerObject", "checkWordOfShopNameForMaking", "");
		tap("textFrameManagerObject", "touchDown_MakeShopName_DECIDE");
		Assert.Equal("Sakana", mp.shopNameText.text);
		Assert.False(tf.msn_DecideBtn.activeSelf);

		tap("myProfileManagerObject", "touchDown_ChangeIcon");
		tap("myProfileManagerObject", "touchDown_BuyTheIcon");
		tap("myProfileManagerObject", "touchDown_Icon_OfBuyList", "buyIcon_13");
		// The confirm window shows the 10-diamond price. With no diamonds the buy is refused.
		Assert.Equal("10", tf.abi_diamondText.text);
		tap("textFrameManagerObject", "touchDown_AskBuyIcon_YES");
		Assert.True(shown(tf.noneDiamondPack));
		tap("textFrameManagerObject", "touchDown_NoneDiamond_CLOSE");

		UserData.diamondStock = 12;
		tap("myProfileManagerObject", "touchDown_Icon_OfBuyList", "buyIcon_13");
		tap("textFrameManagerObject", "touchDown_AskBuyIcon_YES");
		Assert.True(shown(tf.boughtIconPack));
		// 12 − 10 = 2 diamonds left. The bought icon is appended after the starting one.
		Assert.Equal(2, UserData.diamondStock);
		Assert.Equal(new[] { "FC_group01_01", "FC_group03_01" }, UserData.stockFaceIconNameList);
		tap("textFrameManagerObject", "touchDown_BoughtIconPack_CLOSE");

		tap("myProfileManagerObject", "touchDown_StockIconList");
		tap("myProfileManagerObject", "touchDown_Icon_OfStockList", "stockIcon_01");
		Assert.Equal("FC_group03_01", UserData.myIconNameForOnline);
		Assert.Equal("FC_group03_01", mp.iconImage.sprite.name);
		// Choosing the stock icon sets the online icon and its sprite, and it moves the in-use
		// mark under that icon's object.
		Assert.Same(Host.find("stockIcon_01").transform, mp.nowUseMark.transform.parent);
	}

	[Fact]
	public void BackReturnsToMainMenu() {
		// The new player's folder is never kept, so folder() is called inline.
		register(folder(), "Alice", "AliceSushi");
		tap("firstMenuManagerObject", "touchDown_BACK");
		Host.wait(1.5f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TwoPlayersMeetAVisitAndAMessageReachAWhoFriendsTheSenderAndBuysAnIcon() {
		string a = folder(), b = folder();
		string idA = register(a, "Alice", "AliceSushi");
		string idB = register(b, "Bob", "BobSushi");
		tap("firstMenuManagerObject", "touchDown_GoOut");
		tap("goOutManagerObject", "touchDown_Menu_Looks");
		Host.Run("set goOutManagerObject/looksForPack/inputField text 12345");
		// An id of the wrong length is refused before any go-to-shop question.
		tap("goOutManagerObject", "touchDown_LooksFor_ToGoOut");
		Assert.False(shown(tf.askGoToShopPack));
		Host.Run("set goOutManagerObject/looksForPack/inputField text " + idA);
		tap("goOutManagerObject", "touchDown_LooksFor_ToGoOut");
		tap("textFrameManagerObject", "touchDown_AskGoToShop_YES");
		Host.wait(1.5f);
		// the visit costs a blue heart and loads OtherShop with the target
		Assert.Equal("OtherShop", SceneManager.GetActiveScene().name);
		Assert.Equal("AliceSushi", NCMB_Kit.memorizeUserClass.shopName);
		// The visit costs one of the four blue hearts and loads OtherShop with Alice's user record
		// kept as the target.
		Assert.Equal(3, UserData.activeBlueHeartNumber);
		// what OtherShop's Send button calls
		sendMessage(NCMB_Kit.memorizeUserClass.id, "Nice shop");

		anHourLater(a);
		open(a);
		// Alice's refresh brings in Bob's visit, his message, and one friendship point.
		Assert.Equal(idB, UserData.visitHistoryList.Single().id);
		Assert.Equal("Nice shop", UserData.messageBox.Single().mainText);
		Assert.Equal("1", gc.firstMenuManager.friendshipPointText.text);
		tap("firstMenuManagerObject", "touchDown_MessageBox");
		tap("messageBoxManagerObject", "touchDown_READ_FromList", "messageScrollManager/itemBase(Clone)");
		tap("messageBoxManagerObject", "touchDown_ToFriend");
		Assert.Equal("Bob", UserData.friendDict[idB]);
		tap("textFrameManagerObject", "touchDown_BecomeFriend_CLOSE");
		tap("messageBoxManagerObject", "touchDown_BACK_FromRead");
		tap("messageBoxManagerObject", "touchDown_BACK_FromList");

		// Exactly the price of buyIcon_00: the buy below leaves 0 diamonds and adds that icon to
		// the stock list.
		UserData.diamondStock = 5;
		tap("firstMenuManagerObject", "touchDown_MyProfile");
		tap("myProfileManagerObject", "touchDown_ChangeIcon");
		tap("myProfileManagerObject", "touchDown_BuyTheIcon");
		tap("myProfileManagerObject", "touchDown_Icon_OfBuyList", "buyIcon_00");
		tap("textFrameManagerObject", "touchDown_AskBuyIcon_YES");
		Assert.Contains("FC_group01_02", UserData.stockFaceIconNameList);
		Assert.Equal(0, UserData.diamondStock);
	}
}
