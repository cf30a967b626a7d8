/*
 * Tests of the Sales scene as a timeline of Host.wait steps. open() copies the first quest,
 * overrides its visitor count, its four-second delay between visitors and its time limit, then
 * loads the scene. readHowToPages() turns the six pages that start play, and touchBalloon() taps
 * the chair balloon that seats the visitor waiting at the entrance. The tests follow visitors from
 * the entrance to a chair and out again, the end of the quest by success or by time-out, the stop
 * menu and the ad bonus that comes after.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using sales;

/// <summary>Sales: the player's own shop open for the quest chosen in OpenUp (QuestKit.memorizeQuestData).</summary>
public class SalesTests {
	/// <summary>
	/// Both shortcuts are read again on each access, so they follow the scene loaded by open().
	/// </summary>
	static EventManager em { get { return GetClass.self.eventManager; } }
	static VisitorManager vm { get { return GetClass.self.visitorManager; } }
	static string text(string name) { return Host.find(name).GetComponent<Text>().text; }
	static bool shown(string name) { return Host.find(name).activeInHierarchy; }

	// the quest chosen in OpenUp, then the scene, played up to the first how-to page
	static void open(int visitors, float timeLimit) {
		Host.Start(null, "Title");
		QuestKit.memorizeQuestData = QuestKit.questDataList[0];
		QuestKit.memorizeQuestData.visitors = visitors;
		// The delay is fixed at four seconds so the waits below line up with each visitor's
		// arrival.
		QuestKit.memorizeQuestData.delayOfMakeVisitor = 4f;
		QuestKit.memorizeQuestData.timeLimit = timeLimit;
		Host.Run("load Sales");
		Host.wait(3f);
	}

	static void readHowToPages() {
		// Pages 01 to 05 are turned with NEXT and page 06 is closed with OK, with 0.3 seconds
		// between taps.
		for (int page = 1; page <= 5; page++) { Host.Run("tap textFrameManagerObject touchDown_HTP_Page0" + page + "_NEXT"); Host.wait(0.3f); }
		Host.Run("tap textFrameManagerObject touchDown_HTP_Page06_OK");
		Host.wait(0.5f);
	}

	// a finger on the chair balloon over the entrance, where the camera shows it
	static void touchBalloon() {
		// The balloon object is looked up through MemorizeGameObject.getObject, and its world
		// position is turned into the screen point to tap.
		Vector3 p = Camera.main.WorldToScreenPoint(MemorizeGameObject.getObject(vm.balloonOfChair3D).transform.position);
		Host.touchFrames(p.x, p.y, p.x, p.y, 0f);
	}

	static Vector3 placeOf(string id) { return vm.visitorDict[id].transform.localPosition; }

	[Fact]
	public void TheQuestStartsAfterTheHowToPages() {
		open(2, 60f);
		Assert.True(shown("htp_Page01Pack") && !shown("putAwayGauge"));
		Assert.Equal("60", text("sa_TimeText"));
		Assert.Equal("0/2", text("sa_VisitorText"));
		Assert.Equal(2, em.restVisitorNumber);
		// Stop is ignored during the opening, so the stop menu stays hidden.
		Host.Run("tap eventManagerObject touchDown_Stop");
		Assert.False(shown("stopMenuPack"));
		Host.wait(2f);
		Assert.Equal(EventManager.GameState.Opening, em.nowGameState);
		// Before the pages are read the clock does not run: still 60 after two seconds.
		Assert.Equal("60", text("sa_TimeText"));

		readHowToPages();
		Assert.Equal(EventManager.GameState.Playing, em.nowGameState);
		Assert.False(shown("textFrame_L"));
		Host.wait(2f);
		// Two seconds of play take the clock from 60 to 58.
		Assert.Equal("58", text("sa_TimeText"));
	}

	[Fact]
	public void VisitorsArriveOneByOneAndWaitAtTheEntrance() {
		open(2, 60f);
		readHowToPages();
		Host.wait(7.5f);
		string first = vm.waitingAtHallVisitorID;
		Assert.Equal(CharacterData.VisitorState.WaitingAtHoor, vm.visitorDict[first].GetComponent<CharacterData>().nowVisitorState);
		Assert.Equal(new Vector3(5, 0.01f, 2), placeOf(first));
		Assert.True(vm.balloonOfChair3D.activeSelf);
		// The balloon's memorized text02 holds the id of the visitor it seats.
		Assert.Equal(first, MemorizeString.getSelf(MemorizeGameObject.getObject(vm.balloonOfChair3D)).text02);

		// the next one waits outside while the entrance is taken
		Host.wait(4f);
		// Both visitors have been made by now, so none are left to come.
		Assert.Equal(0, em.restVisitorNumber);
		string second = vm.outsideVisitorIdList.Single();
		// The second visitor is kept hidden outside while the first holds the entrance.
		Assert.False(vm.visitorDict[second].activeSelf);
		Assert.Equal(first, vm.waitingAtHallVisitorID);
	}

	[Fact]
	public void TappingTheChairBalloonSeatsTheWaitingVisitorAtTheFreeTable() {
		open(2, 60f);
		readHowToPages();
		Host.wait(7.5f);
		string first = vm.waitingAtHallVisitorID;
		touchBalloon();
		Assert.False(vm.balloonOfChair3D.activeSelf);
		// The table is given to the visitor as soon as the balloon is tapped; the walk to the
		// chair takes the next 3.5 seconds.
		Assert.Equal(first, GetClass.self.tableSetManager.activeTableList[0].visitorId);
		Host.wait(3.5f);
		CharacterData cd = vm.visitorDict[first].GetComponent<CharacterData>();
		Assert.Equal(CharacterData.VisitorState.WaitingAtChair, cd.nowVisitorState);
		Assert.Equal(new Vector3(3, 0, 1), placeOf(first));
		Assert.Contains(first, vm.sitToChairIdList);

		// the next visitor waits at the entrance with no balloon while the only table is taken
		string second = vm.waitingAtHallVisitorID;
		Assert.NotEqual(first, second);
		Assert.False(vm.balloonOfChair3D.activeSelf);
		Vector3 p = Camera.main.WorldToScreenPoint(vm.visitorDict[second].transform.position);
		// Tapping the waiting visitor itself changes neither the entrance nor the table.
		Host.touchFrames(p.x, p.y, p.x, p.y, 0f);
		Assert.Equal(second, vm.waitingAtHallVisitorID);
		Assert.Equal(first, GetClass.self.tableSetManager.activeTableList[0].visitorId);
	}

	[Fact]
	public void VisitorsLeaveAfterTheirStayAndTheCountGoesUp() {
		open(3, 90f);
		readHowToPages();
		Host.wait(7.5f);
		string first = vm.waitingAtHallVisitorID;
		touchBalloon();
		// 8.5 seconds after seating, the visitor has left the chair: the table reads "none" and
		// the balloon is back for the next visitor.
		Host.wait(8.5f);
		// up from the chair, the table is free again and the next visitor may take it
		Assert.Equal("none", GetClass.self.tableSetManager.activeTableList[0].visitorId);
		Assert.True(vm.balloonOfChair3D.activeSelf);
		Host.wait(4.5f);
		Assert.False(vm.visitorDict.ContainsKey(first));
		// A further 4.5 seconds and the visitor is gone from the dictionary, counted as ended,
		// "1/3".
		Assert.Equal(1, em.endedVisitorNumber);
		Assert.Equal("1/3", text("sa_VisitorText"));
		Assert.Equal(EventManager.GameState.Playing, em.nowGameState);
	}

	/// <summary>
	/// 7.5 seconds until the first visitor arrives, 8.5 seconds until the table is free for the
	/// second, then 13 seconds for both to finish, 29 seconds in all, well inside the 60-second
	/// limit.
	/// </summary>
	static void playTwoVisitors() {
		open(2, 60f);
		readHowToPages();
		Host.wait(7.5f);
		touchBalloon();
		Host.wait(8.5f);
		touchBalloon();
		Host.wait(13f);
	}

	[Fact]
	public void AllVisitorsServedEndsTheQuestInSuccessWithTheReward() {
		playTwoVisitors();
		Assert.Equal("2/2", text("sa_VisitorText"));
		Assert.True(em.isSuccessQuest);
		Assert.Equal(EventManager.GameState.End, em.nowGameState);
		Assert.True(shown("titleImageOfSuccess"));
		// Success pays 30 gold medals.
		Assert.Equal(30, UserData.goldMedalStock);
		Host.wait(2.5f);
		Assert.False(shown("titleImageOfSuccess"));
		Assert.True(shown("askDisplayAdsBonusPack"));
		// After the end the clock is frozen: the same text two seconds later.
		string time = text("sa_TimeText");
		Host.wait(2f);
		Assert.Equal(time, text("sa_TimeText"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TimeRunningOutEndsTheQuestInFailureWithoutReward() {
		open(2, 10f);
		readHowToPages();
		Host.wait(7.5f);
		touchBalloon();
		// 7.5 + 3 = 10.5 seconds, past the ten-second limit, so the clock reads "0" with the
		// visitor still seated.
		Host.wait(3f);
		Assert.Equal("0", text("sa_TimeText"));
		Assert.False(em.isSuccessQuest);
		Assert.Equal(EventManager.GameState.End, em.nowGameState);
		Assert.True(shown("titleImageOfFailure"));
		Assert.False(shown("titleImageOfSuccess"));
		// the seated visitor still leaves, but no success comes after the time-out
		Host.wait(12f);
		// The seated visitor is still counted as ended, yet the quest stays failed and pays
		// nothing.
		Assert.Equal(1, em.endedVisitorNumber);
		Assert.False(em.isSuccessQuest);
		Assert.Equal(0, UserData.goldMedalStock);
		Assert.True(shown("askDisplayAdsBonusPack"));
	}

	[Fact]
	public void TheStopMenuPausesTheTimeAndTheStayAndResumes() {
		open(2, 60f);
		readHowToPages();
		Host.wait(7.5f);
		string first = vm.waitingAtHallVisitorID;
		touchBalloon();
		// Stopped four seconds after seating.
		Host.wait(4f);
		Host.Run("tap eventManagerObject touchDown_Stop");
		Assert.True(shown("stopMenuPack"));
		string time = text("sa_TimeText");
		Host.wait(10f);
		Assert.Equal(time, text("sa_TimeText"));
		// Ten paused seconds on top of those four would have passed the 8.5-second stay, yet the
		// visitor is still seated, so the stay was paused too.
		Assert.Contains(first, vm.sitToChairIdList);

		// the how-to pages from the stop menu swap at once, without the frame's animation, and OK goes back to it
		Host.Run("tap eventManagerObject touchDown_StopMenu_HowToPlay");
		Assert.False(shown("stopMenuPack"));
		Assert.True(shown("htp_Page01Pack"));
		Host.Run("tap textFrameManagerObject touchDown_HTP_Page01_NEXT");
		Assert.True(shown("htp_Page02Pack"));
		Host.Run("tap textFrameManagerObject touchDown_HTP_Page02_BACK");
		Assert.True(shown("htp_Page01Pack"));
		// These taps have no waits between them, since from the stop menu the pages change at
		// once.
		for (int page = 1; page <= 5; page++) Host.Run("tap textFrameManagerObject touchDown_HTP_Page0" + page + "_NEXT");
		Host.Run("tap textFrameManagerObject touchDown_HTP_Page06_OK");
		Assert.True(shown("stopMenuPack"));
		Assert.False(shown("textFrame_L"));
		// Reading the pages from the stop menu leaves the state Playing.
		Assert.Equal(EventManager.GameState.Playing, em.nowGameState);

		Host.Run("tap eventManagerObject touchDown_StopMenu_Close");
		Assert.False(shown("stopMenuPack"));
		Host.wait(2f);
		// After resuming, the clock moves again.
		Assert.NotEqual(time, text("sa_TimeText"));
		Host.wait(3f);
		// 4 + 2 + 3 = 9 seconds of stay, past 8.5, so the visitor has left the chair.
		Assert.DoesNotContain(first, vm.sitToChairIdList);
	}

	[Fact]
	public void TheAdBonusGivesFiveTicketsOnAClickAndBackReturnsToMainMenu() {
		playTwoVisitors();
		Host.wait(2.5f);
		// The log is cleared so the check below sees only what this offer produced.
		AdsLog.lines.Clear();
		Host.Run("tap textFrameManagerObject touchDown_AskDisplayAdsBonus_YES");
		Host.wait(1f);
		Assert.True(shown("adsBonusPack"));
		Assert.False(shown("askDisplayAdsBonusPack"));
		Assert.Contains(AdsLog.lines, l => l.StartsWith("i-mobile show") || l.StartsWith("i-mobile setVisibility") && l.EndsWith("True"));
		Assert.False(shown("thankYouSubPack_JP"));
		Host.Run("click YOUR_IMOBILE_IOS_MEDIUM_01_SPOT_ID");
		// The click gives five special tickets.
		Assert.Equal(5, UserData.specialTicketStock);
		Assert.True(shown("thankYouSubPack_JP"));
		Host.Run("tap adsBonusManagerObject touchDown_Back");
		Host.wait(1.5f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		// The quest's 30 gold medals are kept after leaving.
		Assert.Equal(30, UserData.goldMedalStock);
	}

	[Fact]
	public void NoAdBonusReturnsToMainMenu() {
		// A five-second limit runs out before any visitor is seated, and after the eight-second
		// wait the ad offer is up.
		open(2, 5f);
		readHowToPages();
		Host.wait(8f);
		Host.Run("tap textFrameManagerObject touchDown_AskDisplayAdsBonus_NO");
		Host.wait(1.5f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		// Declining the offer gives no tickets.
		Assert.Equal(0, UserData.specialTicketStock);
	}
}
