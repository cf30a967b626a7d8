/*
 * Holds a ranking row's index and its face icon, rank, nickname, id, shop, choose label and total
 * sales fields.
 */
using UnityEngine;
using UnityEngine.UI;


namespace goingOut {
	public class ItemBaseData_Rank : MonoBehaviour {
		public int index;
		public Image faceIconImage;
		public Text rankText;
		public Text nickNameText;
		public Text idText;
		public Text shopNameText;
		public Text chooseText;
		public Text totalSalesText;
	}

}
