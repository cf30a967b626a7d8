/*
 * Holds the sound-effect assets, assigned in the inspector, that other scripts play by field.
 */
using UnityEngine;



namespace mainmenu{
	public class AudioList : MonoBehaviour {
		public  AudioMaterial pikonSE01;//ピコーン
		public  AudioMaterial getGoldCoinSE01;
		public  AudioMaterial diamondSE01;
		public  AudioMaterial stampSE01;
		public  AudioMaterial noteSE01;



}
}
