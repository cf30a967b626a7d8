/*
 * Plays a rewarded movie from the window shown when there is no bait.
 */
using UnityEngine;

namespace fishing {
	public class MovieAdsManager : MonoBehaviour {
		GetClass getClass;

		//動画を見終わった後のお礼(エサの報酬はMaioManagerが渡す)
		public TextWindowParts thanksForWatchingParts;

		MaioManager maioManager {
			get => MaioManager.self;
		}

		//エサが無いウィンドウから動画を再生
		public void touchDown_Play() {
			// Plays only when the text window accepts touches and MaioManager reports an ad ready.
			// The no-bait window closes first, and the reward type is fishing bait.
			if (getClass.textWindowManager.isTouchActive && maioManager.isReadyTheAds()) {
				getClass.eventManager.noneBaitParts.touchDown_Close();
				maioManager.ShowTheMovieAds(MaioManager.RewardType.FishingBait);
			}
		}

		void Start() {
			getClass = GetClass.self;
		}
	}
}
