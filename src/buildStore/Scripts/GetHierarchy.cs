/*
 * Collects scene references assigned in the inspector, so code can reach them without searching by
 * name. GetClass reads the manager and kit GameObjects listed first and calls GetComponent on
 * each. The field and menu objects are read directly through getHierarchy, as EventManager does
 * with the camera parent and the store pack.
 */
using UnityEngine;

namespace buildStore
{
	public class GetHierarchy : MonoBehaviour
	{

		public GameObject mainCamera;
		/// <summary>
		/// An unassigned slot stays null, and GetClass.Awake calls GetComponent on these objects
		/// without checks, so each manager and kit slot must be filled.
		/// </summary>
		public GameObject eventManagerObject;
		public GameObject getClassObject;
		public GameObject audioListObject;
		public GameObject storeDataObject;
		public GameObject menuManagerObject;
		public GameObject textFrameManagerObject;
		public GameObject touchingTimeCounterObject;
		public GameObject railOrderMakerObject;
		public GameObject storeRouteMakerObject;
		public GameObject tableSetManagerObject;
		public GameObject hallKitObject;
		public GameObject wallKitObject;
		public GameObject floorKitObject;
		public GameObject railKitObject;
		public GameObject decoKitObject;
		public GameObject charaKitObject;


		//Hierarchy Objects for Field
		public GameObject mainCameraParentObject;
		/// <summary>
		/// EventManager turns this pack to 45 degrees on y together with the camera parent, so the
		/// store and the camera keep the same angle.
		/// </summary>
		public GameObject storeObjectPack;
		public GameObject fieldDragCheckerObject;


		//Hierarchy Objects for Menu
		public GameObject mainPanel;//メニュー押すメインのパネル
		public GameObject mainMenuPack;//メニューのひとまとめ
		public GameObject subMenuPack;
		public GameObject subMenuFrame;//サブの大枠
		/// <summary>
		/// Each list category from here on has the same five slots: pack, panel, scrollbar,
		/// infinite scroll panel and infinite view. The rail, deco and chara groups add a sub menu.
		/// </summary>
		public GameObject hallListPack;
		public GameObject hallListPanel;
		public GameObject hallListScrollbar;
		public GameObject infiniteScrollPanel_Hall;
		public GameObject infiniteView_Hall;

		public GameObject wallListPack;
		public GameObject wallListPanel;
		public GameObject wallListScrollbar;
		public GameObject infiniteScrollPanel_Wall;
		public GameObject infiniteView_Wall;

		public GameObject floorListPack;
		public GameObject floorListPanel;
		public GameObject floorListScrollbar;
		public GameObject infiniteScrollPanel_Floor;
		public GameObject infiniteView_Floor;

		public GameObject railListPack;
		public GameObject railListPanel;
		public GameObject railListScrollbar;
		public GameObject infiniteScrollPanel_Rail;
		public GameObject infiniteView_Rail;
		public GameObject railSubMenu;

		public GameObject decoListPack;
		public GameObject decoListPanel;
		public GameObject decoListScrollbar;
		public GameObject infiniteScrollPanel_Deco;
		public GameObject infiniteView_Deco;
		public GameObject decoSubMenu;

		public GameObject charaListPack;
		public GameObject charaListPanel;
		public GameObject charaListScrollbar;
		public GameObject infiniteScrollPanel_Chara;
		public GameObject infiniteView_Chara;
		public GameObject charaSubMenu;
	

	}
}
