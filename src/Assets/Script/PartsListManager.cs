/*
 * Runs the shop's item list for six kinds of interior part. It shows the scroll panel of the
 * chosen kind and turns a touch on one of that panel's item rects into an item index. It then
 * fills the left area with that item's price, stock and lock state. Stock is held in working
 * copies that loadStockData reads from UserData, so it must run before the list is shown or
 * anything is bought. Each increase method changes its copy and assigns it back to UserData, which
 * saves it. The touch handlers and the Update scan share the event manager's touch flag: a handler
 * clears it, and a coroutine sets it again when its transition ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using buildStore;

namespace norvanix {
	public class PartsListManager : MonoBehaviour {
		/// <summary>
		/// Picks the scroll panel, the price and unlock tables and the stock store, and sets the
		/// limit in maxStockNumber.
		/// </summary>
		public enum InteriorType { Hall, Wall, Floor, Rail, Deco, Chara }

		GetClass getClass;

		public InteriorType choosedType;
		/// <summary>
		/// Cast to the enum of choosedType wherever it is used, so it only has meaning together
		/// with that type; choosedItemPrice is the price of one item.
		/// </summary>
		public int choosedItemIndex;
		public int choosedItemPrice;
		public int diamondNumberOfUnlock;

		public GameObject itemListPack;

		// 各タイプのスクロールの中身
		public GameObject inPanelOfHall;
		public GameObject inPanelOfWall;
		public GameObject inPanelOfFloor;
		public GameObject inPanelOfRail;
		public GameObject inPanelOfDeco;
		public GameObject inPanelOfChara;

		// 左エリア　選んだアイテムの在庫とボタン
		public Text leftArea_StockText;
		public GameObject toUnLockBtn;
		public GameObject buyThisBtn;

		// 在庫
		private List<HallKit.HallType> hallStockList;
		/// <summary>
		/// Hall and chara stock is a list of owned types; upDateLeftArea counts an item as 1 if its
		/// type is in the list and 0 if not.
		/// </summary>
		private List<CharaKit.CharaType> charaStockList;
		/// <summary>
		/// Counts per type. upDateLeftArea and the increase methods use the indexer directly, so
		/// every type that can be selected needs a key, or a KeyNotFoundException is thrown.
		/// </summary>
		public Dictionary<WallKit.WallType, int> wallStockDict { get; private set; }
		public Dictionary<FloorKit.FloorType, int> floorStockDict { get; private set; }
		public Dictionary<RailKit.RailType, int> railStockDict { get; private set; }
		public Dictionary<DecoKit.DecoType, int> decoStockDict { get; private set; }

		// 表示中のスクロールのタッチ判定（左は偶数、右は奇数のアイテム）
		private List<RectTransform> leftChooseRectList;
		/// <summary>
		/// Both lists are replaced from the shown scroll component in display_ItemList_IE, and
		/// Update reads them only while the list pack is active.
		/// </summary>
		private List<RectTransform> rightChooseRectList;

		/// <summary>
		/// Forwards to the event manager's flag, so this class and the other screen managers use
		/// one shared lock.
		/// </summary>
		private bool isTouchActive_MainScreen {
			get { return getClass.eventManager.isTouchActive_MainScreen; }
			set { getClass.eventManager.isTouchActive_MainScreen = value; }
		}


		/// <summary>
		/// UserData builds a new collection on every read, so these fields are working copies; the
		/// increase methods write them back.
		/// </summary>
		public void loadStockData(){
			hallStockList = UserData.hallStockList;
			charaStockList = UserData.charaStockList;
			wallStockDict = UserData.wallStockDict;
			floorStockDict = UserData.floorStockDict;
			railStockDict = UserData.railStockDict;
			decoStockDict = UserData.decoStockDict;
		}


		// 在庫の上限　壁は50、ほかは500、一つ買いのものは1
		public int maxStockNumber(InteriorType type){
			// Example: a wall already at 50, or a hall or chara item already owned, hides the buy
			// button in upDateLeftArea.
			int max = 500;
			if (type == InteriorType.Hall || type == InteriorType.Chara) {
				max = 1;
			} else if (type == InteriorType.Wall) {
				max = 50;
			}
			return max;
		}


		/// <summary>
		/// Appends the type cast from choosedItemIndex and assigns the whole list back to UserData,
		/// which saves it.
		/// </summary>
		public void increaseTheHallStock(){
			hallStockList.Add( (HallKit.HallType)choosedItemIndex );
			UserData.hallStockList = hallStockList;
		}

		public void increaseTheCharaStock(){
			charaStockList.Add( (CharaKit.CharaType)choosedItemIndex );
			UserData.charaStockList = charaStockList;
		}

		/// <summary>
		/// The += reads the current count through the indexer, so the selected type must already be
		/// a key. The whole dictionary is then saved through UserData.
		/// </summary>
		public void increaseTheWallStock(int amount){
			wallStockDict[ (WallKit.WallType)choosedItemIndex ] += amount;
			UserData.wallStockDict = wallStockDict;
		}

		public void increaseTheFloorStock(int amount){
			floorStockDict[ (FloorKit.FloorType)choosedItemIndex ] += amount;
			UserData.floorStockDict = floorStockDict;
		}

		public void increaseTheRailStock(int amount){
			railStockDict[ (RailKit.RailType)choosedItemIndex ] += amount;
			UserData.railStockDict = railStockDict;
		}

		public void increaseTheDecoStock(int amount){
			decoStockDict[ (DecoKit.DecoType)choosedItemIndex ] += amount;
			UserData.decoStockDict = decoStockDict;
		}


		/// <summary>
		/// Swaps the type menu for the item list. It shows only the chosen scroll, takes that
		/// scroll's touch rects for Update and selects item 0. It then fades out the menu backdrop
		/// and turns touches back on.
		/// </summary>
		public IEnumerator display_ItemList_IE(){

			getClass.getHierarchy.chooseTypeMenuPack.SetActive( false );

			// 選んだタイプのスクロールだけを表示
			inPanelOfHall.SetActive( choosedType == InteriorType.Hall );
			inPanelOfWall.SetActive( choosedType == InteriorType.Wall );
			inPanelOfFloor.SetActive( choosedType == InteriorType.Floor );
			inPanelOfRail.SetActive( choosedType == InteriorType.Rail );
			inPanelOfDeco.SetActive( choosedType == InteriorType.Deco );
			inPanelOfChara.SetActive( choosedType == InteriorType.Chara );

			// Each part kind has its own scroll component type, so this chain picks the component
			// by choosedType.
			if (choosedType == InteriorType.Hall) {
				leftChooseRectList = inPanelOfHall.GetComponent<InfinityHallScroll_NORVANIX>().leftChooseRectList;
				rightChooseRectList = inPanelOfHall.GetComponent<InfinityHallScroll_NORVANIX>().rightChooseRectList;
			} else if (choosedType == InteriorType.Wall) {
				leftChooseRectList = inPanelOfWall.GetComponent<InfinityWallScroll_NORVANIX>().leftChooseRectList;
				rightChooseRectList = inPanelOfWall.GetComponent<InfinityWallScroll_NORVANIX>().rightChooseRectList;
			} else if (choosedType == InteriorType.Floor) {
				leftChooseRectList = inPanelOfFloor.GetComponent<InfinityFloorScroll_NORVANIX>().leftChooseRectList;
				rightChooseRectList = inPanelOfFloor.GetComponent<InfinityFloorScroll_NORVANIX>().rightChooseRectList;
			} else if (choosedType == InteriorType.Rail) {
				leftChooseRectList = inPanelOfRail.GetComponent<InfinityRailScroll_NORVANIX>().leftChooseRectList;
				rightChooseRectList = inPanelOfRail.GetComponent<InfinityRailScroll_NORVANIX>().rightChooseRectList;
			} else if (choosedType == InteriorType.Deco) {
				leftChooseRectList = inPanelOfDeco.GetComponent<InfinityDecoScroll_NORVANIX>().leftChooseRectList;
				rightChooseRectList = inPanelOfDeco.GetComponent<InfinityDecoScroll_NORVANIX>().rightChooseRectList;
			} else if (choosedType == InteriorType.Chara) {
				leftChooseRectList = inPanelOfChara.GetComponent<InfinityCharaScroll_NORVANIX>().leftChooseRectList;
				rightChooseRectList = inPanelOfChara.GetComponent<InfinityCharaScroll_NORVANIX>().rightChooseRectList;
			}

			// 最初は先頭のアイテムを選んでおく
			upDateLeftArea( 0 );

			itemListPack.SetActive( true );
			getClass.getHierarchy.backImagePanelForBuy.SetActive( true );
			// Waits one frame after the list and its backdrop become active, then shows the sub
			// area frame.
			yield return null;

			getClass.subAreaManager.display_Frame();

			FadeKit.AlphaTo( getClass.getHierarchy.backImagePanelForMenu, 0.0f, 0.4f, 0.0f, false );

			// 0.45 s is a little longer than the 0.4 passed to the fade, so the menu backdrop is
			// turned off only after that much time has passed.
			yield return new WaitForSeconds( 0.45f );
			getClass.getHierarchy.backImagePanelForMenu.SetActive( false );

			// Touches come back only here, after the transition, so a tap during the fade does
			// nothing.
			isTouchActive_MainScreen = true;
		}


		/// <summary>
		/// Mirrors display_ItemList_IE. It turns the menu backdrop on and fades it toward 1.0 while
		/// the frame hides. After 0.45 s it closes the list, shows the type menu and turns touches
		/// back on.
		/// </summary>
		IEnumerator hide_ItemList_IE(){

			getClass.getHierarchy.backImagePanelForMenu.SetActive( true );
			FadeKit.AlphaTo( getClass.getHierarchy.backImagePanelForMenu, 1.0f, 0.4f, 0.0f, false );
			getClass.subAreaManager.hide_Frame();
			yield return new WaitForSeconds( 0.45f );

			getClass.getHierarchy.backImagePanelForBuy.SetActive( false );
			itemListPack.SetActive( false );

			getClass.getHierarchy.chooseTypeMenuPack.SetActive( true );
			isTouchActive_MainScreen = true;
		}


		// 選んだアイテムの値段・在庫・ロックを左エリアに出す
		private void upDateLeftArea(int typeIndex){

			// Example: the item is an unlocked wall with 50 in stock. The text shows 50, the
			// unlock button is hidden, and the buy button is hidden because 50 is not below the
			// limit of 50.
			choosedItemIndex = typeIndex;
			bool isUnLock = false;
			int stock = 0;

			if (choosedType == InteriorType.Hall) {
				HallKit.HallType type = (HallKit.HallType)typeIndex;
				choosedItemPrice = HallKit.getPrice( type );
				// TryGetValue leaves isUnLock false when the type has no entry, so an unlisted
				// item counts as locked.
				UserData.hallUnLockDictForNORVANIX.TryGetValue( type, out isUnLock );
				if (hallStockList.Contains( type )) { stock = 1; }
			} else if (choosedType == InteriorType.Wall) {
				WallKit.WallType type = (WallKit.WallType)typeIndex;
				choosedItemPrice = WallKit.getPrice( type );
				UserData.wallUnLockDictForNORVANIX.TryGetValue( type, out isUnLock );
				stock = wallStockDict[ type ];
			} else if (choosedType == InteriorType.Floor) {
				FloorKit.FloorType type = (FloorKit.FloorType)typeIndex;
				choosedItemPrice = FloorKit.getPrice( type );
				UserData.floorUnLockDictForNORVANIX.TryGetValue( type, out isUnLock );
				stock = floorStockDict[ type ];
			} else if (choosedType == InteriorType.Rail) {
				RailKit.RailType type = (RailKit.RailType)typeIndex;
				choosedItemPrice = RailKit.getPrice( type );
				UserData.railUnLockDictForNORVANIX.TryGetValue( type, out isUnLock );
				stock = railStockDict[ type ];
			} else if (choosedType == InteriorType.Deco) {
				DecoKit.DecoType type = (DecoKit.DecoType)typeIndex;
				choosedItemPrice = DecoKit.getPrice( type );
				UserData.decoUnLockDictForNORVANIX.TryGetValue( type, out isUnLock );
				stock = decoStockDict[ type ];
			} else if (choosedType == InteriorType.Chara) {
				CharaKit.CharaType type = (CharaKit.CharaType)typeIndex;
				choosedItemPrice = CharaKit.getPrice( type );
				UserData.charaUnLockDictForNORVANIX.TryGetValue( type, out isUnLock );
				if (charaStockList.Contains( type )) { stock = 1; }
			}

			leftArea_StockText.text = stock.ToString();
			toUnLockBtn.SetActive( !isUnLock );
			// The unlock button shows exactly when the item is locked. The buy button also needs
			// room below maxStockNumber, so a locked item never offers buy.
			buyThisBtn.SetActive( isUnLock && stock < maxStockNumber( choosedType ) );
		}


		// ロック解除を尋ねる
		public void touchDown_IL_ToUnLock(){

			// Clearing the shared flag blocks the guarded handlers and the Update scan until other
			// code sets it true again.
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE( getClass.audioList.pikonSE01 );
				StartCoroutine( getClass.textFrameManager.display_ChooseLocked_IE() );
			}
		}


		// 買う　一つ買いか、数を選んで買うか、金メダルが足りないか
		public void touchDown_IL_BuyThis(){

			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE( getClass.audioList.pikonSE01 );
				// Only the price of one item is compared with the gold medal stock. Example: a
				// price of 120 with 100 medals shows the not-enough pack.
				if (choosedItemPrice > UserData.goldMedalStock) {
					getClass.textFrameManager.display_AnyPackWithFrame( getClass.textFrameManager.noneGoldMedalPack );
				} else if (choosedType == InteriorType.Hall || choosedType == InteriorType.Chara) {
					// Hall and chara have a limit of 1, so they go to the single-buy prompt; the
					// other kinds go to the prompt for an amount.
					StartCoroutine( getClass.textFrameManager.display_OneBuyItem_IE() );
				} else {
					StartCoroutine( getClass.textFrameManager.display_BuySomeItem_IE() );
				}
			}
		}


		// choose Type Menu へ戻る
		public void touchDown_IL_BackToChooseTypeMenu(){

			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE( getClass.audioList.pikonSE01 );
				StartCoroutine( hide_ItemList_IE() );
			}
		}


		/// <summary>
		/// Caches the shared GetClass instance that every handler and Update go through.
		/// </summary>
		void Start () {
			getClass = GetClass.self;
		}

		// スクロールのアイテムへのタッチを調べる
		void Update () {

			// Runs only while the list is open and touches are allowed. The left rects are checked
			// first, and the first hit returns, so one touch selects at most one item.
			if (itemListPack.activeSelf && isTouchActive_MainScreen && ScreenTouchChecker.isTouchDown) {
				Vector2 touchPosition = ScreenTouchChecker.getFirstTouchPosition;

				for (int i = 0; i < leftChooseRectList.Count; i++) {
					// Rects whose objects are inactive in the hierarchy are skipped, so hidden
					// cells cannot be hit.
					if (leftChooseRectList[i].gameObject.activeInHierarchy && CheckKit.isOverlapToRectT( touchPosition, leftChooseRectList[i] )) {
						Audio2dPlayerKit.playSE( getClass.audioList.touchSE01 );
						// Left rect i maps to the even index 2*i, so rect 3 selects item 6.
						upDateLeftArea( i * 2 );
						return;
					}
				}
				for (int i = 0; i < rightChooseRectList.Count; i++) {
					if (rightChooseRectList[i].gameObject.activeInHierarchy && CheckKit.isOverlapToRectT( touchPosition, rightChooseRectList[i] )) {
						Audio2dPlayerKit.playSE( getClass.audioList.touchSE01 );
						// Right rect i maps to the odd index 2*i+1, so rect 3 selects item 7.
						upDateLeftArea( i * 2 + 1 );
						return;
					}
				}
			}
		}
	}
}
