/*
 * Opens a medium banner ad window while the device is online. A forced call always shows it.
 * Otherwise a static counter, shared by every instance, shows the window on the first call and
 * then on every other call. Closing the window hides the banner and prepares the next one.
 */
using UnityEngine;

public class MediumAdsDisplayer : MonoBehaviour {

	public GameObject windowPack;
	/// <summary>
	/// Calls skipped after each unforced showing; with 1 the pattern runs show, skip, show.
	/// </summary>
	private static int countOfSkip = 1;
	static int nowCount;

	[SerializeField] private AudioMaterial btnSE;

	GoogleMobileAdsManager gmaMng{
		get{
			return GoogleMobileAdsManager.self;
		}
	}

	public void show (bool isForced) {
		
		if (CheckKit.isNetWork_Online) {
			

			bool nowShow = false;

			if (isForced) {
				
				nowShow = true;

			} else if (nowCount == 0) {
				

				nowCount = countOfSkip;
				nowShow = true;


			} else {

				
				nowCount--;

			}



			if (nowShow) {
			
				windowPack.SetActive(true);
			
				gmaMng.display_Medium_320x250();
			
			}
		}
	}

	

	/// <summary>
	/// The banner is hidden and its next load started in that order, after the window closes.
	/// </summary>
	public void touchDown_Close () {

		Audio2dPlayerKit.playSE(btnSE);

		windowPack.SetActive(false);

		gmaMng.hide_Medium_320x250 (true);
		gmaMng.startReady_Medium_320x250 ();
	}

}
