/*
 * Drives the store editor scene end to end through Host: it taps UI handlers by object and method
 * name, and it feeds touch paths that are worked out from shop grid coordinates. After each input
 * it checks the scene tree, GetClass.self's storeData, the kits' stock and UserData. Most tests
 * begin with open, which boots the title scene, marks both how-to pages as read, lets the test
 * adjust saved data and then loads the editor, so each check runs against a freshly built shop.
 * The helpers wait after every input so that handlers settle before the next assertion, and
 * Dispose fails a test if any script error was recorded.
 */
using System;
using System.Linq;
using buildStore;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test and calls Dispose after it, so the error check runs
/// once per test.
/// </summary>
public class StoreEditorTests : IDisposable {
	// no script threw on the way
	public void Dispose() {
		// Message and stack trace are joined so that a failure shows where each error came from;
		// an empty collection passes.
		Assert.Empty(Engine.errors.Select(e => e.Message + e.StackTrace));
	}

	// the editor, opened by a player who has read both how-to pages; setUp: what the player owns or has saved
	static GetClass open(Action setUp = null) {
		// Booting at the title scene and only then loading the editor means the UserData flags set
		// below are in place before the editor reads them.
		Host.Start(null, "Title");
		UserData.isFirstPlay_StoreEditor_A = false;
		UserData.isFirstPlay_StoreEditor_B = false;
		// setUp runs after the flags are cleared, so a test can turn one back on, as the Edit menu
		// test does for page B.
		setUp?.Invoke();
		Host.Run("load StoreEditor");
		Host.wait(1);
		// Read after the load, so it is the editor's own instance.
		return GetClass.self;
	}

	static void tap(string obj, string method) { Host.tap(obj, method); Host.wait(0.5f); }
	/// <summary>
	/// activeInHierarchy is false when any parent is off, so a pack inside a hidden container
	/// counts as not shown.
	/// </summary>
	static bool shown(string name) { return Host.find(name).activeInHierarchy; }
	/// <summary>
	/// Builds keys with the same ChangeKit.toString form the editor uses for its position
	/// dictionaries, so lookups in floorDict, hallDict and the field dictionary match.
	/// </summary>
	static string key(float x, float y, float z) { return ChangeKit.toString(new Vector3(x, y, z)); }

	// where a point of the shop is on the screen
	static Vector2 at(float x, float z, float y = 0) {
		Vector3 p = Camera.main.WorldToScreenPoint(Host.find("storeObjectPack").transform.TransformPoint(new Vector3(x, y, z)));
		return new Vector2(p.x, p.y);
	}
	/// <summary>
	/// Press and release at one point with no duration, a tap on the field.
	/// </summary>
	static void touch(float x, float z) { Vector2 p = at(x, z); Host.touchFrames(p.x, p.y, p.x, p.y, 0f); Host.wait(0.5f); }
	// a long press on the part at (x, z), then a drag to (x2, z2)
	static void longPressMove(float x, float z, float x2, float z2) {
		Vector2 a = at(x, z), b = at(x2, z2);
		// The plain drag in the long-press test passes the same path without the last argument and
		// picks nothing up.
		Host.touchFrames(a.x, a.y, b.x, b.y, 0.3f, null, 2.2f);
		Host.wait(0.5f);
	}
	// an item of a parts list (on the list's band, y 100, at x) dragged to a point of the screen: its pointer-down calls the kit's handler
	static void dropFromList(string kit, string list, int index, Vector2 to, float x = 320) {
		// The kit's handler is called with the item's path as the touch starts; index is the
		// item's place in the list, so casting an enum value to int picks that type's item.
		Host.touchFrames(x, 100, to.x, to.y, 0.3f, () => Host.call(kit, "touchDownItemFromList", "infiniteView_" + list + "/itemBase(Clone)#" + index));
		Host.wait(0.5f);
	}
	/// <summary>
	/// The item's stock label, for example "x0" once none is left.
	/// </summary>
	static string stockText(string item) { return Host.find(item).transform.Find("activeStockText").GetComponent<UnityEngine.UI.Text>().text; }
	static void give<T>(Func<System.Collections.Generic.Dictionary<T, int>> get, Action<System.Collections.Generic.Dictionary<T, int>> set, T type, int n) {
		// The entry for type must already exist, since += on a missing key throws
		// KeyNotFoundException; the dictionary is assigned back through set.
		var d = get(); d[type] += n; set(d);
	}
	static void backAndSave() {
		tap("menuManagerObject", "touchDown_MM_Back");
		// The save question appears only for a changed layout, as the Back test shows; the caller
		// checks what follows YES.
		Assert.True(shown("askSavePack"));
		tap("textFrameManagerObject", "touchDown_AskSave_YES");
	}

