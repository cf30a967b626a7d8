/*
 * Slides a side menu out and back with iTween, and steps an orthographic camera's size by 0.5
 * between sizeMin and sizeMax, animating each change over changingTime. One isActive flag gates
 * both the slide toggle and the zoom buttons. It is cleared during a slide, so taps are ignored
 * until the tween ends. Start must run first, since it resolves the Camera and sets nowSize from
 * the camera or from UserData. Each zoom change stops any running animation before starting a new
 * one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// ボタンを横にパカっとスライドし左にあるボタン３つでカメラを拡大・縮小できるやつ
/// </summary>
public class ChangeScalingManu : MonoBehaviour
{
	// 定数
	public enum ScaleSizeMode {NotSave, Saving};	// カメラの拡大率を保存するかどうかのモード
	
	
	// 外部ファイルから参照
	public bool isActive;							// カメラの拡大縮小に対するタッチをはじくフラグ
	public GameObject changeScaleObject;			// このボタンたちを格納するオブジェクト
	public GameObject mainCamera;					// カメラたち
	
	
	// inspectorから割当
	public AudioMaterial popUpSE_Mtr;				// メニューを出すＳＥ
	public AudioMaterial popDownSE_Mtr;				// メニューを収納するＳＥ
	public AudioMaterial touchSE_Mtr;				// 拡大縮小タッチ音	
	public AudioMaterial ngSE_Mtr;					// エラーＳＥ
	
	public float sizeMax;							// カメラサイズの最大値
	public float sizeMin;							// カメラサイズの最小値
	
	public ChangeScalingManu.ScaleSizeMode scaleMode;	// セーブするかせんか
	
	
	// その他
	private Camera mainCameraC;
	private bool isDisplayed;						// ボタンたちが表示されているかどうか
	private float firstPosition_x;					// 収納時のｘ軸の座標
	private Sprite displayManuSprite;				// メニューを出したときのスプライト
	private Sprite hideManuSprite;					// メニューを収納したときのスプライト
	private float nowSize = 4;						// 現在カメラに設定しているサイズ
	private float changingTime = 0.15f;				// カメラのサイズを変更にかける時間
	private IEnumerator changeSize_IE_SAVE;			// カメラのサイズを変更するIEnumeratorの変数化
	private bool isPlayingIE;						// カメラのサイズの変更をしているかどうか
	
	
	
	
	
	
	// サイドにあるボタンが押されたときに呼び出される関数
	public void touchSideButton()
	{
		if(isActive)
		{
			// Cleared for the slide's duration so repeated taps and zoom taps cannot start
			// overlapping tweens; afterActiveON restores it.
			isActive = false;
			
			if(! isDisplayed)
			{
				// メニューを出す処理
				isDisplayed = true;
				
				Audio2dPlayerKit.playSE(popUpSE_Mtr);
				
				this.gameObject.GetComponent<Image>().sprite = displayManuSprite;
				// Recorded only when opening, so closing returns the menu to the x it had before
				// it slid out by 90.
				firstPosition_x = this.gameObject.transform.localPosition.x;
				iTween.MoveTo(this.gameObject, iTweenSupporter.timeHashX(firstPosition_x + 90, true, 0.5f, 0f, iTween.EaseType.easeOutCubic));
				
				StartCoroutine(afterActiveON(0.5f));
			}
			else
			{
				// メニューを収納する
				isDisplayed = false;
				
				Audio2dPlayerKit.playSE(popDownSE_Mtr);
				
				this.gameObject.GetComponent<Image>().sprite = hideManuSprite;
				iTween.MoveTo(this.gameObject, iTweenSupporter.timeHashX(firstPosition_x, true, 0.3f, 0f, iTween.EaseType.easeOutQuad));
				
				StartCoroutine(afterActiveON(0.3f));
			}
		}
	}
	
	
	// iTweenで動いてる時間の分だけすこし遅れてアクティブになる
	private IEnumerator afterActiveON(float delay)
	{
		// The extra 0.01 s lets the tween of the same length finish before input is accepted
		// again.
		yield return new WaitForSeconds( delay + 0.01f );
		isActive = true;
	}
	
	
	
	
	
	// 拡大ボタンを押したときに呼び出される関数
	public void touchToBigButton()
	{
		if(isActive)
		{
			// A smaller orthographic size shows less of the scene, so this zooms in; e.g. with
			// sizeMin 3, nowSize 3.5 becomes 3.0, but from 3.0 the result 2.5 is below sizeMin and
			// only the error sound plays.
			float nowP = nowSize - 0.5f;
			
			if(nowP < sizeMin)
			{
				Audio2dPlayerKit.playSE(ngSE_Mtr);
			}
			else
			{
				Audio2dPlayerKit.playSE(touchSE_Mtr);
				nowSize = nowP;
				// Stops the previous animation so only one coroutine writes orthographicSize at a
				// time.
				if(isPlayingIE){StopCoroutine(changeSize_IE_SAVE);}
				changeSize_IE_SAVE = changeSize_IE();
				StartCoroutine(changeSize_IE_SAVE);
			}
		}
	}
	
	
	
	// 縮小ボタンを押したときに呼び出される関数
	public void touchToSmallButton()
	{
		if(isActive)
		{
			// Zooms out by 0.5; a result above sizeMax is refused with the error sound and nowSize
			// stays unchanged.
			float nowP = nowSize + 0.5f;
			
			if(nowP > sizeMax)
			{
				Audio2dPlayerKit.playSE(ngSE_Mtr);
			}
			else
			{
				Audio2dPlayerKit.playSE(touchSE_Mtr);
				nowSize = nowP;
				if(isPlayingIE){StopCoroutine(changeSize_IE_SAVE);}
				changeSize_IE_SAVE = changeSize_IE();
				StartCoroutine(changeSize_IE_SAVE);
			}
		}
	}
	
	
	
	private IEnumerator changeSize_IE()
	{
		isPlayingIE = true;
		
		if(scaleMode == ChangeScalingManu.ScaleSizeMode.Saving)
		{
			// The target is stored as soon as the animation starts, so the saved value is the
			// target even if the animation is stopped early.
			UserData.scaleSizeOfCamera = nowSize;
		}
		
		float nowP = mainCameraC.orthographicSize;
		bool isIncrease = false;
		
		if(nowSize > nowP){isIncrease = true;}
		
		bool isLoop = true;
		// Rate per second that covers the whole gap in changingTime; e.g. going from 4 to 3.5
		// gives -0.5 / 0.15 ≈ -3.33, about 0.056 per frame at 60 fps.
		float secondP = (nowSize - nowP) / changingTime;
		
		
		float playedTime = 0f;
		
		
		while(isLoop)
		{
			mainCameraC.orthographicSize = secondP * Time.deltaTime + mainCameraC.orthographicSize;
			
			playedTime = playedTime + Time.deltaTime;
			// The loop ends once changingTime has elapsed or the size passes the target in its
			// direction of travel.
			if(playedTime > changingTime)
			{
				isLoop = false;
			}
			else
			{
				if(isIncrease)
				{
					if(mainCameraC.orthographicSize > nowSize){isLoop = false;}
				}
				else
				{
					if(mainCameraC.orthographicSize < nowSize){isLoop = false;}
				}
			}
			
			// Snaps to the exact target so the accumulated frame steps never leave the size over-
			// or undershot.
			if(! isLoop){mainCameraC.orthographicSize = nowSize;}
			
			yield return null;
		}
		isPlayingIE = false;
	}
	
	
	
	void Start()
	{
		displayManuSprite = GetResourcesKit.multiSprite("Store", "ManuIconPack03_268x100px", "02");
		hideManuSprite = GetResourcesKit.multiSprite("Store", "ManuIconPack03_268x100px", "01");
		
		mainCameraC = mainCamera.GetComponent<Camera>();
		
		if(scaleMode == ScaleSizeMode.NotSave)
		{
			// NotSave keeps whatever size the camera already has as the starting point; Saving
			// restores the stored size and applies it to the camera.
			nowSize = mainCameraC.orthographicSize;
		}
		else
		{
			nowSize = UserData.scaleSizeOfCamera;
			mainCameraC.orthographicSize = nowSize;
		}
		
	}
	
	
}
