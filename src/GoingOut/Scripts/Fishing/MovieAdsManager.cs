using UnityEngine;

namespace fishing {
	public class MovieAdsManager : MonoBehaviour {
		//動画を見終わった後のお礼(エサの報酬はMaioManagerが渡す)
		public TextWindowParts thanksForWatchingParts;
	}
}