	[Fact]
	public void TheShopIsBuiltFromUserDataWithTutorialAOnTheFirstVisit() {
		// Starts at the editor directly, without open, so the first-visit flag for page A is still
		// as saved.
		Host.Start(null, "StoreEditor");
		Host.wait(1);
		Assert.True(shown("htp_PageA01Pack"));
		Assert.False(UserData.isFirstPlay_StoreEditor_A);
		// Child counts of the default saved layout, one parts group per kind.
		Assert.Equal(new[] { 1, 10, 25, 3, 2, 1 }, new[] { "hallParts", "wallParts", "floorParts", "railParts", "decoParts", "charaParts" }.Select(p => Host.find(p).transform.childCount));
		Assert.Equal(new Vector3(2, 0, 2), Host.find("railParts").transform.GetChild(1).localPosition);
		// The field dictionary keys the hall at ground level y 0, although the hall itself sits at
		// y 0.01, as the entrance test shows.
		Assert.Equal("Hall", GetClass.self.eventManager.partsPosiDictInField[key(5, 0, 2)]);
		tap("textFrameManagerObject", "touchDown_HTP_PageA01_NEXT");
		tap("textFrameManagerObject", "touchDown_HTP_PageA02_OK");
		Assert.False(shown("textFrame_L"));
		Assert.True(GetClass.self.eventManager.isTouchActive_MainScreen);

		// Reloading in the same run shows that the cleared flag keeps page A from showing again.
		Host.Run("load StoreEditor");
		Host.wait(1);
		Assert.False(shown("htp_PageA01Pack"));
		Assert.True(GetClass.self.eventManager.isTouchActive_MainScreen);
	}

	[Fact]
	public void TheHelpMenuShowsBothHowToPagesAndTheRules() {
		open();
		tap("menuManagerObject", "touchDown_MM_Help");
		Assert.True(shown("helpMenuPack"));
		tap("menuManagerObject", "touchDown_HM_HowToPlay01");
		Assert.True(shown("htp_PageA01Pack") && shown("textFrame_L"));
		tap("textFrameManagerObject", "touchDown_HTP_PageA01_NEXT");
		// BACK from A02 returns to A01, so NEXT is needed again to reach A02.
		tap("textFrameManagerObject", "touchDown_HTP_PageA02_BACK");
		tap("textFrameManagerObject", "touchDown_HTP_PageA01_NEXT");
		Assert.True(shown("htp_PageA02Pack"));
		tap("textFrameManagerObject", "touchDown_HTP_PageA02_OK");
		tap("menuManagerObject", "touchDown_MM_Help");
		tap("menuManagerObject", "touchDown_HM_HowToPlay02");
		tap("textFrameManagerObject", "touchDown_HTP_PageB01_NEXT");
		Assert.True(shown("htp_PageB02Pack"));
		tap("textFrameManagerObject", "touchDown_HTP_PageB02_OK");
		tap("menuManagerObject", "touchDown_MM_Help");
		tap("menuManagerObject", "touchDown_HM_RulesList");
		Assert.True(shown("rulePack"));
		tap("textFrameManagerObject", "touchDown_Rule_CLOSE");
		Assert.False(shown("textFrame_L") || shown("rulePack"));
		tap("menuManagerObject", "touchDown_MM_Help");
		tap("menuManagerObject", "touchDown_HM_Close");
		Assert.False(shown("helpMenuPack"));
	}

