/*
 * HallKit prices each hall pattern, converts its price tier to a diamond cost, loads its texture,
 * and lets the player drag a hall item from a UI list onto a 3D floor tile. A drag begins in
 * touchDownItemFromList, which hides the list and starts checkingTouchUpOfDrag_IE; that coroutine
 * polls the touch each frame and calls touchUpItemFromList on release, which checks the tile,
 * moves the first built hall object there and rewrites storeData.hallDict. buildToField must run
 * first, because the drop reuses itemList[0]. The touch lock, the list menu and the field-parts
 * registry are shared through getClass, which Start sets only in StoreEdit mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using EventTriggerSupporter;

namespace buildStore
{
	public class HallKit : MonoBehaviour
	{
		// 以下のプロパティを、「購入できる商品一覧」的な感じで設定する
		public enum HallType {
			// カラーパターン系
			A_01_White_01,A_02_Red_01,A_03_Blue_01,A_03_Blue_02,A_04_Beige_01,A_04_Beige_02,A_05_Yellow_01,A_06_Pink_01,A_07_Green_01,A_07_Green_02,
			// 柄系
			I_Pattern_06_01,I_Pattern_07_01,I_Pattern_08_01,I_Pattern_09_01,I_Pattern_10_01,I_Pattern_11_01,I_Pattern_13_01,I_Pattern_14_01,I_Pattern_18_01,
			// 素材系
			R_Carbon_01_01, R_Carbon_01_02, R_Carbon_01_03, R_Carbon_01_04, R_Carbon_01_05,
			R_Concrete_02_01, R_Concrete_02_02, R_Concrete_02_03, R_Concrete_02_04, R_Concrete_02_05, R_Concrete_02_06,
			I_Pattern_01_01,I_Pattern_02_01,I_Pattern_03_01,I_Pattern_04_01,I_Pattern_05_01,I_Pattern_05_02,I_Pattern_12_01,I_Pattern_16_01,I_Pattern_17_01,I_Pattern_19_01,
			R_Wood_01_01, R_Wood_02_01, R_Wood_03_01, R_Wood_03_02, R_Wood_03_03, R_Wood_04_01, R_Wood_04_02, R_Wood_04_03,
			I_Pattern_21_01,
			R_Bamboo_01_01, R_Bamboo_01_02, 
			I_Pattern_15_01,I_Pattern_20_01,
			R_MetalOld_01_01, 
			R_Rock_01_01, R_Rock_02_01
		};

		/// <summary>
		/// diamondOfUnlock compares a price against these same values, so each tier value has to
		/// stay distinct.
		/// </summary>
		private static int DEF_PRICE_1500 { get { return 1500; } }
		private static int DEF_PRICE_3000 { get { return 3000; } }
		private static int DEF_PRICE_10000 { get { return 10000; } }
		private static int DEF_PRICE_25000 { get { return 25000; } }
		private static int DEF_PRICE_50000 { get { return 50000; } }

		/// <summary>
		/// Walks the chain and returns the tier of the matching member: 10 colour members cost
		/// 1500, 20 cost 3000, 18 cost 10000, 3 cost 25000 and 5 cost 50000, which covers all 56
		/// declared members.
		/// </summary>
		public static int getPrice (HallKit.HallType type) {
			int price = 0;
			if (type == HallType.A_01_White_01) {
				price = DEF_PRICE_1500;
			} else if (type == HallType.A_02_Red_01) {
				price = DEF_PRICE_1500;
			} else if (type == HallType.A_03_Blue_01) {
				price = DEF_PRICE_1500;
			} else if (type == HallType.A_03_Blue_02) {
				price = DEF_PRICE_1500;
			} else if (type == HallType.A_04_Beige_01) {
				price = DEF_PRICE_1500;
			} else if (type == HallType.A_04_Beige_02) {
				price = DEF_PRICE_1500;
			} else if (type == HallType.A_05_Yellow_01) {
				price = DEF_PRICE_1500;
			} else if (type == HallType.A_06_Pink_01) {
				price = DEF_PRICE_1500;
			} else if (type == HallType.A_07_Green_01) {
				price = DEF_PRICE_1500;
			} else if (type == HallType.A_07_Green_02) {
				price = DEF_PRICE_1500;
			} else if (type == HallType.I_Pattern_06_01) {
				price = DEF_PRICE_3000;
			} else if (type == HallType.I_Pattern_07_01) {
				price = DEF_PRICE_3000;
			} else if (type == HallType.I_Pattern_08_01) {
				price = DEF_PRICE_3000;
			} else if (type == HallType.I_Pattern_09_01) {
				price = DEF_PRICE_3000;
			} else if (type == HallType.I_Pattern_10_01) {
				price = DEF_PRICE_3000;
			} else if (type == HallType.I_Pattern_11_01) {
				price = DEF_PRICE_3000;
			} else if (type == HallType.I_Pattern_13_01) {
				price = DEF_PRICE_3000;
			} else if (type == HallType.I_Pattern_14_01) {
				price = DEF_PRICE_3000;
			} else if (type == HallType.I_Pattern_18_01) {
				price = DEF_PRICE_3000;
			} else if (type == HallType.R_Carbon_01_01) {
				price = DEF_PRICE_3000;
			} else if (type == HallType.R_Carbon_01_02) {
				price = DEF_PRICE_3000;
			} else if (type == HallType.R_Carbon_01_03) {
				price = DEF_PRICE_3000;
			} else if (type == HallType.R_Carbon_01_04) {
				price = DEF_PRICE_3000;
			} else if (type == HallType.R_Carbon_01_05) {
				price = DEF_PRICE_3000;
			} else if (type == HallType.R_Concrete_02_01) {
				price = DEF_PRICE_3000;
			} else if (type == HallType.R_Concrete_02_02) {
				price = DEF_PRICE_3000;
			} else if (type == HallType.R_Concrete_02_03) {
				price = DEF_PRICE_3000;
			} else if (type == HallType.R_Concrete_02_04) {
				price = DEF_PRICE_3000;
			} else if (type == HallType.R_Concrete_02_05) {
				price = DEF_PRICE_3000;
			} else if (type == HallType.R_Concrete_02_06) {
				price = DEF_PRICE_3000;
			} else if (type == HallType.I_Pattern_01_01) {
				price = DEF_PRICE_10000;
			} else if (type == HallType.I_Pattern_02_01) {
				price = DEF_PRICE_10000;
			} else if (type == HallType.I_Pattern_03_01) {
				price = DEF_PRICE_10000;
			} else if (type == HallType.I_Pattern_04_01) {
				price = DEF_PRICE_10000;
			} else if (type == HallType.I_Pattern_05_01) {
				price = DEF_PRICE_10000;
			} else if (type == HallType.I_Pattern_05_02) {
				price = DEF_PRICE_10000;
			} else if (type == HallType.I_Pattern_12_01) {
				price = DEF_PRICE_10000;
			} else if (type == HallType.I_Pattern_16_01) {
				price = DEF_PRICE_10000;
			} else if (type == HallType.I_Pattern_17_01) {
				price = DEF_PRICE_10000;
			} else if (type == HallType.I_Pattern_19_01) {
				price = DEF_PRICE_10000;
			} else if (type == HallType.R_Wood_01_01) {
				price = DEF_PRICE_10000;
			} else if (type == HallType.R_Wood_02_01) {
				price = DEF_PRICE_10000;
			} else if (type == HallType.R_Wood_03_01) {
				price = DEF_PRICE_10000;
			} else if (type == HallType.R_Wood_03_02) {
				price = DEF_PRICE_10000;
			} else if (type == HallType.R_Wood_03_03) {
				price = DEF_PRICE_10000;
			} else if (type == HallType.R_Wood_04_01) {
				price = DEF_PRICE_10000;
			} else if (type == HallType.R_Wood_04_02) {
				price = DEF_PRICE_10000;
			} else if (type == HallType.R_Wood_04_03) {
				price = DEF_PRICE_10000;
			} else if (type == HallType.I_Pattern_21_01) {
				price = DEF_PRICE_25000;
			} else if (type == HallType.R_Bamboo_01_01) {
				price = DEF_PRICE_25000;
			} else if (type == HallType.R_Bamboo_01_02) {
				price = DEF_PRICE_25000;
			} else if (type == HallType.I_Pattern_15_01) {
				price = DEF_PRICE_50000;
			} else if (type == HallType.I_Pattern_20_01) {
				price = DEF_PRICE_50000;
			} else if (type == HallType.R_MetalOld_01_01) {
				price = DEF_PRICE_50000;
			} else if (type == HallType.R_Rock_01_01) {
				price = DEF_PRICE_50000;
			} else if (type == HallType.R_Rock_02_01) {
				price = DEF_PRICE_50000;
			} else {
				Debug.Log("ERROR! HallKit : No price type");
			}
			return price;
		}
		/// <summary>
		/// Maps the price tier to diamonds: 1500 gives 0, 3000 gives 5, 10000 gives 15, 25000 gives
		/// 30, 50000 gives 60. For example, R_Wood_02_01 prices at 10000 and so returns 15.
		/// </summary>
		public static int diamondOfUnlock (HallKit.HallType type) {
			int price = HallKit.getPrice(type);
			// Starts at 1, so an unknown type, whose price is 0, matches no tier, logs an error
			// and costs 1 diamond.
			int diamond = 1;
			if (price == DEF_PRICE_1500) {
				diamond = 0;
			} else if (price == DEF_PRICE_3000) {
				diamond = 5;
			} else if (price == DEF_PRICE_10000) {
				diamond = 15;
			} else if (price == DEF_PRICE_25000) {
				diamond = 30;
			} else if (price == DEF_PRICE_50000) {
				diamond = 60;
			} else {
				Debug.Log("ERROR! HallKit : No diamond type");
			}
			return diamond;
		}
		// enumの要素数は数えるのが大変だったため、とりあえずこの関数で擬似的プロパティを作成
		public static int maxCountOfHallType {
			get {
				// Counts the names by reflection on every access; with the current enum this
				// returns 56.
				return Enum.GetNames(typeof(HallType)).Length;
			}
		}

		/// <summary>
		/// Start fetches getClass only in StoreEdit, so the touch handlers need that mode;
		/// buildToField touches getClass only inside its StoreEdit branch.
		/// </summary>
		public enum PlayMode {
			StoreEdit,
			BuildStore,
		};
		public PlayMode playingMode;


		public StoreData storeData { get; set; }
		/// <summary>
		/// Assigned only by buildToField, and only in StoreEdit mode, from UserData.hallStockList.
		/// </summary>
		public List<HallKit.HallType> stockList { get; private set; }



		public GameObject ObjectsForAttachParts;
		private GetClass getClass;

		/// <summary>
		/// Holds the objects made by buildToField; a drop moves itemList[0], so a drop with an
		/// empty list throws.
		/// </summary>
		private List<GameObject> itemList = new List<GameObject>();
		public GameObject touchedItemBase { get; private set; }
		/// <summary>
		/// Touch ID taken at touch down and read by the polling coroutine and touchUpItemFromList
		/// until release.
		/// </summary>
		private int touchingID;
		/// <summary>
		/// Local position of the dragged trigger object before it is reparented, restored at touch
		/// up.
		/// </summary>
		private Vector3 memorizeVec3 = new Vector3();
		
		/// <summary>
		/// These properties read and write shared state on eventManager; touchingType is the lock
		/// that lets only one drag run at a time.
		/// </summary>
		private bool isTouchActive_MainScreen { 
			get { return getClass.eventManager.isTouchActive_MainScreen; } 
			set { getClass.eventManager.isTouchActive_MainScreen = value; } 
		}
		private EventManager.TouchType touchingType { 
			get { return getClass.eventManager.touchingType; } 
			set { getClass.eventManager.touchingType = value; } 
		}
		private bool isMovingLowerMenu { get { return getClass.menuManager.isMovingLowerMenu; } }


		public static Texture getTexture (HallType type) {
			string fileName = type.ToString();
			return HallKit.getTexture(fileName);
		}
		/// <summary>
		/// Casts with no range check, so an index past the enum yields a name no member has.
		/// </summary>
		public static Texture getTexture (int typeIndex) {
			return HallKit.getTexture((HallType)typeIndex);
		}
		public static Texture getTexture (string fileName) {
			// Loads from the Store/Hall resources path, keyed by the enum member name.
			return GetResourcesKit.texture("Store", "Hall",fileName);
		}

		public void touchDownItemFromList (GameObject itemBase) {
			MakeKit.log("HallKit : TouchDown item of list");
			if (isTouchActive_MainScreen) {
				// Starts a drag only when no other touch holds the lock and the lower menu is
				// still; otherwise it plays the NG sound.
				if (touchingType == EventManager.TouchType.None && !isMovingLowerMenu) {
					ItemBaseData_SE itemBaseData = itemBase.GetComponent<ItemBaseData_SE>();
					// Taking the lock first blocks other handlers, and touchUpItemFromList acts
					// only while this value is set.
					touchingType = EventManager.TouchType.HallOfList;
					Audio2dPlayerKit.playSE(getClass.audioList.touchSE01);
					// リストを隠す
					getClass.menuManager.playMode = MenuManager.Mode.DraggingItem;
					StartCoroutine(getClass.menuManager.hide_HallList_IE());
					// ドラッグ前の挙動が変なのでスクロールを一瞬止める。必要無いと思われるが念の為ドラッグ終了時に再開する。
					StartCoroutine(this.OFF_TheScrollRect_IE());
					this.touchedItemBase = itemBase;	// オブジェクトにMemorizeStringなどがあるので使用する。
					RectTransform itemTransform = itemBase.GetComponent<RectTransform>();
					// Picks the touch that overlaps the item's rect, so the drag follows that
					// finger.
					this.touchingID = ScreenTouchChecker.getOverlapTouchID(itemTransform);	// タッチ情報をUpに渡す
					Vector2 touchPosi = ScreenTouchChecker.getTouchPositionFromID(this.touchingID);
					ChangeObjectKit.alpha(itemBaseData.triggerObject, 1);
					RectTransform draggingItemRT = itemBaseData.triggerObject.GetComponent<RectTransform>();
					this.memorizeVec3 = draggingItemRT.localPosition; // あとでポジションを補正するため取っておく
					// Moves the trigger object out of its list item into the list pack and places
					// it under the finger.
					draggingItemRT.SetParent(getClass.getHierarchy.hallListPack.GetComponent<RectTransform>());
					ChangeObjectKit.mostDownSiblingIndex(itemBaseData.triggerObject);
					draggingItemRT.position = touchPosi;
					itemBaseData.dragEvent.isActive = true;
					itemBaseData.dragEvent.touchDownWithTouchID(touchingID);
					getClass.floorKit.lightUpHallAreaOf3D();
					// Release is found by polling rather than by an up event.
					StartCoroutine (this.checkingTouchUpOfDrag_IE());
				} else {
					Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
				}
			}
		}
		public void touchUpItemFromList () {
			// Guarded by the lock, so a second call after release does nothing; the lock is
			// cleared before any placement checks.
			if (touchingType == EventManager.TouchType.HallOfList) {
				touchingType = EventManager.TouchType.None;
				ItemBaseData_SE itemBaseData = this.touchedItemBase.GetComponent<ItemBaseData_SE>();
				EventTriggerSupporter.DragEvent de = itemBaseData.dragEvent;
				Vector2 touchPosi = ScreenTouchChecker.getTouchPositionFromID(this.touchingID);
				de.stopDragging();
				RectTransform draggingItemRT = itemBaseData.triggerObject.GetComponent<RectTransform>();
				// Puts the trigger object back into its item at the remembered position and makes
				// it invisible again.
				draggingItemRT.SetParent(touchedItemBase.GetComponent<RectTransform>());
				draggingItemRT.localPosition = this.memorizeVec3;
				ChangeObjectKit.alpha(itemBaseData.triggerObject, 0);
				// The list is shown again only if the lower menu isn't moving.
				if (!isMovingLowerMenu) { StartCoroutine (getClass.menuManager.delayDisplay_HallList_IE(0f)); }
				this.ON_TheScrollRect();
				getClass.floorKit.lightOffHallAreaOf3D();
				GameObject objectForTouch = ObjectTouchChecker.getObjectFromTouchPosition(touchPosi, 8);
				bool isPlaceToLayDown = false;
				if (objectForTouch != null) {
					MemorizeString ms = MemorizeString.getSelf(objectForTouch);
					if (ms.text01 == "Floor") {
						Vector3 vec3 = objectForTouch.transform.localPosition;
						// Accepts only floor tiles past the store interior: with storeSize_x = 5,
						// a tile at x = 5 passes, while x = 4 passes only if its z does. Interior
						// tiles are ignored without a sound.
						if (vec3.x > storeData.storeSize_x - 0.5f || vec3.z > storeData.storeSize_z - 0.5f) {
							// An occupied tile is accepted only when its part is a hall; a free
							// tile moves the registration from the current hall's position to the
							// new key.
							if (getClass.eventManager.isThere3dParts(ms.text02)) {
								if ("Hall" == getClass.eventManager.partsPosiDictInField[ms.text02]) {
									isPlaceToLayDown = true;
								} else {
									Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
								}
							} else {
								isPlaceToLayDown = true;
								getClass.eventManager.removeDataOf3dPartsInField(this.itemList[0].transform.localPosition);
								getClass.eventManager.setDataOf3dPartsInField(ms.text02, "Hall");
							}
						}
						if (isPlaceToLayDown) {
							Audio2dPlayerKit.playSE(getClass.audioList.putSE01);
							// Coordinates are rounded to whole numbers; y is fixed at 0.01.
							int resultX = (int)Math.Round(vec3.x); // int型の壁パーツしかないので取り除く
							float resultY = 0.01f;
							int resultZ = (int)Math.Round(vec3.z);
							Vector3 resultVec3 = new Vector3(resultX, resultY, resultZ);
							string resultKey = ChangeKit.toString(resultVec3);
							HallKit.HallType placedType = (HallKit.HallType)itemBaseData.typeIndex;
							GameObject putObject = itemList[0];
							putObject.GetComponent<Renderer>().material.mainTexture = HallKit.getTexture(placedType);
							putObject.GetComponent<MemorizeString>().text02 = resultKey;
							putObject.transform.localPosition = resultVec3;
							// With storeSize_x = 5, x = 5 turns to 180 and x = 4 to 90, the same
							// result the x > size - 0.5 check in buildToField gives.
							if (resultX >= storeData.storeSize_x) {
								putObject.transform.localEulerAngleSet_y(180);
							} else {
								putObject.transform.localEulerAngleSet_y(90);
							}
							// お店データに格納する。
							storeData.hallDict.Clear();
							storeData.hallDict[resultKey] = placedType;
							// Marks the store data as changed.
							if (!getClass.eventManager.isRenewStoreData) {
								getClass.eventManager.isRenewStoreData = true;
							}
						}
					}
				}
				// Cleared whether or not the drop was placed.
				this.touchedItemBase = null;
			}
		}
		/// <summary>
		/// Runs once a frame until the touch stops dragging, then calls touchUpItemFromList once
		/// and ends.
		/// </summary>
		private IEnumerator checkingTouchUpOfDrag_IE () {
			bool isDragging = true;
			while (isDragging) {
				if (!ScreenTouchChecker.isDragging(this.touchingID)) {
					isDragging = false;
					this.touchUpItemFromList();
				}
				yield return null;
			}
		}
		/// <summary>
		/// Turns off inertia for one frame, then restores inertia and disables the scroll rect and
		/// scrollbar for the rest of the drag; ON_TheScrollRect enables them again at touch up.
		/// </summary>
		private IEnumerator OFF_TheScrollRect_IE () {
			ScrollRect sr = getClass.getHierarchy.infiniteScrollPanel_Hall.GetComponent<ScrollRect>();
			sr.inertia = false;
			yield return null;
			sr.inertia = true;
			sr.enabled = false;
			getClass.getHierarchy.hallListScrollbar.GetComponent<Scrollbar>().enabled = false;
		}
		private void ON_TheScrollRect () {
			getClass.getHierarchy.infiniteScrollPanel_Hall.GetComponent<ScrollRect>().enabled = true;
			getClass.getHierarchy.hallListScrollbar.GetComponent<Scrollbar>().enabled = true;
		}
		/// <summary>
		/// Rebuilds the field from the store data: destroys the children, clears the list, then
		/// makes one prefab per hallDict entry.
		/// </summary>
		public void buildToField (StoreData sd) {
			foreach(Transform childTransform in ObjectsForAttachParts.transform) {
				Destroy(childTransform.gameObject);
			}
			if (itemList.Count > 0) {
				itemList.Clear();
			}
			storeData = sd;
			if (playingMode == PlayMode.StoreEdit) {
				this.stockList = UserData.hallStockList;
			}
			Dictionary<string,HallType> dict = storeData.hallDict;
			foreach (var v in dict) {
				// Keys are the strings ChangeKit.toString makes at drop time, parsed back into
				// positions.
				Vector3 vec3 = ChangeKit.parseToVector3(v.Key);
				GameObject go = GetResourcesKit.makePrehabContents("Store", "Hall", ObjectsForAttachParts, true);
				go.transform.localPosition = vec3;
				Texture tex = HallKit.getTexture(v.Value);
				go.GetComponent<Renderer>().material.mainTexture = tex;
				go.GetComponent<MemorizeString>().text01 = "Hall";
				go.GetComponent<MemorizeString>().text02 = v.Key;
				// 背景にある壁に合うように角度調整を行う
				if (vec3.x > storeData.storeSize_x - 0.5f) {
					go.transform.localEulerAngleSet_y(180); 
				} else {
					go.transform.localEulerAngleSet_y(90); 
				}
				this.itemList.Add(go);
				if (playingMode == PlayMode.StoreEdit) {
					// Registers each hall position with eventManager so drops can find occupied
					// tiles.
					getClass.eventManager.setDataOf3dPartsInField(vec3, "Hall");
				}
			}
		}

		private void Start () {
			if (playingMode == PlayMode.StoreEdit) {
				// In BuildStore mode getClass stays null.
				getClass = GetClass.self;
			} else if (playingMode == PlayMode.BuildStore) {
			}
		}
	}
}
