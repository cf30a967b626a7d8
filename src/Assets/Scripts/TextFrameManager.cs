/*
 * Drives modal text-frame dialogs. A frame and a dimmed backdrop fade and scale in, one message
 * pack is shown inside, and the pack's buttons either close everything, swap to another pack in
 * the same frame, or hand work to other managers. Two touch flags kept on getClass.eventManager
 * serialize input: every touchDown_ handler proceeds only while the text-frame flag is true and
 * clears it at once. A coroutine sets a flag back only after its animation wait, so repeated taps
 * during a transition are ignored; closing restores main-screen touch, while swapping restores
 * text-frame touch. The name-entry packs validate input as it is typed and route BACK and DECIDE
 * according to nowMakeNameMode, and the purchase and point-exchange handlers change UserData
 * balances before a result pack is shown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using norvanix;

namespace goingOut {
  public class TextFrameManager : MonoBehaviour {
	/// <summary>
	/// Cached from GetClass.self in Start; every handler and both touch properties reach the other
	/// managers through it, so none of them may run before Start.
	/// </summary>
	private GetClass getClass;

	//------ ここからテキストフレームPack ------

	//Packをまとめたフレーム
	public GameObject textFrame_L;

	//主にPack表示時のためのみに暗くする背景
	public GameObject blackBackPanelForTF;

	/// <summary>
	/// Shown by touchDown_AskGoToShop_YES when offline; its BACK button leaves for the main menu
	/// scene instead of closing the frame.
	/// </summary>
	public GameObject offLinePack;

	/// <summary>
	/// Its BACK button also changes to the main menu scene rather than closing the frame.
	/// </summary>
	public GameObject rankingErrorPack;

	public GameObject notConnectToServerPack;

	public GameObject getNewInvitaitonPack;

	public Text newInvitationNumberText;

	public GameObject noneInvitationRewardPack;

	public GameObject registerInvitationPack;

	public GameObject becomeFriendPack;

	public GameObject alreadyFriendPack;

	public GameObject friendListLimitPack;

	public GameObject addedToBlockPack;

	public GameObject alreadyBlockPack;

	public GameObject blockListLimitPack;

	/// <summary>
	/// YES deletes all mail and swaps this pack for doneDeleteMailPack inside the open frame.
	/// </summary>
	public GameObject askDeleteAllMailPack;

	public GameObject askDeleteMailPack;
	/// <summary>
	/// Result pack shared by both delete flows; its CLOSE button closes the frame.
	/// </summary>
	public GameObject doneDeleteMailPack;

	/// <summary>
	/// Its NEXT button opens whichever name pack holds a stored name with multibyte characters,
	/// nickname first.
	/// </summary>
	public GameObject pleaseRemakeNamePack;

	public GameObject makeNickNamePack;
	/// <summary>
	/// Nickname pack widgets, updated by checkWordOfNickNameForMaking and reset by the nickname
	/// BACK and DECIDE handlers.
	/// </summary>
	public InputField mnn_InputField;
	public GameObject mnn_FirstText, mnn_SafeText, mnn_NgText, mnn_DecideBtn;

	public GameObject makeShopNamePack;
	/// <summary>
	/// Shop-name pack widgets, handled the same way by the shop-name methods.
	/// </summary>
	public InputField msn_InputField;
	public GameObject msn_FirstText, msn_SafeText, msn_NgText, msn_DecideBtn;
	/// <summary>
	/// Selects where BACK and DECIDE of both name packs lead: First chains nickname to shop name,
	/// Remake edits one name and closes, Error routes BACK like First but skips the shop step when
	/// the stored shop name has no multibyte characters.
	/// </summary>
	public enum MakeNameMode { First, Remake, Error }
	/// <summary>
	/// Defaults to First; nothing in this class changes it, so any other mode has to be set from
	/// outside before a name pack is opened.
	/// </summary>
	public MakeNameMode nowMakeNameMode = MakeNameMode.First;

	/// <summary>
	/// Ask/done pairs: YES swaps the ask pack for its done pack inside the open frame, while NO and
	/// the done pack's CLOSE close the frame.
	/// </summary>
	public GameObject askRemoveFriendPack;
	public GameObject doneRemoveFriendPack;

	public GameObject askRemoveBlockPack;
	public GameObject doneRemoveBlockPack;

	/// <summary>
	/// YES checks the diamond balance and leads to boughtIconPack or noneDiamondPack.
	/// </summary>
	public GameObject askBuyIconPack;
	public GameObject noneDiamondPack;
	public GameObject boughtIconPack;
	public Text abi_diamondText;
	public Image abi_iconImage;

	/// <summary>
	/// YES needs at least 100 friendship points and leads to changedPointPack or nonePointPack.
	/// </summary>
	public GameObject askChangePointPack;
	public GameObject nonePointPack;
	public GameObject changedPointPack;

	public GameObject askGoToShopPack;
	public GameObject appVersionErrorPack;
	public GameObject notFoundTargetIdPack;

	/// <summary>
	/// How-to-play pages, chained page 1 to 2 to 3 and then into makeNickNamePack by their NEXT
	/// buttons.
	/// </summary>
	public GameObject htp_Page01Pack, htp_Page02Pack, htp_Page03Pack;

	//------ ここまでテキストフレームPack ------

	bool isTouchActive_MainScreen  {
           get { return getClass.eventManager.isTouchActive_MainScreen; }
           set { getClass.eventManager.isTouchActive_MainScreen = value; }
       }

	 /// <summary>
	 /// Gate for every touchDown_ handler: each one does nothing while it is false, clears it
	 /// before acting, and it is set true again when the next pack is visible, or directly in
	 /// touchDown_AskGoToShop_YES.
	 /// </summary>
	 bool isTouchActive_TextFrame  {
           get { return getClass.eventManager.isTouchActive_TextFrame; }
           set { getClass.eventManager.isTouchActive_TextFrame = value; }
       }

	///<summary>テキストフレームを表示</summary>
	public void display_FrameOnly(){
	  // Activated at alpha 0 and 90% scale first, so the tweens below always start from the same
	  // state.
	  textFrame_L.SetActive(true);
	  ChangeObjectKit.alpha(textFrame_L, 0f);
	  textFrame_L.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 1f);

	  // Scale and fade run together over 0.3 s and are not awaited here;
	  // display_AnyPackWithFrame_IE waits the same 0.3 s before showing a pack.
	  iTween.ScaleTo(textFrame_L, iTweenSupporter.timeHashXY(1f, 1f, true, 0.3f, 0, iTween.EaseType.easeOutQuad));
	  FadeKit.AlphaTo(textFrame_L, 1f, 0.3f, 0, false);
	}

	///<summary>テキストフレームを非表示</summary>
	public IEnumerator hide_FrameOnly_IE(){
	  // Shrinks toward 0.8 while fading out over 0.2 s.
	  iTween.ScaleTo(textFrame_L, iTweenSupporter.timeHashXY(0.8f, 0.8f, true, 0.2f, 0, iTween.EaseType.linear));
	  FadeKit.AlphaTo(textFrame_L, 0f, 0.2f, 0, false);
	  // Waits a little longer than the 0.2 s tween so the frame is deactivated only after it has
	  // faded out.
	  yield return new WaitForSeconds(0.25f);
	  textFrame_L.SetActive(false);
	}

	///<summary>背景を表示</summary>
	public void display_BlackBackPanelOnly(){
	  blackBackPanelForTF.SetActive(true);
	  ChangeObjectKit.alpha(blackBackPanelForTF, 0f);
	  // Target alpha 125/255, about 0.49, so the screen behind stays half visible.
	  FadeKit.AlphaTo(blackBackPanelForTF, 125f/255f, 0.3f, 0, false);
	}

	///<summary>背景を非表示</summary>
	public IEnumerator hide_BlackBackPanelOnly_IE(){
	  FadeKit.AlphaTo(blackBackPanelForTF, 0f, 0.2f, 0, false);
	  // Same 0.25 s margin over the 0.2 s fade as hide_FrameOnly_IE.
	  yield return new WaitForSeconds(0.25f);
	  blackBackPanelForTF.SetActive(false);
	}

	///<summary>指定したpackに連動してテキストフレームを表示</summary>
	public IEnumerator display_AnyPackWithFrame_IE(GameObject pack){
	  // Both animations start without waiting; this method must run through StartCoroutine, and it
	  // does not itself switch main-screen touch off.
	  display_FrameOnly();
	  display_BlackBackPanelOnly();
	  yield return new WaitForSeconds(0.3f);

	  // The pack appears only after the frame has finished growing in.
	  pack.SetActive(true);

	  // Unlocks the frame's buttons only once the pack is visible.
	  isTouchActive_TextFrame = true;
	}

	///<summary>指定したpackに連動してテキストフレームを非表示</summary>
	public IEnumerator hide_AnyPackWithFrame_IE(GameObject pack){
	  // Frame and backdrop close in parallel coroutines while the pack disappears at once.
	  StartCoroutine(hide_FrameOnly_IE());
	  StartCoroutine(hide_BlackBackPanelOnly_IE());
	  pack.SetActive(false);
	  // After 0.3 s, longer than both 0.25 s hides, main-screen touch comes back; the text-frame
	  // flag stays false, as the pressing handler left it, until the next display.
	  yield return new WaitForSeconds(0.3f);
	  isTouchActive_MainScreen = true;
	}

	///<summary>テキストフレームのpackを変更</summary>
	IEnumerator changeDisplayPack_IE(GameObject hidePack, GameObject displayPack){
	  // Used while the frame stays open: the old pack vanishes at once and the new one appears 0.2
	  // s later.
	  hidePack.SetActive(false);

	  yield return new WaitForSeconds(0.2f);

	  displayPack.SetActive(true);

	  // Re-unlocks the frame buttons that the calling handler cleared.
	  isTouchActive_TextFrame = true;
	}


	///<summary>新着招待状の数通知のCLOSEボタン</summary>
	public void touchDown_GetNewInvitation_CLOSE(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		// pikonSE01 is the tap sound every button handler here plays after passing the gate.
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		// Typical CLOSE path; the other CLOSE and NO handlers below differ only in the pack they
		// pass.
		StartCoroutine(hide_AnyPackWithFrame_IE(getNewInvitaitonPack));
	  }
	}

	///<summary>報酬ゼロのCLOSEボタン</summary>
	public void touchDown_NoneInvitationReward_CLOSE(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(noneInvitationRewardPack));
	  }
	}

	///<summary>招待状の登録完了のCLOSEボタン</summary>
	public void touchDown_RegisterInvitation_CLOSE(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(registerInvitationPack));
	  }
	}

	///<summary>友達申請受理のCLOSEボタン</summary>
	public void touchDown_BecomeFriend_CLOSE(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(becomeFriendPack));
	  }
	}

	///<summary>すでに友達のCLOSEボタン</summary>
	public void touchDown_AlreadyFriend_CLOSE(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(alreadyFriendPack));
	  }
	}

	///<summary>友達リストがいっぱいのCLOSEボタン</summary>
	public void touchDown_FriendListLimit_CLOSE(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(friendListLimitPack));
	  }
	}

	///<summary>スパムブロック追加のCLOSEボタン</summary>
	public void touchDown_AddedToBlock_CLOSE(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(addedToBlockPack));
	  }
	}

	///<summary>すでにブロック済みのCLOSEボタン</summary>
	public void touchDown_AlreadyBlock_CLOSE(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(alreadyBlockPack));
	  }
	}

	///<summary>ブロックリストがいっぱいのCLOSEボタン</summary>
	public void touchDown_BlockListLimit_CLOSE(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(blockListLimitPack));
	  }
	}

	///<summary>全メール削除とはちょっと...のNOボタン</summary>
	public void touchDown_AskDeleteAllMail_NO(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(askDeleteAllMailPack));
	  }
	}

	///<summary>全メール削除でいっちゃお...のYESボタン</summary>
	public void touchDown_AskDeleteAllMail_YES(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		// Mail is deleted by a direct call before the swap starts, so the done pack never appears
		// ahead of the deletion.
		getClass.messageBoxManager.deleteAllMail();

		StartCoroutine(changeDisplayPack_IE(askDeleteAllMailPack, doneDeleteMailPack));
	  }
	}

	///<summary>メール削除とはちょっと...のNOボタン</summary>
	public void touchDown_AskDeleteMail_NO(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(askDeleteMailPack));
	  }
	}

	///<summary>メール削除でいっちゃお...のYESボタン</summary>
	public void touchDown_AskDeleteMail_YES(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(changeDisplayPack_IE(askDeleteMailPack, doneDeleteMailPack));
		// The list refresh runs alongside the pack swap; neither waits for the other.
		StartCoroutine(getClass.messageBoxManager.display_List_FromRead_IE(true));
	  }
	}

	///<summary>削除したメッセージCLOSEボタン</summary>
	public void touchDown_DoneDeleteMail_CLOSE(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(doneDeleteMailPack));
	  }
	}

	///<summary>友達削除とはちょっと...のNOボタン</summary>
	public void touchDown_AskRemoveFriend_NO(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(askRemoveFriendPack));
	  }
	}

	///<summary>友達削除でいっちゃお...のYESボタン</summary>
	public void touchDown_AskRemoveFriend_YES(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		//友達リスト更新処理
		StartCoroutine(changeDisplayPack_IE(askRemoveFriendPack, doneRemoveFriendPack));
		// The friend-list refresh runs in parallel with the 0.2 s pack swap.
		StartCoroutine(getClass.friendListManager.display_List_FromSubMenu_IE(true));
	  }
	}

	///<summary>削除した友達CLOSEボタン</summary>
	public void touchDown_DoneRemoveFriend_CLOSE(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(doneRemoveFriendPack));
	  }
	}

	///<summary>ブロック解除とはちょっと...のNOボタン</summary>
	public void touchDown_AskRemoveBlock_NO(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(askRemoveBlockPack));
	  }
	}

	///<summary>ブロック解除でいっちゃお...のYESボタン</summary>
	public void touchDown_AskRemoveBlock_YES(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		//ブロックリスト更新処理
		getClass.blockListManager.upDateListAfterRemoveBlockUser();

		// Unlike the friend flow, the block list is updated by a direct call before the swap
		// starts.
		StartCoroutine(changeDisplayPack_IE(askRemoveBlockPack, doneRemoveBlockPack));
	  }
	}

	///<summary>削除したブロックのCLOSEボタン</summary>
	public void touchDown_DoneRemoveBlock_CLOSE(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(doneRemoveBlockPack));
	  }
	}

	///<summary>アイコン購入のためのダイヤモンド不足のCLOSEボタン</summary>
	public void touchDown_NoneDiamond_CLOSE(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(noneDiamondPack));
	  }
	}

	///<summary>アイコンを購入していっちゃお...のNOボタン</summary>
	public void touchDown_AskBuyIcon_NO(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(askBuyIconPack));
	  }
	}

	///<summary>アイコンを購入していっちゃお...のYESボタン</summary>
	public void touchDown_AskBuyIcon_YES(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		//ダイアモンドが足りなければ購入できない
		if(UserData.diamondStock >= getClass.myProfileManager.diamondOfChoosedIcon){
		  StartCoroutine(buyTheTargetIcon_IE());
		}else{
		  StartCoroutine(changeDisplayPack_IE(askBuyIconPack, noneDiamondPack));
		}
 	  }
	}

	///<summary>アイコンを購入した処理(IEnumerator)</summary>
	IEnumerator buyTheTargetIcon_IE(){
	  // Does its own pack swap instead of changeDisplayPack_IE so the purchase happens between
	  // hiding the question and showing the result.
	  askBuyIconPack.SetActive(false);

	  yield return new WaitForSeconds(0.2f);

	  Audio2dPlayerKit.playSE(getClass.audioList.diamondSE01);

	  //ダイアモンドを減らす
	  UserData.diamondStock -= getClass.myProfileManager.diamondOfChoosedIcon;

	  // The manager's list is appended to and then assigned to UserData.stockFaceIconNameList.
	  getClass.myProfileManager.stockIconNameList.Add(getClass.myProfileManager.choosedIconName); //リストには追加する
	  UserData.stockFaceIconNameList = getClass.myProfileManager.stockIconNameList;
	  getClass.myProfileManager.upDateIconNameList();

	  // Both on-screen lists are rebuilt after the list change: the stock list with argument 0,
	  // the buy list with firstIndexOfIconList.
	  getClass.myProfileManager.upDateStockIconList(0);
	  getClass.myProfileManager.upDateBuyIconList(getClass.myProfileManager.firstIndexOfIconList);

	  // Redraws the diamond counter after the deduction.
	  getClass.subAreaManager.upDateTextOfDiamond();

	  boughtIconPack.SetActive(true);

	  // Unlocks boughtIconPack's CLOSE button.
	  isTouchActive_TextFrame = true;
	}

	///<summary>アイコンを購入した旨のCLOSEボタン</summary>
	public void touchDown_BoughtIconPack_CLOSE(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(boughtIconPack));
	  }
	}

	///<summary>ポイントをチケットに変換する...のNOボタン</summary>
	public void touchDown_AskChangePoint_NO(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(askChangePointPack));
	  }
	}

	///<summary>ポイントをチケットに変換する...のYESボタン</summary>
	public void touchDown_AskChangePoint_YES(GameObject getTicketNumberText){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		// The 100-point threshold matches the conversion loop in
		// changeToTicketFromFriendshipPoint_IE; below it nonePointPack is shown.
		if(UserData.stockFriendshipPoint >= 100){
		  StartCoroutine(changeToTicketFromFriendshipPoint_IE(getTicketNumberText));
		}else{
		  StartCoroutine(changeDisplayPack_IE(askChangePointPack, nonePointPack));
		}
 	  }
	}

	///<summary>取得したポイントをチケットに変換する処理</summary>
	IEnumerator changeToTicketFromFriendshipPoint_IE(GameObject getTicketNumberText){
	  askChangePointPack.SetActive(false);

	  yield return new WaitForSeconds(0.2f);

	  Audio2dPlayerKit.playSE(getClass.audioList.getItemSE01);

	  int getNum = 0;
	  int point = UserData.stockFriendshipPoint;
	  // One ticket per full 100 points, remainder kept: 250 points give getNum 2 and leave 50.
	  while(point >= 100){
		point -= 100;
		getNum += 1;
	  }

	  UserData.stockFriendshipPoint = point;
	  UserData.specialTicketStock += getNum;

	  // Refreshes the first menu's texts after both balances change.
	  getClass.firstMenuManager.upDateAllText();

	  //透明テクスチャ問題対応のため、バックグラウンドでひっそりと切り替え
	  StartCoroutine(ChangeObjectKit.UITextStringAfterOneFrame_IE(getTicketNumberText, getNum.ToString()));

	  // getTicketNumberText, passed in by the YES button, shows only the tickets gained this time,
	  // not the total.
	  changedPointPack.SetActive(true);

	  isTouchActive_TextFrame = true;
	}

	///<summary>交換ポイントがなかったときのCLOSEボタン</summary>
	public void touchDown_NonePoint_CLOSE(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(nonePointPack));
	  }
	}

	///<summary>ポイントをチケットに変換した旨のCLOSEボタン</summary>
	public void touchDown_ChangedPoint_CLOSE(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(changedPointPack));
	  }
	}

	///<summary>名前の作り直しを促すNEXTボタン</summary>
	public void touchDown_PleaseRemakeName_NEXT(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		// The nickname is checked first, so if both names contain multibyte characters the
		// nickname pack opens; each field is made interactable before its pack appears.
		if(FailedWordsChecker.isThereMultibyteCharacter(UserData.myNickNameForOnline)){
		  mnn_InputField.interactable = true;
		  StartCoroutine(changeDisplayPack_IE(pleaseRemakeNamePack, makeNickNamePack));
		}else if(FailedWordsChecker.isThereMultibyteCharacter(UserData.myShopNameForOnline)){
		  msn_InputField.interactable = true;
		  StartCoroutine(changeDisplayPack_IE(pleaseRemakeNamePack, makeShopNamePack));
		}
	  }
	}

	///<summary>ニックネーム作成時の入力に反応</summary>
	public void checkWordOfNickNameForMaking(string str){
	  // Reads the field itself; the str argument is not used.
	  string getStr = mnn_InputField.text;

	  // Empty input hides both verdicts and the decide button but leaves mnn_FirstText as it is,
	  // so after the first keystroke it stays hidden until BACK or DECIDE restore it.
	  if(getStr == string.Empty){
		mnn_SafeText.SetActive(false);
		mnn_NgText.SetActive(false);
		mnn_DecideBtn.SetActive(false);
	  }else{
		mnn_FirstText.SetActive(false);

		bool isNg = false;

		//マルチバイト文字は使っていたらアウト
		if(FailedWordsChecker.isThereMultibyteCharacter(getStr)){
		  isNg = true;
		}else if(!FailedWordsChecker.isSafeWords(getStr, true, true)){
		  isNg = true;
          }
          // The decide button is visible only for accepted text, so touchDown_MakeNickName_DECIDE
          // saves the field without checking it again.
          if(isNg){
    	    mnn_SafeText.SetActive(false);
    	    mnn_NgText.SetActive(true);
    	    mnn_DecideBtn.SetActive(false);
    	  } else {
    		mnn_SafeText.SetActive(true);
    		mnn_NgText.SetActive(false);
    		mnn_DecideBtn.SetActive(true);
    	  }
     	}
	}

	///<summary>ニックネーム作成時の戻るボタン(-onClick)</summary>
	public void touchDown_MakeNickName_BACK(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		// First and Error have no earlier screen to return to, so BACK leaves for the main menu
		// scene; the text-frame flag is not restored on this path.
		if((nowMakeNameMode == MakeNameMode.First) || (nowMakeNameMode == MakeNameMode.Error)){
		  //初回作成またはエラーのときは戻るとタイトルにもどる
		  StartCoroutine(getClass.eventManager.changeSceneToMainMenu_IE());

		  mnn_InputField.interactable = false;
		}else{
		  // Remake closes the frame and puts the widgets back to their initial state for the next
		  // opening.
		  StartCoroutine(hide_AnyPackWithFrame_IE(makeNickNamePack));

		  mnn_InputField.interactable = false;
          	  mnn_FirstText.SetActive(true);
		  mnn_SafeText.SetActive(false);
          	  mnn_NgText.SetActive(false);
          	  mnn_DecideBtn.SetActive(false);
		}
	  }
	}

	///<summary>ニックネーム作成時の決定ボタン(-onClick)</summary>
	public void touchDown_MakeNickName_DECIDE(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		// Saved before branching, so every mode keeps the entered nickname.
		UserData.myNickNameForOnline = mnn_InputField.text;

		if(nowMakeNameMode == MakeNameMode.First){
		  //初回作成のときはショップ名作成へ
		  msn_InputField.interactable = true;
		  StartCoroutine(changeDisplayPack_IE(makeNickNamePack, makeShopNamePack));
		}else if(nowMakeNameMode == MakeNameMode.Remake){
		  //ニックネーム変更のときはショップ名作成の段階は飛ばす
		  getClass.myProfileManager.upDateMyProfile();
		  StartCoroutine(hide_AnyPackWithFrame_IE(makeNickNamePack));
		}else if(nowMakeNameMode == MakeNameMode.Error){
		  //通信エラーによってニックネームが登録されてないとき
		  bool checkShopNameReg = false;
		  // Error mode asks for a new shop name only when the stored one has multibyte characters;
		  // otherwise the profile is updated and the frame closes.
		  checkShopNameReg = FailedWordsChecker.isThereMultibyteCharacter(UserData.myShopNameForOnline);

		  if(checkShopNameReg){
		    //ショップ名に使えない文字があればショップ名作成へ、なければショップ名作成は飛ばす
		    msn_InputField.interactable = true;
		    StartCoroutine(changeDisplayPack_IE(makeNickNamePack, makeShopNamePack));
		  }else{
		    getClass.myProfileManager.upDateMyProfile();
		    StartCoroutine(hide_AnyPackWithFrame_IE(makeNickNamePack));
		  }

		}

		// This reset runs in every mode, even when moving on to the shop pack; the field text is
		// kept, which touchDown_MakeShopName_BACK relies on when it re-enables the field and the
		// decide button.
		mnn_InputField.interactable = false;
		mnn_FirstText.SetActive(true);
		mnn_SafeText.SetActive(false);
		mnn_NgText.SetActive(false);
		mnn_DecideBtn.SetActive(false);
	  }
	}

	///<summary>ショップ名作成時の入力に反応</summary>
	public void checkWordOfShopNameForMaking(string str){
	  // Same empty, multibyte and isSafeWords rules as checkWordOfNickNameForMaking, applied to
	  // the shop-name widgets.
	  string getStr = msn_InputField.text;

	  if(getStr == string.Empty){
		msn_SafeText.SetActive(false);
		msn_NgText.SetActive(false);
		msn_DecideBtn.SetActive(false);
	  }else{
		msn_FirstText.SetActive(false);

		bool isNg = false;

		//マルチバイト文字は使っていたらアウト
		if(FailedWordsChecker.isThereMultibyteCharacter(getStr)){
		  isNg = true;
		}else if(!FailedWordsChecker.isSafeWords(getStr, true, true)){
		  isNg = true;
          }
          if(isNg){
    	    msn_SafeText.SetActive(false);
    	    msn_NgText.SetActive(true);
    	    msn_DecideBtn.SetActive(false);
    	  } else {
    		msn_SafeText.SetActive(true);
    		msn_NgText.SetActive(false);
    		msn_DecideBtn.SetActive(true);
    	  }
     	}
	}

	///<summary>ショップ名作成時の戻るボタン(-onClick)</summary>
	public void touchDown_MakeShopName_BACK(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		// First and Error return to the nickname pack, whose text was kept and already passed the
		// check, so the decide button is shown again directly.
		if((nowMakeNameMode == MakeNameMode.First) || (nowMakeNameMode == MakeNameMode.Error)){		
		  mnn_InputField.interactable = true;
		  mnn_DecideBtn.SetActive(true);
		  //初回作成またはエラーのときはニックネーム入力画面へ戻る
		  StartCoroutine(changeDisplayPack_IE(makeShopNamePack, makeNickNamePack));
		  // The discarded shop name is cleared so the pack starts empty next time.
		  msn_InputField.text = string.Empty;
		}else if(nowMakeNameMode == MakeNameMode.Remake){
		  //ショップ名変更のときはテキストフレームを閉じる
		  StartCoroutine(hide_AnyPackWithFrame_IE(makeShopNamePack));
		}

		// Reset runs for both branches so the shop pack reopens in its initial state.
		msn_InputField.interactable = false;
		msn_FirstText.SetActive(true);
		msn_SafeText.SetActive(false);
		msn_NgText.SetActive(false);
		msn_DecideBtn.SetActive(false);
	  }
	}

	///<summary>ショップ名作成時の決定ボタン</summary>
	public void touchDown_MakeShopName_DECIDE(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		// Saved before branching, as in the nickname DECIDE.
		UserData.myShopNameForOnline = msn_InputField.text;

		// First and Error close the frame and start the ranking update in parallel.
		if((nowMakeNameMode == MakeNameMode.First) || (nowMakeNameMode == MakeNameMode.Error)){
		  //初回作成のときはテキストフレームを閉じてランキングデータを更新する
		  StartCoroutine(hide_AnyPackWithFrame_IE(makeShopNamePack));
 		  StartCoroutine(getClass.eventManager.upDateRankingData_IE());
		}else if(nowMakeNameMode == MakeNameMode.Remake){
		  //ショップ名変更のときはテキストフレームを閉じる
		  getClass.myProfileManager.upDateMyProfile();
		  StartCoroutine(hide_AnyPackWithFrame_IE(makeShopNamePack));		
		}

		msn_FirstText.SetActive(true);
		msn_SafeText.SetActive(false);
		msn_NgText.SetActive(false);
		msn_DecideBtn.SetActive(false);
	  }
	}




	///<summary>ランキング通信エラーのとき</summary>
	public void touchDown_RankingError_BACK(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		// Ranking failures leave for the main menu instead of closing the frame; touch flags are
		// not restored here.
		StartCoroutine(getClass.eventManager.changeSceneToMainMenu_IE());
	  }
	}

	///<summary>サーバーに接続できなかったとき</summary>
	public void touchDown_NotConnectToServer_BACK(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(notConnectToServerPack));
	  }
	}

	///<summary>オンライン接続が出来ないとき</summary>
	public void touchDown_OffLine_BACK(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(getClass.eventManager.changeSceneToMainMenu_IE());
	  }
	}

	///<summary>もう１回ボタンからお店に切り替わる前</summary>
	public void touchDown_AskGoToShop_NO(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(askGoToShopPack));
	  }
	}

	///<summary>もう１回ボタンからお店に切り替わる前</summary>
	public void touchDown_AskGoToShop_YES(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		// Checks run in order: no hearts, then offline, then the shop.
		if(getClass.heartAreaManager.activeHeartNumber == 0){
		  //ライフ回復動画を促す
   		  getClass.movieAdsManager.show_AskPlayWindow();
		  // The frame stays open with askGoToShopPack still showing, so its buttons are unlocked
		  // right away.
		  isTouchActive_TextFrame = true;
		}else if(CheckKit.isNetWork_Online == false){
		  // offLinePack's BACK then leaves for the main menu.
		  StartCoroutine(changeDisplayPack_IE(askGoToShopPack, offLinePack));
		}else{
		//問題なければお店へ切り替える
		  StartCoroutine(hide_AnyPackWithFrame_IE(askGoToShopPack));
		  // Closing the frame and changing to the shop run side by side.
		  StartCoroutine(getClass.eventManager.goToTheTargetShop_IE());
		}
	  }
	}

	///<summary>アプリのバージョン確認に失敗したとき</summary>
	public void touchDown_AppVersionError_CLOSE(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(appVersionErrorPack));
	  }
	}

	///<summary>対象のIDが見つからなかったとき</summary>
	public void touchDown_NotFoundTargetId_BACK(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(hide_AnyPackWithFrame_IE(notFoundTargetIdPack));
	  }
	}

	///<summary>遊び方：1ページ目のNEXTボタン</summary>
	public void touchDown_HowToPlay01_NEXT(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		// Each NEXT swaps pages inside the open frame with the usual 0.2 s gap.
		StartCoroutine(changeDisplayPack_IE(htp_Page01Pack,htp_Page02Pack));
	  }
	}

	///<summary>遊び方：2ページ目のNEXTボタン</summary>
	public void touchDown_HowToPlay02_NEXT(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		StartCoroutine(changeDisplayPack_IE(htp_Page02Pack,htp_Page03Pack));
	  }
	}

	///<summary>遊び方：3ページ目のNEXTボタン</summary>
	public void touchDown_HowToPlay03_NEXT(){
	  if(isTouchActive_TextFrame){
		isTouchActive_TextFrame = false;
		Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

		// The last tutorial page opens makeNickNamePack directly in the same frame.
		StartCoroutine(changeDisplayPack_IE(htp_Page03Pack, makeNickNamePack));
	  }
	}

	void Start() {
	  // Must run before any handler or touch property is used, since they all go through getClass.
	  getClass = GetClass.self;
	}
  }
}