	[Fact]
	public void TheEditMenuOpensEachPartsListWithHowToBTheFirstTime() {
		// Only flag B is turned on, so page B is the one that should appear.
		open(() => UserData.isFirstPlay_StoreEditor_B = true);
		tap("menuManagerObject", "touchDown_MM_Edit");
		Assert.True(shown("subMenuPack"));
		var lists = new (string name, int items)[] { ("Hall", 1), ("Wall", WallKit.maxCountOfWallType), ("Floor", FloorKit.maxCountOfFloorType),
			("Rail", RailKit.maxCountOfRailType), ("Deco", DecoKit.maxCountOfDecoType), ("Chara", 1) };
		foreach (var l in lists) {
			tap("menuManagerObject", "touchDown_SM_" + l.name);
			// Hall is opened first, so page B shows on the first list only.
			if (l.name == "Hall") {
				Assert.True(shown("htp_PageB01Pack"));
				tap("textFrameManagerObject", "touchDown_HTP_PageB01_NEXT");
				tap("textFrameManagerObject", "touchDown_HTP_PageB02_OK");
			}
			Host.wait(0.5f);
			// Single throws unless exactly one of the six list packs is visible, so opening a list
			// must hide the others.
			Assert.Equal(l.name, lists.Select(x => x.name).Single(x => shown(x.ToLower() + "ListPack")));
			// Counts every item clone under the view, one per type.
			Assert.Equal(l.items, Host.find("infiniteView_" + l.name).transform.Cast<Transform>().Count(t => t.name == "itemBase(Clone)"));
		}
		// The first deco item starts with no stock.
		Assert.Equal("x0", stockText("infiniteView_Deco/itemBase(Clone)#0"));
		tap("menuManagerObject", "touchDown_CloseLowerMenu");
		Assert.False(shown("charaListPack"));
	}

	[Fact]
	public void APatternDraggedOntoAFloorOrWallReskinsItAndMovesTheStock() {
		GetClass gc = open(() => {
			give(() => UserData.floorStockDict, d => UserData.floorStockDict = d, FloorKit.FloorType.A_02_Red_01, 1);
			give(() => UserData.wallStockDict, d => UserData.wallStockDict = d, WallKit.WallType.A_02_Red_01, 1);
		});
		tap("menuManagerObject", "touchDown_SM_Floor");
		// Item 1 is the red floor given above.
		dropFromList("floorKitObject", "Floor", 1, at(1, 5));
		Assert.Equal(FloorKit.FloorType.A_02_Red_01, gc.storeData.floorDict[key(1, 0, 5)]);
		// The white tile it replaced is counted back in stock and the red one is used up.
		Assert.Equal(new[] { 1, 0 }, new[] { gc.floorKit.stockDict[FloorKit.FloorType.A_01_White_01], gc.floorKit.stockDict[FloorKit.FloorType.A_02_Red_01] });
		Assert.Equal("x0", stockText("infiniteView_Floor/itemBase(Clone)#1"));
		// With the red stock now at zero the drop does nothing, and (2, 5) stays white.
		dropFromList("floorKitObject", "Floor", 1, at(2, 5));
		Assert.Equal(FloorKit.FloorType.A_01_White_01, gc.storeData.floorDict[key(2, 0, 5)]);

		tap("menuManagerObject", "touchDown_SM_Wall");
		dropFromList("wallKitObject", "Wall", 1, at(3, 0, 0.4f));
		Assert.Equal(WallKit.WallType.A_02_Red_01, gc.storeData.wallDict[key(3, 0, 0)]);
		Assert.Equal(1, gc.wallKit.stockDict[WallKit.WallType.A_01_White_01]);
		// The layout is flagged as changed, which is what makes Back ask to save.
		Assert.True(gc.eventManager.isRenewStoreData);
	}

	[Fact]
	public void ADragAlongAPartsListShowsItsLaterItemsAndTheListStaysWhileOneIsDraggedOut() {
		GetClass gc = open(() => give(() => UserData.wallStockDict, d => UserData.wallStockDict = d, WallKit.WallType.I_Mono_02_01, 1));
		tap("menuManagerObject", "touchDown_SM_Wall");
		Host.Run("drag 630 100 10 100");	// the items are 100 wide from x 50: the 12th comes to x 530
		Transform item = Host.find("infiniteView_Wall/itemBase(Clone)#11").transform;
		Assert.True(item.gameObject.activeInHierarchy);
		// Before the drag item 11 sits at 50 + 11 × 100 = 1150; the 620-pixel drag from 630 to 10
		// brings it to 530.
		Assert.Equal(530, item.position.x, 3);
		dropFromList("wallKitObject", "Wall", 11, at(3, 0, 0.4f), 530);
		Assert.Equal(WallKit.WallType.I_Mono_02_01, gc.storeData.wallDict[key(3, 0, 0)]);
		// The list did not scroll while the item was dragged out of it.
		Assert.Equal(530, item.position.x, 3);
	}

