/*
 * Handles fishing-scene input: the bait prompts, spending one bait to try again, and going back to
 * the main menu. Its touch flag is the static ActiveManager flag, so every handler reading it
 * shares one lock. Start opens that lock.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace fishing {
	public class EventManager : MonoBehaviour {
		GetClass getClass;

		public bool isTouchActive_MainScreen {
			get => ActiveManager.isTouchActive_MainPanel;
			set => ActiveManager.isTouchActive_MainPanel = value;
		}

		[SerializeField] GameObject backToMainMenuBtn = default;

		//もう一回、エサを使うか聞く / エサが無い
		public TextWindowParts askUseBaitParts;
		public TextWindowParts noneBaitParts;
		[SerializeField] Text stockTextOfAskUseBaitParts = default;

		public void show_BackToMainMenuBtn() {
			backToMainMenuBtn.SetActive(true);
		}

		/// <summary>
		/// Reads the bait count fresh from UserData on each call.
		/// </summary>
		public void updateStockTextOfAskUseBaitParts() {
			stockTextOfAskUseBaitParts.text = UserData.fishingBaitStock.ToString();
		}

		//エサを1つ使って、もう一回
		public void touchDown_YesOfAskUseBaitParts() {
			// Guarded by the text window's own touch flag rather than the main-screen flag. One
			// bait is taken before the window closes.
			if (getClass.textWindowManager.isTouchActive) {
				UserData.fishingBaitStock -= 1;
				askUseBaitParts.touchDown_Close();
			}
		}

		public void touchDown_BackToMainMenuBtn() {
			if (isTouchActive_MainScreen) {
				isTouchActive_MainScreen = false;
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine(changeSceneToMainMenu_IE());
			}
		}

		/// <summary>
		/// Waits 0.2 s, starts the BGM fade-out, queues the title BGM through SceneFadeChanger, and
		/// then starts the scene change to the main menu.
		/// </summary>
		IEnumerator changeSceneToMainMenu_IE() {
			yield return new WaitForSeconds(0.2f);
			Audio2dPlayerKit.fadeOutBGM(0.4f, 0);
			SceneFadeChanger.playBGM_AfterDisplay(
				"TitleBGM_Dova_Porisupikaderi", 0.4f, 1.0f
			);
			SceneFadeChanger.start(SceneName.mainMenu, 0.5f, 0.5f);
		}

		void Start() {
			getClass = GetClass.self;
			isTouchActive_MainScreen = true;
		}
	}
}
