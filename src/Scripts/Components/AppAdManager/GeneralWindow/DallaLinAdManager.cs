/*
 * Shows a full-screen promotion window on every third online call, counting across sessions. A tap
 * on the image opens the store page for the running platform.
 */
using UnityEngine;
using System.Collections;

public class DallaLinAdManager : MonoBehaviour {

	[SerializeField] private GameObject adPack;
	[SerializeField] private GameObject backPanel;
	[SerializeField] private GameObject imageSP;

	[SerializeField] private AudioMaterial btnSE;

	string appStoreURL_Jigsaw_Penelope = "http://store.example/ios-sister-app";
	string googlePlayURL_Jigsaw_Penelope = "http://store.example/android-sister-app";

	public void showTheWindow () {

		if (CheckKit.isNetWork_Online) {
                        
			//まずユーザーデータ参照から

			int nowCount = PlayerPrefs.GetInt (UserData.KEY_DallaLinAdCount, 0);
			
			if (nowCount == 0) {

				nowCount = 2;
				StartCoroutine(showTheWindow_IE());
			
			} else {

				nowCount--;
			}

			PlayerPrefs.SetInt (UserData.KEY_DallaLinAdCount, nowCount);

		}
	}

	IEnumerator showTheWindow_IE () {

		adPack.SetActive (true);
		backPanel.SetActive (true);

		// The back panel starts fully transparent and fades to 200/255 opacity over 0.2 seconds.
		// The image appears only after that wait.
		ChangeObjectKit.alpha (backPanel, 0);

		imageSP.SetActive(false);

		FadeKit.AlphaTo (backPanel, 200.0f / 255.0f, 0.2f, 0, false);
		
		yield return new WaitForSeconds(0.2f);

		imageSP.SetActive (true);
	}


	IEnumerator hideTheWindow () {

		imageSP.SetActive (false);
		
		FadeKit.AlphaTo (backPanel, 0.0f, 0.2f, 0, false);
		
		// The wait is slightly longer than the 0.2-second fade, so the pack is deactivated only
		// after the panel is fully clear.
		yield return new WaitForSeconds(0.25f);
		
		adPack.SetActive (false);
	}

	public void touchDown_CLOSE () {

		Audio2dPlayerKit.playSE (btnSE);

		StartCoroutine(hideTheWindow());
	}

	public void touchDown_IMAGE () {

		//正しい情報でリンク先開く

		Debug.Log ("DallaLinAd : Touch the show btn");

		// On any other platform a tap does nothing beyond the first log.
		if (BodyInformation.isPlaying_iOS) {

			Debug.Log ("DallaLinAd : Access to iOS");

			Application.OpenURL (appStoreURL_Jigsaw_Penelope);
			
		} else if (BodyInformation.isPlaying_Android) {

			Debug.Log ("DallaLinAd : Access to And");

			Application.OpenURL (googlePlayURL_Jigsaw_Penelope);
			
		} 
	}

	void Awake () {

		adPack.SetActive (false);
	}
}
