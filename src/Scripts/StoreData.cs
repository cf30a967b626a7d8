/*
 * Holds one store layout: its size, hall/wall/floor dictionaries keyed by position strings, eight
 * rail lists, and decoration and character lists. Awake fills it according to nowMode: from
 * UserData for the player's own store, from the encoded strings in NCMB_Kit.memorizeUserClass for
 * another player's store, or from a fixed 5×5 demo. saveAsMyStore writes the layout collections
 * back to UserData. Because the filling happens in Awake, nowMode has to be set before this
 * component wakes, for example as a value stored on the object.
 */
using UnityEngine;
using System.Collections.Generic;

using static buildStore.HallKit;
using static buildStore.WallKit;
using static buildStore.FloorKit;
using static buildStore.RailKit;
using static buildStore.DecoKit;
using static buildStore.CharaKit;

public class StoreData : MonoBehaviour {

	public enum Mode {
		myStore = 0,
		otherStore = 1,
		demoStore = 2,
	};
	/// <summary>
	/// new Mode() is the zero value, myStore, so an unchanged component loads the player's own
	/// store.
	/// </summary>
	public Mode nowMode = new Mode();

	// ============================================================
	// ============================================================

	public Dictionary <string, HallType> hallDict = new Dictionary <string, HallType>();
	/// <summary>
	/// Keys are positions converted to strings by ChangeKit.toString, as setUpOfDemoStore shows, so
	/// each cell holds at most one entry.
	/// </summary>
	public Dictionary <string, WallType> wallDict = new Dictionary <string, WallType>();
	public Dictionary <string, FloorType> floorDict = new Dictionary <string, FloorType>();

	/// <summary>
	/// Eight separate rail lists, each paired with its own numbered list in UserData and its own
	/// rail code string.
	/// </summary>
	public List <RailData> railList_01 = new List <RailData>();
	public List <RailData> railList_02 = new List <RailData>();
	public List <RailData> railList_03 = new List <RailData>();
	public List <RailData> railList_04 = new List <RailData>();
	public List <RailData> railList_05 = new List <RailData>();
	public List <RailData> railList_06 = new List <RailData>();
	public List <RailData> railList_07 = new List <RailData>();
	public List <RailData> railList_08 = new List <RailData>();

	public List <DecoData> decoList = new List <DecoData>();
	public List <CharaData> charaList = new List <CharaData>();

	// ============================================================
	// ============================================================

	public int storeSize_x {
		get; set;
	}
	public int storeSize_z {
		get; set;
	}

	// ============================================================
	// ============================================================

	public void setUpOfMyStore () {
		// storeSize
		storeSize_x = UserData.storeSize_x;
		storeSize_z = UserData.storeSize_z;

		// layout
		hallDict = UserData.hallLayoutDict;
		wallDict = UserData.wallLayoutDict;
		floorDict = UserData.floorLayoutDict;

		railList_01 = UserData.railLayoutList01;
		railList_02 = UserData.railLayoutList02;
		railList_03 = UserData.railLayoutList03;
		railList_04 = UserData.railLayoutList04;
		railList_05 = UserData.railLayoutList05;
		railList_06 = UserData.railLayoutList06;
		railList_07 = UserData.railLayoutList07;
		railList_08 = UserData.railLayoutList08;

		decoList = UserData.decoLayoutList;
		charaList = UserData.charaLayoutList;
	}

	public void setUpOfOtherStore () {
		// The remembered user record is read once and all fields below are taken from it.
		NCMB_Kit.UserClass memorizeClass = NCMB_Kit.memorizeUserClass;

		// storeSize
		storeSize_x = memorizeClass.storeSize_x;
		storeSize_z = memorizeClass.storeSize_z;

		// layout
		hallDict = AES_Kit.convertToDictFromString_String_HallType (memorizeClass.hallCode);
		wallDict = AES_Kit.convertToDictFromString_String_WallType (memorizeClass.wallCode);
		floorDict = AES_Kit.convertToDictFromString_String_FloorType (memorizeClass.floorCode);

		// Each of the eight rail codes is decoded on its own into the list with the same number.
		railList_01 = AES_Kit.convertToListFromString_RailData (memorizeClass.railCode_01);
		railList_02 = AES_Kit.convertToListFromString_RailData (memorizeClass.railCode_02);
		railList_03 = AES_Kit.convertToListFromString_RailData (memorizeClass.railCode_03);
		railList_04 = AES_Kit.convertToListFromString_RailData (memorizeClass.railCode_04);
		railList_05 = AES_Kit.convertToListFromString_RailData (memorizeClass.railCode_05);
		railList_06 = AES_Kit.convertToListFromString_RailData (memorizeClass.railCode_06);
		railList_07 = AES_Kit.convertToListFromString_RailData (memorizeClass.railCode_07);
		railList_08 = AES_Kit.convertToListFromString_RailData (memorizeClass.railCode_08);

		decoList = AES_Kit.convertToListFromString_DecoData (memorizeClass.decoCode);
		charaList = AES_Kit.convertToListFromString_CharaData (memorizeClass.charaCode);
	}

