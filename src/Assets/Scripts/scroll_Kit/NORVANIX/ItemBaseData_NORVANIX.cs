/*
 * Holds the inspector references and per-card state (type index and unlock flag) that the scroll
 * lists fill in for each cloned item card.
 */
using UnityEngine;
using UnityEngine.UI;


namespace norvanix{
	public class ItemBaseData_NORVANIX : MonoBehaviour {


		public Image iconImage;
		public RawImage iconRawImage;
		public Text priceText;
		public Text chooseText;

		public GameObject lockCover;

		public RectTransform touchTriggerRectT;

		public int typeIndex;
		public bool isUnLock;

	}


}
