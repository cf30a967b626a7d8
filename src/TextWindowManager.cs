/*
 * Shows message windows over a black backing panel and holds the isTouchActive flag that
 * TextWindowParts buttons check. The delayed overload clears the flag and shows the panel at once.
 * A coroutine then shows the window after the delay and sets the flag again, so button taps during
 * the wait are ignored.
 */
using UnityEngine;
using System.Collections;

public class TextWindowManager : MonoBehaviour {
	
	//タッチ可能か
	public bool isTouchActive = true;
	
	//再生するボタン用のSE
	public AudioMaterial buttonSeMtr;
	
	//ブラックアウトフィルター用オブジェクト
	public GameObject blackBackPanel;
	
	//表示させたいウィンドウのパーツへのリンク
	public TextWindowParts targetFirstWindowParts_01;
	public TextWindowParts targetFirstWindowParts_02, targetFirstWindowParts_03, targetFirstWindowParts_04, targetFirstWindowParts_05, targetFirstWindowParts_06, targetFirstWindowParts_07, targetFirstWindowParts_08, targetFirstWindowParts_09, targetFirstWindowParts_10;
	
	//任意のメッセージウィンドウを表示
	public void openTheWindow(TextWindowParts targetFirstWindowParts) {
		//背景フィルター表示
		blackBackPanel.SetActive(true);
		
		//ウィンドウ表示
		targetFirstWindowParts.windowPack.SetActive(true);
		
		//タッチを有効化
		isTouchActive = true;
	}
	
	//任意のメッセージウィンドウを表示：遅延設定可
	public void openTheWindow(TextWindowParts targetFirstWindowParts, float delay) {
		//タッチを無効化
		isTouchActive = false;
		
		//背景フィルター表示
		blackBackPanel.SetActive(true);
		
		StartCoroutine(openTheWindow_IE(targetFirstWindowParts, delay));
	}
	
	public IEnumerator openTheWindow_IE(TextWindowParts targetFirstWindowParts, float delay) {
		// With delay 0.5 the window appears about half a second later; even a delay of 0 waits at
		// least one frame.
		yield return new WaitForSeconds(delay);
		
		//ウィンドウ表示
		targetFirstWindowParts.windowPack.SetActive(true);
		
		//タッチを有効化
		isTouchActive = true;
	}
	
	//SEを再生してメッセージウィンドウを表示
	public void openTheWindowWithSE(TextWindowParts targetFirstWindowParts) {
		//SEを再生
		Audio2dPlayerKit.playSE(buttonSeMtr);
		
		//表示
		openTheWindow(targetFirstWindowParts);
	}
}
