/*
 * Holds inspector-assigned AudioMaterial slots for the store editor's sound effects, which
 * GetClass exposes as audioList.
 */
using UnityEngine;

namespace buildStore
{
	public class AudioList : MonoBehaviour {
	
		public AudioMaterial touchSE01;
		public AudioMaterial attachSE01;
		public AudioMaterial popDownSE01;
		public AudioMaterial popUpSE01;
		public AudioMaterial ngSE01;
		public AudioMaterial putSE01;
		public AudioMaterial rollSE01;
		public AudioMaterial removeSE01;
		public AudioMaterial pikonSE01;

	}
}
