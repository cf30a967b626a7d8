/*
 * Tracks a press-and-hold by one finger: start spawns a gauge prefab under mainPanel at the
 * finger, and a coroutine moves it with the finger and fills its child Image over countTime
 * seconds. Holding until full sets Completion; lifting, moving more than 25 local units on either
 * axis, or stop returns Standby. The gauge is destroyed when the check ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TouchingTimeCounter : MonoBehaviour {
	
	public enum Status {
		Standby,	//待機
		Checking,	//チェック中
		Completion,	//完了
	}
	
	//１回のカウントにかかる時間
	public float countTime = 2.0f;
	
	//制御用のオブジェクトプレハブを格納する
	public GameObject effectPrehab;
	public GameObject mainPanel;
	
	//生成されたオブジェクト
	private GameObject makedObject;
	
	//現在の状態
	public Status nowStatus = Status.Standby;
	
	//タッチし続けている時間のカウント用
	private float nowCount;
	
	//チェック用のタッチID
	private int touchID_;
	
	
	
	//チェック開始
	public void start(int touchID) {
		nowStatus = Status.Checking;
		touchID_ = touchID;
		// The enumerator is kept so stop can halt this exact coroutine.
		checkingTouch_IE_SAVE = checkingTouch_IE();
		StartCoroutine(checkingTouch_IE_SAVE);
	}
	
	//チェック停止
	public void stop() {
		StopCoroutine(checkingTouch_IE_SAVE);
		Destroy(makedObject);
		makedObject = null;
		nowStatus = Status.Standby;
	}
	
	//チェック用処理
	private IEnumerator checkingTouch_IE_SAVE;
	private IEnumerator checkingTouch_IE() {
		//1.カウントを初期化
		nowCount = 0.0f;
		
		//2.タッチセンサー＆カウンターオブジェクトの生成
		makedObject = MakeKit.cloneObject(effectPrehab, mainPanel, false);
		RectTransform makedObjectRectT = makedObject.GetComponent<RectTransform>();
		
		GameObject gaugeObject = null;
		// The loop keeps the last child, so the gauge Image must be the prefab's last child.
		foreach(Transform childTrans in makedObject.transform) {
			gaugeObject = childTrans.gameObject;
		}
		Image gaugeImage = gaugeObject.GetComponent<Image>();
		gaugeImage.fillAmount = 0.0f;
		
		makedObjectRectT.position = ScreenTouchChecker.getTouchPositionFromID(touchID_);
		Vector3 firstTouchVec3 = makedObjectRectT.localPosition;
		
		//3.指定指IDのドラッグダウンをチェック
		yield return null;
		
		while(ScreenTouchChecker.isDragging(touchID_) && nowStatus == Status.Checking) {
			makedObjectRectT.position = ScreenTouchChecker.getTouchPositionFromID(touchID_);
			Vector3 nowTouchVec3 = makedObjectRectT.localPosition;
			
			nowCount += Time.deltaTime;
			
			// With countTime 2 and 0.5 seconds held, fill is 0.25; clamping lets the equality test
			// below hit exactly 1.
			float gaugeCount = nowCount / countTime;
			if(gaugeCount > 1.0f) gaugeCount = 1.0f;
			gaugeImage.fillAmount = gaugeCount;
			
			if(gaugeCount == 1.0f) {
				nowStatus = Status.Completion;
			} else {
				float xDist = firstTouchVec3.x - nowTouchVec3.x;
				float yDist = firstTouchVec3.y - nowTouchVec3.y;
				if(xDist > 25.0f || xDist < -25.0f || yDist > 25.0f || yDist < -25.0f) {
					// Setting Standby ends the loop on its next check.
					nowStatus = Status.Standby;
				}
			}
			yield return null;
		}
		
		//4.指定IDのドラッグダウンが解除される場合
		//5.カウントが１以上になったら完了でクリア
		if(nowStatus != Status.Completion) {
			nowStatus = Status.Standby;
		}
		
		//後片付け
		Destroy(gaugeObject);
		Destroy(makedObject);
		makedObject = null;
	}
}
