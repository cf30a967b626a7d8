/*
 * Drives a shop scene's UI. A first menu leads either to a bonus game scene or to a food list. In
 * the list, each food opens a detail panel with a rotating 3D model, or, if locked, a dialog to
 * unlock it with diamonds; from the detail panel food is bought in quantity with gold medals, up
 * to a stock of 9999. Every public touchDown_ handler checks one of two gate flags, clears it,
 * plays a click sound and starts a coroutine that animates the UI and sets a flag back to true at
 * its end, so taps during a transition are ignored. Unlock and stock state is read from UserData
 * at start and assigned back after each unlock or purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using shopping;
using FoodStuffType = FoodStuffKit.FoodStuffType;
#pragma warning disable 649

namespace shopping{public class EventManager : MonoBehaviour{
	//-----　各クラスのコンポーネント変数 ここから　-----// 

	//-----　各クラスのコンポーネント変数 ここまで　-----// 
	
	
	//-----　シリアライズ変数 ここから　-----// 
	
	//-----　シリアライズ変数 ここまで　-----// 
	
	
	//-----　クラス変数 ここから　-----// 
	public bool	isTouchActive_MainScreen;		// ノーマルな状態でのメイン画面はタッチ出来るかどうか
	/// <summary>
	/// The two gates split input: main-screen handlers test isTouchActive_MainScreen, dialog
	/// buttons test isTouchActive_TextFrame. A dialog opener leaves the main gate false and sets
	/// the text-frame gate, and each dialog closer does the reverse after its hide animation.
	/// Scene-changing handlers never reopen either gate.
	/// </summary>
	public bool isTouchActive_TextFrame;		// テキストフレームが表示中かどうか
	
	/// <summary>
	/// Assigned in Start before any coroutine runs; every UI and audio reference in this class goes
	/// through it.
	/// </summary>
	GetClass			getClass;					// 各クラスの取り出し用
	/// <summary>
	/// Set by each food tap handler and read later by the model, unlock and purchase code, so those
	/// steps always act on the most recently tapped food.
	/// </summary>
	private FoodStuffType	chooseFoodType;				// 現在表示中などの FoodType

	/// <summary>
	/// Holds the exact enumerator passed to StartCoroutine so hideFoodStuff3dModel can stop that
	/// same endless rotation loop.
	/// </summary>
	private IEnumerator	displayFoodStuff3dModel_IE_SAVE;	// 食材3Dモデル回転ループ用 コルーチンの回収用

	/// <summary>
	/// Same pattern for the endless slider-reading loop of the quantity dialog; both purchase
	/// buttons stop it through this field.
	/// </summary>
	private IEnumerator buySomeFood_ReloadTotalText_IE_SAVE;	// 食材を購入する時の 値段リロードを回収して止める用
	
	/// <summary>
	/// Captured at startup before any slide, so both displaySubArea and hideSubArea measure from
	/// the original resting Y.
	/// </summary>
	private float subAreaFirstY;		// subArea のY座標、初期値
	
	/// <summary>
	/// A food counts as unlocked when its key exists; only ContainsKey is tested, so the stored
	/// bool value is never consulted.
	/// </summary>
	private Dictionary<FoodStuffType, bool> unLockDictOfFoodStuff;	// 食材 購入し解放中かどうか
	/// <summary>
	/// Stock count per food, capped at 9999 by the purchase code; a missing key is shown as a stock
	/// of 0.
	/// </summary>
	private Dictionary<FoodStuffType, int> stockFoodDict;			// 食材 在庫数
	
	//-----　クラス変数 ここまで　-----// 
	
	//-----　自作メソッド　ここから -----//
	#region
	private void upDateSubAreaText(){
		// Writes the current diamond and gold medal totals into the sub area before choosing the
		// rank label.
		getClass.getHierarchy.sa_DiamondStockText.GetComponent <Text>().text = UserData.diamondStock.ToString();
		getClass.getHierarchy.sa_GoldMedalStockText.GetComponent <Text>().text = UserData.goldMedalStock.ToString();
		// サブエリアのテキストを更新する
		
		string rankS = string.Empty;
		// The rank label has a priority order: offline shows "OFFLINE" even when an ID exists,
		// then a missing ID shows "---", and only otherwise the numeric rank is shown.
		if(CheckKit.isNetWork_Online == false){
			rankS = "OFFLINE";
		}else if(UserData.isHaveID_OfNCMB == false){
			rankS = "---";
			}else{
			rankS = UserData.myRankingNumber.ToString();
			}
		getClass.getHierarchy.sa_RankingNumberText.GetComponent <Text>().text = rankS;
		// ランキングのテキストを更新する
		}

	/// <summary>
	/// Used after a purchase, where only the gold medal total has changed.
	/// </summary>
	private void upDateSubAreaText_GoldCoinOnly(){
		getClass.getHierarchy.sa_GoldMedalStockText.GetComponent <Text>().text = UserData.goldMedalStock.ToString();
		// ゴールドメダル だけメイン画面のテキストを更新する
		}

	/// <summary>
	/// Used after an unlock, where only the diamond total has changed.
	/// </summary>
	private void upDateSubAreaText_DiamondOnly(){
		getClass.getHierarchy.sa_DiamondStockText.GetComponent <Text>().text = UserData.diamondStock.ToString();
		// ダイヤ だけメイン画面のテキストを更新する
		}

	private void displaySubArea(){
		
		// The slide target is 50 units below the cached start Y; for example a start of 300 moves
		// the frame to 250.
		int destination =( (int)subAreaFirstY ) - 50;
		iTween.MoveTo(getClass.getHierarchy.subAreaFrame,iTweenSupporter.timeHashY(destination, true, 0.3f, 0,iTween.EaseType.easeOutQuad));
		
		// 上にサブエリア表示用	
		}
	private void hideSubArea(){
		
		// Returns to the exact cached Y, slightly faster and linear compared to the reveal.
		iTween.MoveTo(getClass.getHierarchy.subAreaFrame,iTweenSupporter.timeHashY(subAreaFirstY, true, 0.2f, 0,iTween.EaseType.linear));
		
		// 上にサブエリア表示用	
		}

	private void upDateFirstMenu_BonusColor(){
		
		// Starts from full white and dims to 150 grey below 5 tickets, the same threshold
		// touchDown_FM_Bonus uses to refuse entry, so the button looks disabled exactly when it
		// is.
		Vector4 vec = MakeKit.colorFromRGBA_max255(255f,255,255,255);
		if(UserData.specialTicketStock < 5){
			vec = MakeKit.colorFromRGBA_max255(150f,150,150,255);		// 当選券が5枚より少ないとき色を暗くする
			}
		getClass.getHierarchy.fm_Bonus_Image.GetComponent<Image>().color = vec;
		
		}

	private void displayTextFrameOnly(){		// テキストフレームを表示する関数
		
		GameObject textFrame = getClass.getHierarchy.textFrame_L;
		
		// The frame is activated at alpha 0 and 0.9 scale, then grows to 1 while fading in over
		// 0.3 s, which is why openers wait 0.3 s before showing the dialog's content.
		textFrame.SetActive(true);
		ChangeObjectKit.alpha(textFrame, 0);

		textFrame.GetComponent<RectTransform>().localScale = new Vector3(0.9f , 0.9f , 1);

		iTween.ScaleTo(textFrame, iTweenSupporter.timeHashXY(1
		                                             ,1, true, 0.3f, 0, iTween.EaseType.easeOutQuad));
		FadeKit.AlphaTo(textFrame, 1, 0.3f, 0, false);
		}
	private IEnumerator hideTextFrameOnly_IE(){		// テキストフレームを隠す関数
		
		GameObject	textFrame = getClass.getHierarchy.textFrame_L;
		
		
		// Shrinks to 0.8 and fades out over 0.2 s; the 0.25 s wait below lets that tween finish
		// before the object is deactivated.
		iTween.ScaleTo(textFrame, iTweenSupporter.timeHashXY(0.8f
		                                             ,0.8f, true, 0.2f, 0, iTween.EaseType.linear));
		FadeKit.AlphaTo(textFrame, 0, 0.2f, 0, false);
		
		yield return new WaitForSeconds(0.25f);
		textFrame.SetActive(false);
		}

	private void displayBlackFullCoverOnly(){		// 黒の全カバーを表示する
		
		// Activated at alpha 0 and faded to partial opacity over 0.3 s, in step with
		// displayTextFrameOnly.
		getClass.getHierarchy.blackFullCover_01.SetActive(true);
		ChangeObjectKit.alpha(getClass.getHierarchy.blackFullCover_01, 0);
		FadeKit.AlphaTo(getClass.getHierarchy.blackFullCover_01,0.49019608f, 0.3f, 0, false);
		
		}
	private IEnumerator hideBlackFullCoverOnly_IE(){	// 黒の全カバーを隠す
		
		// Fades out over 0.2 s, then is deactivated after 0.25 s, matching hideTextFrameOnly_IE.
		FadeKit.AlphaTo(getClass.getHierarchy.blackFullCover_01, 0, 0.2f, 0, false);
		
		yield return new WaitForSeconds(0.25f);
		getClass.getHierarchy.blackFullCover_01.SetActive(false);
		
		}
	#endregion
	//-----　自作メソッド　ここまで -----//
	//-----　イベント　ここから　-----//
	#region
	//-----　各種 メインメニュー　ここから　-----//
	#region
	public void touchDown_BackToHomeBtn(){		// タッチイベント バックToホーム
		
		// Leaving the scene keeps the main gate false, so no further taps are handled during the
		// transition.
		if(isTouchActive_MainScreen == true){
			
			isTouchActive_MainScreen = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			StartCoroutine(backToHome_IE());
			}
		}
	private IEnumerator backToHome_IE(){
		
		// The 0.2 s pause lets the click sound play before the BGM fades and the scene fade to
		// "MainMenu" starts; the title BGM is queued to play after the next scene shows.
		yield return new WaitForSeconds(0.2f);
		Audio2dPlayerKit.fadeOutBGM(0.4f, 0);
		SceneFadeChanger.playBGM_AfterDisplay("TitleBGM_Dova_ComposerA", 0.4f, 1.0f);
		SceneFadeChanger.start("MainMenu" , 0.5f, 0.5f);
		
		}

	////////////////////////////////////////////////////////////////////////////////////////////////////

	public void touchDown_FM_Bonus(){		// タッチイベント ボーナスゲーム
		
		// Fewer than 5 special tickets opens an explanation dialog; 5 or more switches straight to
		// the bonus game scene.
		if(isTouchActive_MainScreen == true){
			
			isTouchActive_MainScreen = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			if(UserData.specialTicketStock < 5){
				
				StartCoroutine(displayNoneSpecialTicketText());
			}else{
				StartCoroutine(changeSceneToSpecialGame());
				}
			}
		}
	private IEnumerator displayNoneSpecialTicketText(){
		
		
		// Cover and frame animate together; after their 0.3 s the content pack is shown, and one
		// frame later the ticket count is written into it.
		displayBlackFullCoverOnly();
		displayTextFrameOnly();
		
		yield return new WaitForSeconds(0.3f);
		getClass.getHierarchy.noneSPTicketPack.SetActive(true);
		
		yield return null;
		getClass.getHierarchy.noneSPTicketText03.GetComponent<Text>().text = UserData.specialTicketStock.ToString();
		
		isTouchActive_TextFrame = true;
		
		}
	/// <summary>
	/// Unlike backToHome_IE, no new BGM is queued before this scene change.
	/// </summary>
	private IEnumerator changeSceneToSpecialGame(){
		
		yield return new WaitForSeconds(0.2f);
		Audio2dPlayerKit.fadeOutBGM(0.4f, 0);
		SceneFadeChanger.start("SpecialGame" , 0.5f, 0.5f);

	}
	//-----　ボーナスゲーム当選券テキスト表示イベント　ここから　-----//
	public void touchDown_NoneSPTicket_Close(){		// タッチイベント ボーナスゲーム当選券テキスト表示イベント > 閉じる

		// Only reacts while the ticket dialog is open, since displayNoneSpecialTicketText is what
		// opens the text-frame gate.
		if(isTouchActive_TextFrame == true){
			
			isTouchActive_TextFrame = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			StartCoroutine(hideNoneSPTicketText());
			}
		}
	private IEnumerator hideNoneSPTicketText(){
		
		// Both hide coroutines run in parallel while the content pack is removed at once; waiting
		// 0.3 s, past their 0.25 s deactivation, before reopening the main gate means no tap lands
		// on a half-closed dialog.
		StartCoroutine(hideTextFrameOnly_IE());
		StartCoroutine(hideBlackFullCoverOnly_IE());
		getClass.getHierarchy.noneSPTicketPack.SetActive(false);
		
		yield return new WaitForSeconds(0.3f);
		isTouchActive_MainScreen = true;
		
		}
	//-----　ボーナスゲーム当選券テキスト表示イベント　ここまで　-----//

	#endregion
	//-----　各種 メインメニュー　ここまで　-----//
	

	////////////////////////////////////////////////////////////////////////////////////////////////////
	
	
	//-----　購入キー　ここから　-----//
	#region
	public void touchDown_FM_Buy(){		// タッチイベント 食材を購入する
		
		// Opens the food purchase view; the gate reopens only at the end of hideFirstMenu_IE.
		if(isTouchActive_MainScreen == true){
			
			isTouchActive_MainScreen = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			StartCoroutine(hideFirstMenu_IE());
			}
		}
	private IEnumerator hideFirstMenu_IE(){
		
		// 大元のオブジェクトをオンにする
		getClass.getHierarchy.backImagePanel_Buy.SetActive(true);
		// The buy-view objects are switched on before the first menu slides away, so they are
		// already behind it during the 0.4 s animation.
		getClass.getHierarchy.buyLeftPack.SetActive(true);
		getClass.getHierarchy.bl_FirstTextPack.SetActive(true);
		getClass.getHierarchy.buyRightPack_FoodList.SetActive(true);
		getClass.getHierarchy.backToHomeBtn.SetActive(false);	// ホーム戻るボタンをオフにする
		
		// サブエリアを表示する
		displaySubArea();
		
		// ロック表示状態を更新する
		upDateLockCoverOfFoodStuff();
		
		// アニメーションと遅延で フレームを隠す
		
		GameObject fm_buyFrame = getClass.getHierarchy.fm_Buy_FrameImage;
		// Buy and bonus frames slide out to -400 and +400 on X; backToFirstMenu_IE brings them
		// back to -112 and +112.
		GameObject fm_BonusFrame = getClass.getHierarchy.fm_Bonus_FrameImage;
		
		iTween.MoveTo(fm_buyFrame, iTweenSupporter.timeHashX(-400, true, 0.4f, 0, iTween.EaseType.easeOutQuad));
		iTween.MoveTo(fm_BonusFrame, iTweenSupporter.timeHashX(400, true, 0.4f, 0, iTween.EaseType.easeOutQuad));
		
		FadeKit.AlphaTo(getClass.getHierarchy.backImagePanel_Base, 0, 0.4f, 0, false);
	
		// The 0.45 s wait outlasts the 0.4 s slide and fade, after which the base panel and first
		// menu are fully deactivated.
		yield return new WaitForSeconds(0.45f);
		getClass.getHierarchy.backImagePanel_Base.SetActive(false);
		
		getClass.getHierarchy.firstMenuPack.SetActive(false);
		
		// タッチ可
		isTouchActive_MainScreen = true;
		}

	////////////////////////////////////////////////////////////////////////////////////////////////////

	public void touchDown_BR_FL_BackToFirstMenu(){		// タッチイベント フードリスト 最初に戻る
		
		// Handled with the main gate, so it only works while no detail or dialog transition is
		// running.
		if(isTouchActive_MainScreen == true){
			
			isTouchActive_MainScreen = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			StartCoroutine(backToFirstMenu_IE());
			}
		}
	/// <summary>
	/// Mirrors hideFirstMenu_IE: the first menu is re-enabled and animated in, the sub area slides
	/// back, and the buy-view objects are switched off only after 0.45 s.
	/// </summary>
	private IEnumerator backToFirstMenu_IE(){
		
		
		//　大元2つの画像をオンにする
		getClass.getHierarchy.backImagePanel_Base.SetActive(true);
		getClass.getHierarchy.firstMenuPack.SetActive(true);
		
		FadeKit.AlphaTo(getClass.getHierarchy.backImagePanel_Base, 1, 0.4f, 0, false);
		
		
		// アニメーションと遅延で フレームを表示する
		{
		GameObject f1 = getClass.getHierarchy.fm_Buy_FrameImage;
		GameObject f2 = getClass.getHierarchy.fm_Bonus_FrameImage;
		iTween.MoveTo(f1, iTweenSupporter.timeHashX(-112, true, 0.4f, 0, iTween.EaseType.easeOutQuad));
		iTween.MoveTo(f2, iTweenSupporter.timeHashX(112, true, 0.4f, 0, iTween.EaseType.easeOutQuad));
		}
		
		hideSubArea();	// サブエリアを隠す
		
		yield return new WaitForSeconds(0.45f);
		getClass.getHierarchy.backImagePanel_Buy.SetActive(false);
		
		getClass.getHierarchy.buyLeftPack.SetActive(false);
		getClass.getHierarchy.bl_FirstTextPack.SetActive(false);
		// The second text pack is also turned off here because the detail view may have left it
		// active.
		getClass.getHierarchy.bl_SecondTextPack.SetActive(false);	// 説明テキストが飛び出さないように
		
		getClass.getHierarchy.buyRightPack_FoodList.SetActive(false);
		
		getClass.getHierarchy.backToHomeBtn.SetActive(true);	// ホーム戻るボタンをオンにする
		
		// タッチ可
		isTouchActive_MainScreen = true;
		
		}


	////////////////////////////////////////////////////////////////////////////////////////////////////
	
	
	private void upDateLockCoverOfFoodStuff(){
		
		// The array order matches the ContainsKey checks below, index 0 to 8; foods without a lock
		// cover are not in it.
		GameObject[] loCArray = {getClass.getHierarchy.bl_FL_IB_Lock_Maguro, getClass.getHierarchy.bl_FL_IB_Lock_Sake,
									getClass.getHierarchy.bl_FL_IB_Lock_ZuwaiGani, getClass.getHierarchy.bl_FL_IB_Lock_Ikura,
									getClass.getHierarchy.bl_FL_IB_Lock_YariIka, getClass.getHierarchy.bl_FL_IB_Lock_IchigoChocoDonut,
									getClass.getHierarchy.bl_FL_IB_Lock_WhiteChocoDonut, getClass.getHierarchy.bl_FL_IB_Lock_ChocoDonut,
									getClass.getHierarchy.bl_FL_IB_Lock_MitarashiDango};
									
		// This is the same dictionary instance as the field, not a copy, since Dictionary is a
		// reference type.
		Dictionary<FoodStuffType, bool> tempDict = unLockDictOfFoodStuff;
		
		// Covers are only ever switched off here, never on, so an unlocked food stays uncovered
		// for the rest of the scene.
		if(tempDict.ContainsKey(FoodStuffType.Maguro) == true){	loCArray[0].SetActive(false);}
		if(tempDict.ContainsKey(FoodStuffType.Sake) == true){	loCArray[1].SetActive(false);}
		if(tempDict.ContainsKey(FoodStuffType.ZuwaiGani) == true){	loCArray[2].SetActive(false);}
		if(tempDict.ContainsKey(FoodStuffType.Ikura) == true){	loCArray[3].SetActive(false);}
		if(tempDict.ContainsKey(FoodStuffType.YariIka) == true){	loCArray[4].SetActive(false);}
		if(tempDict.ContainsKey(FoodStuffType.IchigoChocoDonut) == true){	loCArray[5].SetActive(false);}
		if(tempDict.ContainsKey(FoodStuffType.WhiteChocoDonut) == true){	loCArray[6].SetActive(false);}
		if(tempDict.ContainsKey(FoodStuffType.ChocoDonut) == true){	loCArray[7].SetActive(false);}
		if(tempDict.ContainsKey(FoodStuffType.MitarashiDango) == true){	loCArray[8].SetActive(false);}

		// ロック表示を更新する
		}
	#region

	///
	// ーーーここから アクティブな食べ物　順不同ーーー //
	///
	public void touchDown_BR_FL_IB_Choose_Maguro(){		// タッチイベントマグロを選んだ
		
		// Each food handler follows one pattern: record the food, then open its detail if its key
		// is in the unlock dictionary, or the unlock dialog otherwise.
		if(isTouchActive_MainScreen == true){
			
			isTouchActive_MainScreen = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			chooseFoodType = FoodStuffType.Maguro;
			
			if(unLockDictOfFoodStuff.ContainsKey(chooseFoodType) == true){	
				StartCoroutine(display_BR_FoodDetail_IE(chooseFoodType));}
			else{	StartCoroutine(displayChooseLockedFoodText_IE());}
			}
		}
	
	public void touchDown_BR_FL_IB_Choose_Sake(){		// タッチイベントサケを選んだ
		
		if(isTouchActive_MainScreen == true){
			
			isTouchActive_MainScreen = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			chooseFoodType = FoodStuffType.Sake;
			
			if(unLockDictOfFoodStuff.ContainsKey(chooseFoodType) == true){
				StartCoroutine(display_BR_FoodDetail_IE(chooseFoodType));}
			else{	StartCoroutine(displayChooseLockedFoodText_IE());}			
			}
		}
	
	/// <summary>
	/// Katsuo skips the unlock check and always opens its detail; KurumaEbi, Toumorokoshi, Tamago
	/// and NormalDonut do the same.
	/// </summary>
	public void touchDown_BR_FL_IB_Choose_Katsuo(){		// タッチイベントカツオを選んだ
		
		if(isTouchActive_MainScreen == true){
			
			isTouchActive_MainScreen = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			chooseFoodType = FoodStuffType.Katsuo;
			
			StartCoroutine(display_BR_FoodDetail_IE(chooseFoodType));			
			}
		}	
	public void touchDown_BR_FL_IB_Choose_ZuwaiGani(){		// タッチイベントズワイガニを選んだ
		
		if(isTouchActive_MainScreen == true){
			
			isTouchActive_MainScreen = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			chooseFoodType = FoodStuffType.ZuwaiGani;
			
			if(unLockDictOfFoodStuff.ContainsKey(chooseFoodType) == true){
				StartCoroutine(display_BR_FoodDetail_IE(chooseFoodType));}
			else{	StartCoroutine(displayChooseLockedFoodText_IE());}
			}
		}	
	public void touchDown_BR_FL_IB_Choose_Ikura(){		// タッチイベントイクラを選んだ
		
		if(isTouchActive_MainScreen == true){
			
			isTouchActive_MainScreen = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			chooseFoodType = FoodStuffType.Ikura;
			
			if(unLockDictOfFoodStuff.ContainsKey(chooseFoodType) == true){
				StartCoroutine(display_BR_FoodDetail_IE(chooseFoodType));}
			else{	StartCoroutine(displayChooseLockedFoodText_IE());}
			}
		}	
	
	public void touchDown_BR_FL_IB_Choose_YariIka(){		// タッチイベントヤリイカを選んだ
		
		if(isTouchActive_MainScreen == true){
			
			isTouchActive_MainScreen = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			chooseFoodType = FoodStuffType.YariIka;
			
			if(unLockDictOfFoodStuff.ContainsKey(chooseFoodType) == true){
				StartCoroutine(display_BR_FoodDetail_IE(chooseFoodType));}
			else{	StartCoroutine(displayChooseLockedFoodText_IE());}
			}
		}	
	
	public void touchDown_BR_FL_IB_Choose_KurumaEbi(){		// タッチイベントクルマ海老を選んだ
		
		if(isTouchActive_MainScreen == true){
			
			isTouchActive_MainScreen = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			chooseFoodType = FoodStuffType.KurumaEbi;
			
			StartCoroutine(display_BR_FoodDetail_IE(chooseFoodType));			
			}
		}	
	public void touchDown_BR_FL_IB_Choose_Toumorokoshi(){		// タッチイベントトウモロコシを選んだ
		
		if(isTouchActive_MainScreen == true){
			
			isTouchActive_MainScreen = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			chooseFoodType = FoodStuffType.Toumorokoshi;
			
			StartCoroutine(display_BR_FoodDetail_IE(chooseFoodType));			
			}
		}	
	public void touchDown_BR_FL_IB_Choose_Tamago(){		// タッチイベントタマゴを選んだ
		
		if(isTouchActive_MainScreen == true){
			
			isTouchActive_MainScreen = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			chooseFoodType = FoodStuffType.Tamago;
			
			StartCoroutine(display_BR_FoodDetail_IE(chooseFoodType));
			}	
		}
	///
	// ーーー　アクティブな食べ物　ここまで　ーーー //
	///


	////////////////////////////////////////////////////////////////////////////////////////////////////

	///
	// ーーーここからデザート食べ物　ーーー //
	///
	public void touchDown_BR_FL_IB_Choose_IchigoChocoDonut(){		// タッチイベントイチゴるドーナツを選んだ
		
		if(isTouchActive_MainScreen == true){
			
			isTouchActive_MainScreen = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			chooseFoodType = FoodStuffType.IchigoChocoDonut;
			
			if(unLockDictOfFoodStuff.ContainsKey(chooseFoodType) == true){
				StartCoroutine(display_BR_FoodDetail_IE(chooseFoodType));}
			else{	StartCoroutine(displayChooseLockedFoodText_IE());}
			}
		}
	
	public void touchDown_BR_FL_IB_Choose_WhiteChocoDonut(){		// タッチイベント白いるドーナツを選んだ
		
		if(isTouchActive_MainScreen == true){
			
			isTouchActive_MainScreen = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			chooseFoodType = FoodStuffType.WhiteChocoDonut;
			
			if(unLockDictOfFoodStuff.ContainsKey(chooseFoodType) == true){
				StartCoroutine(display_BR_FoodDetail_IE(chooseFoodType));}
			else{	StartCoroutine(displayChooseLockedFoodText_IE());}
			}
		}
	
	public void touchDown_BR_FL_IB_Choose_ChocoDonut(){		// タッチイベントちょこるドーナツを選んだ
		
		if(isTouchActive_MainScreen == true){
			
			isTouchActive_MainScreen = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			chooseFoodType = FoodStuffType.ChocoDonut;
			
			if(unLockDictOfFoodStuff.ContainsKey(chooseFoodType) == true){
				StartCoroutine(display_BR_FoodDetail_IE(chooseFoodType));}
			else{	StartCoroutine(displayChooseLockedFoodText_IE());}
			}
		}
	
	public void touchDown_BR_FL_IB_Choose_NormalDonut(){		// タッチイベントドーナツを選んだ
		
		if(isTouchActive_MainScreen == true){
			
			isTouchActive_MainScreen = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			chooseFoodType = FoodStuffType.NormalDonut;
			
			StartCoroutine(display_BR_FoodDetail_IE(chooseFoodType));
			}
		}

	public void touchDown_BR_FL_IB_Choose_MitarashiDango(){		// タッチイベントみたらし団子を選んだ
		
		if(isTouchActive_MainScreen == true){
			
			isTouchActive_MainScreen = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			chooseFoodType = FoodStuffType.MitarashiDango;
			
			if(unLockDictOfFoodStuff.ContainsKey(chooseFoodType) == true){
				StartCoroutine(display_BR_FoodDetail_IE(chooseFoodType));}
			else{	StartCoroutine(displayChooseLockedFoodText_IE());}
			}
		}
	///
	// ーーー デザート食べ物　ここまで　ーーー //
	///
	#endregion



	////////////////////////////////////////////////////////////////////////////////////////////////////
	// ---- 食材3Dモデル メインウインドウ右　表示用　ここから---- //
	GameObject getFoodStuff3dModel(FoodStuffType type){
		
		// Maps each food type to its 3D set object; an unmatched type falls back to the maguro
		// model and logs an error instead of returning null.
		GameObject result;	// こいつで都度 fType から 3Dを返す
		
		if(type == FoodStuffType.Maguro){
			result = getClass.getHierarchy.maguro_WithOsara_3dSet;}
		else if(type == FoodStuffType.Sake){
			result = getClass.getHierarchy.sake_WithOsara_3dSet;}
		else if(type == FoodStuffType.Katsuo){
			result = getClass.getHierarchy.katsuo_WithOsara_3dSet;}
		else if(type == FoodStuffType.ZuwaiGani){
			result = getClass.getHierarchy.zuwaiGani_WithOsara_3dSet;}
		else if(type == FoodStuffType.Ikura){
			result = getClass.getHierarchy.ikura_WithOsara_3dSet;}
		else if(type == FoodStuffType.YariIka){
			result = getClass.getHierarchy.yariIka_WithOsara_3dSet;}
		else if(type == FoodStuffType.KurumaEbi){
			result = getClass.getHierarchy.kurumaEbi_WithOsara_3dSet;}
		else if(type == FoodStuffType.Toumorokoshi){
			result = getClass.getHierarchy.toumorokoshi_WithOsara_3dSet;}
		else if(type == FoodStuffType.Tamago){
			result = getClass.getHierarchy.tamago_WithOsara_3dSet;}
		else if(type == FoodStuffType.IchigoChocoDonut){
			result = getClass.getHierarchy.ichigoChocoDonut_WithOsara_3dSet;}
		else if(type == FoodStuffType.WhiteChocoDonut){
			result = getClass.getHierarchy.whiteChocoDonut_WithOsara_3dSet;}
		else if(type == FoodStuffType.ChocoDonut){
			result = getClass.getHierarchy.chocoDonut_WithOsara_3dSet;}
		else if(type == FoodStuffType.NormalDonut){
			result = getClass.getHierarchy.nomalDonut_WithOsara_3dSet;}
		else if(type == FoodStuffType.MitarashiDango){
			result = getClass.getHierarchy.mitarashiDango_WithOsara_3dSet;
			}else{
			result = getClass.getHierarchy.maguro_WithOsara_3dSet;
			Debug.Log("ERROR! EventManager : None food 3d model");
			}
		return result;
	}	
	
	/// <summary>
	/// A fresh enumerator is created on every call and stored before starting, so the stop call
	/// later targets the loop for the currently chosen food.
	/// </summary>
	private void displayFoodStuff3dModel(){		// 食べ物3Dモデル ルートステージ回転 表示用
		
		//	代入を行う、これによって食べ物を切り替えることが出来る。
		
		displayFoodStuff3dModel_IE_SAVE = displayFoodStuff3dModel_IE();
		StartCoroutine(displayFoodStuff3dModel_IE_SAVE);
		}  
	private IEnumerator displayFoodStuff3dModel_IE(){	// 食べ物3Dモデル ルートステージ回転 表示用
		
		// The model for chooseFoodType is enabled, and the stage's rotation is reset before
		// spinning.
		GameObject f = getFoodStuff3dModel(chooseFoodType);
		
		f.SetActive(true);
		
		GameObject stage = getClass.getHierarchy.foodStuff_RoteStage;
		stage.transform.localEulerAngles = new Vector3(0,0,0);
		
		// After a 1 s pause, each 2 s step tweens the stage to a Y angle 40 degrees further: 40,
		// 80, up to 360, then 400 wraps to 40. Because 360 itself is not above 360, it is used as
		// a target once per cycle.
		int deg = 0;	// y
		
		yield return new WaitForSeconds(1.0f);
		while(true){
			deg += 40;	// 加算
			if(deg > 360){ deg -= 360; }	// 360以上で360引く
			
			iTween.RotateTo(stage,iTweenSupporter.timeHashXYZ(0 ,deg, 0, true, 2f, 0, iTween.EaseType.linear));
			
			yield return new WaitForSeconds (2.0f);}
		}	
	private void hideFoodStuff3dModel(){		// 食べ物3Dモデル ルートステージ回転 隠し用
		// Stops the endless loop first so it cannot start a new rotation tween after the cleanup
		// below.
		StopCoroutine(displayFoodStuff3dModel_IE_SAVE);	// 値渡しで出来たloopを回収
						
		
		GameObject tStage = getClass.getHierarchy.foodStuff_RoteStage;
		
		// Stops the tween already running, resets the rotation to zero, then deactivates every
		// active direct child of the stage, which includes whichever model was shown.
		iTween.Stop(tStage);
		
		// 強制的に空にする回転
		tStage.transform.localEulerAngles = new Vector3(0,0,0);
		
		// 強制的にすべてオフにする
		foreach(Transform o in tStage.transform){
			if(o.gameObject.activeSelf == true){
				o.gameObject.SetActive(false);
				}
			}
		
		}// ---- オブジェクト　食材3Dモデル メインウインドウ右　表示用　ここまで---- //	
	// ////////////////////////////////////////////////////////////////////////////////////////////////
	
	
	private IEnumerator displayChooseLockedFoodText_IE(){	// アイコンがロック状態の時テキストを表示する
		
		// Opened when a locked food is tapped; it shows the diamond cost of unlocking
		// chooseFoodType.
		displayBlackFullCoverOnly();
		displayTextFrameOnly();
		
		{ScrollRect scrollRect = getClass.getHierarchy.br_FL_ScrollRect.GetComponent <ScrollRect>();
		// ロック食べ物をスクロールするとき余計なスクロールを起こさないような工夫
		scrollRect.decelerationRate = 0;
		yield return new WaitForSeconds(0.3f);
		scrollRect.decelerationRate = 0.135f;}
		
		getClass.getHierarchy.tf_ChooseLockedFoodPack.SetActive(true);
		
		// The pack is activated, and one frame later its cost text is filled in.
		yield return null;
		getClass.getHierarchy.tf_CLF_DiamondCostText.GetComponent <Text>().text  //　ダイヤ購入金額
					= FoodStuffKit.getDiamondOfUnLockFoodStuff(chooseFoodType).ToString();
		
		isTouchActive_TextFrame = true;
		}

	public void touchDown_TF_CLF_No(){		// タッチイベント テキストフレーム 食べ物アンロックダイヤ
		
		if(isTouchActive_TextFrame == true){
			
			isTouchActive_TextFrame = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			// Declining closes the dialog and returns to the food list without changing any state.
			StartCoroutine(hide_TF_ChooseLockedFoodText_And_BackToFoodList_IE());
			}
		}
	private IEnumerator hide_TF_ChooseLockedFoodText_And_BackToFoodList_IE(){
		
		// 同時実行
		StartCoroutine(hideTextFrameOnly_IE());
		StartCoroutine(hideBlackFullCoverOnly_IE());
		getClass.getHierarchy.tf_ChooseLockedFoodPack.SetActive(false);
		
		yield return new WaitForSeconds(0.3f);
		isTouchActive_MainScreen = true;
		}

	public void touchDown_TF_CLF_Yes(){		// タッチイベント テキストフレーム 食べ物アンロックダイヤ
		// 追加でコストが少ないかのチェックを行う
		// yes > 食べ物のロックを解除する / no > 非常に少ないテキストを表示する
		if(isTouchActive_TextFrame == true){
			
			isTouchActive_TextFrame = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			// Equal amounts are enough: a cost of 300 with 300 diamonds unlocks and leaves 0,
			// while 299 diamonds opens the not-enough-diamonds dialog.
			int fUD = FoodStuffKit.getDiamondOfUnLockFoodStuff(chooseFoodType);	//アンロックダイヤ
			int pStD = UserData.diamondStock;	// プレイヤーの手持ちダイヤストック
			
			if(fUD <= pStD){ // yes > 食べ物のロックを解除する
				
				UserData.diamondStock = pStD - fUD;	// プレイヤーの手持ちダイヤストックから引く
				
				// Adding the key is what unlocks the food, since only ContainsKey is checked; the
				// dictionary is then assigned back to UserData.
				unLockDictOfFoodStuff[chooseFoodType] = true; 
				UserData.unLockDictOfFoodStuff = unLockDictOfFoodStuff;
				
				// 解放済み辞書を更新する
				
				upDateLockCoverOfFoodStuff();
				
				// ロックアイコンを更新する
				
				upDateSubAreaText_DiamondOnly();
				
				// メイン画面のダイヤテキストを更新する
				
				StartCoroutine(display_TF_FoodUnlockingText_IE());	// ロック解除テキストを表示する
				
				}else{ //no > 非常に少ないテキストを表示する
				StartCoroutine(display_TF_NoneDiamondText_IE());
				}
			}
		}
	
	/// <summary>
	/// The choice pack is hidden at once and the result pack appears 0.2 s later inside the same
	/// open frame, so only the content swaps.
	/// </summary>
	private IEnumerator display_TF_FoodUnlockingText_IE(){
		
		getClass.getHierarchy.tf_ChooseLockedFoodPack.SetActive(false);
		
		yield return new WaitForSeconds(0.2f);
		getClass.getHierarchy.tf_FoodUnlockingPack.SetActive(true);
		
		Audio2dPlayerKit.playSE(getClass.audioList.diamondSE01);
		
		isTouchActive_TextFrame = true;
		}

	/// <summary>
	/// Same swap as the unlock result, but to the not-enough-diamonds pack.
	/// </summary>
	private IEnumerator display_TF_NoneDiamondText_IE(){
		
		getClass.getHierarchy.tf_ChooseLockedFoodPack.SetActive(false);
		
		yield return new WaitForSeconds(0.2f);
		getClass.getHierarchy.tf_NoneDamondPack.SetActive(true);
		
		isTouchActive_TextFrame = true;
		
		}

	public void touchDown_TF_ND_Close(){		// タッチイベント テキストフレーム 非常に少ないテキストの閉じるボタン
		
		if(isTouchActive_TextFrame == true){
			
			isTouchActive_TextFrame = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			// Closing returns to the food list; the food stays locked.
			StartCoroutine(hide_TF_NoneDiamondText_And_BackToFoodList_IE());
			}
		}
	private IEnumerator hide_TF_NoneDiamondText_And_BackToFoodList_IE(){
		
		// 同時実行
		
		StartCoroutine(hideTextFrameOnly_IE());
		StartCoroutine(hideBlackFullCoverOnly_IE());
		getClass.getHierarchy.tf_NoneDamondPack.SetActive(false);
		
		yield return new WaitForSeconds(0.3f);
		isTouchActive_MainScreen = true;
		}

	public void touchDown_TF_ND_Buy(){		// タッチイベント テキストフレーム 非常に少ないテキストの購入ボタン
		
		if(isTouchActive_TextFrame == true){
			
			isTouchActive_TextFrame = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			// Leaves for the purchase scene; both gates stay false for the rest of the scene.
			StartCoroutine(changeSceneToPurchase_IE());
			}
		}

	public void touchDown_TF_FU_Close(){		// タッチイベント テキストフレーム ロック解除しアンロックした
		
		if(isTouchActive_TextFrame == true){
			
			isTouchActive_TextFrame = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			// After an unlock the user is returned to the list, where the cover is already gone,
			// rather than to the detail view.
			StartCoroutine(hide_TF_FoodUnlockingText_And_BackToFoodList_IE());
			}
		}
	private IEnumerator hide_TF_FoodUnlockingText_And_BackToFoodList_IE(){
		
		// 同時実行
		
		StartCoroutine(hideTextFrameOnly_IE());
		StartCoroutine(hideBlackFullCoverOnly_IE());
		getClass.getHierarchy.tf_FoodUnlockingPack.SetActive(false);
		
		yield return new WaitForSeconds(0.3f);
		isTouchActive_MainScreen = true;
		}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	
	private IEnumerator setUp_BR_FD_TextSubPack(){	//　"BR_FD_TextSubPack" 選択食べ物の詳細サブパック
		
		// The detail frame starts at Y -286, the same spot hide_BR_FoodDetail_IE moves it back to.
		GameObject fdFrame = getClass.getHierarchy.br_FD_Frame;
		
		fdFrame.GetComponent<RectTransform>().localPositionSet_y(-286);
		
		// Frame and text pack are active for exactly one frame at scene start and then hidden
		// again until a food is chosen.
		fdFrame.SetActive(true);
		getClass.getHierarchy.br_FD_TextSubPack.SetActive(true);
		
		yield return null;	// 1フレーム待ち
		
		fdFrame.SetActive(false);
		getClass.getHierarchy.br_FD_TextSubPack.SetActive(false);
		}
	
	private IEnumerator display_BR_FoodDetail_IE(FoodStuffType type){		// 食べ物レシピを表示

		
		//　購入ボタン制限　在庫
		int nowStockNumber = 0;		// 在庫上限 9999 なので 0が初期となるように
		
		// The buy button is hidden when stock is already 9999 or more; a food without a stock
		// entry shows 0 and keeps the button.
		if(stockFoodDict.ContainsKey(type) == true){
			nowStockNumber = stockFoodDict[type];
				if(stockFoodDict[type] >= 9999){
				getClass.getHierarchy.br_FD_BuyBtn.SetActive(false);
				}else getClass.getHierarchy.br_FD_BuyBtn.SetActive(true);
				
			}else getClass.getHierarchy.br_FD_BuyBtn.SetActive(true);
			///// [Keyが存在すれば参照する] > [無ければ0で購入枠ボタンオン]
			
		// pack - on!	
		getClass.getHierarchy.buyRightPack_FoodDetail.SetActive(true);
		getClass.getHierarchy.br_FD_TextSubPack.SetActive(false);
		
		// フード デティール フレームを盛り上げる
		GameObject fdFrame = getClass.getHierarchy.br_FD_Frame;
		fdFrame.SetActive(true);
		// The frame rises from -286 to -24 over 0.3 s while list scrolling inertia is suppressed,
		// and the list is swapped out after 0.35 s.
		iTween.MoveTo(fdFrame, iTweenSupporter.timeHashY(-24, true, 0.3f, 0, iTween.EaseType.easeOutQuad));
		
		getClass.getHierarchy.br_FL_ScrollRect.GetComponent <ScrollRect>().decelerationRate = 0;
		yield return new WaitForSeconds(0.35f);
		getClass.getHierarchy.br_FL_ScrollRect.GetComponent <ScrollRect>().decelerationRate = 0.135f;
		
		// フードリスト pack - off
		getClass.getHierarchy.buyRightPack_FoodList.SetActive(false);
			
		// The left side swaps its first text pack for the food's name and description.
		getClass.getHierarchy.bl_FirstTextPack.SetActive(false);		// どこから来たら 説明が見れるのか の 下position部
		getClass.getHierarchy.bl_SecondTextPack.SetActive(true);		// 食べ物 説明 オン
		
		// フード デティールテキストを表示する
		getClass.getHierarchy.br_FD_TextSubPack.SetActive(true);		// pack - on
		
		// テキスト等を変更する
		
		getClass.getHierarchy.bl_SecondText_Name.GetComponent <Text>().text = FoodStuffKit.getFoodNameForShopping(type);
		getClass.getHierarchy.bl_SecondText_Lower.GetComponent <Text>().text = FoodStuffKit.getFoodDescriptionTextForShopping(type);
		
		getClass.getHierarchy.br_FD_FullPriceText.GetComponent <Text>().text = FoodStuffKit.getShiirePrice(type).ToString();
		getClass.getHierarchy.br_FD_FullDishText.GetComponent <Text>().text = FoodStuffKit.getShiireNoDishNumber(type).ToString();
		
		int sellingPrice = FoodStuffKit.getSellingPrice(type);
		int ProfitPrice = FoodStuffKit.getProfitPrice(type);
		// The cost shown is derived: for example, a selling price of 120 with a profit of 45 shows
		// a cost of 75.
		int costPrice = sellingPrice - ProfitPrice;
		
		getClass.getHierarchy.br_FD_SellingPriceText.GetComponent <Text>().text = sellingPrice.ToString();
		getClass.getHierarchy.br_FD_CostText.GetComponent <Text>().text = costPrice.ToString();		
		getClass.getHierarchy.br_FD_ProfitText.GetComponent <Text>().text = ProfitPrice.ToString();
		
		getClass.getHierarchy.br_FD_StockText.GetComponent<Text>().text = nowStockNumber.ToString();
		
		// The endless rotation starts here; touchDown_BR_FD_Back is the path that stops it.
		displayFoodStuff3dModel();	// 食べ物回転3Dモデルを表示状態で表示する
		
		// The main gate reopens so the back and buy buttons work while the model keeps spinning.
		isTouchActive_MainScreen = true;
		}		
	
	public void touchDown_BR_FD_Back(){	// タッチイベント 食べ物詳細 戻るボタン
		
		if(isTouchActive_MainScreen == true){
			
			isTouchActive_MainScreen = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			StartCoroutine(hide_BR_FoodDetail_IE());
			
			}
		}
	private IEnumerator hide_BR_FoodDetail_IE(){
		
		// The model is stopped and hidden first, then the list returns while the frame slides back
		// down to -286.
		hideFoodStuff3dModel();
		
		getClass.getHierarchy.bl_FirstTextPack.SetActive(true);
		getClass.getHierarchy.bl_SecondTextPack.SetActive(false);	// 食べ物 説明 オフ
		
		getClass.getHierarchy.buyRightPack_FoodList.SetActive(true);	// フードリストを表示する
		
		// フード デティール フレームを正常位置に戻す
		GameObject fdFrame = getClass.getHierarchy.br_FD_Frame;
		iTween.MoveTo(fdFrame, iTweenSupporter.timeHashY(-286, true, 0.3f, 0, iTween.EaseType.easeOutQuad));		
		
		yield return new WaitForSeconds(0.35f);
		
		// Deactivation waits 0.35 s so the 0.3 s slide finishes while the frame is still visible.
		fdFrame.SetActive(false);
		getClass.getHierarchy.buyRightPack_FoodDetail.SetActive(false); // フード デティールを隠す
		getClass.getHierarchy.br_FD_TextSubPack.SetActive(false);
		
		isTouchActive_MainScreen = true;
		}	
	public void touchDown_BR_FD_Buy(){	// タッチイベント 食べ物詳細 購入ボタン
		
		if(isTouchActive_MainScreen == true){
			
			isTouchActive_MainScreen = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			
			//チェック
			int amountMoney = FoodStuffKit.getShiirePrice(chooseFoodType);		// 食材 購入価格 
			// Having at least the price of one unit opens the quantity dialog; otherwise the
			// not-enough-gold dialog opens. The quantity dialog's slider maximum relies on this
			// check guaranteeing a count of at least 1.
			int haveGoldMedal = UserData.goldMedalStock;	// 所持ゴールドメダル
			
			if(amountMoney <= haveGoldMedal){	// 足りているなら
				StartCoroutine(displayBuySomeFoodText_IE());
				}
			else{	StartCoroutine(displayNoneGoldMedalText_IE());	// 足りなければNNG
				}
			}
		}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	private IEnumerator displayNoneGoldMedalText_IE(){
		
		// Cover and frame open, the content pack appears after 0.3 s, and only then is the
		// text-frame gate set.
		displayBlackFullCoverOnly();
		displayTextFrameOnly();
		
		yield return new WaitForSeconds(0.3f);
		getClass.getHierarchy.tf_NoneGoldMedalPack.SetActive(true);
		
		isTouchActive_TextFrame = true;
		}		
	
	private IEnumerator displayBuySomeFoodText_IE(){	// 食べ物を購入する 個数選択テキストを表示する
		
		displayBlackFullCoverOnly();
		displayTextFrameOnly();
		
		yield return new WaitForSeconds(0.3f);
		getClass.getHierarchy.tf_BuySomeFoodPack.SetActive(true);
		
		// 購入個数と合計金額の更新ループを開始する
		buySomeFood_ReloadTotalText_IE_SAVE = buySomeFood_ReloadTotalText_IE();
		StartCoroutine(buySomeFood_ReloadTotalText_IE_SAVE);
		
		isTouchActive_TextFrame = true;
		}
	
	private IEnumerator buySomeFood_ReloadTotalText_IE(){	// スライダーの値から 購入個数と合計金額を毎フレーム更新する
		
		Text buyCountText = getClass.getHierarchy.tf_BSF_BuyNumberText.GetComponent <Text>();
		Text sumPriceText = getClass.getHierarchy.tf_BSF_TotalText.GetComponent <Text>();
		Slider countSlider = getClass.getHierarchy.tf_BSF_Slider.GetComponent <Slider>();
		
		// The slider starts at 1 for every opening of the dialog.
		countSlider.value = 1;
		
		int unitPrice = FoodStuffKit.getShiirePrice(chooseFoodType);
		
		// 手持ちのゴールドメダルで買える最大数 (上限 99)
		int maxCount = UserData.goldMedalStock / unitPrice;
		if(maxCount > 99){ maxCount = 99; }
		countSlider.maxValue = maxCount;
		
		while(true){
			// The slider value is truncated to an int each frame, and the total is count times
			// unit price; for example 4 at 30 shows 120.
			int buyCount = (int)countSlider.value;
			buyCountText.text = buyCount.ToString();
			sumPriceText.text = (buyCount * unitPrice).ToString();
			
			yield return null;}
		}
	
	public void touchDown_TF_NGM_Close(){		// タッチイベント テキストフレーム 非常に金が少ないテキストの閉じるボタン
		
		if(isTouchActive_TextFrame == true){
			
			isTouchActive_TextFrame = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			// Closing returns to the detail view without spending anything.
			StartCoroutine(hide_TF_NoneGoldMedalText_IE());
			}
		}
	private IEnumerator hide_TF_NoneGoldMedalText_IE(){
		
		// 同時実行
		
		StartCoroutine(hideTextFrameOnly_IE());
		StartCoroutine(hideBlackFullCoverOnly_IE());
		getClass.getHierarchy.tf_NoneGoldMedalPack.SetActive(false);
		
		yield return new WaitForSeconds(0.3f);
		isTouchActive_MainScreen = true;
		}

	public void touchDown_TF_NGM_Buy(){		// タッチイベント テキストフレーム 非常に金が少ないテキストの購入ボタン
		
		if(isTouchActive_TextFrame == true){
			
			isTouchActive_TextFrame = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			StartCoroutine(changeSceneToPurchase_IE());
			}
		}

	public void touchDown_TF_BSF_Back(){		// タッチイベント 食べ物を購入する 戻るボタン
		
		if(isTouchActive_TextFrame == true){
			
			isTouchActive_TextFrame = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			// The reload loop is stopped before the dialog hides, so it no longer writes into
			// hidden texts.
			StopCoroutine(buySomeFood_ReloadTotalText_IE_SAVE);
			StartCoroutine(hide_TF_BuySomeFoodText_IE());
			}
		}
	private IEnumerator hide_TF_BuySomeFoodText_IE(){
		// 同時実行
		
		StartCoroutine(hideTextFrameOnly_IE());
		StartCoroutine(hideBlackFullCoverOnly_IE());
		getClass.getHierarchy.tf_BuySomeFoodPack.SetActive(false);
		
		yield return new WaitForSeconds(0.3f);
		isTouchActive_MainScreen = true;
		} 	
	public void touchDown_TF_BSF_Buy(){		// タッチイベント 食べ物を購入する 購入ボタン
		
		if(isTouchActive_TextFrame == true){
			
			isTouchActive_TextFrame = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			// The loop is stopped before the slider value is read, so the count used is the value
			// at the moment of the tap.
			StopCoroutine(buySomeFood_ReloadTotalText_IE_SAVE);
			
			// 購入個数 Slider Value
			int SliderValue = (int)(getClass.getHierarchy.tf_BSF_Slider.GetComponent <Slider>().value);
			
			// 1枚値段
			int priceOfOne = FoodStuffKit.getShiirePrice(chooseFoodType);
			
			// プレイヤーの手持ち在庫金額 や の金額を - 減らす
			UserData.goldMedalStock -= SliderValue * priceOfOne;
			
			// 食材在庫数　無ければ初期化する
			int addStockNumber = FoodStuffKit.getShiireNoDishNumber(chooseFoodType) * SliderValue;
			
			if(stockFoodDict.ContainsKey(chooseFoodType) == true){
				
				stockFoodDict[chooseFoodType] += addStockNumber;	
				
				// 9999で在庫をしめ、あふれた分の代金を返し、購入制限の選択枠を消す
				if(stockFoodDict[chooseFoodType] > 9999){
					
					// When adding pushes stock past 9999, the overflow is refunded and stock is
					// clamped. For example, a stock of 9990, 10 dishes per unit, 2 units at 50
					// each: 20 added gives 10010, the excess of 11 refunds 11*50/10 = 55 medals,
					// and stock becomes 9999. The integer division rounds the refund down.
					UserData.goldMedalStock += (stockFoodDict[chooseFoodType] - 9999) * priceOfOne / FoodStuffKit.getShiireNoDishNumber(chooseFoodType);
					stockFoodDict[chooseFoodType] = 9999;
					
					// The buy button is hidden here because the stock is now at its cap;
					// display_BR_FoodDetail_IE applies the same rule on later visits.
					getClass.getHierarchy.br_FD_BuyBtn.SetActive(false);	// 購入制限
					}
				
				
			}else stockFoodDict[chooseFoodType] = addStockNumber;	// 初期化
			
			// ゴールドメダル が 変化したので セーブデータを開閉しないこの場所でリロードする
			UserData.stockFoodDict = stockFoodDict;
			// Only the gold medal total is refreshed, and the detail panel's stock text is updated
			// from the stored value.
			upDateSubAreaText_GoldCoinOnly();	// ゴールドメダル だけメイン画面のテキストを更新する
			
			//　フードデティールテキストから 在庫数を更新する
			int stockNumber = stockFoodDict[chooseFoodType];
			getClass.getHierarchy.br_FD_StockText.GetComponent<Text>().text = stockNumber.ToString();
			
			// 購入完了テキストを表示する
			StartCoroutine(display_TF_CompletionBuyText_IE());
			}
		}
	
	////////////////////////////////////////////////////////////////////////////////////////////////////

	private IEnumerator display_TF_CompletionBuyText_IE(){
		
		// The quantity pack is swapped for the completion pack inside the still-open frame, and
		// the gate opens after the sound.
		getClass.getHierarchy.tf_BuySomeFoodPack.SetActive(false);
		
		yield return new WaitForSeconds(0.2f);
		getClass.getHierarchy.tf_CompletionBuyPack.SetActive(true);
		
		Audio2dPlayerKit.playSE(getClass.audioList.getGoldCoinSE01);
		isTouchActive_TextFrame = true;
		
		}

	public void touchDown_TF_CB_Close(){		// タッチイベント 食べ物を購入して完了表示
		
		if(isTouchActive_TextFrame == true){
			
			isTouchActive_TextFrame = false;
			
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			// Closing returns to the detail view, which already shows the new stock.
			StartCoroutine(hide_TF_CompletionBuyText_IE());
			}
		}
	
	private IEnumerator hide_TF_CompletionBuyText_IE(){
		
		// The same parallel hide pattern as the other dialogs reopens the main gate after 0.3 s.
		StartCoroutine(hideTextFrameOnly_IE());
		StartCoroutine(hideBlackFullCoverOnly_IE());
		getClass.getHierarchy.tf_CompletionBuyPack.SetActive(false);
		
		yield return new WaitForSeconds(0.3f);
		isTouchActive_MainScreen = true;
		}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	
	#endregion
	//-----　購入キー　ここまで　-----//
	
	//-----　ゴールドメダル　不足状態　ゴールドメダル購入　シーン遷移　ここから　-----//
	#region
	public IEnumerator changeSceneToPurchase_IE(){
		
		// Shared by both not-enough buttons: wait for the click sound, fade the BGM, then fade to
		// the purchase scene.
		yield return new WaitForSeconds(0.2f);
		Audio2dPlayerKit.fadeOutBGM(0.4f , 0);
		SceneFadeChanger.start(SceneName.purchase , 0.5f, 0.5f);
		}
	#endregion
	//-----　ゴールドメダル　不足状態　ゴールドメダル購入　シーン遷移　ここまで　-----//
	#endregion
	//-----　イベント　ここまで　-----//
	
	//-----　開始メソッド　ここから　-----//
	#region
	IEnumerator startUpScene_IE(){
		
		// Both dictionaries are taken from UserData once here; every later unlock and purchase
		// changes these fields and assigns them back.
		unLockDictOfFoodStuff = UserData.unLockDictOfFoodStuff;
		stockFoodDict = UserData.stockFoodDict;
		
		// subAreaY　を持って来ておく
		subAreaFirstY = getClass.getHierarchy.subAreaFrame.GetComponent<RectTransform>().localPosition.y;
		
		// サブエリアのテキストを更新する
		upDateSubAreaText();
		
		// ファーストメニュー ボーナス色更新
		upDateFirstMenu_BonusColor();
		
		// サブパック位置とテキスト確定
		StartCoroutine(setUp_BR_FD_TextSubPack());
		
		// BGM 開始
		Audio2dPlayerKit.playBGM("ShoppingBGM_Dova_ComposerB", 0.6f, 1.0f);
		
		// Main-screen taps stay disabled for the first 0.5 s while the scene and BGM start.
		yield return new WaitForSeconds(0.5f);
		
		isTouchActive_MainScreen = true;
		
		}
	#endregion
	//-----　開始メソッド　ここまで　-----//
	
	// 開始時の取得と関数実行
    void Start(){
		
		// Must come before the coroutine, since every method in this class reads getClass.
		getClass = GetClass.self;
		
		StartCoroutine(startUpScene_IE());
		
    }	
}//------Class End---------
}//-----Namespace End------
