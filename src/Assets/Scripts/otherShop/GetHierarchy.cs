/*
 * Holds Inspector-assigned references to scene objects so other scripts can reach them from one
 * place.
 */
using UnityEngine;
using UnityEngine.UI;

namespace otherShop
{
	/// <summary>
	/// Get hierarchy.
	/// 　このクラスは、楽に基本パーツをＧＥＴできるようにまとめたものです。
	/// 
	/// </summary>
	public class GetHierarchy : MonoBehaviour {
		/// <summary>
		/// GetClass reads the fields from eventManagerObject through charaKitObject and takes one
		/// component from each; mainCamera and getClassObject are not read there.
		/// </summary>
		public GameObject mainCamera;
		public GameObject eventManagerObject;
		public GameObject getClassObject;
		public GameObject audioListObject;
		public GameObject textFrameManagerObject;
		public GameObject loadingScreenPlayerObject;
		public GameObject fieldDragPlayerObject;
		public GameObject storeDataObject;
		public GameObject storeRouteMakerObject;
		public GameObject tableSetManagerObject;
		public GameObject foodRailManagerObject;
		public GameObject menuManagerObject;
		public GameObject adsBonusManagerObject;
		public GameObject hallKitObject;
		public GameObject wallKitObject;
		public GameObject floorKitObject;
		public GameObject railKitObject;
		public GameObject decoKitObject;
		public GameObject charaKitObject;


		/// <summary>
		/// UI and scene objects held for direct use rather than for a component lookup; GetClass
		/// does not read them.
		/// </summary>
		public GameObject mainCameraParentObject;
		public GameObject storeObjectPack;
		public GameObject subAreaFrame;
		public GameObject sa_DishNumber;
		public GameObject scalingPanel;
		public GameObject helpBtn;
		public GameObject backBtn;
		public GameObject putAwayEffectPack;
		public GameObject putAwayGauge;
		public GameObject profileTitlePack;
		public Image pt_faceIconImage;
		public Text pt_nickNameText;
		public Text pt_shopNameText;
	}
}
