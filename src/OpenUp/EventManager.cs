/*
 * Drives the quest-list scene's startup and its exits to other scenes. Start blocks every touch
 * channel, then startUpScene_IE does the rest. It records the sub-area's resting y, hides and
 * prepares the upper banner, and fills the stock and ranking texts. It then shows the quest list
 * after a frame and, half a second later, may open the first-play help frame. Main-screen touch
 * reopens only when some heart is active; with none, the movie prompt is shown instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace openUp
{
public class EventManager : MonoBehaviour
{
	GetClass getClass;

	public enum PageType
	{
		QuestList,
		FoodList
	}
	public PageType nowPage;

	/// <summary>
	/// Writes go straight to the static ActiveManager flag, so any other reader of that flag sees
	/// the change at once.
	/// </summary>
	public bool isTouchActive_MainScreen
	{
		set{ActiveManager.isTouchActive_MainPanel = value;}
		get{return ActiveManager.isTouchActive_MainPanel;}
	}

	public bool isTouchActive_TextFrame
	{
		set{ActiveManager.isTouchActive_TextFrame = value;}
		get{return ActiveManager.isTouchActive_TextFrame;}
	}
	
	public bool isTouchActive_3dArea
	{
		set{ActiveManager.isTouchActive_3dArea = value;}
		get{return ActiveManager.isTouchActive_3dArea;}
	}
	
	private GoogleMobileAdsManager gmaMng{get{return GoogleMobileAdsManager.self;}}
	
	/// <summary>
	/// Captured once in startUpScene_IE before its first yield, so it is already set when Start
	/// returns; display_SubArea and hide_SubArea both move relative to it.
	/// </summary>
	float subAreaFirstY;
	
	private void upDateSubAreaText()
	{
		//ダイヤ保有数更新
		getClass.getHierarchy.sa_DiamondStockText.GetComponent<Text>().text = UserData.diamondStock.ToString();
		//ゴールドメダル保有数更新
		getClass.getHierarchy.sa_GoldMedalStockText.GetComponent<Text>().text = UserData.goldMedalStock.ToString();
		//ランキング番号更新
		string rankingNum = string.Empty;
		// Offline takes priority over a missing ID; the stored rank shows only with both a network
		// connection and an ID.
		if(!CheckKit.isNetWork_Online){rankingNum = "OFFLINE";}
		else if(!UserData.isHaveID_OfNCMB){rankingNum = "---";}
		else{rankingNum = UserData.myRankingNumber.ToString();}
		getClass.getHierarchy.sa_RankingNumberText.GetComponent<Text>().text = rankingNum;
	}

	private void upDateSubAreaText_GoldCoinOnly()
	{
		//ゴールドメダル保有数更新
		getClass.getHierarchy.sa_GoldMedalStockText.GetComponent<Text>().text = UserData.goldMedalStock.ToString();
	}
	
	private void upDateSubAreaText_DiamondOnly()
	{
		//ダイヤ保有数更新
		getClass.getHierarchy.sa_DiamondStockText.GetComponent<Text>().text = UserData.diamondStock.ToString();
	}
	
	public void display_SubArea()
	{
		// The int cast truncates, so a resting y of 100.7 slides to 50 over 0.3 s, while
		// hide_SubArea returns it to 100.7.
		int posY = (int)subAreaFirstY - 50;
		iTween.MoveTo(getClass.getHierarchy.subAreaFrame,iTweenSupporter.timeHashY(posY,true,0.3f,0.0f,iTween.EaseType.easeOutQuad));
	}

	public void hide_SubArea()
	{
		iTween.MoveTo(getClass.getHierarchy.subAreaFrame,iTweenSupporter.timeHashY(subAreaFirstY,true,0.2f,0.0f,iTween.EaseType.linear));
	}

	public IEnumerator changeSceneToSales_IE()
	{
		yield return new WaitForSeconds(0.2f);
		//bgmをフェードアウトしておく
		Audio2dPlayerKit.fadeOutBGM(0.4f,0.0f);
		SceneFadeChanger.start(SceneName.sales,0.5f,0.5f);
	}
	
	public IEnumerator changeSceneToMainMenu_IE()
	{
		yield return new WaitForSeconds(0.2f);
		//iPad以外ではバナー広告を表示する
		if(!BodyInformation.isPlaying_iPad){gmaMng.display_Banner_320x50_Upper();}
		SceneFadeChanger.start(SceneName.mainMenu,0.5f,0.5f);
	}

	IEnumerator startUpScene_IE()
	{
		//subAreaが最初に表示されているy座標位置取得
		subAreaFirstY = getClass.getHierarchy.subAreaFrame.GetComponent<RectTransform>().localPosition.y;
		//バナー広告は消しておく
		gmaMng.hide_Banner_320x50_Upper(true);
		//Advertisement用の広告を準備しておく
		gmaMng.startReady_Banner_320x50_Upper();
		//subAreaのテキスト更新
		upDateSubAreaText();
		// Lets one frame pass between the text update and activating the list.
		yield return null;
		//リストを表示させる
		getClass.getHierarchy.questListPack.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		//初プレイ用のテキストフレームを表示させる
		if(UserData.isFirstPlay_QuestListOfOpenUp)
		{
			// Cleared before the frame opens, so the help appears on this visit only.
			UserData.isFirstPlay_QuestListOfOpenUp = false;
			StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.htp_PageA01Pack));
		}
		//動画視聴を促すシーンへ移行か否か
		if(getClass.heartAreaManager.activeHeartNumber == 0)
		{
			getClass.movieAdsManager.show_AskPlayWindow();
		}
		//そうで無ければ、入力操作を許可する
		else{isTouchActive_MainScreen = true;}
	}

	void Start()
	{
		getClass = GetClass.self;
		//全てのタッチ制限を掛けておく
		ActiveManager.changeAllActiveState(false);
		StartCoroutine(startUpScene_IE());//キューに積む
	}
}
}
