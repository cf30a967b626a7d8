/*
 * Tests of UserData's saved values: a reload from the data folder, a new player's defaults,
 * layouts turned into save strings and back, the encrypted login id, and timestamps stored as
 * DateTime.ToBinary strings for the login day, bonus cooldowns and ranking age. Most tests start
 * with no data folder; setDay writes a timestamp straight into PlayerPrefs to move it into the
 * past or future.
 */
using System;
using System.Collections.Generic;
using System.IO;
using buildStore;
using UnityEngine;
using Xunit;

public class SaveDataTests {
	[Fact]
	public void ValuesSurviveAReloadOfTheDataFolder() {
		// A GUID in the folder name keeps each run's folder apart; it is deleted at the end.
		string folder = Path.Combine(Path.GetTempPath(), "save-" + Guid.NewGuid());
		Host.Start(folder, "Title");
		UserData.goldMedalStock = 2345;
		var friends = UserData.friendDict;
		friends["ABCDEFGHIJK"] = "Jackie";
		// The changed dictionary is assigned back, so the change goes through the setter; the
		// reload below then checks what was stored.
		UserData.friendDict = friends;

		// Re-reads the same folder, so the assertions see the saved values rather than ones still
		// held in memory.
		PlayerPrefs.UseFolder(folder);
		Assert.Equal(2345, UserData.goldMedalStock);
		Assert.Equal("Jackie", UserData.friendDict["ABCDEFGHIJK"]);
		Directory.Delete(folder, true);
	}

	[Fact]
	public void ANewPlayerHasFullHeartsAndAPlayableShop() {
		Host.Start(null, "Title");
		Assert.Equal(4, UserData.activeRedHeartNumber);
		Assert.Equal(5, UserData.storeSize_x);
		Assert.Equal(3, UserData.railLayoutList01.Count);
		Assert.Single(UserData.charaLayoutList);
		Assert.Equal(1, UserData.decoStockDict[DecoKit.DecoType.Chair_01_01_01]);
		Assert.True(UserData.isFirstPlay_ThisGame(false));
		Assert.False(UserData.isFirstPlay_ThisGame(true));
	}

	[Fact]
	public void ALayoutSurvivesTheSaveString() {
		var rails = new List<RailKit.RailData> {
			new RailKit.RailData { type = RailKit.RailType.A_02_Red_01_F, x = 1, z = 2, angle = 90 },
			new RailKit.RailData { type = RailKit.RailType.A_02_Red_01_E, x = 1, z = 3, angle = 270 },
		};
		// The hall key is a position written as a Vector3 string.
		var halls = new Dictionary<string, HallKit.HallType> { { "(5.0, 0.0, 2.0)", HallKit.HallType.A_01_White_01 } };
		// Each collection is turned into its save string and parsed back, and must come out equal.
		Assert.Equal(rails, AES_Kit.convertToListFromString_RailData(AES_Kit.convertToStringForSave(rails) as string));
		Assert.Equal(halls, AES_Kit.convertToDictFromString_String_HallType(AES_Kit.convertToStringForSave(halls) as string));
	}

	[Fact]
	public void TheEncryptedValueIsNotPlainTextAndLoadsBack() {
		Host.Start(null, "Title");
		AES_Kit.saveToPlayerPrefs(UserData.KEY_NCMB_LoginID_AES, "QwErTy12345");
		// The stored string does not contain the plain id, yet loginID reads it back and reports
		// that an id exists.
		Assert.DoesNotContain("QwErTy12345", PlayerPrefs.GetString(UserData.KEY_NCMB_LoginID_AES));
		Assert.Equal("QwErTy12345", UserData.loginID);
		Assert.True(UserData.isHaveID_OfNCMB);
	}

	/// <summary>
	/// ToBinary packs the DateTime's kind and ticks into one long, written here as its decimal
	/// text.
	/// </summary>
	static void setDay(string key, DateTime day) { PlayerPrefs.SetString(key, day.ToBinary().ToString()); }

	[Fact]
	public void TheLoginDayTellsANewDayAndABadLogin() {
		Host.Start(null, "Title");
		Assert.True(UserData.isFirstPlay_ToDay);
		UserData.upDateLoginDay();
		Assert.False(UserData.isFirstPlay_ToDay);
		Assert.False(UserData.isBadLogin);
		// A last login of yesterday counts as the first play of today again.
		setDay("lastLoginDay", DateTime.Today.AddDays(-1));
		Assert.True(UserData.isFirstPlay_ToDay);
		Assert.False(UserData.isBadLogin);
		// A last login in the future counts as a bad login.
		setDay("lastLoginDay", DateTime.Today.AddDays(1));
		Assert.True(UserData.isBadLogin);
	}

	[Fact]
	public void ABonusCooldownRunsDownToZeroAndTheRankingGetsOld() {
		Host.Start(null, "Title");
		Assert.Equal(0, UserData.getTimeLeftPurchaseDiamondBonus);
		UserData.upDatePlayedTimePruchaseDiamondBonus();
		// Updating the played time starts the cooldown at 60; the ticket bonus keeps its own time
		// and stays at 0.
		Assert.Equal(60, UserData.getTimeLeftPurchaseDiamondBonus);
		Assert.Equal(0, UserData.getTimeLeftPurchaseTicketBonus);
		setDay("playedTimePurchaseDiamondBonus", DateTime.Now.AddMinutes(-45));
		// Played 45 minutes ago leaves 60 - 45 = 15, so the countdown is in minutes.
		Assert.Equal(15, UserData.getTimeLeftPurchaseDiamondBonus);
		setDay("playedTimePurchaseDiamondBonus", DateTime.Now.AddHours(-2));
		// Played two hours ago gives 0, not a negative count.
		Assert.Equal(0, UserData.getTimeLeftPurchaseDiamondBonus);

		// Ranking data counts as old until its load time is updated.
		Assert.True(UserData.isOldRankingData);
		UserData.upDateLoadTimeOfRanking();
		Assert.False(UserData.isOldRankingData);
	}
}
