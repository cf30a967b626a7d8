/*
 * Shows an advertising bonus page with a medium ad and rewards a tap on the ad with friendship
 * points. display_AdsBonus_IE shows the ad and registers this object, by its name, as the ad
 * plugin's observer. imobileSdkAdsSpotDidClick then hides the ad, unregisters, shows the thank-you
 * content and adds 100 points. isDisplayingAds records whether the ad is still up, so
 * touchDown_Back hides and unregisters only when a click has not already done so.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NCMB;
using UnityEngine.UI;
using openUp;

namespace otherShop {

public class AdsBonusManager : MonoBehaviour {

	// ------------------------------------------------------------
	#region オブジェクト参照
	private GetClass getClass;
	#endregion

	#region アクセスキー
	private bool isTouchActive_MainScreen {
		set {
			getClass.eventManager.isTouchActive_MainScreen = value;	}	
		get {
			return getClass.eventManager.isTouchActive_MainScreen;	}	}
	private bool isTouchActive_TextFrame {
		set {
			getClass.eventManager.isTouchActive_TextFrame = value;	}	
		get {
			return getClass.eventManager.isTouchActive_TextFrame;	}	}
	#endregion

	// ------------------------------------------------------------
	#region 広告表示用変数/メソッド
	public GameObject adsBonusPack;
	public GameObject upperText;
	public GameObject lowerText;
	public GameObject thankYouSubPack_JP;
	public GameObject thankYouSubPack_EN;
	public GameObject presentImage;

	private bool isDisplayingAds = false;

	public IEnumerator display_AdsBonus_IE () {
		yield return new WaitForSeconds (0.5f);
		adsBonusPack.SetActive (true);
		IMobileKit.display_Medium_320x250_AutoRotation ();
		isDisplayingAds = true;
		IMobileSdkAdsUnityPlugin.addObserver (this.gameObject.name);
		
		// Unlocks the shared main-screen flag so that touchDown_Back answers.
		isTouchActive_MainScreen = true;
	}

	/// <summary>
	/// Pairs with the observer registered by object name in display_AdsBonus_IE; the name and
	/// string parameter are what link it to that registration.
	/// </summary>
	private void imobileSdkAdsSpotDidClick (string value) {
		IMobileKit.hide_Medium_320x250_AutoRotation ();
		isDisplayingAds = false;
		IMobileSdkAdsUnityPlugin.removeObserver (gameObject.name);
		upperText.SetActive (false);
		lowerText.SetActive (false);
		// Chooses the Japanese or English thank-you pack from the system language check.
		if (CheckKit.isJapaneseSystem) {
			thankYouSubPack_JP.SetActive (true);
		} else {
			thankYouSubPack_EN.SetActive (true);			
			}
		presentImage.SetActive (true);
		UserData.stockFriendshipPoint += 100;
	}

	#endregion

	#region ボタン用メソッド
	public void touchDown_Back () {
		// Back leaves the main-screen flag set; it only shows the menu and hides this pack.
		if (isTouchActive_MainScreen) {
			Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
			if (isDisplayingAds) {
				IMobileKit.hide_Medium_320x250_AutoRotation ();
				isDisplayingAds = false;
				IMobileSdkAdsUnityPlugin.removeObserver (gameObject.name);
				}

			// adsBonusPackの非表示と、menuManagerの表示を分けているのは、
			// このタイミングを明確にすることで、3d関係のブランクタイムを作るため
			getClass.menuManager.menuPack.SetActive (true);
			adsBonusPack.SetActive (false);
			}
	}
	#endregion

	// ------------------------------------------------------------
	#region Standard methods
	void Start () {
		getClass = GetClass.self;
		}
	#endregion
	}

}
