/*
 * Manages rail parts in a grid-based store layout: it prices rail types, loads their icons,
 * textures and prefabs by enum name, and keeps spawned 3D rail objects in step with the RailData
 * records in StoreData, the per-type stock counts and the field occupancy held by the event
 * manager. A placement starts in touchDownItemFromList, which spawns a highlighted part;
 * checkingTouchUpOfDrag_IE moves it with the finger each frame and, on release, calls
 * touchUpItemFromList to commit it to a cell or discard it. That method then starts
 * checkingTouchOf3D_IE, which lets placed rails be selected, long-press dragged to a new cell, and
 * handled through the rail sub menu buttons (OK, roll, remove). buildToField recreates every part
 * from a StoreData, and in BuildStore mode builds display-only parts. The touch type held by the
 * event manager acts as a shared lock between these paths.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace buildStore
{
	public class RailKit : MonoBehaviour
	{

		/// <summary>
		/// StoreEdit runs the full editing path (stock, occupancy, touch handlers); BuildStore only
		/// rebuilds parts, leaving stock and occupancy untouched and removing each part's
		/// BoxCollider.
		/// </summary>
		public enum PlayMode
		{
			StoreEdit,
			BuildStore,
		}
		/// <summary>
		/// Each member name is used as the resource file name for icons, textures and prefabs. Its
		/// last character is stored as memo.text02, and the full name is stored in memo.text03 and
		/// parsed back with Enum.Parse on removal, so renaming a member breaks those lookups.
		/// Member order also matters, because integer indices such as ItemBaseData_SE.typeIndex are
		/// cast straight to this enum; index 0 is A_01_White_01_F.
		/// </summary>
		public enum RailType
		{
			A_01_White_01_F,
			A_01_White_01_E,
			A_01_White_01_S,
			A_01_White_01_C,
			A_02_Red_01_F,
			A_02_Red_01_E,
			A_02_Red_01_S,
			A_02_Red_01_C,
			A_03_Blue_01_F,
			A_03_Blue_01_E,
			A_03_Blue_01_S,
			A_03_Blue_01_C,
			A_03_Blue_02_F,
			A_03_Blue_02_E,
			A_03_Blue_02_S,
			A_03_Blue_02_C,
			A_04_Beige_01_F,
			A_04_Beige_01_E,
			A_04_Beige_01_S,
			A_04_Beige_01_C,
			A_04_Beige_02_F,
			A_04_Beige_02_E,
			A_04_Beige_02_S,
			A_04_Beige_02_C,
			A_05_Yellow_01_F,
			A_05_Yellow_01_E,
			A_05_Yellow_01_S,
			A_05_Yellow_01_C,
			A_06_Pink_01_F,
			A_06_Pink_01_E,
			A_06_Pink_01_S,
			A_06_Pink_01_C,
			A_07_Green_01_F,
			A_07_Green_01_E,
			A_07_Green_01_S,
			A_07_Green_01_C,
			A_07_Green_02_F,
			A_07_Green_02_E,
			A_07_Green_02_S,
			A_07_Green_02_C,
			R_Metal_01_01_F,
			R_Metal_01_01_E,
			R_Metal_01_01_S,
			R_Metal_01_01_C,
			R_Wood_01_01_F,
			R_Wood_01_01_E,
			R_Wood_01_01_S,
			R_Wood_01_01_C,
			R_Wood_02_01_F,
			R_Wood_02_01_E,
			R_Wood_02_01_S,
			R_Wood_02_01_C,
		}
		/// <summary>
		/// Start, buildToField and buildItemList branch on this value, choosing between full
		/// editing and a display-only build.
		/// </summary>
		public PlayMode playingMode = PlayMode.StoreEdit;
#pragma warning disable 0219
		/// <summary>
		/// One placed rail. Lookups in this class match records on x and z alone, so each grid cell
		/// is expected to hold at most one record. angle holds whole degrees rounded from the
		/// part's local Y rotation.
		/// </summary>
		public struct RailData
		{
			public RailType type;
			public int x; // 3d-x
			public int z; // 3d-z
			public int angle;
		}
		static private int DEF_PRICE_500{
			get{ return 500; }
		}
		static private int DEF_PRICE_2500{
			get{ return 2500; }
		}
		/// <summary>
		/// Maps a type to its price by name group: every A_ member costs 500 and every R_ member
		/// costs 2500. A value outside the enum, such as an int cast to RailType that has no
		/// member, logs an error and returns 0.
		/// </summary>
		static public int getPrice(RailType type){
			int price = 0;
			if (type == RailType.A_01_White_01_F) { price = DEF_PRICE_500; }
			else if (type == RailType.A_01_White_01_E) { price = DEF_PRICE_500; }
			else if (type == RailType.A_01_White_01_S) { price = DEF_PRICE_500; }
			else if (type == RailType.A_01_White_01_C) { price = DEF_PRICE_500; }
			else if (type == RailType.A_02_Red_01_F) { price = DEF_PRICE_500; }
			else if (type == RailType.A_02_Red_01_E) { price = DEF_PRICE_500; }
			else if (type == RailType.A_02_Red_01_S) { price = DEF_PRICE_500; }
			else if (type == RailType.A_02_Red_01_C) { price = DEF_PRICE_500; }
			else if (type == RailType.A_03_Blue_01_F) { price = DEF_PRICE_500; }
			else if (type == RailType.A_03_Blue_01_E) { price = DEF_PRICE_500; }
			else if (type == RailType.A_03_Blue_01_S) { price = DEF_PRICE_500; }
			else if (type == RailType.A_03_Blue_01_C) { price = DEF_PRICE_500; }
			else if (type == RailType.A_03_Blue_02_F) { price = DEF_PRICE_500; }
			else if (type == RailType.A_03_Blue_02_E) { price = DEF_PRICE_500; }
			else if (type == RailType.A_03_Blue_02_S) { price = DEF_PRICE_500; }
			else if (type == RailType.A_03_Blue_02_C) { price = DEF_PRICE_500; }
			else if (type == RailType.A_04_Beige_01_F) { price = DEF_PRICE_500; }
			else if (type == RailType.A_04_Beige_01_E) { price = DEF_PRICE_500; }
			else if (type == RailType.A_04_Beige_01_S) { price = DEF_PRICE_500; }
			else if (type == RailType.A_04_Beige_01_C) { price = DEF_PRICE_500; }
			else if (type == RailType.A_04_Beige_02_F) { price = DEF_PRICE_500; }
			else if (type == RailType.A_04_Beige_02_E) { price = DEF_PRICE_500; }
			else if (type == RailType.A_04_Beige_02_S) { price = DEF_PRICE_500; }
			else if (type == RailType.A_04_Beige_02_C) { price = DEF_PRICE_500; }
			else if (type == RailType.A_05_Yellow_01_F) { price = DEF_PRICE_500; }
			else if (type == RailType.A_05_Yellow_01_E) { price = DEF_PRICE_500; }
			else if (type == RailType.A_05_Yellow_01_S) { price = DEF_PRICE_500; }
			else if (type == RailType.A_05_Yellow_01_C) { price = DEF_PRICE_500; }
			else if (type == RailType.A_06_Pink_01_F) { price = DEF_PRICE_500; }
			else if (type == RailType.A_06_Pink_01_E) { price = DEF_PRICE_500; }
			else if (type == RailType.A_06_Pink_01_S) { price = DEF_PRICE_500; }
			else if (type == RailType.A_06_Pink_01_C) { price = DEF_PRICE_500; }
			else if (type == RailType.A_07_Green_01_F) { price = DEF_PRICE_500; }
			else if (type == RailType.A_07_Green_01_E) { price = DEF_PRICE_500; }
			else if (type == RailType.A_07_Green_01_S) { price = DEF_PRICE_500; }
			else if (type == RailType.A_07_Green_01_C) { price = DEF_PRICE_500; }
			else if (type == RailType.A_07_Green_02_F) { price = DEF_PRICE_500; }
			else if (type == RailType.A_07_Green_02_E) { price = DEF_PRICE_500; }
			else if (type == RailType.A_07_Green_02_S) { price = DEF_PRICE_500; }
			else if (type == RailType.A_07_Green_02_C) { price = DEF_PRICE_500; }
			else if (type == RailType.R_Metal_01_01_F) { price = DEF_PRICE_2500; }
			else if (type == RailType.R_Metal_01_01_E) { price = DEF_PRICE_2500; }
			else if (type == RailType.R_Metal_01_01_S) { price = DEF_PRICE_2500; }
			else if (type == RailType.R_Metal_01_01_C) { price = DEF_PRICE_2500; }
			else if (type == RailType.R_Wood_01_01_F) { price = DEF_PRICE_2500; }
			else if (type == RailType.R_Wood_01_01_E) { price = DEF_PRICE_2500; }
			else if (type == RailType.R_Wood_01_01_S) { price = DEF_PRICE_2500; }
			else if (type == RailType.R_Wood_01_01_C) { price = DEF_PRICE_2500; }
			else if (type == RailType.R_Wood_02_01_F) { price = DEF_PRICE_2500; }
			else if (type == RailType.R_Wood_02_01_E) { price = DEF_PRICE_2500; }
			else if (type == RailType.R_Wood_02_01_S) { price = DEF_PRICE_2500; }
			else if (type == RailType.R_Wood_02_01_C) { price = DEF_PRICE_2500; }
			else{ Debug.Log ("ERROR! RailKit : No price type"); }
			return price;
		}
		/// <summary>
		/// Derives the diamond count from the price rather than from the type: a price of 500 gives
		/// 0 and 2500 gives 25. Any other price, including the 0 that getPrice returns for an
		/// unknown type, logs an error and yields 1.
		/// </summary>
		static public int diamondOfUnlock(RailType type){
			int price = getPrice(type);
			int num = 1;
			if (price == DEF_PRICE_500) { num = 0; }
			else if (price == DEF_PRICE_2500){ num = 25; }
			else{ Debug.Log ("ERROR! RailKit : No diamond type"); }
			return num;
		}
		/// <summary>
		/// Counts the enum names, currently 52: 13 groups of four suffixes each.
		/// </summary>
		static public int maxCountOfRailType{ // データタイプの数を取得
			get{ return System.Enum.GetNames(typeof(RailType)).Length; }
		}

		/// <summary>
		/// Assigned by buildToField. The placement, move, roll and remove paths all write into its
		/// railList_ lists, so buildToField has to run before any of them.
		/// </summary>
		public StoreData storeData{ get; set; }
		/// <summary>
		/// Remaining count per rail type. In StoreEdit it comes from UserData.railStockDict and is
		/// reduced once per rail already placed. Its indexer throws KeyNotFoundException for a
		/// missing key, so every type that can appear must have an entry.
		/// </summary>
		public Dictionary<RailType, int> stockDict{ get; private set; }
		/// <summary>
		/// True while a rail is selected and the rail sub menu is shown. In checkingTouchOf3D_IE it
		/// decides whether tapping another rail only swaps the highlight or first enters selection
		/// mode.
		/// </summary>
		public bool isChangeAngleMode = false;
		/// <summary>
		/// Non-null only while an item from the rail list is being dragged. checkingTouchOf3D_IE
		/// keeps looping only while this is null, so starting a new list drag ends that loop.
		/// </summary>
		public GameObject touchedItemBase{ get; private set; }
		/// <summary>
		/// 3d溝ギミックのドラッグを停止する場合にtrue
		/// </summary>
		public bool isStopTheCheckingTouchOf3D = false;
		/// <summary>
		/// Parent of every spawned rail; buildToField destroys all of its children before
		/// rebuilding.
		/// </summary>
		public GameObject ObjectsForAttachParts;

		/// <summary>
		/// These properties forward to state held by the event and menu managers, so the touch type
		/// set here is shared with other controllers. Each touch-down handler here refuses to start
		/// unless the type is None, and RailOfList and RailOf3D mark a rail touch in progress.
		/// </summary>
		bool isTouchActive_MainScreen {
			get{ return getClass.eventManager.isTouchActive_MainScreen; }
			set{ getClass.eventManager.isTouchActive_MainScreen = value; }
		}
		EventManager.TouchType touchingType {
			get{ return getClass.eventManager.touchingType; }
			set{ getClass.eventManager.touchingType = value; }
		}
		bool isMovingLowerMenu{
			get{ return getClass.menuManager.isMovingLowerMenu; }
		}
		/// <summary>
		/// lightUpColor is the colour the looping highlight moves toward on a selected part.
		/// lightOffColor is set on each child when the highlight is stopped, both in
		/// end_ChangeAngleMode and when the selection switches to another rail.
		/// </summary>
		Vector4 lightUpColor{
			get{ return MakeKit.colorFromRGBA_max255 (203f, 203f, 203f, 255f); }
		}
		Vector4 lightOffColor{
			get{ return MakeKit.colorFromRGBA_max255 (253f, 253f, 253f, 255f); }
		}

		GetClass getClass;
		/// <summary>
		/// The rail currently being dragged or selected. end_ChangeAngleMode and the roll and
		/// remove buttons read its transform, so they require it to be set. It is cleared after a
		/// discarded drop, after a removal and by end_ChangeAngleMode.
		/// </summary>
		GameObject touched3dParts;
		/// <summary>
		/// Touch ID of the finger dragging from the list. It is found by overlap with the pressed
		/// item and polled by checkingTouchUpOfDrag_IE.
		/// </summary>
		int touchingID;
		/// <summary>
		/// Spawned objects, one list for each StoreData railList_ list. Rails dropped from the list
		/// always go into itemList01 and railList_01; the other lists are filled only by
		/// buildToField.
		/// </summary>
		List<GameObject> itemList01 = new List<GameObject> ();
		List<GameObject> itemList02 = new List<GameObject> ();
		List<GameObject> itemList03 = new List<GameObject> ();
		List<GameObject> itemList04 = new List<GameObject> ();
		List<GameObject> itemList05 = new List<GameObject> ();
		List<GameObject> itemList06 = new List<GameObject> ();
		List<GameObject> itemList07 = new List<GameObject> ();
		List<GameObject> itemList08 = new List<GameObject> ();
		/// <summary>
		/// Local position of the item's drag trigger before it is moved under the finger;
		/// touchUpItemFromList puts it back.
		/// </summary>
		Vector3 memorizeVec3 = new Vector3 ();
		Vector3 firstDummyVec3InScreen = new Vector3 ();



		//_____________________Sprite_____________________
		static public Sprite getIconSprite(RailType type){
			return getIconSprite (type.ToString ());
		}
		static public Sprite getIconSprite(int typeIndex){
			return getIconSprite ((RailType)typeIndex);
		}
		/// <summary>
		/// All icon overloads end here. The int overload casts to RailType and the enum overload
		/// uses the member name, so index 0 loads the sprite named A_01_White_01_F from RailIcon.
		/// </summary>
		static public Sprite getIconSprite(string fileName){
			return GetResourcesKit.sprite ("RailIcon", fileName);
		}

		static public Texture getTexture(RailType type){
			string fileName = type.ToString ();
			return RailKit.getTexture (fileName);
		}
		static public Texture getTexture(int index){
			return RailKit.getTexture ((RailType)index);
		}
		/// <summary>
		/// Follows the same chain as the icons: the texture is found by the enum member's name
		/// under Store and Rail.
		/// </summary>
		static public Texture getTexture(string fileName){
			return GetResourcesKit.texture ("Store", "Rail", fileName);
		}


		//_____________________ItemList______________________
		public void touchDownItemFromList(GameObject itemBase){
			MakeKit.log ("RailKit : TouchDown item of list");

			// When the main screen is inactive, the touch is ignored without a sound. A touch
			// already in progress, a moving lower menu or a stock of zero plays the NG sound
			// instead.
			if (isTouchActive_MainScreen) {
				if (touchingType == EventManager.TouchType.None && !isMovingLowerMenu) {
					// Rail-Itemの生成
					ItemBaseData_SE ddScript = itemBase.GetComponent <ItemBaseData_SE> ();
					RailKit.RailType type = (RailKit.RailType)ddScript.typeIndex;
					if (stockDict [type] > 0) {
						// Claiming RailOfList first blocks the other touch-down handlers. It is
						// also the condition that touchUpItemFromList checks before doing
						// anything.
						touchingType = EventManager.TouchType.RailOfList;

						Audio2dPlayerKit.playSE (getClass.audioList.touchSE01);

						getClass.menuManager.playMode = MenuManager.Mode.DraggingItem;
						// The list is hidden and its scrolling frozen for the drag.
						// touchUpItemFromList re-enables the scroll rect and, on a failed drop,
						// shows the list again.
						StartCoroutine (getClass.menuManager.hide_RailList_IE ());

						StartCoroutine (OFF_TheScrollRect_IE ());

						touchedItemBase = itemBase;

						RectTransform parentRT = itemBase.GetComponent <RectTransform> ();
						// The touch ID comes from the touch that overlaps the item's rect. The
						// same ID drives both the UI drag and the movement of the 3D part.
						touchingID = ScreenTouchChecker.getOverlapTouchID (parentRT);

						Vector2 touchPosition = ScreenTouchChecker.getTouchPositionFromID (touchingID);

						string strType = type.ToString ();
						// Takes the last character of the type name; for example, A_02_Red_01_S
						// gives S. buildItemList stores the same value, so new and rebuilt parts
						// carry identical memos.
						string strIndex = strType.Substring (strType.Length - 1, 1);
						touched3dParts = GetResourcesKit.makePrehabContents ("_Rail", strType, ObjectsForAttachParts, false);
						MemorizeString memo = MemorizeString.getSelf (touched3dParts);
						// text01 "Rail" is what checkingTouchOf3D_IE tests to accept a touched
						// object as a rail. text03 is parsed back to the type when the rail is
						// removed.
						memo.text01 = "Rail";
						memo.text02 = strIndex;
						memo.text03 = strType;

						Vector3 hitVec3 = ObjectTouchChecker.getHitPointFromTouchPosition (touchPosition, 9);
						// The part starts at the raycast hit under the finger in world space and
						// is snapped to a grid cell only on drop.
						touched3dParts.transform.position = hitVec3;

						// 光らせる
						foreach (Transform childTs in touched3dParts.transform) {
							FadeKit.LoopColorTo (childTs.gameObject, lightUpColor, 0.5f, 0f, true);
						}

						RectTransform ddTriggerRT = ddScript.triggerObject.GetComponent <RectTransform> ();
						// The trigger is moved under the finger so the drag starts from the touch
						// point. Its original local position is kept so it can be restored on
						// drop.
						memorizeVec3 = ddTriggerRT.localPosition;
						ddTriggerRT.position = touchPosition;

						ddScript.dragEvent.isActive = true;
						// Hands the same touch ID to the drag component so the UI drag continues
						// with that finger.
						ddScript.dragEvent.touchDownWithTouchID (touchingID);

						ChangeObjectKit.mostDownSiblingIndex (itemBase);

						// This coroutine follows the finger every frame and calls
						// touchUpItemFromList once the drag ends.
						StartCoroutine (checkingTouchUpOfDrag_IE ());

					} else {
						Audio2dPlayerKit.playSE (getClass.audioList.ngSE01);
					}
				
				} else {
					Audio2dPlayerKit.playSE (getClass.audioList.ngSE01);
				}
			}
		}
		public void touchUpItemFromList(){ // ドラッグキャンセル時またはドロップ時に呼ばれる
			// Acts only while a list drag is in progress, so a second call after the type was
			// reset does nothing.
			if (touchingType == EventManager.TouchType.RailOfList) {
				

				// The shared lock is released first so that checkingTouchOf3D_IE, started at the
				// end, can accept new touches.
				touchingType = EventManager.TouchType.None;

				ItemBaseData_SE itemBaseDataScript = touchedItemBase.GetComponent <ItemBaseData_SE> ();
				EventTriggerSupporter.DragEvent dragEventScript = itemBaseDataScript.dragEvent;
				// The drop point is read here, before the drag component is stopped.
				Vector3 vecPutAtParts = touched3dParts.transform.localPosition;
			
				// ドラッグを終了し、ddTriggerの位置を戻しておく
				dragEventScript.stopDragging ();

				RectTransform ddTriggerRT = itemBaseDataScript.triggerObject.GetComponent <RectTransform> ();
				ddTriggerRT.localPosition = memorizeVec3;

				ON_TheScrollRect ();


				// System.Math.Round rounds halves to the even integer, so a drop at local (3.5, y,
				// 2.5) lands in cell x 4, z 2.
				int x = (int)System.Math.Round (vecPutAtParts.x);
				int z = (int)System.Math.Round (vecPutAtParts.z);
				Vector3 realPos = new Vector3 (x, 0f, z);// 置ける場所かどうか判定し易いようにレールの配置座標にその一部を換算した座標
				string vecPutString = ChangeKit.toString (realPos);
				// A drop succeeds only if the cell lies inside 1..storeSize_x by 1..storeSize_z,
				// both ends included, and the event manager reports no part there. For example,
				// with storeSize_x 6, x 0 and x 7 fail and x 6 passes.
				bool isSucceedRailPositioning = false;

				// 置ける場所かを判定。レールが置ける場所かどうか、ほかのギミックと被っていないか
				if (x <= storeData.storeSize_x && z <= storeData.storeSize_z 
					&& x >= 1 && z >= 1) {
					if (!getClass.eventManager.isThere3dParts (vecPutString)) {
						isSucceedRailPositioning = true;
					} else {
						Audio2dPlayerKit.playSE (getClass.audioList.ngSE01);
					}
				}

				// 結果による処理分け
				if (isSucceedRailPositioning) {
					// 置くことに成功した場合
					Audio2dPlayerKit.playSE (getClass.audioList.putSE01);

					// A successful drop leaves the new rail selected, with the sub menu open, so
					// it can be rotated or removed straight away.
					isChangeAngleMode = true;

					if (!getClass.eventManager.isRenewStoreData) {
						getClass.eventManager.isRenewStoreData = true;
					}

					getClass.getHierarchy.railSubMenu.SetActive (true);

					// The stored angle is the part's current local Y rotation, which for a fresh
					// part is the prefab's own rotation.
					float angleDegY = touched3dParts.transform.localEulerAngles.y;
					RailType type = (RailType)itemBaseDataScript.typeIndex;
					itemList01.Add (touched3dParts);
					// The record is written from realPos before the transform is snapped to it, so
					// later lookups by cell use the same rounded coordinates.
					addRailDataToStoreData (realPos, angleDegY, type);

					touched3dParts.transform.localPosition = realPos;

					InfinityRailScroll_SE irs = getClass.getHierarchy.infiniteView_Rail.GetComponent<InfinityRailScroll_SE> ();
					// Stock and the infinite list's displayed count change together by one, which
					// keeps the list display in step with stockDict.
					stockDict [type]--;
					irs.changeStock (type, -1);
				} else {
					// 置くことに失敗した場合。ギミックリストに戻す
					foreach (Transform childTs in touched3dParts.transform) {
						// Fades are stopped before the part is destroyed. The list comes back only
						// if the lower menu is not already moving.
						FadeKit.stop (childTs.gameObject);
					}
					Destroy (touched3dParts);
					touched3dParts = null;
					if (!isMovingLowerMenu) {
						StartCoroutine (getClass.menuManager.delayDisplay_RailList_IE (0f));
					}
				}

				touchedItemBase = null;

				// Started after both outcomes, so rail selection is always active again once a
				// list drag ends.
				StartCoroutine (checkingTouchOf3D_IE ());

			}
			
		}


		//_____________________Data______________________
		void addRailDataToStoreData(Vector3 position, float angle_y, RailType type){
			RailData railData = new RailData ();
			int x = (int)System.Math.Round (position.x);
			int z = (int)System.Math.Round (position.z);
			// Rounding also removes float noise from the transform; for example, an angle of 89.99
			// becomes 90.
			int angle = (int)System.Math.Round (angle_y);

			railData.type = type;
			railData.x = x;
			railData.z = z;
			railData.angle = angle;

			storeData.railList_01.Add (railData);

			// The field cell is marked occupied with the same position, so later drops onto this
			// cell are refused.
			getClass.eventManager.setDataOf3dPartsInField (position, "Rail");
		}
		/// <summary>
		/// Searches railList_01 through railList_08 in order and stops after the first list that
		/// has a match, so at most one record is removed. A position with no record changes
		/// nothing.
		/// </summary>
		void removeRailDataFromStoreData(Vector3 position){
			bool isSucceed = false;
			int x = (int)System.Math.Round (position.x);
			int z = (int)System.Math.Round (position.z);

			if (isRemovedRailDataFromList (storeData.railList_01, x, z)) { isSucceed = true; }
			if (!isSucceed && isRemovedRailDataFromList (storeData.railList_02, x, z)) { isSucceed = true; }
			if (!isSucceed && isRemovedRailDataFromList (storeData.railList_03, x, z)) { isSucceed = true; }
			if (!isSucceed && isRemovedRailDataFromList (storeData.railList_04, x, z)) { isSucceed = true; }
			if (!isSucceed && isRemovedRailDataFromList (storeData.railList_05, x, z)) { isSucceed = true; }
			if (!isSucceed && isRemovedRailDataFromList (storeData.railList_06, x, z)) { isSucceed = true; }
			if (!isSucceed && isRemovedRailDataFromList (storeData.railList_07, x, z)) { isSucceed = true; }
			if (!isSucceed && isRemovedRailDataFromList (storeData.railList_08, x, z)) { isSucceed = true; }
		}
		/// <summary>
		/// Finds the first record at the cell and removes it after the loop, so the list is not
		/// changed while it is being indexed. An empty list or no match returns false.
		/// </summary>
		bool isRemovedRailDataFromList(List<RailData> list, int railData_x, int railData_z){
			bool isSucceed = false;
			int listID = 0;
			if (list.Count > 0) {
				for (int i = 0; i < list.Count; i++) {
					RailData railDataElement = list [i];
					if (railDataElement.x == railData_x && railDataElement.z == railData_z) {
						listID = i;
						isSucceed = true;
						break;
					}
				}
			}
		 
			if(isSucceed){
				list.RemoveAt (listID);
			}
		
			return isSucceed;
		}
		/// <summary>
		/// Uses the same search order as removal: the first record found at the old cell gets the
		/// new cell, and its type and angle are kept.
		/// </summary>
		void changeRailDataOfStoreData(Vector3 oldPosition, Vector3 newPosition){
			bool isSucceed = false;
			int old_x = (int)System.Math.Round (oldPosition.x);
			int old_z = (int)System.Math.Round (oldPosition.z);
			int new_x = (int)System.Math.Round (newPosition.x);
			int new_z = (int)System.Math.Round (newPosition.z);

			if (isChangedRailDataOfList (storeData.railList_01, old_x, old_z, new_x, new_z)) { isSucceed = true; }
			if (!isSucceed && isChangedRailDataOfList (storeData.railList_02, old_x, old_z, new_x, new_z)) { isSucceed = true; }
			if (!isSucceed && isChangedRailDataOfList (storeData.railList_03, old_x, old_z, new_x, new_z)) { isSucceed = true; }
			if (!isSucceed && isChangedRailDataOfList (storeData.railList_04, old_x, old_z, new_x, new_z)) { isSucceed = true; }
			if (!isSucceed && isChangedRailDataOfList (storeData.railList_05, old_x, old_z, new_x, new_z)) { isSucceed = true; }
			if (!isSucceed && isChangedRailDataOfList (storeData.railList_06, old_x, old_z, new_x, new_z)) { isSucceed = true; }
			if (!isSucceed && isChangedRailDataOfList (storeData.railList_07, old_x, old_z, new_x, new_z)) { isSucceed = true; }
			if (!isSucceed && isChangedRailDataOfList (storeData.railList_08, old_x, old_z, new_x, new_z)) { isSucceed = true; }
		}
		bool isChangedRailDataOfList(List<RailData> list, int old_x, int old_z, int new_x, int new_z){
			bool isSucceed = false;
			if (list.Count > 0) {
				for (int i = 0; i < list.Count; i++) {
					RailData railDataElement = list [i];
					if (railDataElement.x == old_x && railDataElement.z == old_z) {
						railDataElement.x = new_x;
						railDataElement.z = new_z;
						// RailData is a struct, so list[i] yields a copy, and only this write-back
						// makes the change stick.
						list [i] = railDataElement;
						isSucceed = true;
						break;
					}
				}
			}
			return isSucceed;
		}
		/// <summary>
		/// Returns the record's new angle, or -10 when no list has a record at the cell. A negative
		/// result means not found yet, which is why the next list is tried only while the result is
		/// below 0.
		/// </summary>
		int rollTheAngleOfRailDataOfStoreData(int x, int z){
			int return_angle = -10;

			return_angle = rollTheAngleOfRailDataOfList (storeData.railList_01, x, z);
			if (return_angle < 0) { return_angle = rollTheAngleOfRailDataOfList (storeData.railList_02, x, z); }
			if (return_angle < 0) { return_angle = rollTheAngleOfRailDataOfList (storeData.railList_03, x, z); }
			if (return_angle < 0) { return_angle = rollTheAngleOfRailDataOfList (storeData.railList_04, x, z); }
			if (return_angle < 0) { return_angle = rollTheAngleOfRailDataOfList (storeData.railList_05, x, z); }
			if (return_angle < 0) { return_angle = rollTheAngleOfRailDataOfList (storeData.railList_06, x, z); }
			if (return_angle < 0) { return_angle = rollTheAngleOfRailDataOfList (storeData.railList_07, x, z); }
			if (return_angle < 0) { return_angle = rollTheAngleOfRailDataOfList (storeData.railList_08, x, z); }

			return return_angle;
		}
		int rollTheAngleOfRailDataOfList(List<RailData> list, int x, int z){
			int return_angle = -10;

			if (list.Count > 0) {
				for (int i = 0; i < list.Count; i++) {
					RailData railDataElement = list [i];
					if (railDataElement.x == x && railDataElement.z == z) {
						// Steps by 90 and resets to 0 once the sum reaches 360, giving 0, 90, 180,
						// 270 and then 0 again. An angle off that grid, such as 300, becomes 390
						// and is reset to 0.
						railDataElement.angle += 90;
						if (railDataElement.angle >= 360) {
							railDataElement.angle = 0;
						}
						return_angle = railDataElement.angle;
						// Written back for the same struct-copy reason as in
						// isChangedRailDataOfList.
						list [i] = railDataElement;
						break;
					}
				}
			}
			return return_angle;
		}


		//_____________________RailStockMenu________________
		public void touchDown_RSM_Ok(){
			// The rail is already committed to StoreData at this point. OK only clears the
			// selection and restores the normal menu and the list.
			if (isTouchActive_MainScreen) {
				if (touchingType == EventManager.TouchType.None && !isMovingLowerMenu) {
					Audio2dPlayerKit.playSE (getClass.audioList.popUpSE01);
					getClass.menuManager.playMode = MenuManager.Mode.Normal;
					end_ChangeAngleMode ();
					StartCoroutine (getClass.menuManager.delayDisplay_RailList_IE (0f));
				} else {
					Audio2dPlayerKit.playSE (getClass.audioList.ngSE01);
				}
			}
		}
		public void touchDown_RSM_Roll(){
			if (isTouchActive_MainScreen) {
				if (touchingType == EventManager.TouchType.None && !isMovingLowerMenu) {
					Audio2dPlayerKit.playSE (getClass.audioList.rollSE01);
					if (!getClass.eventManager.isRenewStoreData) {
						getClass.eventManager.isRenewStoreData = true;
					}

					// Requires a selected rail. The record is found by the part's rounded cell,
					// and the transform takes the angle returned from the data, so the stored and
					// shown rotations match.
					Transform parentTs = touched3dParts.transform;
					Vector3 tmpPositionVec3 = parentTs.localPosition;
					int realPos_x = (int)System.Math.Round (tmpPositionVec3.x);
					int realPos_z = (int)System.Math.Round (tmpPositionVec3.z);

					int return_angle = rollTheAngleOfRailDataOfStoreData (realPos_x, realPos_z);

					TransformExtensions.localEulerAngleSet_y (parentTs, return_angle);
				} else {
					Audio2dPlayerKit.playSE (getClass.audioList.ngSE01);
				}
			}
		}
		public void touchDown_RSM_Remove(){
			if (isTouchActive_MainScreen) {
				if (touchingType == EventManager.TouchType.None && !isMovingLowerMenu) {
					Audio2dPlayerKit.playSE (getClass.audioList.removeSE01);
					if (!getClass.eventManager.isRenewStoreData) {
						getClass.eventManager.isRenewStoreData = true;
					}

					// Undoes a placement in reverse order: it drops the record and the field
					// occupancy at the part's cell and recovers the type from memo.text03. It then
					// returns one unit to stock and to the list display, destroys the part and
					// leaves selection mode.
					Vector3 tmpPositionVec3 = touched3dParts.transform.localPosition;
					removeRailDataFromStoreData (tmpPositionVec3);
					getClass.eventManager.removeDataOf3dPartsInField (tmpPositionVec3);

					MemorizeString memo = MemorizeString.getSelf (touched3dParts);
					RailType type = (RailType)System.Enum.Parse (typeof(RailType), memo.text03);
					stockDict [type]++;

					InfinityRailScroll_SE irs = getClass.getHierarchy.infiniteView_Rail.GetComponent<InfinityRailScroll_SE> ();
					irs.changeStock (type, 1);

					Destroy (touched3dParts);
					touched3dParts = null;

					getClass.menuManager.playMode = MenuManager.Mode.Normal;
					isChangeAngleMode = false;
					getClass.getHierarchy.railSubMenu.SetActive (false);
					StartCoroutine (getClass.menuManager.delayDisplay_RailList_IE (0f));
				} else {
					Audio2dPlayerKit.playSE (getClass.audioList.ngSE01);
				}
			}
		}

		/// <summary>
		/// touched3dParts must be set here, because its children are enumerated to stop the
		/// highlight and restore lightOffColor. The part stays in the scene; only the selection is
		/// cleared.
		/// </summary>
		public void end_ChangeAngleMode(){
			isChangeAngleMode = false;
			getClass.getHierarchy.railSubMenu.SetActive (false);
			foreach (Transform childTs in touched3dParts.transform) {
				FadeKit.stop (childTs.gameObject);
				ChangeObjectKit.color (childTs.gameObject, lightOffColor);
			}
			touched3dParts = null;
		}

		//===========================3D checking================================
		/// <summary>
		/// 現在生成中の3dパーツのタッチチェックと、角度の変更。
		/// 呼び出し条件(1)isChangedAngleModeがTrue(=生成した直後で、角度変更中か、
		///		3dパーツドラッグ位置チェック中に他の3dパーツをタッチした場合)
		/// </summary>
		public IEnumerator checkingTouchOf3D_IE(){

			MakeKit.log ("RailKit : Start CheckingTouchOf3D_IE");

			// Clearing the stop flag at the start lets a new run begin after an earlier one was
			// halted.
			isStopTheCheckingTouchOf3D = false;
			bool isTouching = false;
			Vector3 firstPartsVec3 = new Vector3 ();
			int touchIDOf3dParts = 0;

			// Runs once per frame until a list drag sets touchedItemBase or
			// isStopTheCheckingTouchOf3D becomes true.
			while (touchedItemBase == null && !isStopTheCheckingTouchOf3D) {
				if (touchingType == EventManager.TouchType.None) {
					// isTouching separates waiting for a new touch from watching a press on a rail
					// that was already hit.
					if (!isTouching) {
						if (ScreenTouchChecker.isTouchDown) {
							// New touches are ignored while the lower menu is moving or
							// textFrame_L is active.
							if (!isMovingLowerMenu && !getClass.textFrameManager.textFrame_L.activeSelf) {
								Vector2 touchedDownPosition = ScreenTouchChecker.getFirstTouchPosition;
								GameObject checkTouchingParts = ObjectTouchChecker.getObjectFromTouchPosition (touchedDownPosition, 10);

								if (checkTouchingParts != null) {
									MemorizeString memo = MemorizeString.getSelf (checkTouchingParts);
									// Only objects whose memo text01 is "Rail" are accepted, as
									// set when rails are spawned in this class.
									if (memo.text01 == "Rail") {
										// Railの場合
										if (isChangeAngleMode) {
											// すでに別の3dパーツを角度変更していた時
											foreach (Transform childTs in touched3dParts.transform) {
												FadeKit.stop (childTs.gameObject);
												ChangeObjectKit.color (childTs.gameObject, lightOffColor);
											}
										} else {
											// 他の3dパーツに触れた
											isChangeAngleMode = true;
											getClass.menuManager.playMode = MenuManager.Mode.DraggingItem;
											StartCoroutine (getClass.menuManager.hide_RailList_IE ());
											getClass.getHierarchy.railSubMenu.SetActive (true);
										}

										Audio2dPlayerKit.playSE (getClass.audioList.attachSE01);

										// The touched rail becomes the selection whether or not
										// another rail was selected. Its local position, recorded
										// below, is the key used to find its record and occupancy
										// entry when a drag ends.
										touched3dParts = checkTouchingParts;
									
										// 光る
										foreach (Transform childTs in touched3dParts.transform) {
											FadeKit.LoopColorTo (childTs.gameObject, lightUpColor, 0.5f, 0f, true);
										}
										// 角度変更しているパーツの元位置を記録
										firstPartsVec3 = touched3dParts.transform.localPosition;
									
										// フィールドドラッグを止める
										getClass.fieldDragPlayer.cancelTheDragging ();
									
										isTouching = true;
										// The pressing touch's ID starts the hold timer. Only a
										// press held until the timer reports Completion becomes a
										// drag; Standby means the finger let go early, and the
										// rail simply stays selected.
										touchIDOf3dParts = ScreenTouchChecker.getFirstTouchDownID;
										getClass.touchingTimeCounter.start (touchIDOf3dParts);

									}
								}
							}
						}
				
					} else {
						// 3dパーツをタッチした時
						if (getClass.touchingTimeCounter.nowStatus == TouchingTimeCounter.Status.Completion) {
							// ドラッグと判定
							touchingType = EventManager.TouchType.RailOf3D;
							// Switching to RailOf3D moves the loop into the drag branch on the
							// next frame and blocks the other touch-down handlers.
							isTouching = false;

							Audio2dPlayerKit.playSE (getClass.audioList.touchSE01);
							Vector2 touchPosition = ScreenTouchChecker.getTouchPositionFromID (touchIDOf3dParts);
							Vector3 hitVec3 = ObjectTouchChecker.getHitPointFromTouchPosition (touchPosition, 9);
							touched3dParts.transform.position = hitVec3;
						} else if (getClass.touchingTimeCounter.nowStatus == TouchingTimeCounter.Status.Standby) {
							isTouching = false;
						}
					}

				} else if (touchingType == EventManager.TouchType.RailOf3D) {
					// 3dパーツをドラッグ中
					if (ScreenTouchChecker.isDragging (touchIDOf3dParts)) {
						// While the finger is down, the part follows the raycast hit; the data is
						// not changed until the drag ends.
						Vector2 touchPosition = ScreenTouchChecker.getTouchPositionFromID (touchIDOf3dParts);
						Vector3 hitVec3 = ObjectTouchChecker.getHitPointFromTouchPosition (touchPosition, 9);
						touched3dParts.transform.position = hitVec3;
					} else {
						// ドラッグ終了時
						touchingType = EventManager.TouchType.None;
						Vector3 localPositionVec3 = touched3dParts.transform.localPosition;
						// Applies the same rounding and bounds rule as a drop from the list; for
						// example, a release at local x 0.4 rounds to 0 and is refused.
						int x = (int)System.Math.Round (localPositionVec3.x);
						int z = (int)System.Math.Round (localPositionVec3.z);
						Vector3 realPos = new Vector3 (x, 0f, z);// 置ける場所かどうか判定し易いようにレールの配置座標にその一部を換算した座標
						string realPosString = ChangeKit.toString (realPos);

						bool isSucceedPositioning = false;
						if (x <= storeData.storeSize_x && z <= storeData.storeSize_z
							&& x >= 1 && z >= 1) {
							if (!getClass.eventManager.isThere3dParts (realPosString)) {
								isSucceedPositioning = true;
							}
						}

						if (isSucceedPositioning) {
							// 正しい場所の場合

							Audio2dPlayerKit.playSE (getClass.audioList.putSE01);

							if (!getClass.eventManager.isRenewStoreData) {
								getClass.eventManager.isRenewStoreData = true;
							}
							// The record is found by the original cell and moved. The old cell's
							// occupancy is then removed before the new cell is set.
							changeRailDataOfStoreData (firstPartsVec3, realPos);
							getClass.eventManager.removeDataOf3dPartsInField (firstPartsVec3);
							getClass.eventManager.setDataOf3dPartsInField (realPosString, "Rail");

							touched3dParts.transform.localPosition = realPos;
						} else {
							// レールが設置できない場所の場合
							Audio2dPlayerKit.playSE (getClass.audioList.ngSE01);

							// A refused move puts the part back on its original cell, and the data
							// and occupancy stay as they were.
							touched3dParts.transform.localPosition = firstPartsVec3;
						}
					}
				}

				yield return null;
			}	// whileの終わり

			MakeKit.log ("RailKit : End CheckingTouchOf3D_IE");
		}
		/// <summary>
		/// Polls the list drag every frame. When the finger is no longer dragging, it calls
		/// touchUpItemFromList once and ends; otherwise it keeps the part under the finger.
		/// </summary>
		IEnumerator checkingTouchUpOfDrag_IE(){
			MakeKit.log ("RailKit : Start CheckingTouchUpOfDrag_IE");
			bool isDragging = true;
			while (isDragging) {
				if (!ScreenTouchChecker.isDragging (touchingID)) {
					isDragging = false;
					touchUpItemFromList ();
				} else {
					Vector2 touchPosition = ScreenTouchChecker.getTouchPositionFromID (touchingID);
					Vector3 hitVec3 = ObjectTouchChecker.getHitPointFromTouchPosition (touchPosition, 9);
					touched3dParts.transform.position = hitVec3;
				}
				yield return null;
			}
			MakeKit.log ("RailKit : End CheckingTouchUpOfDrag_IE");
		}

		IEnumerator OFF_TheScrollRect_IE(){
			ScrollRect sr = getClass.getHierarchy.infiniteScrollPanel_Rail.GetComponent <ScrollRect>();
			Scrollbar sb = getClass.getHierarchy.railListScrollbar.GetComponent <Scrollbar>();

			sr.inertia = false;
			yield return null;
			// scrollRect.inertia = false; すると横方向で慣性を使えなくなるが、その後trueに戻して間をOFFにすれば、スクロール終了時に慣性を残したままOFF動作ができる
			sr.inertia = true;
			// The scroll rect and scrollbar stay disabled until ON_TheScrollRect, which
			// touchUpItemFromList calls on every drop.
			sr.enabled = false;
			sb.enabled = false;
		}
		void ON_TheScrollRect(){
			getClass.getHierarchy.infiniteScrollPanel_Rail.GetComponent <ScrollRect>().enabled = true;
			getClass.getHierarchy.railListScrollbar.GetComponent <Scrollbar>().enabled = true;
		}

		//_______________Build_________________
		public void buildToField(StoreData sd){
			// Rebuilds from scratch. Children are removed with Destroy, which Unity carries out at
			// the end of the frame, and the item lists are cleared before new parts are made.
			foreach (Transform childTs in ObjectsForAttachParts.transform) {
				Destroy (childTs.gameObject);
			}

			if (itemList01.Count > 0) { itemList01.Clear (); }
			if (itemList02.Count > 0) { itemList02.Clear (); }
			if (itemList03.Count > 0) { itemList03.Clear (); }
			if (itemList04.Count > 0) { itemList04.Clear (); }
			if (itemList05.Count > 0) { itemList05.Clear (); }
			if (itemList06.Count > 0) { itemList06.Clear (); }
			if (itemList07.Count > 0) { itemList07.Clear (); }
			if (itemList08.Count > 0) { itemList08.Clear (); }

			storeData = sd;
			if (playingMode == PlayMode.StoreEdit) {
				// In StoreEdit, the stock is taken from UserData and then reduced for each stored
				// rail in buildItemList. In BuildStore, stockDict is left as it was.
				stockDict = UserData.railStockDict;
			}

			List<RailData> railDataList_01 = storeData.railList_01;
			List<RailData> railDataList_02 = storeData.railList_02;
			List<RailData> railDataList_03 = storeData.railList_03;
			List<RailData> railDataList_04 = storeData.railList_04;
			List<RailData> railDataList_05 = storeData.railList_05;
			List<RailData> railDataList_06 = storeData.railList_06;
			List<RailData> railDataList_07 = storeData.railList_07;
			List<RailData> railDataList_08 = storeData.railList_08;

			// Each StoreData list is built into its matching item list, 01 with 01 through 08 with
			// 08.
			buildItemList (railDataList_01, itemList01);
			buildItemList (railDataList_02, itemList02);
			buildItemList (railDataList_03, itemList03);
			buildItemList (railDataList_04, itemList04);
			buildItemList (railDataList_05, itemList05);
			buildItemList (railDataList_06, itemList06);
			buildItemList (railDataList_07, itemList07);
			buildItemList (railDataList_08, itemList08);

		}
		void buildItemList(List<RailData> railDataList, List<GameObject> itemList){
			if (railDataList.Count > 0) {
				for (int i = 0; i < railDataList.Count; i++) {
					RailData railData = railDataList [i];
					string fileName = railData.type.ToString ();

					Vector3 position = new Vector3 (railData.x, 0f, railData.z);

					// The part is placed at its stored cell and rotation and gets the same memo
					// fields as a rail dropped from the list, so selection, roll and removal treat
					// rebuilt and new rails alike.
					GameObject obj = GetResourcesKit.makePrehabContents ("_Rail", fileName, ObjectsForAttachParts, false);
					string strIndex = fileName.Substring (fileName.Length - 1, 1);
					obj.transform.localPosition = position;
					TransformExtensions.localEulerAngleSet_y (obj.transform, railData.angle);
					MemorizeString memo = MemorizeString.getSelf (obj);
					memo.text01 = "Rail";
					memo.text02 = strIndex;
					memo.text03 = railData.type.ToString ();
					itemList.Add (obj);

					// ストア編集時
					if (playingMode == PlayMode.StoreEdit) {
						// ストック数からレールを減らしておく
						stockDict [railData.type]--;
						// rsmで活用し易いように、otherPartsキャンパスに3dパーツが埋まっている場合はその情報を登録しておく
						getClass.eventManager.setDataOf3dPartsInField (position, "Rail");

					// ストア組み立て時	
					} else if (playingMode == PlayMode.BuildStore) {
						// Display-only parts keep no BoxCollider, and their stock and field
						// occupancy are not touched.
						Destroy (obj.GetComponent<BoxCollider> ());
					}			
				}
			}
		}


/// <summary>
/// getClass is assigned only in StoreEdit, and every handler and coroutine in this class reads it.
/// In BuildStore mode, buildToField uses neither getClass nor stockDict, so that path runs without
/// it.
/// </summary>
void Start ()
		{
			if (playingMode == PlayMode.StoreEdit) {
				getClass = GetClass.self;
				// get class

			} else if (playingMode == PlayMode.BuildStore) {
				
			
			}

		}
}
}
