/*
 * Prices floor tile types, maps them to textures, builds a store's floor tiles in the scene, and
 * lets the player drag a tile type from a scrolling list onto a placed tile. getPrice puts each
 * FloorType into one of seven price tiers, and diamondOfUnlock turns that tier into a diamond
 * count. buildToField spawns one tile per storeData.floorDict entry and tags it for hit tests. In
 * StoreEdit mode, touchDownItemFromList starts a drag, checkingTouchUpOfDrag_IE polls for the
 * release, and touchUpItemFromList changes the hit tile's type and moves one unit of stock between
 * the two types. The drag state lives in touchedItemBase, touchingID and memorizeVec3, and the
 * touch state is read and written through the event manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace buildStore {
	/// <summary>
	/// Holds both the static catalogue helpers and the per-scene tile handling; the instance
	/// members rely on playingMode, set in the Inspector, to decide whether getClass and stockDict
	/// get filled.
	/// </summary>
	public class FloorKit : MonoBehaviour {
        /// <summary>
        /// The seven tier prices below are used both as getPrice results and as the keys
        /// diamondOfUnlock compares against, so changing one value changes both the price and the
        /// diamond mapping of every type in that tier.
        /// </summary>
        static int DEF_PRICE_100 { get { return 100; } }
        static int DEF_PRICE_250 { get { return 250; } }
        static int DEF_PRICE_500 { get { return 500; } }
        static int DEF_PRICE_1000 { get { return 1000; } }
        static int DEF_PRICE_2000 { get { return 2000; } }
        static int DEF_PRICE_4000 { get { return 4000; } }
        static int DEF_PRICE_8000 { get { return 8000; } }
        /// <summary>
        /// Walks the chain until the first branch whose member equals type; each member is named in
        /// exactly one branch, so the result is always one of the seven tiers. A value with no
        /// branch, such as an int cast to FloorType beyond the last member, logs an error and
        /// returns 0.
        /// </summary>
        public static int getPrice (FloorType type) {
            int price = 0;
            // Branches are grouped by tier in the same order as the enum declaration, from 100 up
            // to 8000; a new enum member needs its own branch here or it prices at 0.
            if (type == FloorType.A_01_White_01) price = DEF_PRICE_100;
            else if (type == FloorType.A_02_Red_01) price = DEF_PRICE_100;
            else if (type == FloorType.A_03_Blue_01) price = DEF_PRICE_100;
            else if (type == FloorType.A_04_Beige_01) price = DEF_PRICE_100;
            else if (type == FloorType.I_Carpet_01_01) price = DEF_PRICE_250;
            else if (type == FloorType.I_Carpet_01_02) price = DEF_PRICE_250;
            else if (type == FloorType.I_Carpet_01_03) price = DEF_PRICE_250;
            else if (type == FloorType.I_Carpet_01_04) price = DEF_PRICE_250;
            else if (type == FloorType.I_Carpet_02_01) price = DEF_PRICE_250;
            else if (type == FloorType.I_Carpet_02_02) price = DEF_PRICE_250;
            else if (type == FloorType.I_Carpet_02_03) price = DEF_PRICE_250;
            else if (type == FloorType.I_Carpet_03_01) price = DEF_PRICE_250;
            else if (type == FloorType.I_Carpet_03_02) price = DEF_PRICE_250;
            else if (type == FloorType.I_Carpet_03_03) price = DEF_PRICE_250;
            else if (type == FloorType.R_Carpet_02_01) price = DEF_PRICE_250;
            else if (type == FloorType.R_Carpet_02_02) price = DEF_PRICE_250;
            else if (type == FloorType.R_Carpet_02_03) price = DEF_PRICE_250;
            else if (type == FloorType.R_Carpet_02_04) price = DEF_PRICE_250;
            else if (type == FloorType.R_Carpet_02_05) price = DEF_PRICE_250;
            else if (type == FloorType.R_Carpet_03_01) price = DEF_PRICE_250;
            else if (type == FloorType.R_Carpet_03_02) price = DEF_PRICE_250;
            else if (type == FloorType.R_Carpet_03_03) price = DEF_PRICE_250;
            else if (type == FloorType.R_Carpet_05_01) price = DEF_PRICE_250;
            else if (type == FloorType.R_Carpet_05_02) price = DEF_PRICE_250;
            else if (type == FloorType.R_Carpet_05_03) price = DEF_PRICE_250;
            else if (type == FloorType.R_Carpet_05_04) price = DEF_PRICE_250;
            else if (type == FloorType.I_Carpet_06_01) price = DEF_PRICE_500;
            else if (type == FloorType.I_Carpet_07_01) price = DEF_PRICE_500;
            else if (type == FloorType.I_Carpet_07_02) price = DEF_PRICE_500;
            else if (type == FloorType.I_Carpet_07_03) price = DEF_PRICE_500;
            else if (type == FloorType.I_Carpet_07_04) price = DEF_PRICE_500;
            else if (type == FloorType.I_Carpet_10_01) price = DEF_PRICE_500;
            else if (type == FloorType.I_Carpet_10_02) price = DEF_PRICE_500;
            else if (type == FloorType.I_Carpet_10_03) price = DEF_PRICE_500;
            else if (type == FloorType.I_Carpet_11_01) price = DEF_PRICE_500;
            else if (type == FloorType.I_Carpet_11_02) price = DEF_PRICE_500;
            else if (type == FloorType.I_Carpet_11_03) price = DEF_PRICE_500;
            else if (type == FloorType.I_Carpet_14_01) price = DEF_PRICE_500;
            else if (type == FloorType.I_Carpet_14_02) price = DEF_PRICE_500;
            else if (type == FloorType.I_Carpet_14_03) price = DEF_PRICE_500;
            else if (type == FloorType.I_Carpet_14_04) price = DEF_PRICE_500;
            else if (type == FloorType.I_Carpet_14_05) price = DEF_PRICE_500;
            else if (type == FloorType.R_Concrete_01_01) price = DEF_PRICE_500;
            else if (type == FloorType.R_Concrete_01_02) price = DEF_PRICE_500;
            else if (type == FloorType.R_Concrete_01_03) price = DEF_PRICE_500;
            else if (type == FloorType.R_Concrete_01_04) price = DEF_PRICE_500;
            else if (type == FloorType.R_Concrete_01_05) price = DEF_PRICE_500;
            else if (type == FloorType.R_Concrete_01_06) price = DEF_PRICE_500;
            else if (type == FloorType.I_Carpet_04_01) price = DEF_PRICE_1000;
            else if (type == FloorType.I_Carpet_05_01) price = DEF_PRICE_1000;
            else if (type == FloorType.I_Carpet_08_01) price = DEF_PRICE_1000;
            else if (type == FloorType.I_Carpet_08_02) price = DEF_PRICE_1000;
            else if (type == FloorType.I_Carpet_08_03) price = DEF_PRICE_1000;
            else if (type == FloorType.I_Carpet_09_01) price = DEF_PRICE_1000;
            else if (type == FloorType.I_Carpet_09_02) price = DEF_PRICE_1000;
            else if (type == FloorType.I_Carpet_09_03) price = DEF_PRICE_1000;
            else if (type == FloorType.I_Carpet_12_01) price = DEF_PRICE_1000;
            else if (type == FloorType.I_Carpet_12_02) price = DEF_PRICE_1000;
            else if (type == FloorType.I_Carpet_13_01) price = DEF_PRICE_1000;
            else if (type == FloorType.I_Carpet_13_02) price = DEF_PRICE_1000;
            else if (type == FloorType.I_Carpet_13_03) price = DEF_PRICE_1000;
            else if (type == FloorType.R_Carpet_04_01) price = DEF_PRICE_1000;
            else if (type == FloorType.R_Leaf_01_01) price = DEF_PRICE_1000;
            else if (type == FloorType.R_Leaf_02_01) price = DEF_PRICE_1000;
            else if (type == FloorType.R_Leaf_02_02) price = DEF_PRICE_1000;
            else if (type == FloorType.R_Leaf_03_01) price = DEF_PRICE_1000;
            else if (type == FloorType.R_Leaf_03_02) price = DEF_PRICE_1000;
            else if (type == FloorType.R_Leaf_03_03) price = DEF_PRICE_1000;
            else if (type == FloorType.R_Carpet_01_01) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Carpet_01_02) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Carpet_01_03) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Carpet_01_04) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Crystal_01_01) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Crystal_01_02) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Rock_05_01) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Rock_07_01) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Rock_08_01) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Rock_09_01) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Sand_01_01) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Sand_02_01) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Stone_01_01) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Stone_01_02) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Stone_01_03) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Stone_01_04) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Tile_01_01) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Tile_01_02) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Tile_01_03) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Tile_01_04) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Tile_02_01) price = DEF_PRICE_2000;
            else if (type == FloorType.R_Tile_03_01) price = DEF_PRICE_2000;
            else if (type == FloorType.I_Panel_06_01) price = DEF_PRICE_4000;
            else if (type == FloorType.I_Panel_12_01) price = DEF_PRICE_4000;
            else if (type == FloorType.I_Panel_12_02) price = DEF_PRICE_4000;
            else if (type == FloorType.I_Panel_12_03) price = DEF_PRICE_4000;
            else if (type == FloorType.I_Panel_20_01) price = DEF_PRICE_4000;
            else if (type == FloorType.I_Rainbow_01_01) price = DEF_PRICE_4000;
            else if (type == FloorType.R_Leaf_04_01) price = DEF_PRICE_4000;
            else if (type == FloorType.R_Rock_01_01) price = DEF_PRICE_4000;
            else if (type == FloorType.R_Rock_02_01) price = DEF_PRICE_4000;
            else if (type == FloorType.R_Rock_06_01) price = DEF_PRICE_4000;
            else if (type == FloorType.R_Stone_02_01) price = DEF_PRICE_4000;
            else if (type == FloorType.R_Stone_02_02) price = DEF_PRICE_4000;
            else if (type == FloorType.R_Stone_03_01) price = DEF_PRICE_4000;
            else if (type == FloorType.R_Stone_03_02) price = DEF_PRICE_4000;
            else if (type == FloorType.R_Stone_03_03) price = DEF_PRICE_4000;
            else if (type == FloorType.R_Wood_01_01) price = DEF_PRICE_4000;
            else if (type == FloorType.R_Wood_01_02) price = DEF_PRICE_4000;
            else if (type == FloorType.R_Wood_01_03) price = DEF_PRICE_4000;
            else if (type == FloorType.R_Wood_01_04) price = DEF_PRICE_4000;
            else if (type == FloorType.R_Wood_01_05) price = DEF_PRICE_4000;
            else if (type == FloorType.R_Wood_02_01) price = DEF_PRICE_4000;
            else if (type == FloorType.I_Panel_01_01) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_02_01) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_03_01) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_04_01) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_05_01) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_07_01) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_07_02) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_07_03) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_08_01) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_09_01) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_09_02) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_09_03) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_10_01) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_11_01) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_13_01) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_14_01) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_15_01) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_16_01) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_17_01) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_18_01) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_19_01) price = DEF_PRICE_8000;
            else if (type == FloorType.I_Panel_21_01) price = DEF_PRICE_8000;
            else if (type == FloorType.R_Rock_03_01) price = DEF_PRICE_8000;
            else if (type == FloorType.R_Rock_04_01) price = DEF_PRICE_8000;
            else Debug.Log ("ERROR! FloorKit : No price type");
            // Stays 0 only when no branch matched.
            return price;
        }
        /// <summary>
        /// Derives the unlock cost from the price tier rather than from the type itself. For
        /// example, R_Sand_01_01 prices at 2000, so it needs 20 diamonds, while any 100 or 250 type
        /// needs 0.
        /// </summary>
        public static int diamondOfUnlock (FloorType type) {
            int price = getPrice (type);
            // Starts at 1, so if getPrice returned 0 for an unknown type, no branch matches, the
            // error is logged, and 1 is returned.
            int diamond = 1;
            if (price == DEF_PRICE_100) diamond = 0;
            else if (price == DEF_PRICE_250) diamond = 0;
            else if (price == DEF_PRICE_500) diamond = 5;
            else if (price == DEF_PRICE_1000) diamond = 10;
            else if (price == DEF_PRICE_2000) diamond = 20;
            else if (price == DEF_PRICE_4000) diamond = 40;
            else if (price == DEF_PRICE_8000) diamond = 80;
            else Debug.Log ("ERROR! FloorKit : No diamond type");
            // Returns 0, 5, 10, 20, 40 or 80 for the seven tiers.
            return diamond;
        }

        /// <summary>
        /// Counts the enum's member names, which equals the number of valid int indices for
        /// getTexture(int) because the members take the default values 0, 1, 2 and so on.
        /// </summary>
        public static int maxCountOfFloorType { get { return System.Enum.GetNames (typeof (FloorType)).Length; } }
        /// <summary>
        /// Members get the default int values in declared order, and those ints are what
        /// ItemBaseData_SE.typeIndex and getTexture(int) cast back. Inserting or reordering members
        /// therefore changes which type a stored index refers to. Each name is also used as a
        /// texture file name.
        /// </summary>
        public enum FloorType {
            A_01_White_01,
            A_02_Red_01,
            A_03_Blue_01,
            A_04_Beige_01,
            I_Carpet_01_01,
            I_Carpet_01_02,
            I_Carpet_01_03,
            I_Carpet_01_04,
            I_Carpet_02_01,
            I_Carpet_02_02,
            I_Carpet_02_03,
            I_Carpet_03_01,
            I_Carpet_03_02,
            I_Carpet_03_03,
            R_Carpet_02_01,
            R_Carpet_02_02,
            R_Carpet_02_03,
            R_Carpet_02_04,
            R_Carpet_02_05,
            R_Carpet_03_01,
            R_Carpet_03_02,
            R_Carpet_03_03,
            R_Carpet_05_01,
            R_Carpet_05_02,
            R_Carpet_05_03,
            R_Carpet_05_04,
            I_Carpet_06_01,
            I_Carpet_07_01,
            I_Carpet_07_02,
            I_Carpet_07_03,
            I_Carpet_07_04,
            I_Carpet_10_01,
            I_Carpet_10_02,
            I_Carpet_10_03,
            I_Carpet_11_01,
            I_Carpet_11_02,
            I_Carpet_11_03,
            I_Carpet_14_01,
            I_Carpet_14_02,
            I_Carpet_14_03,
            I_Carpet_14_04,
            I_Carpet_14_05,
            R_Concrete_01_01,
            R_Concrete_01_02,
            R_Concrete_01_03,
            R_Concrete_01_04,
            R_Concrete_01_05,
            R_Concrete_01_06,
            I_Carpet_04_01,
            I_Carpet_05_01,
            I_Carpet_08_01,
            I_Carpet_08_02,
            I_Carpet_08_03,
            I_Carpet_09_01,
            I_Carpet_09_02,
            I_Carpet_09_03,
            I_Carpet_12_01,
            I_Carpet_12_02,
            I_Carpet_13_01,
            I_Carpet_13_02,
            I_Carpet_13_03,
            R_Carpet_04_01,
            R_Leaf_01_01,
            R_Leaf_02_01,
            R_Leaf_02_02,
            R_Leaf_03_01,
            R_Leaf_03_02,
            R_Leaf_03_03,
            R_Carpet_01_01,
            R_Carpet_01_02,
            R_Carpet_01_03,
            R_Carpet_01_04,
            R_Crystal_01_01,
            R_Crystal_01_02,
            R_Rock_05_01,
            R_Rock_07_01,
            R_Rock_08_01,
            R_Rock_09_01,
            R_Sand_01_01,
            R_Sand_02_01,
            R_Stone_01_01,
            R_Stone_01_02,
            R_Stone_01_03,
            R_Stone_01_04,
            R_Tile_01_01,
            R_Tile_01_02,
            R_Tile_01_03,
            R_Tile_01_04,
            R_Tile_02_01,
            R_Tile_03_01,
            I_Panel_06_01,
            I_Panel_12_01,
            I_Panel_12_02,
            I_Panel_12_03,
            I_Panel_20_01,
            I_Rainbow_01_01,
            R_Leaf_04_01,
            R_Rock_01_01,
            R_Rock_02_01,
            R_Rock_06_01,
            R_Stone_02_01,
            R_Stone_02_02,
            R_Stone_03_01,
            R_Stone_03_02,
            R_Stone_03_03,
            R_Wood_01_01,
            R_Wood_01_02,
            R_Wood_01_03,
            R_Wood_01_04,
            R_Wood_01_05,
            R_Wood_02_01,
            I_Panel_01_01,
            I_Panel_02_01,
            I_Panel_03_01,
            I_Panel_04_01,
            I_Panel_05_01,
            I_Panel_07_01,
            I_Panel_07_02,
            I_Panel_07_03,
            I_Panel_08_01,
            I_Panel_09_01,
            I_Panel_09_02,
            I_Panel_09_03,
            I_Panel_10_01,
            I_Panel_11_01,
            I_Panel_13_01,
            I_Panel_14_01,
            I_Panel_15_01,
            I_Panel_16_01,
            I_Panel_17_01,
            I_Panel_18_01,
            I_Panel_19_01,
            I_Panel_21_01,
            R_Rock_03_01,
            R_Rock_04_01,
        }
        /// <summary>
        /// Uses the member name from ToString as the file name, so the texture file for each type
        /// must be named exactly like its enum member.
        /// </summary>
        public static Texture getTexture (FloorType type) {
            string fileName = type.ToString ();
            return getTexture (fileName);
        }
        /// <summary>
        /// Casts without a range check; an index past the last member turns into a number string
        /// from ToString and goes to the loader as a file name.
        /// </summary>
        public static Texture getTexture (int index) {
            return getTexture ((FloorType)index);
        }
        /// <summary>
        /// All overloads end here, loading from the "Store"/"Floor" resource group through
        /// GetResourcesKit.
        /// </summary>
        public static Texture getTexture (string fileName) {
            return GetResourcesKit.texture ("Store", "Floor", fileName);
        }
        /// <summary>
        /// Set by buildToField. floorDict maps a position key string to the type laid there and is
        /// changed in place when a drop swaps a type.
        /// </summary>
        public StoreData storeData { get; set; }
        /// <summary>
        /// Remaining count per type. It is filled from UserData only in StoreEdit mode and read
        /// with the indexer, so a type with no entry throws KeyNotFoundException in the touch
        /// handlers.
        /// </summary>
        public Dictionary<FloorType, int> stockDict { get; private set; }
        /// <summary>
        /// Tile objects spawned by buildToField, in floorDict order; all highlight methods loop
        /// over this list.
        /// </summary>
        List<GameObject> itemList = new List<GameObject>();
        /// <summary>
        /// Decides in Start and buildToField whether the editor services and stock tracking are set
        /// up; BuildStore mode only builds the tiles.
        /// </summary>
        public PlayMode playingMode;
        public enum PlayMode {StoreEdit, BuildStore}
        public GameObject ObjectsForAttachParts; // パーツを生成するときの親として使用するオブジェクト
        /// <summary>
        /// The list item whose drag is in progress. touchUpItemFromList reads it and then sets it
        /// back to null, so it is only valid while touchingType is FloorOfList.
        /// </summary>
        public GameObject touchedItemBase { get; private set; }
        Vector3 memorizeVec3 = new Vector3 (); // ドラッグ移動時に使う、移動前の位置を記録しておくためだけの変数
        /// <summary>
        /// Touch gating state is kept on the event manager so that other screens see the same
        /// flags; these properties only forward to getClass.
        /// </summary>
        bool isTouchActive_MainScreen { // 省略形
            get { return getClass.eventManager.isTouchActive_MainScreen; }
            set { getClass.eventManager.isTouchActive_MainScreen = value; }
        }
        EventManager.TouchType touchingType { // 省略形
            get { return getClass.eventManager.touchingType; }
            set { getClass.eventManager.touchingType = value; }
        }
        bool isMovingLowerMenu { // 省略形
            get { return getClass.menuManager.isMovingLowerMenu; }
        }
        /// <summary>
        /// Assigned only in StoreEdit mode, and every touch, scroll and menu call below goes
        /// through it.
        /// </summary>
        GetClass getClass;
        /// <summary>
        /// Touch ID found under the list item at touch-down; it is used later for the drag, the
        /// release poll and the drop position.
        /// </summary>
        int touchingID;
        /// <summary>
        /// Gray level 198 per channel at full alpha, the color that highlighted tiles loop toward.
        /// </summary>
        Vector4 lightUpColor { get { return MakeKit.colorFromRGBA_max255 (198, 198, 198, 255); } }
        /// <summary>
        /// Gray level 248 per channel, the resting color set when a highlight stops.
        /// </summary>
        Vector4 lightOffColor { get { return MakeKit.colorFromRGBA_max255 (248, 248, 248, 255); } }
        void Start () {
            if (playingMode == PlayMode.StoreEdit) {
                getClass = GetClass.self;
            } else if (playingMode == PlayMode.BuildStore) {
                // StoreEdit専用
            }
        }
        /// <summary>
        /// Starts dragging a floor type out of the list when touch is active, nothing else is
        /// touched, the lower menu is still, and that type has stock left; otherwise the NG sound
        /// plays. When isTouchActive_MainScreen is false it does nothing at all.
        /// </summary>
        public void touchDownItemFromList (GameObject itemBase) {
            MakeKit.log ("FloorKit : TouchDown item of list");
            if (isTouchActive_MainScreen) {
                if (touchingType == EventManager.TouchType.None && !isMovingLowerMenu) { // 何も触っていないという確認
                    ItemBaseData_SE ibd = itemBase.GetComponent<ItemBaseData_SE> ();
                    FloorType ft = (FloorType)ibd.typeIndex;
                    // A stock of 0 refuses the drag, so a type can't be laid below zero stock.
                    if (stockDict [ft] > 0) {
                        // Claiming the touch type first makes later touch-downs during the drag
                        // fall into the NG branch, and it is the condition touchUpItemFromList
                        // checks.
                        touchingType = EventManager.TouchType.FloorOfList;
                        Audio2dPlayerKit.playSE (getClass.audioList.touchSE01);
                        getClass.menuManager.playMode = MenuManager.Mode.DraggingItem; // ドラッグ中から、値を外れる際はきちんと戻す
                        StartCoroutine (getClass.menuManager.hide_FloorList_IE ());
                        StartCoroutine (OFF_TheScrollRect_IE ());
                        // Stored for touchUpItemFromList, which has no parameter and must find the
                        // same item and its trigger object again.
                        touchedItemBase = itemBase;
                        RectTransform rt = itemBase.GetComponent<RectTransform> ();
                        // Uses the touch that overlaps the item's rect rather than an index, so
                        // the right finger is followed with multi-touch.
                        touchingID = ScreenTouchChecker.getOverlapTouchID (rt);
                        Vector2 pos = ScreenTouchChecker.getTouchPositionFromID (touchingID);
                        ChangeObjectKit.alpha (ibd.triggerObject, 1f);
                        RectTransform triggerRt = ibd.triggerObject.GetComponent<RectTransform> ();
                        // Saves the trigger's local offset before reparenting, because the offset
                        // relative to the new parent would differ; touchUpItemFromList puts it
                        // back under the item at this offset.
                        memorizeVec3 = triggerRt.localPosition;
                        // Moving the trigger under floorListPack keeps it visible while the list
                        // itself is hidden and scroll is turned off.
                        triggerRt.SetParent (getClass.getHierarchy.floorListPack.GetComponent<RectTransform> ());
                        ChangeObjectKit.mostDownSiblingIndex (ibd.triggerObject);
                        // World position is set after reparenting so the dragged trigger starts
                        // under the finger.
                        triggerRt.position = pos;
                        ibd.dragEvent.isActive = true;
                        ibd.dragEvent.touchDownWithTouchID (touchingID);
                        // Every floor tile blinks, since any tile can receive the drop.
                        lightUpTargetAreaOf3D ();
                        // Needed because release handling is not otherwise routed here; this
                        // coroutine calls touchUpItemFromList once the touch stops dragging.
                        StartCoroutine (checkingTouchUpOfDrag_IE ());
                    } else {
                        Audio2dPlayerKit.playSE (getClass.audioList.ngSE01);
                    }
                } else { // 別に触っていたら
                    Audio2dPlayerKit.playSE (getClass.audioList.ngSE01);
                }
            }
        }
        /// <summary>
        /// Ends a list drag: it returns the trigger to the list item, restores the list and
        /// scrolling, stops the highlight, then hit-tests the drop point and changes the tile's
        /// type if it differs.
        /// </summary>
        public void touchUpItemFromList () {
            if (touchingType == EventManager.TouchType.FloorOfList) {
                // Resetting first makes a second call a no-op, so only one release is processed
                // per drag.
                touchingType = EventManager.TouchType.None;
                ItemBaseData_SE ibd = touchedItemBase.GetComponent<ItemBaseData_SE> ();
                EventTriggerSupporter.DragEvent de = ibd.dragEvent;
                // Read before stopDragging while the touch ID still refers to the releasing touch;
                // this is the point used for the hit test below.
                Vector2 touchPosition = ScreenTouchChecker.getTouchPositionFromID (touchingID);
                de.stopDragging ();
                RectTransform triggerRt = ibd.triggerObject.GetComponent<RectTransform> ();
                triggerRt.SetParent (touchedItemBase.GetComponent<RectTransform> ());
                // Restores the offset saved in touchDownItemFromList, and alpha 0 hides the
                // trigger again inside the list.
                triggerRt.localPosition = memorizeVec3;
                ChangeObjectKit.alpha (ibd.triggerObject, 0f);
                // The list is only shown again when the lower menu is not moving, so this does not
                // start a second animation during a menu transition.
                if (!isMovingLowerMenu) {
                    StartCoroutine (getClass.menuManager.delayDisplay_FloorList_IE (0f));
                }
                ON_TheScrollRect ();
                lightOffTargetAreaOf3D ();
                // Picks the scene object under the release point; a drop over empty space returns
                // null and the drag simply ends with no change.
                GameObject obj = ObjectTouchChecker.getObjectFromTouchPosition (touchPosition, 8);
                if (obj != null) {
                    MemorizeString sm = MemorizeString.getSelf (obj);
                    // Only tiles tagged by buildToField pass this check, and their text02 is the
                    // floorDict key, so pos can index storeData.floorDict directly.
                    if (sm.text01 == "Floor") {
                        Audio2dPlayerKit.playSE (getClass.audioList.putSE01);
                        string pos = sm.text02;
                        FloorType srcFt = storeData.floorDict [pos];
                        FloorType dstFt = (FloorType)ibd.typeIndex;
                        // Dropping the same type on a tile changes nothing, including the stock.
                        if (srcFt != dstFt) {
                            // Marks the store data as changed so it can be saved later.
                            if (!getClass.eventManager.isRenewStoreData) {
                                getClass.eventManager.isRenewStoreData = true;
                            }
                            InfinityFloorScroll_SE infs = getClass.getHierarchy.infiniteView_Floor.GetComponent<InfinityFloorScroll_SE> ();
                            // Moves one unit between the two types in both the dictionary and the
                            // visible list counts. Example: dropping I_Carpet_01_01 with stock 3
                            // onto an A_01_White_01 tile leaves the carpet stock at 2 and raises
                            // the white stock by 1.
                            stockDict [srcFt]++;
                            infs.changeStock (srcFt, 1);
                            stockDict [dstFt]--;
                            infs.changeStock (dstFt, -1);
                            // Data and visuals are updated together: the key now maps to the new
                            // type and the tile shows its texture.
                            storeData.floorDict [pos] = dstFt;
                            obj.GetComponent<Renderer> ().material.mainTexture = getTexture (dstFt);
                        }
                    }
                }
                touchedItemBase = null;
            }
        }
        /// <summary>
        /// Checks before yielding, so a release already done in the first frame ends the loop at
        /// once; after calling touchUpItemFromList it stops, so there is one call per drag.
        /// </summary>
        IEnumerator checkingTouchUpOfDrag_IE () { // こちらは見た目処理なので、touchingTypeが触っていなかった場合、checkTouchMoveUp_FromScreenは呼ばれないから、別途用意する必要あり
            bool isDragging = true;
            while (isDragging) {
                if (!ScreenTouchChecker.isDragging (touchingID)) {
                    isDragging = false;
                    touchUpItemFromList ();
                }
                yield return null;
            }
        }
        /// <summary>
        /// Blinks only tiles lying outside the store size. Example: storeSize_x 10 gives areaX 9.5,
        /// so a tile at local x 10 blinks while one at x 9 does not, and the same test applies on
        /// z.
        /// </summary>
        public void lightUpHallAreaOf3D () {
            float areaX = storeData.storeSize_x - 0.5f;
            float areaZ = storeData.storeSize_z - 0.5f;
            for (int i = 0; i < itemList.Count; i++) {
                GameObject item = itemList [i];
                Vector3 pos = item.transform.localPosition;
                if (pos.x > areaX || pos.z > areaZ) {
                    FadeKit.LoopColorTo (item, lightUpColor, 0.5f, 0f, true); // 範囲内の影響を受けない床のみ点滅する
                }
            }
        }
        /// <summary>
        /// Undoes lightUpHallAreaOf3D for the same outside tiles, so the thresholds here must match
        /// that method's.
        /// </summary>
        public void lightOffHallAreaOf3D () {
            float areaX = storeData.storeSize_x - 0.5f;
            float areaZ = storeData.storeSize_z - 0.5f;
            for (int i = 0; i < itemList.Count; i++) {
                GameObject item = itemList [i];
                Vector3 pos = item.transform.localPosition;
                if (pos.x > areaX || pos.z > areaZ) {
                    FadeKit.stop (item);
                    ChangeObjectKit.color (item, lightOffColor);
                }
            }
        }
        /// <summary>
        /// Disables list scrolling for a drag; the scroll rect and scrollbar are switched off only
        /// after one frame has passed with inertia off.
        /// </summary>
        IEnumerator OFF_TheScrollRect_IE () {
            ScrollRect sr = getClass.getHierarchy.infiniteScrollPanel_Floor.GetComponent<ScrollRect> ();
            Scrollbar sb = getClass.getHierarchy.floorListScrollbar.GetComponent<Scrollbar> ();
            sr.inertia = false;
            yield return null;
            sr.inertia = true; // 一瞬で中心に行ってしまうバグへの対策（ボタンの初期位置が中心にあるためにこうしている）
            sr.enabled = false;
            sb.enabled = false;
        }
        /// <summary>
        /// Turns scrolling back on right away; note that OFF_TheScrollRect_IE disables them one
        /// frame after it starts.
        /// </summary>
        void ON_TheScrollRect () { // 壁・構造物・床専用（敷物このメソッドは必要ない）
            getClass.getHierarchy.infiniteScrollPanel_Floor.GetComponent<ScrollRect> ().enabled = true;
            getClass.getHierarchy.floorListScrollbar.GetComponent<Scrollbar> ().enabled = true;
        }
        /// <summary>
        /// Unlike lightUpHallAreaOf3D, this has no area test.
        /// </summary>
        void lightUpTargetAreaOf3D () {
            for (int i = 0; i < itemList.Count; i++) {
                GameObject item = itemList [i];
                FadeKit.LoopColorTo (item, lightUpColor, 0.5f, 0f, true); // すべての床が点滅する
            }
        }
        /// <summary>
        /// Stops each loop and sets the resting color so that no tile stays part-way through a
        /// blink.
        /// </summary>
        void lightOffTargetAreaOf3D () {
            for (int i = 0; i < itemList.Count; i++) {
                GameObject item = itemList [i];
                FadeKit.stop (item);
                ChangeObjectKit.color (item, lightOffColor);
            }
        }
        /// <summary>
        /// Rebuilds the whole floor from sd. Old tiles are destroyed and new ones are created
        /// before those destroys take effect at the end of the frame, so both sets briefly exist
        /// under ObjectsForAttachParts.
        /// </summary>
        public void buildToField (StoreData sd) { // storeSceneの生成に際して使用するメソッド！とカタログが使うやつ
            foreach (Transform trans in ObjectsForAttachParts.transform) { // 子に持たせているオブジェクトの整理
                Destroy (trans.gameObject);
            }
            // Drops references to the destroyed tiles so the highlight loops only touch the new
            // ones.
            if (itemList.Count > 0) itemList.Clear ();
            storeData = sd;
            if (playingMode == PlayMode.StoreEdit) {
                // stockDict is set only here and only in StoreEdit, so the touch handlers need
                // buildToField to run first.
                stockDict = UserData.floorStockDict;
            }
            Dictionary<string, FloorType> floorDict = storeData.floorDict;
            foreach (KeyValuePair<string, FloorType> pair in floorDict) {
                // Each floorDict key is a position string that ChangeKit.parseToVector3 turns into
                // the tile's local position.
                Vector3 vec3 = ChangeKit.parseToVector3 (pair.Key);
                GameObject item = GetResourcesKit.makePrehabContents ("Store", "Floor", ObjectsForAttachParts, true);
                item.transform.localPosition = vec3;
                Texture tex = getTexture (pair.Value);
                item.GetComponent<Renderer> ().material.mainTexture = tex;
                item.GetComponent<MemorizeString> ().text01 = "Floor"; // コライダーが複数必要な場合、１つには識別用テキストを入力しておく
                item.GetComponent<MemorizeString> ().text02 = pair.Key; // 識別用テキスト２には、ハッシュのキーを持たせておくと、あとあと楽になる可能性がある
                itemList.Add (item);
                // Each laid tile takes one unit of its type's stock, so the counts in stockDict
                // are the remaining counts after the stored layout.
                if (playingMode == PlayMode.StoreEdit) {
                    stockDict [pair.Value]--; // 1つ消費する
                }
            }
        }
    }
}
