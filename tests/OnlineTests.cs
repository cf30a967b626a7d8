using System;
using System.IO;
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
		Assert.Equal(11, first.Length);
		Assert.Equal(1, UserData.myRankingNumber);
		Assert.Single(UserData.topRankDataList);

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

	[Fact]
	public void OfflineGivesOffLine() {
		Host.Start(null, "Title");
		Host.Run("net off");
		NCMB_Kit.updateRankingData();
		Assert.Equal(NCMB_Kit.ResultType.OffLine, NCMB_Kit.result);
		Assert.False(UserData.isHaveID_OfNCMB);
	}
}
