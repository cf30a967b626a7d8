/*
 * Inspector references to the fishing scene's camera, main panel and manager objects; GetClass
 * fetches components from them.
 */
using UnityEngine;

namespace fishing {
	public class GetHierarchy : MonoBehaviour {

		public GameObject mainCamera = default;
		public GameObject mainPanel = default;

		public GameObject eventManagerObject = default;
		public GameObject getClassObject = default;
		public GameObject audioListObject = default;

		public GameObject openingManagerObject = default;
		public GameObject gameManagerObject = default;
	}
}
