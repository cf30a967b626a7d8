/*
 * Tracks up to four hearts that refill at one per 15 minutes, and shows them as blue or gray icons
 * with a minutes:seconds countdown. Start loads the heart count and the time the oldest missing
 * heart was lost from UserData, then catches up on any refills due while the game was closed.
 * Update then keeps counting down each frame. Each refill is written back to UserData at once. The
 * lost time moves forward by exactly 15 minutes per refill, so the next heart is timed from when
 * the last one was due rather than from now.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace goingOut
{
	public class HeartAreaManager : MonoBehaviour
	{
		GetClass getClass;

		public GameObject heartAreaFrame;
		public Text timeText;
		public Image heart_01;
		public Image heart_02;
		public Image heart_03;
		public Image heart_04;

		public Sprite heartSpriteOfBlue;
		public Sprite heartSpriteOfGray;

		/// <summary>
		/// Once true, Update does no work; nothing in this class sets it back to false.
		/// </summary>
		public bool isHeartMax;
		public int activeHeartNumber;
		/// <summary>
		/// Start of the current 15-minute refill; the next heart returns at this time plus 15
		/// minutes, measured against local DateTime.Now.
		/// </summary>
		DateTime firstLostTimeOfHeart;
		/// <summary>
		/// Frame height, read in Start. display_Frame and hide_Frame move the frame by this amount
		/// from wherever it is at that moment, so two display calls in a row move it down two
		/// heights.
		/// </summary>
		int sizeH_OfFrame;


		bool isTouchActive_MainScreen {
			get{ return getClass.eventManager.isTouchActive_MainScreen;}
			set{ getClass.eventManager.isTouchActive_MainScreen = value;}
		}
		bool isTouchActive_TextFrame {
			get{ return getClass.eventManager.isTouchActive_TextFrame;}
			set{ getClass.eventManager.isTouchActive_TextFrame = value;}
		}

		public void display_Frame ()
		{
			int hideY;
			// The target is one frame height below the current local position.
			hideY = (int)heartAreaFrame.GetComponent<RectTransform> ().localPosition.y - sizeH_OfFrame;

			iTween.MoveTo (heartAreaFrame, iTweenSupporter.timeHashY (hideY, true, 0.3f, 0.0f, iTween.EaseType.easeOutQuad));
		}

		public void hide_Frame ()
		{
			//今の位置を当時の記録
			int hideY;
			// The target is one frame height above the current position, undoing one display_Frame
			// move.
			hideY = (int)heartAreaFrame.GetComponent<RectTransform> ().localPosition.y + sizeH_OfFrame;

			iTween.MoveTo (heartAreaFrame, iTweenSupporter.timeHashY (hideY, true, 0.2f, 0.0f, iTween.EaseType.linear));
		}


		/// <summary>
		/// Hearts fill from the first icon. With 2 active, icons 1 and 2 are blue and icons 3 and 4
		/// are gray; 0 leaves all four gray.
		/// </summary>
		public void upDateHeartIcon ()
		{

			if (activeHeartNumber >= 1) {
				heart_01.sprite = heartSpriteOfBlue;
			} else {
				heart_01.sprite = heartSpriteOfGray;
			}

			if (activeHeartNumber >= 2) {
				heart_02.sprite = heartSpriteOfBlue;
			} else {
				heart_02.sprite = heartSpriteOfGray;
			}

			if (activeHeartNumber >= 3) {
				heart_03.sprite = heartSpriteOfBlue;
			} else {
				heart_03.sprite = heartSpriteOfGray;
			}

			if (activeHeartNumber >= 4) {
				heart_04.sprite = heartSpriteOfBlue;
			} else {
				heart_04.sprite = heartSpriteOfGray;
			}
		}


		void Start ()
		{

			sizeH_OfFrame = (int)heartAreaFrame.GetComponent<RectTransform> ().sizeDelta.y;

			//ハートは瞬時する処理。
			activeHeartNumber = UserData.activeBlueHeartNumber;
			firstLostTimeOfHeart = UserData.firstLostTimeOfBlueHeart;



			if (activeHeartNumber == 4) {
				isHeartMax = true;
			} else {

				// Refills every heart whose time passed while the game was closed. Example: 1
				// heart, first lost 40 minutes ago, becomes 2 hearts timed from 25 minutes ago,
				// then 3 timed from 10 minutes ago. The loop then stops with 5 minutes left on the
				// clock.
				bool isFinishLoop = false;
				TimeSpan limitTs = new TimeSpan (0, 15, 0);
				while (!isFinishLoop) {
					DateTime firstPlusLimit = firstLostTimeOfHeart + limitTs;
					TimeSpan timeOfRestoreHeart = firstPlusLimit - DateTime.Now;
					int s = (int)timeOfRestoreHeart.TotalSeconds;

					if (s <= 0) {
						//この時点でハートが回復していればハートを追加して、その次のタイミングを再調査
						activeHeartNumber++;
						UserData.activeBlueHeartNumber++;

						if (activeHeartNumber == 4) {
							//ここでMAXに！
							isHeartMax = true;
							isFinishLoop = true;
						} else {
							//次のハートの開始時間に設定
							firstLostTimeOfHeart = firstPlusLimit;
							UserData.firstLostTimeOfBlueHeart = firstPlusLimit;
						}

					} else {
						//この時点でハートが最大で無く、回復していなければ処理を終了
						isFinishLoop = true;
					}

				}
			}


			upDateHeartIcon ();
		}


		void Update ()
		{
			if (isHeartMax) {
				//何もしない
			} else {
				TimeSpan limitTs = new TimeSpan (0, 15, 0);
				DateTime firstPlusLimit = firstLostTimeOfHeart + limitTs;

				TimeSpan timeOfRestoreHeart = firstPlusLimit - DateTime.Now;


				//減らしている最中の処理。時間が来たらハートを追加して、タイマーをリセット＆アップデート
				int s = (int)timeOfRestoreHeart.TotalSeconds;


				string tsStr = string.Empty;
				// A heart comes back this frame: the count is raised, and the timer either stops
				// at 4 hearts or starts the next 15 minutes from the moment this heart was due.
				if (s <= 0) {
					//最後のハートが回復した処理
					//うるう秒的な感じで、次の１秒を飛ばしかけてしまうけどまぁーいっか
					tsStr = new TimeSpan (0, 0, 0).ToString ();

					activeHeartNumber++;
					UserData.activeBlueHeartNumber++;
					if (activeHeartNumber == 4) {
						//ここでMAXに！
						isHeartMax = true;

					} else {
						//次に移動
						firstLostTimeOfHeart = firstPlusLimit;
						UserData.firstLostTimeOfBlueHeart = firstPlusLimit;
					}

					upDateHeartIcon ();

				} else {
					tsStr = timeOfRestoreHeart.ToString ();
				}

				// For spans under a day, TimeSpan.ToString gives hh:mm:ss plus any fraction, so
				// the 5 characters from index 3 are mm:ss. The zero span prints as 00:00.
				timeText.text = tsStr.Substring (3, 5);//分:秒を表示

			} //isHeartMaxの処理
		}
	}
}