	[Fact]
	public void TheEntranceMovesToAnEdgeTileOnly() {
		GetClass gc = open();
		tap("menuManagerObject", "touchDown_SM_Hall");
		// (3, 3) is an inner tile, so the entrance stays at (5, 2).
		dropFromList("hallKitObject", "Hall", 0, at(3, 3));
		Assert.Equal(new[] { key(5, 0.01f, 2) }, gc.storeData.hallDict.Keys);
		dropFromList("hallKitObject", "Hall", 0, at(5, 4));
		Assert.Equal(new[] { key(5, 0.01f, 4) }, gc.storeData.hallDict.Keys);
		Assert.Equal(new Vector3(5, 0.01f, 4), Host.find("hallParts").transform.GetChild(0).localPosition);
		Assert.Equal("Hall", gc.eventManager.partsPosiDictInField[key(5, 0, 4)]);
		// The old edge tile is freed in the field dictionary.
		Assert.False(gc.eventManager.isThere3dParts(key(5, 0, 2)));
	}

	[Fact]
	public void ARailIsPlacedFromItsListRolledAndRemoved() {
		GetClass gc = open(() => give(() => UserData.railStockDict, d => UserData.railStockDict = d, RailKit.RailType.A_01_White_01_S, 1));
		// The enum value is also the item's index in the rail list.
		int s = (int)RailKit.RailType.A_01_White_01_S;
		tap("menuManagerObject", "touchDown_SM_Rail");
		dropFromList("railKitObject", "Rail", s, at(2, 2));
		// (2, 2) already holds a rail, so the drop is refused and the count stays 3.
		Assert.Equal(3, gc.storeData.railList_01.Count);
		dropFromList("railKitObject", "Rail", s, at(4, 3));
		// The new rail is appended after the three saved ones with angle 0.
		Assert.Equal(new RailKit.RailData { type = RailKit.RailType.A_01_White_01_S, x = 4, z = 3, angle = 0 }, gc.storeData.railList_01[3]);
		Assert.True(shown("railSubMenu"));
		Assert.Equal("x0", stockText("infiniteView_Rail/itemBase(Clone)#" + s));
		tap("railKitObject", "touchDown_RSM_Roll");
		// Each roll adds 90 degrees.
		Assert.Equal(90, gc.storeData.railList_01[3].angle);
		Assert.Equal(90, Host.find("railParts").transform.GetChild(3).localEulerAngles.y, 3);
		tap("railKitObject", "touchDown_RSM_Remove");
		Assert.Equal(3, gc.storeData.railList_01.Count);
		Assert.Equal(3, Host.find("railParts").transform.childCount);
		// Removing it puts its piece back in stock, from 0 to 1.
		Assert.Equal(1, gc.railKit.stockDict[RailKit.RailType.A_01_White_01_S]);
		Assert.False(shown("railSubMenu"));
	}

	[Fact]
	public void ALongPressPicksUpAPlacedPartAndMovesIt() {
		GetClass gc = open();
		tap("menuManagerObject", "touchDown_SM_Deco");
		longPressMove(3, 2, 4, 1);
		// The moved deco keeps its place in the list; only its coordinates change.
		Assert.Equal(new[] { "3,1", "4,1" }, gc.storeData.decoList.Select(d => d.x + "," + d.z));
		Assert.Equal(new Vector3(4, 0, 1), Host.find("decoParts").transform.GetChild(1).localPosition);
		Assert.True(gc.eventManager.isThere3dParts(key(4, 0, 1)) && !gc.eventManager.isThere3dParts(key(3, 0, 2)));
		// Ok closes the deco sub menu before the rail list is opened.
		tap("decoKitObject", "touchDown_DSM_Ok");

		tap("menuManagerObject", "touchDown_SM_Rail");
		Vector2 a = at(2, 3), b = at(2, 4);
		Host.touchFrames(a.x, a.y, b.x, b.y, 0.3f);	// a plain drag picks nothing up
		Host.wait(0.5f);
		// (2, 1) already holds a rail, so the moved rail returns to (2, 3).
		longPressMove(2, 3, 2, 1);	// onto another rail: back to its place
		Assert.Equal(new[] { "2,1", "2,2", "2,3" }, gc.storeData.railList_01.Select(d => d.x + "," + d.z));
		// (1, 3) is free, so the third rail moves there and keeps its place in the list.
		longPressMove(2, 3, 1, 3);
		Assert.Equal(new[] { "2,1", "2,2", "1,3" }, gc.storeData.railList_01.Select(d => d.x + "," + d.z));
	}

