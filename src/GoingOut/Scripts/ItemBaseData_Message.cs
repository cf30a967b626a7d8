/*
 * Holds a message row's list index, face icon, time, nickname, id, read label and shortened body
 * text.
 */
using UnityEngine;
using UnityEngine.UI;


namespace goingOut {
	public class ItemBaseData_Message : MonoBehaviour {
		public int index;
		public Image faceIconImage;
		public Text timeText;
		public Text nickNameText;
		public Text idText;
		public Text readText;
		public Text mainText;
		public RectTransform mainTextRectT;
		public GameObject mainTextPanel;
	}

}