	/// <summary>
	/// Adds to the existing collections instead of replacing them. Calling this twice overwrites
	/// the same dictionary keys but appends duplicate rail, deco and chara entries.
	/// </summary>
	public void setUpOfDemoStore () {
		// storeSize
		storeSize_x = 5;
		storeSize_z = 5;
		
		// layout
		hallDict [ChangeKit.toString (new Vector3 (storeSize_x, 0.01f, 2))] = HallType.A_01_White_01;

		// A wall row along z = 0 at x = 1 to 5, then a wall column along x = 0 at z = 1 to 5.
		for (int i = 0; i < storeSize_x; i ++) {
			wallDict [ChangeKit.toString (new Vector3 (i + 1, 0, 0))] = WallType.A_01_White_01;
		}
		for (int i = 0; i < storeSize_z; i ++) {
			wallDict [ChangeKit.toString (new Vector3 (0, 0, i + 1))] = WallType.A_01_White_01;
		}

		// Fills all 25 floor cells row by row. i = 0 sets (1,1) and i = 4 sets (5,1); x then
		// passes 5, so z becomes 2 and x resets to 1. i = 24 sets (5,5).
		int tmpLoopNumber = storeSize_x * storeSize_z;
		int tmpCounter_x = 1;
		int tmpCounter_z = 1;
		for (int i = 0; i < tmpLoopNumber; i ++) {
			floorDict [ChangeKit.toString (new Vector3 (tmpCounter_x, 0, tmpCounter_z))] = FloorType.A_01_White_01;
			tmpCounter_x ++;
			if (tmpCounter_x > storeSize_x) {
				tmpCounter_z ++;
				tmpCounter_x = 1;
			}
		}

		// The demo has one three-piece rail at x = 2, z = 1 to 3, with two decorations and one
		// character beside it.
		railList_01.Add (new RailData { type = RailType.A_01_White_01_F, x = 2, z = 1, angle = 270});
		railList_01.Add (new RailData { type = RailType.A_01_White_01_S, x = 2, z = 2, angle = 90});
		railList_01.Add (new RailData { type = RailType.A_01_White_01_E, x = 2, z = 3, angle = 90});

		decoList.Add (new DecoData { type = DecoType.Chair_01_01_01, x = 3, z = 1, angle = 270});
		decoList.Add (new DecoData { type = DecoType.Table_01_01_01, x = 3, z = 2, angle = 270});

		charaList.Add (new CharaData { type = CharaType._01_Jackie_01_Apron, x = 3, z = 4, angle = 0});
	}

	// ============================================================
	// ============================================================

	public void saveAsMyStore () {
		// layout
		UserData.hallLayoutDict = hallDict;
		// Only the layout collections are written back; storeSize_x and storeSize_z are not saved
		// here.
		UserData.wallLayoutDict = wallDict;
		UserData.floorLayoutDict = floorDict;

		// rail
		UserData.railLayoutList01 = railList_01;
		UserData.railLayoutList02 = railList_02;
		UserData.railLayoutList03 = railList_03;
		UserData.railLayoutList04 = railList_04;
		UserData.railLayoutList05 = railList_05;
		UserData.railLayoutList06 = railList_06;
		UserData.railLayoutList07 = railList_07;
		UserData.railLayoutList08 = railList_08;

		// deco
		UserData.decoLayoutList = decoList;
		UserData.charaLayoutList = charaList;
	}

	// ============================================================
	// ============================================================

	void Awake () {
		// A Mode value other than the three listed runs no setup and leaves the collections as
		// initialised.
		if (nowMode == Mode.myStore) {
			setUpOfMyStore ();

		} else if (nowMode == Mode.otherStore) {
			setUpOfOtherStore ();

		} else if (nowMode == Mode.demoStore) {
			setUpOfDemoStore ();
		}
	}
}
