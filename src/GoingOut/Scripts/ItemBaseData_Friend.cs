/*
 * Holds a friend row's list index and the text fields for its nickname and id.
 */
using UnityEngine;
using UnityEngine.UI;


namespace goingOut {
	public class ItemBaseData_Friend : MonoBehaviour {
		public int index;
		public Text nickNameText;
		public Text idText;
	}

}
