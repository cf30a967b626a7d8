/*
 * Holds a visit row's index and text fields for nickname, id, time and the choose label.
 */
using UnityEngine;
using UnityEngine.UI;


namespace goingOut {
	public class ItemBaseData_Visit : MonoBehaviour {
		public int index;
		public Text nickNameText;
		public Text idText;
		public Text timeText;
		public Text chooseText;
	}

}
