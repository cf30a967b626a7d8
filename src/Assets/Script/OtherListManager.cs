/*
 * Runs the upgrade list for store size, staff levels and food slots, all kept in UserData. A row
 * touch checks its limit, stores the row in chooseType and starts a confirmation coroutine from
 * textFrameManager; levelUp then charges getDiamondCost for that row and applies it. Changing the
 * size also rewrites the saved layouts and raises the white wall and floor stock. Start must run
 * before any other member, since they reach the game through getClass.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using buildStore;

namespace norvanix {
	public class OtherListManager : MonoBehaviour {

		/// <summary>
		/// getDiamondCost has no branch for MinusStoreSize, so shrinking the store costs 0
		/// diamonds.
		/// </summary>
		public enum Type { PlusStoreSize, MinusStoreSize, RunnerLevel, PutAwayLevel, MakeSushiLevel, FoodSlotLevel }
		/// <summary>
		/// Set by touchDown_Row only after canLevelUp passed, then read by getDiamondCost and
		/// levelUp, so it carries the tapped row to the confirmation.
		/// </summary>
		public Type chooseType;

		// 店の広さは5〜20（壁50・床500の在庫上限で埋められる広さ）
		const int MIN_STORE_SIZE = 5;
		/// <summary>
		/// Only storeSize_x is checked against these limits; storeSize_z changes with it in
		/// levelUp, so the two stay equal.
		/// </summary>
		const int MAX_STORE_SIZE = 20;
		// 店員のレベルは1〜6（6で秒数が 運び0.2秒・片付け0.5秒・寿司づくり3.5秒）
		const int MAX_STAFF_LEVEL = 6;
		// 食材のスロットは2〜5
		const int MAX_FOOD_SLOT_LEVEL = 5;

		/// <summary>
		/// Taken from GetClass.self in Start.
		/// </summary>
		GetClass getClass;

		public ScrollRect scrollRect;
		public RectTransform inPanel;
		/// <summary>
		/// Recorded in Start and restored by resetInPanelPosition.
		/// </summary>
		private float firstInPanelY;

		public Text storeSizeText;
		public Text runnerLevelText;
		public Text putAwayLevelText;
		public Text makeSushiLevelText;
		public Text foodSlotLevelText;

		/// <summary>
		/// Forwards to the event manager's flag; touchDown_Row clears it so other touches are
		/// ignored while a confirmation is open.
		/// </summary>
		private bool isTouchActive_MainScreen {
			get { return getClass.eventManager.isTouchActive_MainScreen; }
			set { getClass.eventManager.isTouchActive_MainScreen = value; }
		}


		public void upDateList(){
			// A 5 by 5 store reads "5 x 5".
			storeSizeText.text = UserData.storeSize_x + " x " + UserData.storeSize_z;
			runnerLevelText.text = levelText( UserData.runnerLevel, MAX_STAFF_LEVEL );
			putAwayLevelText.text = levelText( UserData.putAwayLevel, MAX_STAFF_LEVEL );
			makeSushiLevelText.text = levelText( UserData.makeSushiLevel, MAX_STAFF_LEVEL );
			foodSlotLevelText.text = levelText( UserData.foodSlotLevel, MAX_FOOD_SLOT_LEVEL );
		}

		private string levelText(int level, int maxLevel){
			// With a maximum of 6, level 5 reads "Lv.5" and level 6 reads "Lv.MAX"; >= also covers
			// a level past the maximum.
			if (level >= maxLevel) {
				return "Lv.MAX";
			}
			return "Lv." + level;
		}


		// 下へのスリップを停止する
		public IEnumerator stopSlipOfScrollRect(){
			// For the one frame until inertia comes back on, ScrollRect drops the velocity left
			// over from a fling; it must be run with StartCoroutine.
			scrollRect.inertia = false;
			yield return null;
			scrollRect.inertia = true;
		}

		public void resetInPanelPosition(){
			inPanel.localPositionSet_y( firstInPanelY );
		}


		// 今のレベルから次へのダイヤ数
		public int getDiamondCost(){
			// Priced from the current level: store size 5 costs (5-4)*10 = 10 and 19 costs 150;
			// runner level 3 costs 30; food slot 2 costs 20 and 4 costs 60. Any other row costs 0.
			int cost = 0;
			if (chooseType == Type.PlusStoreSize) {
				cost = (UserData.storeSize_x - 4) * 10;
			} else if (chooseType == Type.RunnerLevel) {
				cost = UserData.runnerLevel * 10;
			} else if (chooseType == Type.PutAwayLevel) {
				cost = UserData.putAwayLevel * 10;
			} else if (chooseType == Type.MakeSushiLevel) {
				cost = UserData.makeSushiLevel * 10;
			} else if (chooseType == Type.FoodSlotLevel) {
				cost = (UserData.foodSlotLevel - 1) * 20;
			}
			return cost;
		}

		/// <summary>
		/// True while the value is below its maximum, or above the minimum for shrinking: a 20 by
		/// 20 store can't grow and a 5 by 5 store can't shrink.
		/// </summary>
		private bool canLevelUp(Type type){
			bool check = false;
			if (type == Type.PlusStoreSize) {
				check = UserData.storeSize_x < MAX_STORE_SIZE;
			} else if (type == Type.MinusStoreSize) {
				check = UserData.storeSize_x > MIN_STORE_SIZE;
			} else if (type == Type.RunnerLevel) {
				check = UserData.runnerLevel < MAX_STAFF_LEVEL;
			} else if (type == Type.PutAwayLevel) {
				check = UserData.putAwayLevel < MAX_STAFF_LEVEL;
			} else if (type == Type.MakeSushiLevel) {
				check = UserData.makeSushiLevel < MAX_STAFF_LEVEL;
			} else if (type == Type.FoodSlotLevel) {
				check = UserData.foodSlotLevel < MAX_FOOD_SLOT_LEVEL;
			}
			return check;
		}


		public void levelUp(){
			// The cost is taken first, while the level is still the old one, so the player pays
			// the price shown for the current level.
			UserData.diamondStock -= getDiamondCost();

			if (chooseType == Type.PlusStoreSize) {
				UserData.storeSize_x += 1;
				UserData.storeSize_z += 1;
				// Runs after the increment because it builds the layout from the new size.
				growInterior();
			} else if (chooseType == Type.MinusStoreSize) {
				UserData.storeSize_x -= 1;
				UserData.storeSize_z -= 1;
				resetInterior();
			} else if (chooseType == Type.RunnerLevel) {
				UserData.runnerLevel += 1;
			} else if (chooseType == Type.PutAwayLevel) {
				UserData.putAwayLevel += 1;
			} else if (chooseType == Type.MakeSushiLevel) {
				UserData.makeSushiLevel += 1;
			} else if (chooseType == Type.FoodSlotLevel) {
				UserData.foodSlotLevel += 1;
			}

			getClass.subAreaManager.upDateTextOfDiamond();
			upDateList();
		}


		// 狭くしたら、店を最初の形（白の床・壁と入口、レーン1本、椅子と机、店員）に戻す
		private void resetInterior(){
			int size_x = UserData.storeSize_x;
			int size_z = UserData.storeSize_z;

			Dictionary<string, HallKit.HallType> hallDict = new Dictionary<string, HallKit.HallType>();
			// The single hall (the entrance) sits on the far x edge at z 2, slightly above the
			// floor.
			hallDict[ ChangeKit.toString( new Vector3( size_x, 0.01f, 2 ) ) ] = HallKit.HallType.A_01_White_01;

			Dictionary<string, WallKit.WallType> wallDict = new Dictionary<string, WallKit.WallType>();
			// Walls run along z 0 for x 1 to size_x and along x 0 for z 1 to size_z; the keys
			// never overlap, so a 5 by 5 store gets 10 walls.
			for (int i = 1; i <= size_x; i++) {
				wallDict[ ChangeKit.toString( new Vector3( i, 0, 0 ) ) ] = WallKit.WallType.A_01_White_01;
			}
			for (int i = 1; i <= size_z; i++) {
				wallDict[ ChangeKit.toString( new Vector3( 0, 0, i ) ) ] = WallKit.WallType.A_01_White_01;
			}

			Dictionary<string, FloorKit.FloorType> floorDict = new Dictionary<string, FloorKit.FloorType>();
			// Every tile gets a white floor: 25 for a 5 by 5 store.
			for (int z = 1; z <= size_z; z++) {
				for (int x = 1; x <= size_x; x++) {
					floorDict[ ChangeKit.toString( new Vector3( x, 0, z ) ) ] = FloorKit.FloorType.A_01_White_01;
				}
			}

			UserData.hallLayoutDict = hallDict;
			UserData.wallLayoutDict = wallDict;
			UserData.floorLayoutDict = floorDict;

			// Only the first rail list keeps rails, three pieces at x 2 from z 1 to 3; lists 02 to
			// 08 are emptied.
			UserData.railLayoutList01 = new List<RailKit.RailData> {
				new RailKit.RailData { type = RailKit.RailType.A_01_White_01_F, x = 2, z = 1, angle = 270 },
				new RailKit.RailData { type = RailKit.RailType.A_01_White_01_S, x = 2, z = 2, angle = 90 },
				new RailKit.RailData { type = RailKit.RailType.A_01_White_01_E, x = 2, z = 3, angle = 90 },
			};
			UserData.railLayoutList02 = new List<RailKit.RailData>();
			UserData.railLayoutList03 = new List<RailKit.RailData>();
			UserData.railLayoutList04 = new List<RailKit.RailData>();
			UserData.railLayoutList05 = new List<RailKit.RailData>();
			UserData.railLayoutList06 = new List<RailKit.RailData>();
			UserData.railLayoutList07 = new List<RailKit.RailData>();
			UserData.railLayoutList08 = new List<RailKit.RailData>();

			UserData.decoLayoutList = new List<DecoKit.DecoData> {
				new DecoKit.DecoData { type = DecoKit.DecoType.Chair_01_01_01, x = 3, z = 1, angle = 270 },
				new DecoKit.DecoData { type = DecoKit.DecoType.Table_01_01_01, x = 3, z = 2, angle = 270 },
			};
			UserData.charaLayoutList = new List<CharaKit.CharaData> {
				new CharaKit.CharaData { type = CharaKit.CharaType._01_Jackie_01_Apron, x = 3, z = 4, angle = 0 },
			};

			// Stock is checked after the layouts are replaced, against the new wall and floor
			// counts.
			fillWhiteStock( wallDict, floorDict );
		}

		// 広くしたら、増えた列と行に白の床、その端に白の壁を足し、古い端にあった入口を新しい端へ移す（ほかの並びはそのまま）
		private void growInterior(){
			int size_x = UserData.storeSize_x;
			int size_z = UserData.storeSize_z;

			Dictionary<string, HallKit.HallType> hallDict = new Dictionary<string, HallKit.HallType>();
			// Halls on the old far edge move out to the new one: growing from 5 to 6, a hall at x
			// 5 passes 5 > 4.5 and moves to x 6, while one at x 4 stays. The same is done for z.
			foreach (KeyValuePair<string, HallKit.HallType> pair in UserData.hallLayoutDict) {
				Vector3 vec3 = ChangeKit.parseToVector3( pair.Key );
				if (vec3.x > size_x - 1.5f) { vec3.x = size_x; }
				if (vec3.z > size_z - 1.5f) { vec3.z = size_z; }
				hallDict[ ChangeKit.toString( vec3 ) ] = pair.Value;
			}

			Dictionary<string, WallKit.WallType> wallDict = UserData.wallLayoutDict;
			// One wall is added at the end of each edge: growing to 6 adds walls at (6,0,0) and
			// (0,0,6).
			wallDict[ ChangeKit.toString( new Vector3( size_x, 0, 0 ) ) ] = WallKit.WallType.A_01_White_01;
			wallDict[ ChangeKit.toString( new Vector3( 0, 0, size_z ) ) ] = WallKit.WallType.A_01_White_01;

			Dictionary<string, FloorKit.FloorType> floorDict = UserData.floorLayoutDict;
			// The new row z = size_z gets floors for every x, then the new column x = size_x for z
			// below size_z, so the corner is written once; growing to 6 adds 6 + 5 = 11 tiles,
			// making 36.
			for (int x = 1; x <= size_x; x++) {
				floorDict[ ChangeKit.toString( new Vector3( x, 0, size_z ) ) ] = FloorKit.FloorType.A_01_White_01;
			}
			for (int z = 1; z < size_z; z++) {
				floorDict[ ChangeKit.toString( new Vector3( size_x, 0, z ) ) ] = FloorKit.FloorType.A_01_White_01;
			}

			UserData.hallLayoutDict = hallDict;
			UserData.wallLayoutDict = wallDict;
			UserData.floorLayoutDict = floorDict;

			fillWhiteStock( wallDict, floorDict );
		}

		// 白の壁と床が足りなければ、並べた分まで在庫を足す
		private void fillWhiteStock(Dictionary<string, WallKit.WallType> wallDict, Dictionary<string, FloorKit.FloorType> floorDict){
			// Stock is only raised, never lowered: with 12 white walls placed, a stock of 10
			// becomes 12 and a stock of 15 stays. The stock dictionaries must already hold a white
			// entry, since the indexer throws for a missing key.
			int wallCount = wallDict.Values.Count( type => type == WallKit.WallType.A_01_White_01 );
			Dictionary<WallKit.WallType, int> wallStock = UserData.wallStockDict;
			if (wallStock[ WallKit.WallType.A_01_White_01 ] < wallCount) {
				wallStock[ WallKit.WallType.A_01_White_01 ] = wallCount;
				UserData.wallStockDict = wallStock;
			}
			int floorCount = floorDict.Values.Count( type => type == FloorKit.FloorType.A_01_White_01 );
			Dictionary<FloorKit.FloorType, int> floorStock = UserData.floorStockDict;
			if (floorStock[ FloorKit.FloorType.A_01_White_01 ] < floorCount) {
				floorStock[ FloorKit.FloorType.A_01_White_01 ] = floorCount;
				UserData.floorStockDict = floorStock;
			}
		}


		// 各行のタッチ
		public void touchDown_OL_PlusStoreSize(){
			// The store size and food slot rows share the same confirmation text; each staff row
			// has its own.
			touchDown_Row( Type.PlusStoreSize, getClass.textFrameManager.display_AskLevelUp_IE() );
		}

		public void touchDown_OL_MinusStoreSize(){
			touchDown_Row( Type.MinusStoreSize, getClass.textFrameManager.display_AskLevelUp_IE() );
		}

		public void touchDown_OL_Runner(){
			touchDown_Row( Type.RunnerLevel, getClass.textFrameManager.display_AskLvUpRunner_IE() );
		}

		public void touchDown_OL_PutAway(){
			touchDown_Row( Type.PutAwayLevel, getClass.textFrameManager.display_AskLvUpPutAway_IE() );
		}

		public void touchDown_OL_MakeSushi(){
			touchDown_Row( Type.MakeSushiLevel, getClass.textFrameManager.display_AskLvUpMakeSushi_IE() );
		}

		public void touchDown_OL_FoodSlot(){
			touchDown_Row( Type.FoodSlotLevel, getClass.textFrameManager.display_AskLevelUp_IE() );
		}

		private void touchDown_Row(Type type, IEnumerator display_IE){

			// While main-screen touch is off, a tap does nothing, not even the sound.
			if (isTouchActive_MainScreen) {
				if (canLevelUp( type )) {
					// Touch is blocked and chooseType set before the coroutine starts, so both the
					// confirmation and levelUp see this row.
					isTouchActive_MainScreen = false;

					Audio2dPlayerKit.playSE( getClass.audioList.pikonSE01 );
					chooseType = type;
					StartCoroutine( display_IE );
				} else {
					// At the limit only the error sound plays, and chooseType keeps the previous
					// row.
					Audio2dPlayerKit.playSE( getClass.audioList.ngSE01 );
				}
			}
		}


		/// <summary>
		/// Caches GetClass.self and the panel's starting y for resetInPanelPosition.
		/// </summary>
		void Start () {
			getClass = GetClass.self;
			firstInPanelY = inPanel.localPosition.y;
		}
	}
}