	[Fact]
	public void ACharacterIsPlacedMovedRolledAndRemoved() {
		GetClass gc = open();
		tap("menuManagerObject", "touchDown_SM_Chara");
		// The saved layout already has its one character at (3, 4), so this drop is refused.
		dropFromList("charaKitObject", "Chara", 0, at(4, 4));
		Assert.Single(gc.storeData.charaList);	// one character only
		touch(3, 4);
		Assert.True(shown("charaSubMenu"));
		tap("charaKitObject", "touchDown_CSM_Remove");
		Assert.Empty(gc.storeData.charaList);
		// With the list empty the drop is accepted; the roll then turns it from 0 to 90.
		dropFromList("charaKitObject", "Chara", 0, at(4, 4));
		tap("charaKitObject", "touchDown_CSM_Roll");
		tap("charaKitObject", "touchDown_CSM_Ok");
		longPressMove(4, 4, 4, 5);
		Assert.Equal(new CharaKit.CharaData { type = CharaKit.CharaType._01_Jackie_01_Apron, x = 4, z = 5, angle = 90 }, gc.storeData.charaList.Single());
		Assert.Equal(new Vector3(4, 0, 5), Host.find("charaParts").transform.GetChild(0).localPosition);
	}

	[Fact]
	public void DraggingTheFieldPansTheCamera() {
		open();
		Vector3 before = Host.find("mainCameraParentObject").transform.position;
		Vector2 a = at(3, 3);
		// The pointer-down goes to the event manager, which pans instead of picking a part.
		Host.touchFrames(a.x, a.y, a.x + 60, a.y - 120, 0.3f, () => Host.call("eventManagerObject", "touchDown"));
		Host.wait(0.5f);
		Assert.NotEqual(before, Host.find("mainCameraParentObject").transform.position);
		Assert.Equal(a.x + 60, at(3, 3).x, 0);	// the touched ground stays under the finger
		Assert.Equal(a.y - 120, at(3, 3).y, 0);
	}

	[Fact]
	public void BackLeavesUnchangedOrAsksToSaveAChangedLayout() {
		open();
		tap("menuManagerObject", "touchDown_MM_Back");
		// Nothing changed, so Back leaves at once without asking.
		Assert.False(shown("askSavePack"));
		Host.wait(1);
		Assert.Equal("Norvanix", SceneManager.GetActiveScene().name);

		open();
		tap("menuManagerObject", "touchDown_SM_Deco");
		touch(3, 1);
		tap("decoKitObject", "touchDown_DSM_Roll");
		tap("menuManagerObject", "touchDown_MM_Back");
		// One roll turns this deco from 270 to 0, as the last test saves, so finding 270 shows
		// that NO wrote nothing.
		tap("textFrameManagerObject", "touchDown_AskSave_NO");
		Host.wait(1);
		Assert.Equal("Norvanix", SceneManager.GetActiveScene().name);
		Assert.Equal(270, UserData.decoLayoutList[0].angle);
	}

	[Fact]
	public void TheSaveCheckRefusesALayoutWithoutRailsOrWithBrokenRails() {
		GetClass gc = open();
		tap("menuManagerObject", "touchDown_SM_Rail");
		touch(2, 2);
		// Taking out the middle of the three rails breaks the line.
		tap("railKitObject", "touchDown_RSM_Remove");
		backAndSave();
		Assert.True(shown("railErrorPack"));
		tap("textFrameManagerObject", "touchDown_RailError_CLOSE");
		tap("menuManagerObject", "touchDown_SM_Rail");
		foreach (int z in new[] { 1, 3 }) {
			touch(2, z);
			tap("railKitObject", "touchDown_RSM_Remove");
		}
		backAndSave();
		// With all three rails gone the check reports no rails instead of a broken line.
		Assert.True(shown("noneRailPack"));
		tap("textFrameManagerObject", "touchDown_NoneRail_CLOSE");
		Assert.True(gc.eventManager.isTouchActive_MainScreen);
		Assert.Equal("StoreEditor", SceneManager.GetActiveScene().name);
		// A refused save writes nothing, so the three saved rails remain.
		Assert.Equal(3, UserData.railLayoutList01.Count);
	}

