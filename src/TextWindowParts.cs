/*
 * Button handlers for one window in a chain: back and next hide this window, play the manager's
 * button sound, wait 0.1 seconds and show the linked window, while close hides both the window and
 * the backing panel. Every handler does nothing while the manager's isTouchActive flag is false.
 */
using UnityEngine;
using System.Collections;

public class TextWindowParts : MonoBehaviour {
	
	public TextWindowManager textWindowManager;
	public GameObject windowPack;
	
	public TextWindowParts backToWindowParts, nextToWindowParts;
	
	//戻るボタン用イベント
	public void touchDown_Back() {
		if(textWindowManager.isTouchActive) {
			StartCoroutine(changeToNextWindow_IE(backToWindowParts));
		}
	}

	//次のボタン用イベント
	public void touchDown_Next() {
		if(textWindowManager.isTouchActive) {
			StartCoroutine(changeToNextWindow_IE(nextToWindowParts));
		}
	}
	
	//閉じるボタン用イベント
	public void touchDown_Close() {
		if(textWindowManager.isTouchActive) {
			//SE再生
			Audio2dPlayerKit.playSE(textWindowManager.buttonSeMtr);
			
			//ウィンドウを閉じる
			windowPack.SetActive(false);
			textWindowManager.blackBackPanel.SetActive(false);
		}
	}
	
	//選択したウィンドウに遷移
	public IEnumerator changeToNextWindow_IE(TextWindowParts nextWindowParts) {
		//タッチを無効化
		textWindowManager.isTouchActive = false;
		
		//SE再生
		Audio2dPlayerKit.playSE(textWindowManager.buttonSeMtr);
		
		//今のウィンドウを閉じる
		windowPack.SetActive(false);
		
		//指定のウィンドウを開く
		yield return new WaitForSeconds(0.1f);
		// Touch stays off for these 0.1 seconds, so a second tap cannot start another switch.
		nextWindowParts.windowPack.SetActive(true);
		
		//タッチを有効化
		textWindowManager.isTouchActive = true;
	}
	
}
