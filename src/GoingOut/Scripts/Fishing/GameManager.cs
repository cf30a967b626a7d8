/*
 * Shared fishing state: the character object for the landing scene and the gauge value.
 */
using UnityEngine;

namespace fishing {
	public class GameManager : MonoBehaviour {
		//釣りあげる場面のジャッキー
		public GameObject jackieObj_2nd;

		//釣りで溜めたゲージ(0..1)、これがそのまま獲れる確率になる
		public float gotGaugePoint;
	}
}
