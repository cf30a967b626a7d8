/*
 * Holds one dish on the lane: its id, food type and current rail index.
 */
using UnityEngine;
using System.Collections;

namespace otherShop {
	//レーンに乗せる料理(皿)のデータ
	public class FoodData : MonoBehaviour {
		public string id;
		public FoodStuffKit.FoodStuffType type;
		//今乗っているレーンのRailDataListのIndex
		public int nowIndexOfRailPointList;
	}
}
