using System;
using System.IO;
using UnityEngine;
using Xunit;

public class OnlineTests {
	[Fact]
	public void PlayersSignUpAndFindEachOther() {
		NCMB.NCMBSettings.ServerFolder = Path.Combine(Path.GetTempPath(), "ncmb-" + Guid.NewGuid());
		Host.Start(null, "Title");
		UserData.myNickNameForOnline = "Ann";
		NCMB_Kit.updateRankingData();
		Assert.Equal(NCMB_Kit.ResultType.Completion, NCMB_Kit.result);
		string first = UserData.loginID;
		Assert.Equal(11, first.Length);
		Assert.Equal(1, UserData.myRankingNumber);
		Assert.Single(UserData.topRankDataList);

		Host.Start(null, "Title");
		UserData.myNickNameForOnline = "Bob";
		NCMB_Kit.updateRankingData();
		Assert.NotEqual(first, UserData.loginID);
		Assert.Equal(2, UserData.totalUserNumberOfRanking);
		NCMB_Kit.getUserClass(first);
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
