/*
 * Sound effects set in the inspector for the fishing handlers.
 */
using UnityEngine;

namespace fishing {
	public class AudioList : MonoBehaviour {
		public AudioMaterial pikonSE01 = default;
		public AudioMaterial getItemSE01 = default;
		public AudioMaterial missSE02 = default;
	}
}