	[Fact]
	public void ALineTurnsOnACurveFromItsAngleSideToTheNextQuarterAndEndsOnAnEPieceFacingIt() {
		GetClass gc = open(() => give(() => UserData.railStockDict, d => UserData.railStockDict = d, RailKit.RailType.A_01_White_01_C, 1));
		tap("menuManagerObject", "touchDown_SM_Rail");
		touch(2, 3);
		tap("railKitObject", "touchDown_RSM_Remove");
		dropFromList("railKitObject", "Rail", (int)RailKit.RailType.A_01_White_01_C, at(2, 3));	// opens +x and -z
		tap("railKitObject", "touchDown_RSM_Ok");
		dropFromList("railKitObject", "Rail", (int)RailKit.RailType.A_01_White_01_E, at(3, 3));	// faces +x: away
		backAndSave();
		Assert.True(shown("railErrorPack"));
		tap("textFrameManagerObject", "touchDown_RailError_CLOSE");
		tap("menuManagerObject", "touchDown_SM_Rail");
		touch(3, 3);
		// Two rolls add 180 degrees and turn the end piece from +x to -x, toward the curve.
		tap("railKitObject", "touchDown_RSM_Roll");
		tap("railKitObject", "touchDown_RSM_Roll");
		backAndSave();
		Host.wait(1);
		Assert.Equal("Norvanix", SceneManager.GetActiveScene().name);
		// The last character of each type name, followed by its coordinates.
		Assert.Equal(new[] { "F2,1", "S2,2", "C2,3", "E3,3" }, UserData.railLayoutList01.Select(r => r.type.ToString().Last() + "" + r.x + "," + r.z));
	}

	[Fact]
	public void TheSaveCheckRefusesUnreachableTablesAndCharactersThenSavesAGoodLayout() {
		GetClass gc = open(() => give(() => UserData.decoStockDict, d => UserData.decoStockDict = d, DecoKit.DecoType.Chair_01_01_01, 1));
		tap("menuManagerObject", "touchDown_SM_Deco");
		longPressMove(3, 2, 4, 2);
		// With the moved deco the check refuses the layout.
		backAndSave();
		Assert.True(shown("noneDecoPack"));
		tap("textFrameManagerObject", "touchDown_NoneDeco_CLOSE");

		tap("menuManagerObject", "touchDown_SM_Deco");
		touch(3, 1);
		// One roll turns the deco at (3, 1) from 270 to 0, the angle saved at the end.
		tap("decoKitObject", "touchDown_DSM_Roll");	// the chair faces the table at (4, 1)... not there: roll on
		longPressMove(4, 2, 4, 1);
		tap("decoKitObject", "touchDown_DSM_Ok");
		// A third deco, the chair given in setUp, saved last at (1, 2).
		dropFromList("decoKitObject", "Deco", (int)DecoKit.DecoType.Chair_01_01_01, at(1, 2));
		tap("decoKitObject", "touchDown_DSM_Ok");
		tap("menuManagerObject", "touchDown_SM_Chara");
		touch(3, 4);
		tap("charaKitObject", "touchDown_CSM_Remove");
		backAndSave();
		// Removing the only character leaves none, and the check refuses that.
		Assert.True(shown("noneCharaPack"));	// no character
		tap("textFrameManagerObject", "touchDown_NoneChara_CLOSE");
		tap("menuManagerObject", "touchDown_SM_Chara");
		dropFromList("charaKitObject", "Chara", 0, at(1, 1));	// shut in by the rail at (2, 1) and the chair at (1, 2)
		tap("charaKitObject", "touchDown_CSM_Ok");
		backAndSave();
		Assert.True(shown("noneCharaPack"));
		// After the refusal UserData still holds the saved character at (3, 4).
		Assert.Single(UserData.charaLayoutList, c => c.x == 3 && c.z == 4);
		tap("textFrameManagerObject", "touchDown_NoneChara_CLOSE");

		tap("menuManagerObject", "touchDown_SM_Chara");
		// From the corner to (5, 5), where the check passes and the layout is saved.
		longPressMove(1, 1, 5, 5);
		backAndSave();
		Host.wait(1);
		Assert.Equal("Norvanix", SceneManager.GetActiveScene().name);
		Assert.Equal(new[] { "3,1,0", "4,1,270", "1,2,0" }, UserData.decoLayoutList.Select(d => d.x + "," + d.z + "," + d.angle));
		Assert.Equal("5,5", UserData.charaLayoutList.Select(c => c.x + "," + c.z).Single());
	}
}
