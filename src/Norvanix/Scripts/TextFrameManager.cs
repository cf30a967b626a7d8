/*
 * Drives the modal dialogs of the interior shop and level-up screens. A shared frame and a dimming
 * backdrop fade in, one child panel ("pack") appears inside them, and button handlers either swap
 * packs or close the whole set. Each confirming or closing handler checks and clears the
 * text-frame touch flag held by the event manager, so a second tap is ignored until the next pack
 * finishes appearing and sets the flag again. Purchase, unlock and level-up handlers read the item
 * chosen in the parts list manager, change the user's diamond or gold medal stock, and refresh the
 * displays.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;





namespace norvanix{
	
/// <summary>
/// The entry coroutines such as display_ChooseLocked_IE are public IEnumerators, so callers must
/// run them with StartCoroutine; transitions inside an open frame are private coroutines started
/// from the handlers.
/// </summary>
public class TextFrameManager : MonoBehaviour {
	//参照型
	private GetClass getClass;	//ゲットクラスには、必要なコンポーネントがすべて見つけ出してから使い回される。

	//ゲームオブジェクト参照型
	public GameObject textFrame_L;				//枠のゲームオブジェクト　枠と表示パック以外のオブジェクトを含んではならない　枠はアニメのありなしのみ
	/// <summary>
	/// Shown and hidden alongside textFrame_L by the display_ and hide_ helpers, but it fades only
	/// to a partial alpha rather than fully opaque.
	/// </summary>
	public GameObject blackBackPanelForTF;	//黒バックは↑と独立し、始めから最後まで一緒に行動する
	public GameObject chooseLockedPack; //選んだアイテムがロック中の場合
	/// <summary>
	/// Filled by display_ChooseLocked_IE with the diamond cost of the chosen item.
	/// </summary>
	public Text cl_CostOfUnLockText;
	public GameObject noneDiamondPack;
	public GameObject itemUnLockingPack;
	public GameObject oneBuyItemPack; //アイテムが複数のストックじゃないパック
	/// <summary>
	/// Filled with choosedItemPrice when the single-item pack opens.
	/// </summary>
	public Text obi_PriceText;
	
	public GameObject buySomeItemPack; //アイテムが複数のストックありのパック
	public Text bsi_BuyNumberText;		//買う数を表示する
	public Text bsi_TotalPriceText;	//要する金額を表示する
	/// <summary>
	/// Its value is the buy count. maxValue is set when the pack opens to the most the user can
	/// afford without passing the stock cap, and the minus button keeps the value at 1 or more.
	/// </summary>
	public Slider bsi_Slider;				//数=金額の積になるように調整
	
	public GameObject noneGoldMedalPack;
	public GameObject completionBuyPack; //購入が完了したとき
	public GameObject askLevelUpPack;
	/// <summary>
	/// Shows the diamond cost returned by otherListManager.getDiamondCost.
	/// </summary>
	public Text alu_CostOfLevelUpText;

	public GameObject askLvUpRunnerPack;
	/// <summary>
	/// Each Sec/Cost pair below shows the current timing for the feature's level and the diamond
	/// cost of the next level.
	/// </summary>
	public Text alur_SecText;
	public Text alur_CostText;
	public GameObject askLvUpPutAwayPack;
	public Text alup_SecText;
	public Text alup_CostText;
	public GameObject askLvUpMakeSushiPack;
	public Text alums_SecText;
	public Text alums_CostText;

	public GameObject resetInteriorPack;
	/// <summary>
	/// Reached from the ask packs above and from resetInteriorPack.
	/// </summary>
	public GameObject wasLevelUpPack;					//レベルアップの完了を知らせるパック

	/// <summary>
	/// How-to-play pages A01 to A02 and B01 to B04 are stepped through with NEXT and BACK, and the
	/// last page of each set closes the frame with OK.
	/// </summary>
	public GameObject htp_PageA01Pack;
	public GameObject htp_PageA02Pack;
	public GameObject htp_PageB01Pack;
	public GameObject htp_PageB02Pack;
	public GameObject htp_PageB03Pack;
	public GameObject htp_PageB04Pack;
	
	//内部変数
	//*このスクリプトにあるコルーチンの停止を担当
	private IEnumerator buySomeItem_ReloadTotalText_IE_SAVE;

	//////////////////////// get set
	private bool isTouchActive_MainScreen
	{
		// The flag is stored on the event manager rather than here, so other scripts see the same
		// value; it gates main-screen taps and is set again when a framed pack closes.
		get{return getClass.eventManager.isTouchActive_MainScreen;}
		set{getClass.eventManager.isTouchActive_MainScreen = value;}
	}
	private bool isTouchActive_TextFrame
	{
		// Gates the button handlers below; a tap clears it, and it is set again only once the next
		// pack is visible.
		get{return getClass.eventManager.isTouchActive_TextFrame;}
		set{getClass.eventManager.isTouchActive_TextFrame = value;}
	}

	private PartsListManager.InteriorType choosedType
	{
		// The chosen-item state lives on partsListManager; these properties only forward to it.
		get{return getClass.partsListManager.choosedType;}
		set{getClass.partsListManager.choosedType = value;}
	}
	private int choosedItemIndex
	{
		get{return getClass.partsListManager.choosedItemIndex;}
		set{getClass.partsListManager.choosedItemIndex = value;}
	}
	private int choosedItemPrice
	{
		get{return getClass.partsListManager.choosedItemPrice;}
		set{getClass.partsListManager.choosedItemPrice = value;}
	}
	private int diamondNumberOfUnlock
	{
		// Written by display_ChooseLocked_IE and read by the unlock handlers, which is how the
		// cost carries over from the question to the payment.
		get{return getClass.partsListManager.diamondNumberOfUnlock;}
		set{getClass.partsListManager.diamondNumberOfUnlock = value;}
	}

	////////////////////////
	//枠と黒バックとパックだけの表示・非表示
	public void display_FrameOnly(){
		// Starts at alpha 0 and scale 0.9, then grows to full size and fades in over 0.3 s, the
		// same time the entry coroutines wait before showing a pack.
		textFrame_L.SetActive (true);
		ChangeObjectKit.alpha(textFrame_L,0f);
		textFrame_L.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 1f);
		iTween.ScaleTo(textFrame_L, iTweenSupporter.timeHashXY(1f,1f, true, 0.3f,0f, iTween.EaseType.easeOutQuad));
		FadeKit.AlphaTo (textFrame_L, 1f, 0.3f, 0f, false);//0.3秒持続で0秒後にfadeInをする
	}
	
	public void hide_FrameOnly(){
		StartCoroutine (hide_FrameOnly_IE ());
	}
	
	private IEnumerator hide_FrameOnly_IE(){
		iTween.ScaleTo(textFrame_L, iTweenSupporter.timeHashXY(0.8f, 0.8f, true, 0.2f,0f, iTween.EaseType.linear));
		FadeKit.AlphaTo (textFrame_L, 0f, 0.2f, 0f, false);//0.2秒持続で0秒後にfadeOutをする
		// Waits 0.25 s, slightly longer than the 0.2 s tweens, so the object is deactivated only
		// after it has shrunk and faded.
		yield return new WaitForSeconds(0.25f);
		textFrame_L.SetActive (false);
	}
	
	public void display_BlackBackPanelOnly(){
		blackBackPanelForTF.SetActive (true);
		ChangeObjectKit.alpha(blackBackPanelForTF,0f);
		// Fades to a partial alpha over 0.3 s, so whatever lies behind stays visible but dimmed.
		FadeKit.AlphaTo (blackBackPanelForTF, 0.49019608f, 0.3f, 0f, false);
	}
	
	public void hide_BlackBackPanelOnly(){
		StartCoroutine (hide_BlackBackPanelOnly_IE ());
	}
	
	private IEnumerator hide_BlackBackPanelOnly_IE(){
		FadeKit.AlphaTo (blackBackPanelForTF, 0f, 0.2f, 0f, false);
		yield return new WaitForSeconds(0.25f);
		blackBackPanelForTF.SetActive (false);
	}

	//枠と黒バックとパックがセットの表示・非表示
	public void display_AnyPackWithFrame(GameObject pack){
		StartCoroutine (display_AnyPackWithFrame_IE (pack));
	}

	private IEnumerator display_AnyPackWithFrame_IE(GameObject pack){
		display_FrameOnly ();
		display_BlackBackPanelOnly();
		yield return new WaitForSeconds(0.3f);		//枠と黒バックの表示を待ってからパックを表示する
		pack.SetActive (true);
		// Text-frame taps are allowed again only after the pack is visible.
		isTouchActive_TextFrame = true;
	}
	
	public void hide_AnyPackWithFrame(GameObject pack){
		StartCoroutine (hide_AnyPackWithFrame_IE (pack));
	}
	
	private IEnumerator hide_AnyPackWithFrame_IE(GameObject pack){
		StartCoroutine(hide_FrameOnly_IE ());
		StartCoroutine(hide_BlackBackPanelOnly_IE ());
		// The pack disappears at once while the frame and backdrop fade. Main-screen touch returns
		// after 0.3 s, after both were deactivated at 0.25 s; the text-frame flag is left false.
		pack.SetActive (false);
		yield return new WaitForSeconds(0.3f);
		isTouchActive_MainScreen = true;
	}

	//非表示にしてから表示パックをかえる場合
	public void change_DisplayPack(GameObject hidePack, GameObject displayPack){

		StartCoroutine (change_DisplayPack_IE(hidePack,displayPack));
	}
	
	private IEnumerator change_DisplayPack_IE(GameObject hidePack, GameObject displayPack){
		hidePack.SetActive (false);
		// The frame and backdrop stay up. The 0.2 s gap separates the two packs, and touch is
		// re-enabled only once the new pack shows.
		yield return new WaitForSeconds(0.2f);
		displayPack.SetActive (true);
		isTouchActive_TextFrame = true;
	}

	/////////////////////////////// ChooseLocked　ロックされたアイテムを選んだ場合
	//単体が表示されるとき（入り口となるとき）
	public IEnumerator display_ChooseLocked_IE(){
		// Same 0.3 s frame-and-backdrop entrance as display_AnyPackWithFrame_IE, written inline so
		// the cost can be filled in after the pack appears.
		display_BlackBackPanelOnly ();
		display_FrameOnly ();
		yield return new WaitForSeconds(0.3f);
		chooseLockedPack.SetActive (true);

		//ロック解除に必要なダイヤ数の取得
		int needDiamondNumber = 0;
		// choosedItemIndex is cast to the enum of the chosen interior kind; for a kind outside
		// these six the cost stays 0.
		if (choosedType == PartsListManager.InteriorType.Hall){
			needDiamondNumber = buildStore.HallKit.diamondOfUnlock ((buildStore.HallKit.HallType)choosedItemIndex);}
		else if (choosedType == PartsListManager.InteriorType.Wall){
			needDiamondNumber = buildStore.WallKit.diamondOfUnlock ((buildStore.WallKit.WallType)choosedItemIndex);}
		else if (choosedType == PartsListManager.InteriorType.Floor){
			needDiamondNumber = buildStore.FloorKit.diamondOfUnlock ((buildStore.FloorKit.FloorType)choosedItemIndex);}
		else if (choosedType == PartsListManager.InteriorType.Rail){
			needDiamondNumber = buildStore.RailKit.diamondOfUnlock ((buildStore.RailKit.RailType)choosedItemIndex);}
		else if (choosedType == PartsListManager.InteriorType.Deco){
			needDiamondNumber = buildStore.DecoKit.diamondOfUnlock ((buildStore.DecoKit.DecoType)choosedItemIndex);}
		else if (choosedType == PartsListManager.InteriorType.Chara){
			needDiamondNumber = buildStore.CharaKit.diamondOfUnlock ((buildStore.CharaKit.CharaType)choosedItemIndex);}
		// Stored on partsListManager so touchDown_ChooseLocked_Yes can compare it against the
		// user's diamonds.
		diamondNumberOfUnlock = needDiamondNumber;
		cl_CostOfUnLockText.text = needDiamondNumber.ToString ();
		isTouchActive_TextFrame = true;
	}

	//ボタンでの処理
	public void touchDown_ChooseLocked_No(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			// Declining spends nothing and closes the frame, backdrop and pack together.
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		hide_AnyPackWithFrame(chooseLockedPack);
		}
	}

	public void touchDown_ChooseLocked_Yes(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);			
			// An exact match is enough: with a cost of 5 and 5 diamonds the item unlocks and the
			// stock drops to 0.
			if (diamondNumberOfUnlock <= UserData.diamondStock) {
				StartCoroutine (display_ItemUnlocking_IE ());	//ダイヤが足りる場合
			} else {
				// The frame stays open; only the pack is swapped for the not-enough-diamonds one.
				change_DisplayPack (chooseLockedPack, noneDiamondPack);	//ダイヤが足りない場合
			}
		}
			
	}

	/////////////////////////////// NONE ダイヤ
	//単体が表示されるとき（入り口となるとき）アウト

	//ボタンでの処理
	public void touchDown_NoneDiamond_No(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			hide_AnyPackWithFrame(noneDiamondPack);
		}
		
	}
	
	public void touchDown_NoneDiamond_Yes(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			// Touch is not re-enabled here, because the scene change takes over.
			StartCoroutine (getClass.eventManager.changeSceneToPurchase_IE ());	//ショップへ飛ぶ
		}
		
	}

	/////////////////////////////// ItemUnlocking アイテムのロック解除
	//単体が表示されるとき（止まった先で使える形）
	private IEnumerator display_ItemUnlocking_IE(){
		chooseLockedPack.SetActive (false);	//前のパックを閉じる
		// Same 0.2 s gap as change_DisplayPack_IE between closing the previous pack and opening
		// this one.
		yield return new WaitForSeconds(0.2f);
		itemUnLockingPack.SetActive (true);

		//ダイヤ周りの払い出し
		UserData.diamondStock -= diamondNumberOfUnlock;
		// Diamonds were deducted just above, so upDateTextOfDiamond shows the new stock.
		Audio2dPlayerKit.playSE(getClass.audioList.diamondSE01);
		getClass.subAreaManager.upDateTextOfDiamond();
		//ボタンの制御
		getClass.partsListManager.toUnLockBtn.SetActive(false);
		// Swaps the unlock button for the buy button, now that the item is unlocked.
		getClass.partsListManager.buyThisBtn.SetActive(true);

		//スクロールビューの属性も変更
		if (choosedType == PartsListManager.InteriorType.Hall){
			// Only the scroll view of the chosen kind receives the unlocked index.
			getClass.partsListManager.inPanelOfHall.GetComponent<InfinityHallScroll_NORVANIX>().upDateUnLockOfItem(choosedItemIndex);}
		else if (choosedType == PartsListManager.InteriorType.Wall){
			getClass.partsListManager.inPanelOfWall.GetComponent<InfinityWallScroll_NORVANIX>().upDateUnLockOfItem(choosedItemIndex);}
		else if (choosedType == PartsListManager.InteriorType.Floor){
			getClass.partsListManager.inPanelOfFloor.GetComponent<InfinityFloorScroll_NORVANIX>().upDateUnLockOfItem(choosedItemIndex);}
		else if (choosedType == PartsListManager.InteriorType.Rail){
			getClass.partsListManager.inPanelOfRail.GetComponent<InfinityRailScroll_NORVANIX>().upDateUnLockOfItem(choosedItemIndex);}
		else if (choosedType == PartsListManager.InteriorType.Deco){
			getClass.partsListManager.inPanelOfDeco.GetComponent<InfinityDecoScroll_NORVANIX>().upDateUnLockOfItem(choosedItemIndex);}
		else if (choosedType == PartsListManager.InteriorType.Chara){
			getClass.partsListManager.inPanelOfChara.GetComponent<InfinityCharaScroll_NORVANIX>().upDateUnLockOfItem(choosedItemIndex);}

		isTouchActive_TextFrame = true;
	}
	
	//ボタンでの処理
	public void touchDown_ItemUnLocking_CLOSE(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			// Closing after an unlock hands touch back to the main screen.
			hide_AnyPackWithFrame(itemUnLockingPack);
		}
		
	}
	
	/////////////////////////////// OneBuyItem　ストックのない（単体のみ）アイテム
	//単体が表示されるとき（入り口となるとき）
	public IEnumerator display_OneBuyItem_IE(){
		display_BlackBackPanelOnly ();
		display_FrameOnly ();
		yield return new WaitForSeconds(0.3f);
		oneBuyItemPack.SetActive (true);
		// The price shown is the one partsListManager stored for the chosen item.
		obi_PriceText.text = choosedItemPrice.ToString ();
		isTouchActive_TextFrame = true;
	}
	
	//ボタンでの処理
	public void touchDown_OneBuyItem_BACK(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
		hide_AnyPackWithFrame(oneBuyItemPack);
		}
	}

	public void touchDown_OneBuyItem_BUY(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			//払い出し
			int medalNum = choosedItemPrice;int itemNumber = 1;
			// The full price is taken from the gold medal stock in this handler.
			UserData.goldMedalStock -= medalNum;
			
			// Only Hall and Chara raise a stock here; any other kind still pays, and the stock
			// text is still set to 1.
			if (choosedType == PartsListManager.InteriorType.Hall){
				getClass.partsListManager.increaseTheHallStock();}
			else if (choosedType == PartsListManager.InteriorType.Chara){
				getClass.partsListManager.increaseTheCharaStock();}
			//金メダル数の表示を更新
			getClass.subAreaManager.upDateTextOfGoldMedal ();
			//在庫数の表示を更新
			getClass.partsListManager.leftArea_StockText.GetComponent<Text> ().text = itemNumber.ToString ();
			//陳列モードの書き換え
			getClass.partsListManager.buyThisBtn.SetActive (false);
			//枠の遷移
			oneBuyItemPack.SetActive (false);
			// The pack is closed first; display_CompletionBuy_IE then shows the completion pack
			// after 0.2 s inside the same frame.
			StartCoroutine (display_CompletionBuy_IE ());
		}
	}

	/////////////////////////////// BuySomeItem
	//単体が表示されるとき（入り口となるとき）アウト
	public IEnumerator display_BuySomeItem_IE(){
		display_BlackBackPanelOnly ();
		display_FrameOnly ();
		yield return new WaitForSeconds(0.3f);
		//資金の状況に合わせて、初期値の設定。
		buySomeItemPack.SetActive (true);
		// The enumerator is kept in a field so the BACK and BUY handlers can stop exactly this
		// running loop with StopCoroutine.
		buySomeItem_ReloadTotalText_IE_SAVE = buySomeItem_ReloadTotalText_IE ();
		StartCoroutine(buySomeItem_ReloadTotalText_IE_SAVE);
		isTouchActive_TextFrame = true;
	}

	//品数の状況に合わせて、↓のbsi_Sliderの設定
	//要求の状況に合わせて、初期値の設定
	//スライダーの値に合わせた表示の更新はコルーチンで行う
	private IEnumerator buySomeItem_ReloadTotalText_IE(){
		// The value is reset to 1 before maxValue is recomputed for this item.
		bsi_Slider.value = 1f;
		int price = choosedItemPrice;
		int medalStock = UserData.goldMedalStock;
		// The current stock is parsed back from the on-screen stock text, so that text must hold a
		// plain integer.
		int stock = int.Parse( getClass.partsListManager.leftArea_StockText.text);
		// Integer division rounds down: 100 medals at a price of 30 allow 3.
		int canStockNumber = medalStock / price;
		// Room left under the kind's stock cap. With a cap of 50 and 48 in stock it is 2, so the 3
		// affordable items above are cut to 2.
		int shortageNumber = getClass.partsListManager.maxStockNumber(choosedType)- stock;
		if (canStockNumber > shortageNumber) {	//在庫の上限を超えて買えないように制限する
			canStockNumber = shortageNumber;
		}
		// If the user can afford nothing, or the cap is already reached, maxValue becomes 0.
		bsi_Slider.maxValue = canStockNumber;
		
		// Runs every frame until stopped, so the count and total follow the slider as it is
		// dragged or stepped; with value 3 and price 30 the texts read 3 and 90.
		while (true) {
			int buyNumber = (int)bsi_Slider.value;
			bsi_BuyNumberText.GetComponent<Text>().text = buyNumber.ToString();
			int total = buyNumber * price;
			bsi_TotalPriceText.GetComponent<Text>().text = total.ToString();
			yield return null;
		}
	}

	//ボタンでの処理
	public void touchDown_BuySomeItem_BACK(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			// The refresh loop is stopped before closing, since it never ends by itself.
			StopCoroutine(buySomeItem_ReloadTotalText_IE_SAVE);
			hide_AnyPackWithFrame(buySomeItemPack);
		}
	}
	
	public void touchDown_BuySomeItem_BUY(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			// Stopping the loop first keeps the texts showing what was bought.
			StopCoroutine(buySomeItem_ReloadTotalText_IE_SAVE);

			// The slider value is truncated to an int; the minus button keeps it at 1 or more.
			int amount = (int)bsi_Slider.value;	//購入数
			int medalNum = choosedItemPrice;int itemNumber = 0;int maxDigit = 500;	//maxDigitは在庫の上限
			
			// Total cost is count times price, so 3 items at 30 take 90 medals.
			UserData.goldMedalStock -= amount * medalNum;
			
			// Each branch raises the kind's stock and reads back the new count. Walls use a cap of
			// 50 and the other kinds 500; for any other kind no stock changes and the count stays
			// 0.
			if (choosedType == PartsListManager.InteriorType.Wall){
				getClass.partsListManager.increaseTheWallStock (amount);
				itemNumber = getClass.partsListManager.wallStockDict [(buildStore.WallKit.WallType)choosedItemIndex];
				maxDigit = 50;
			} else if (choosedType == PartsListManager.InteriorType.Floor){
				getClass.partsListManager.increaseTheFloorStock (amount);
				itemNumber = getClass.partsListManager.floorStockDict [(buildStore.FloorKit.FloorType)choosedItemIndex];
			} else if (choosedType == PartsListManager.InteriorType.Rail){
				getClass.partsListManager.increaseTheRailStock (amount);
				itemNumber = getClass.partsListManager.railStockDict [(buildStore.RailKit.RailType)choosedItemIndex];
			} else if (choosedType == PartsListManager.InteriorType.Deco){
				getClass.partsListManager.increaseTheDecoStock (amount);
				itemNumber = getClass.partsListManager.decoStockDict [(buildStore.DecoKit.DecoType)choosedItemIndex];
			}

			
			//陳列モードの書き換え
			if (itemNumber >= maxDigit) {
				// Hides the buy button once the stock reaches the cap: 48 walls plus 2 gives 50,
				// which meets the cap.
				getClass.partsListManager.buyThisBtn.SetActive (false);
			}
			//金メダル数の表示を更新
			getClass.subAreaManager.upDateTextOfGoldMedal ();
			//在庫数の表示を更新
			getClass.partsListManager.leftArea_StockText.GetComponent<Text> ().text = itemNumber.ToString ();
			//枠の書き換え
			buySomeItemPack.SetActive (false);
			// Same completion path as the single-item purchase.
			StartCoroutine (display_CompletionBuy_IE ());
		}
	}

	//ボタンでの処理
	public void touchDown_BSI_PlusOne(){
		// Steps do not clear the touch flag, so these buttons can be tapped repeatedly while the
		// pack is open.
		if (isTouchActive_TextFrame) {
			// At maxValue the step is refused and ngSE01 plays instead.
			if (bsi_Slider.value < bsi_Slider.maxValue) {
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				bsi_Slider.value += 1;
			} else {Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);}
		}
		
	}
	
	public void touchDown_BSI_MinusOne(){
		if (isTouchActive_TextFrame) {
			// The value must be 2 or more before a step down, so the count never drops below 1.
			if (bsi_Slider.value >= 2) {
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				bsi_Slider.value -= 1;
			} else {Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);}
		}
	}
	

	/////////////////////////////// NoneGoldMedal 金メダルが足りない場合
	//単体が表示されるとき（入り口となるとき）
	//ボタンでの処理
	public void touchDown_NoneGoldMedal_NO(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			hide_AnyPackWithFrame(noneGoldMedalPack);
		}
		
	}
	
	public void touchDown_NoneGoldMedal_YES(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			// Same shop jump as the diamond version; touch stays off.
			StartCoroutine (getClass.eventManager.changeSceneToPurchase_IE ());	//ショップへ飛ぶ
		}
		
	}
	
	/////////////////////////////// CompletionBuy　購入完了
	//単体が表示されるとき（止まった先で使える形）
	private IEnumerator display_CompletionBuy_IE(){
		// There is no frame entrance here. The caller has already hidden the previous pack, and
		// this waits the usual 0.2 s gap before showing the completion pack.
		yield return new WaitForSeconds(0.2f);
		completionBuyPack.SetActive (true);
		Audio2dPlayerKit.playSE(getClass.audioList.getGoldCoinSE01);
		// Touch returns only after the completion pack and its sound are up.
		isTouchActive_TextFrame = true;
	}
	
	//ボタンでの処理
	public void touchDown_CompletionBuy_CLOSE(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			hide_AnyPackWithFrame(completionBuyPack);
		}
		
	}
	
	
	/////////////////////////////// askLvUp　レベルアップを問われる
	//単体が表示されるとき（止まった先で使える形）
	public IEnumerator display_AskLevelUp_IE(){
		display_BlackBackPanelOnly ();
		display_FrameOnly ();
		yield return new WaitForSeconds(0.3f);
		askLevelUpPack.SetActive (true);
		// The YES handler asks otherListManager for the cost again rather than reading this text.
		alu_CostOfLevelUpText.text = getClass.otherListManager.getDiamondCost ().ToString ();//金額セットだけは行う
		isTouchActive_TextFrame = true;
	}
	
	//ボタンでの処理
	public void touchDown_AskLevelUp_NO(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			hide_AnyPackWithFrame(askLevelUpPack);	//no	→すべての構成が一枚のパックに収まっている
		}
	}
	
	public void touchDown_AskLevelUp_YES(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			// A cost equal to the stock passes. Shrinking the store (MinusStoreSize) goes through
			// resetInteriorPack first, and other level-ups go straight to display_WasLevelUp_IE.
			if (getClass.otherListManager.getDiamondCost() <= UserData.diamondStock) {
				if (getClass.otherListManager.chooseType == OtherListManager.Type.MinusStoreSize) {
					change_DisplayPack (askLevelUpPack, resetInteriorPack);	//狭くするときはresetInteriorの部品リセットがあるかどうかを尋ねる
				} else {
					StartCoroutine (display_WasLevelUp_IE ());	//ダイヤが足りる場合
				}
			} else {
				change_DisplayPack (askLevelUpPack, noneDiamondPack);	//ダイヤが足りない場合
			}
		}
	}

	/////////////////////////////// askLvUp　各機能のレベルアップを問われる
	//単体が表示されるとき（止まった先で使える形）
	public IEnumerator display_AskLvUpRunner_IE(){
		display_BlackBackPanelOnly ();
		display_FrameOnly ();
		yield return new WaitForSeconds(0.3f);
		//レベルに合わせた入力
		int lv = UserData.runnerLevel;
		// Shows the current interval for the level: level 1 gives 1.20 and level 3 gives 0.80,
		// displayed with one decimal as 1.2 and 0.8.
		float nowSec = 1.20f - ((lv - 1) * 0.2f);
		askLvUpRunnerPack.SetActive (true);
		alur_SecText.text = nowSec.ToString ("0.0");
		alur_CostText.text = getClass.otherListManager.getDiamondCost ().ToString ();
		isTouchActive_TextFrame = true;
	}
	
	//ボタンでの処理
	public void touchDown_AskLvUpRunner_NO(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			hide_AnyPackWithFrame(askLvUpRunnerPack);
		}
	}
	
	public void touchDown_AskLvUpRunner_YES(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			// Same diamond check as touchDown_AskLevelUp_YES, without the store-size branch.
			if (getClass.otherListManager.getDiamondCost() <= UserData.diamondStock) {
				StartCoroutine (display_WasLevelUp_IE ());
			} else {
				change_DisplayPack (askLvUpRunnerPack, noneDiamondPack);	//ダイヤが足りない場合
			}
		}
	}

	/////////////////////////////// askLvUpPutAway　片付けボーイの動作のレベルアップを問われる
	//単体が表示されるとき（止まった先で使える形）
	public IEnumerator display_AskLvUpPutAway_IE(){
		display_BlackBackPanelOnly ();
		display_FrameOnly ();
		yield return new WaitForSeconds(0.3f);
		//レベルに合わせた入力
		int lv = UserData.putAwayLevel;
		// Level 1 gives 3.0, and each level takes 0.5 off, so level 3 shows 2.0.
		float nowSec = 3.00f - ((lv - 1) * 0.5f);
		askLvUpPutAwayPack.SetActive (true);
		alup_SecText.text = nowSec.ToString ("0.0");
		alup_CostText.text = getClass.otherListManager.getDiamondCost ().ToString ();
		isTouchActive_TextFrame = true;
	}
	
	//ボタンでの処理
	public void touchDown_AskLvUpPutAway_NO(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			hide_AnyPackWithFrame(askLvUpPutAwayPack);
		}
	}
	
	public void touchDown_AskLvUpPutAway_YES(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			if (getClass.otherListManager.getDiamondCost() <= UserData.diamondStock) {
				StartCoroutine (display_WasLevelUp_IE ());
			} else {
				change_DisplayPack (askLvUpPutAwayPack, noneDiamondPack);	//ダイヤが足りない場合
			}
		}
	}

	/////////////////////////////// askLvUpMakeSushi　寿司屋の職人機能のレベルアップを問われる
	//単体が表示されるとき（止まった先で使える形）
	public IEnumerator display_AskLvUpMakeSushi_IE(){
		display_BlackBackPanelOnly ();
		display_FrameOnly ();
		yield return new WaitForSeconds(0.3f);
		//レベルに合わせた入力
		int lv = UserData.makeSushiLevel;
		// Level 1 gives 6.0, and each level takes 0.5 off, so level 4 shows 4.5.
		float nowSec = 6.00f - ((lv - 1) * 0.5f);
		askLvUpMakeSushiPack.SetActive (true);
		alums_SecText.text = nowSec.ToString ("0.0");
		alums_CostText.text = getClass.otherListManager.getDiamondCost ().ToString ();
		isTouchActive_TextFrame = true;
	}
	
	//ボタンでの処理
	public void touchDown_AskLvUpMakeSushi_NO(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			hide_AnyPackWithFrame(askLvUpMakeSushiPack);
		}
	}
	
	public void touchDown_AskLvUpMakeSushi_YES(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			if (getClass.otherListManager.getDiamondCost() <= UserData.diamondStock) {
				StartCoroutine (display_WasLevelUp_IE ());
			} else {
				change_DisplayPack (askLvUpMakeSushiPack, noneDiamondPack);	//ダイヤが足りない場合
			}
		}
	}
	
	/////////////////////////////// resetInterior 店の広さを狭くする場合
	//単体が表示されるとき（始まりがある場合）アウト
	//ボタンでの処理
	public void touchDown_ResetInterior_NO(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			hide_AnyPackWithFrame(resetInteriorPack);	//no	→すべての構成が一枚のパックに収まっている
		}
	}
	
	public void touchDown_ResetInterior_YES(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			// There is no diamond check here; touchDown_AskLevelUp_YES made it before switching to
			// this pack.
			StartCoroutine (display_WasLevelUp_IE ());	//ダイヤが足りる場合
		}
	}	

	/////////////////////////////// WasLevelUp　レベルアップの完了
	//単体が表示されるとき（止まった先で使える形）
	private IEnumerator display_WasLevelUp_IE(){
		askLevelUpPack.SetActive (false);//どのパックから来ても閉じられるようにここで処理
		askLvUpRunnerPack.SetActive (false);
		askLvUpPutAwayPack.SetActive (false);
		askLvUpMakeSushiPack.SetActive (false);
		resetInteriorPack.SetActive (false);
		// The frame and backdrop stay up; only the packs are swapped after the usual 0.2 s gap.
		yield return new WaitForSeconds(0.2f);
		wasLevelUpPack.SetActive (true);
		Audio2dPlayerKit.playSE(getClass.audioList.diamondSE01);
		//レベルアップの処理
		getClass.otherListManager.levelUp ();
		isTouchActive_TextFrame = true;
	}
	
	//ボタンでの処理
	public void touchDown_WasLevelUp_CLOSE(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			hide_AnyPackWithFrame(wasLevelUpPack);
		}
	}
	

	/////////////////////////////// howToPlay
	//単体が表示されるとき（始まりがある場合）
	//ボタンでの処理
	public void touchDown_HTP_PageA01_NEXT(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			// Page turns call change_DisplayPack_IE directly, so the frame stays and the next page
			// appears after 0.2 s.
			StartCoroutine (change_DisplayPack_IE (htp_PageA01Pack,htp_PageA02Pack));
		}
	}
	
	public void touchDown_HTP_PageA02_BACK(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			StartCoroutine (change_DisplayPack_IE (htp_PageA02Pack,htp_PageA01Pack));
		}
	}
	
	public void touchDown_HTP_PageA02_OK(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			// The last page closes the frame and backdrop and hands touch back to the main screen.
			StartCoroutine (hide_AnyPackWithFrame_IE (htp_PageA02Pack));
		}
	}

	
	public void touchDown_HTP_PageB01_NEXT(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			StartCoroutine (change_DisplayPack_IE (htp_PageB01Pack,htp_PageB02Pack));
		}
	}
	
	public void touchDown_HTP_PageB02_BACK(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			StartCoroutine (change_DisplayPack_IE (htp_PageB02Pack,htp_PageB01Pack));
		}
	}
	
	public void touchDown_HTP_PageB02_NEXT(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			StartCoroutine (change_DisplayPack_IE (htp_PageB02Pack,htp_PageB03Pack));
		}
	}

	public void touchDown_HTP_PageB03_BACK(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			StartCoroutine (change_DisplayPack_IE (htp_PageB03Pack,htp_PageB02Pack));
		}
	}
	
	public void touchDown_HTP_PageB03_NEXT(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			StartCoroutine (change_DisplayPack_IE (htp_PageB03Pack,htp_PageB04Pack));
		}
	}

	public void touchDown_HTP_PageB04_BACK(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			StartCoroutine (change_DisplayPack_IE (htp_PageB04Pack,htp_PageB03Pack));
		}
	}
	
	public void touchDown_HTP_PageB04_OK(){
		if (isTouchActive_TextFrame) {
			isTouchActive_TextFrame = false;
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			StartCoroutine (hide_AnyPackWithFrame_IE (htp_PageB04Pack));
		}
	}

	///////////////////////////////
	// Use this for initialization
	void Start () {
		// Every property and handler goes through getClass, so none of them may run before this
		// assignment.
		getClass = GetClass.self;	//インスタンスの格納
		
	}
		
}
}
