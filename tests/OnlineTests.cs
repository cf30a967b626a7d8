/*
 * Runs NCMB_Kit calls against a server stored in a temporary folder set through
 * NCMB.NCMBSettings.ServerFolder, so players sign up, fetch each other and exchange data without a
 * network. Results arrive frames later, so each call is followed by answered, which gives up after
 * 20 polls, or 10 s. Each test deletes its folder and sets the setting back to null at the end.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class OnlineTests {
	/// <summary>The backend answers frames later: wait for it as the game does, polling NCMB_Kit.isRunning every 0.5 s.</summary>
	internal static void answered() { for (int i = 0; NCMB_Kit.isRunning && i < 20; i++) Host.wait(0.5f); }

	[Fact]
	public void PlayersSignUpAndFindEachOther() {
		NCMB.NCMBSettings.ServerFolder = Path.Combine(Path.GetTempPath(), "ncmb-" + Guid.NewGuid());
		Host.Start(null, "Title");
		UserData.myNickNameForOnline = "Ann";
		NCMB_Kit.updateRankingData();
		answered();
		Assert.Equal(NCMB_Kit.ResultType.Completion, NCMB_Kit.result);
		string first = UserData.loginID;
		// The first sign-up gives an 11-character login ID, rank 1 and a single top-rank entry.
		Assert.Equal(11, first.Length);
		Assert.Equal(1, UserData.myRankingNumber);
		Assert.Single(UserData.topRankDataList);

		// A second Host.Start with no save data signs up anew with another ID, and the ranking
		// then counts two players.
		Host.Start(null, "Title");
		UserData.myNickNameForOnline = "Bob";
		NCMB_Kit.updateRankingData();
		answered();
		Assert.NotEqual(first, UserData.loginID);
		Assert.Equal(2, UserData.totalUserNumberOfRanking);
		NCMB_Kit.getUserClass(first);
		answered();
		Assert.Equal(NCMB_Kit.ResultType.Completion, NCMB_Kit.result);
		Assert.Equal("Ann", NCMB_Kit.memorizeUserClass.nickName);
		Directory.Delete(NCMB.NCMBSettings.ServerFolder, true);
		NCMB.NCMBSettings.ServerFolder = null;
	}

	/// <summary>A new server folder; the players' save data go in it too.</summary>
	static string temp() { return Path.Combine(Path.GetTempPath(), "online-" + Guid.NewGuid().ToString("N")); }

	/// <summary>A player's app (save data in the folder) started, its ranking refreshed online; gives the id.</summary>
	static string refreshed(string data, string nickName) {
		// The save data folder lies under the server folder, so deleting that folder removes it
		// too.
		Host.Start(data, "Title");
		UserData.myNickNameForOnline = nickName;
		NCMB_Kit.updateRankingData();
		answered();
		return UserData.loginID;
	}

	/// <summary>An entry that an older app left in a field of the player's record, after the others.</summary>
	static void olderEntry(string id, string field, string entry) {
		// Appends ￥ and the entry to the field and saves, then waits 0.1 s for the save. The
		// entries here hold ＠, so reading must split on ￥ without breaking at ＠.
		new NCMB.NCMBQuery<NCMB.NCMBObject>("UserClass").WhereEqualTo("ID", id).FindAsync((list, e) => { list[0][field] = list[0][field] + "￥" + entry; list[0].SaveAsync(); });
		Host.wait(0.1f);
	}

	[Fact]
	public void AMessageWithTheSeparatorsFromAPhoneOfAnotherCalendarArrivesWhole() {
		NCMB.NCMBSettings.ServerFolder = temp();
		string a = Path.Combine(NCMB.NCMBSettings.ServerFolder, "a");
		string idA = refreshed(a, "Alice");
		refreshed(Path.Combine(NCMB.NCMBSettings.ServerFolder, "b"), "Bo＠b");
		CultureInfo phone = CultureInfo.CurrentCulture;
		try {
			// Thai and Persian cultures bring non-Gregorian calendars. The send time is written
			// under one and read under the other, yet it must fall within the last five minutes.
			CultureInfo.CurrentCulture = new CultureInfo("th-TH");
			NCMB_Kit.sendMessage(idA, "Hi＠Alice￥");
			answered();
			olderEntry(idA, "Message", "old＠entry");
			CultureInfo.CurrentCulture = new CultureInfo("fa-IR");
			refreshed(a, "Alice");
		} finally {
			CultureInfo.CurrentCulture = phone;
		}
		var mail = UserData.messageBox.Single();
		// ＠ and ￥ are stripped from Bo＠b and Hi＠Alice￥, and the appended older entry adds no
		// second mail.
		Assert.Equal(("Bob", "HiAlice"), (mail.nickName, mail.mainText));
		Assert.InRange(mail.timeOfSend, DateTime.Now.AddMinutes(-5), DateTime.Now);
		Directory.Delete(NCMB.NCMBSettings.ServerFolder, true);
		NCMB.NCMBSettings.ServerFolder = null;
	}

	[Fact]
	public void AVisitorsNickNameWithTheSeparatorsReachesTheVisitHistoryWhole() {
		NCMB.NCMBSettings.ServerFolder = temp();
		string a = Path.Combine(NCMB.NCMBSettings.ServerFolder, "a");
		string idA = refreshed(a, "Alice");
		string idB = refreshed(Path.Combine(NCMB.NCMBSettings.ServerFolder, "b"), "Bo＠b￥");
		NCMB_Kit.getUserClass(idA);
		answered();
		olderEntry(idA, "VisitHistory", "old＠entry");
		refreshed(a, "Alice");
		var visit = UserData.visitHistoryList.Single();
		// Bob's app was the last one started when Alice's record was fetched. On Alice's refresh,
		// exactly one visit appears, with Bob's ID and his nick name stripped of ＠ and ￥.
		Assert.Equal((idB, "Bob"), (visit.id, visit.nickName));
		Directory.Delete(NCMB.NCMBSettings.ServerFolder, true);
		NCMB.NCMBSettings.ServerFolder = null;
	}

	[Fact]
	public void AnOlderAppsVersionIsReadAlikeOnAPhoneWithADecimalComma() {
		NCMB.NCMBSettings.ServerFolder = temp();
		string idA = refreshed(Path.Combine(NCMB.NCMBSettings.ServerFolder, "a"), "Alice");
		refreshed(Path.Combine(NCMB.NCMBSettings.ServerFolder, "b"), "Bob");
		new NCMB.NCMBQuery<NCMB.NCMBObject>("UserClass").WhereEqualTo("ID", idA).FindAsync((list, e) => { list[0]["AppVer"] = "0.5"; list[0].SaveAsync(); });
		Host.wait(0.1f);
		CultureInfo phone = CultureInfo.CurrentCulture;
		try {
			// Under de-DE the period is a group separator, so a culture-bound parse of 0.5 would
			// give 5. The stored version must still read as 0.5.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			NCMB_Kit.getUserClass(idA);
			answered();
		} finally {
			CultureInfo.CurrentCulture = phone;
		}
		Assert.Equal(0.5f, NCMB_Kit.memorizeUserClass.appVer);
		Directory.Delete(NCMB.NCMBSettings.ServerFolder, true);
		NCMB.NCMBSettings.ServerFolder = null;
	}

	[Fact]
	public void OfflineGivesOffLine() {
		Host.Start(null, "Title");
		Host.Run("net off");
		// With the network off, the call answers at once with OffLine and stores no ID, so
		// answered is not needed.
		NCMB_Kit.updateRankingData();
		Assert.Equal(NCMB_Kit.ResultType.OffLine, NCMB_Kit.result);
		Assert.False(UserData.isHaveID_OfNCMB);
	}
}
