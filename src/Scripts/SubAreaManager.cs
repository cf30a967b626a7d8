/*
 * Shows the ranking, diamond and gold medal counts from UserData in three Text fields, and slides
 * the frame object up or down by its own height. Start records that height and fills the texts.
 * display_Frame moves the frame down and hide_Frame moves it up, each measured from the frame's
 * current position.
 */
using UnityEngine;

using UnityEngine.UI;

public class SubAreaManager : MonoBehaviour {

	public GameObject frame;
	private int frameSize_h;


	public Text rankingText;
	public Text stockDiamondText;
	public Text stockGoldMedalText;

	// ============================================================
	// ============================================================
	
	public void upDateAllText () {
		upDateTextOfRanking ();
		upDateTextOfDiamond ();
		upDateTextOfGoldMedal ();
	}
	
	public void upDateTextOfRanking () {
		// Checked in order: offline shows OFFLINE; no NCMB ID, or a rank of 0 meaning no rank yet,
		// shows dashes; otherwise the number is shown.
		if (CheckKit.isNetWork_Online == false) {
			rankingText.text = "OFFLINE";
		} else if (UserData.isHaveID_OfNCMB == false) {
			rankingText.text = "---";
		} else {
			int tmpRankingNumber = UserData.myRankingNumber;
			if (tmpRankingNumber == 0) {
				rankingText.text = "---";
			} else {
				rankingText.text = UserData.myRankingNumber.ToString ();
			}
		}
	}
	
	public void upDateTextOfDiamond () {
		stockDiamondText.text = UserData.diamondStock.ToString ();
	}
	
	public void upDateTextOfGoldMedal () {
		stockGoldMedalText.text = UserData.goldMedalStock.ToString ();
	}

	public void display_Frame () {
		// The move starts from wherever the frame is now, cast to int. Calling display twice, or
		// during a running tween, moves it past the intended spot.
		int tmpPositionY = (int)frame.GetComponent <RectTransform> ().localPosition.y;
		iTween.MoveTo (frame, iTweenSupporter.timeHashY 
			(tmpPositionY - frameSize_h, true, 0.2f, 0f, iTween.EaseType.easeOutQuad));
	}

	public void hide_Frame () {
		int tmpPositionY = (int)frame.GetComponent <RectTransform> ().localPosition.y;
		iTween.MoveTo (frame, iTweenSupporter.timeHashY 
			(tmpPositionY + frameSize_h, true, 0.15f, 0f, iTween.EaseType.linear));
	}

	// ============================================================
	// ============================================================

	void Start () {
		// frameSize_h stays 0 until Start runs, so display_Frame or hide_Frame called before then
		// moves nothing.
		frameSize_h = (int)frame.GetComponent <RectTransform> ().sizeDelta.y;

		upDateAllText ();
	}
}
