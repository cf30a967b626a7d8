using System;
using buildStore;
using EventTriggerSupporter;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// StoreEditor as its scene file holds it: the camera over the shop (EventManager turns its parent and the shop
/// by 45 degrees; a touch lands on a tile), the kits' parts and the field plane (layer 9) under storeObjectPack,
/// the menus, the six parts lists with their item template (each dragged by its ScrollRect), the long-press
/// gauge, and the text frame hidden.
/// EventManager's Start builds the shop, so it runs after the kits' and managers' Start (the scene's script order).
/// </summary>
public static partial class SceneSetups {
	public static void StoreEditor(GameObject root) {
		GetHierarchy h = root.GetComponent<GetHierarchy>();
		// made again, last, so that its Start comes after the others'; it also holds the drag player and the touch checker
		UnityEngine.Object.DestroyImmediate(h.eventManagerObject);
		h.eventManagerObject = new GameObject("eventManagerObject");
		h.eventManagerObject.AddComponent<buildStore.EventManager>();
		FieldDragPlayer drag = h.eventManagerObject.AddComponent<FieldDragPlayer>();
		h.eventManagerObject.AddComponent<ScreenTouchChecker>();

		// the camera, looking down on the shop
		under(h.mainCameraParentObject, h.mainCamera);
		h.mainCamera.transform.localPosition = new Vector3(0, 11, 0);
		h.mainCamera.transform.localRotation = Quaternion.Euler(62, 225, 0);
		drag.moveCameraObject = h.mainCameraParentObject;
		drag.mainCamera = h.mainCamera;

		// the shop: the field plane, the camera's limit checkers and each kit's parts
		h.storeObjectPack.SetActive(true);
		under(h.storeObjectPack, h.fieldDragCheckerObject).layer = 9;
		h.fieldDragCheckerObject.AddComponent<BoxCollider>().size = new Vector3(100, 0, 100);
		drag.rccObject_Left = checker(h.storeObjectPack, "rccObject_Left");
		drag.rccObject_Right = checker(h.storeObjectPack, "rccObject_Right");
		drag.rccObject_Upper = checker(h.storeObjectPack, "rccObject_Upper");
		drag.rccObject_Lower = checker(h.storeObjectPack, "rccObject_Lower");
		h.hallKitObject.GetComponent<HallKit>().ObjectsForAttachParts = child(h.storeObjectPack, "hallParts");
		h.wallKitObject.GetComponent<WallKit>().ObjectsForAttachParts = child(h.storeObjectPack, "wallParts");
		h.floorKitObject.GetComponent<FloorKit>().ObjectsForAttachParts = child(h.storeObjectPack, "floorParts");
		h.railKitObject.GetComponent<RailKit>().ObjectsForAttachParts = child(h.storeObjectPack, "railParts");
		h.decoKitObject.GetComponent<DecoKit>().ObjectsForAttachParts = child(h.storeObjectPack, "decoParts");
		h.charaKitObject.GetComponent<CharaKit>().ObjectsForAttachParts = child(h.storeObjectPack, "charaParts");

		// the menus and the parts lists (each list opens from below with its item template)
		h.mainMenuPack.SetActive(true);
		under(h.subMenuPack, h.subMenuFrame).GetComponent<RectTransform>().sizeDelta = new Vector2(200, 600);
		list(h.hallListPack, h.hallListPanel, h.hallListScrollbar, h.infiniteScrollPanel_Hall, h.infiniteView_Hall, typeof(InfinityHallScroll_SE));
		list(h.wallListPack, h.wallListPanel, h.wallListScrollbar, h.infiniteScrollPanel_Wall, h.infiniteView_Wall, typeof(InfinityWallScroll_SE));
		list(h.floorListPack, h.floorListPanel, h.floorListScrollbar, h.infiniteScrollPanel_Floor, h.infiniteView_Floor, typeof(InfinityFloorScroll_SE));
		list(h.railListPack, h.railListPanel, h.railListScrollbar, h.infiniteScrollPanel_Rail, h.infiniteView_Rail, typeof(InfinityRailScroll_SE));
		list(h.decoListPack, h.decoListPanel, h.decoListScrollbar, h.infiniteScrollPanel_Deco, h.infiniteView_Deco, typeof(InfinityDecoScroll_SE));
		list(h.charaListPack, h.charaListPanel, h.charaListScrollbar, h.infiniteScrollPanel_Chara, h.infiniteView_Chara, typeof(InfinityCharaScroll_SE));
		h.railSubMenu.SetActive(false);
		h.decoSubMenu.SetActive(false);
		h.charaSubMenu.SetActive(false);

		// the long-press gauge (a prefab: a frame and its gauge image)
		Resources.RegisterPrefab("Prehab/TouchingTimeGauge", go => {
			go.AddComponent<Image>();
			child(go, "gauge").AddComponent<Image>();
		});
		TouchingTimeCounter counter = h.touchingTimeCounterObject.GetComponent<TouchingTimeCounter>();
		counter.effectPrehab = Resources.Load<GameObject>("Prehab/TouchingTimeGauge");
		counter.mainPanel = h.mainPanel;

		// the text frame and its black back are hidden until a pack is shown
		TextFrameManager tf = h.textFrameManagerObject.GetComponent<TextFrameManager>();
		tf.textFrame_L = child(h.textFrameManagerObject, "textFrame_L");
		tf.textFrame_L.AddComponent<Image>();
		tf.textFrame_L.SetActive(false);
		tf.blackBackPanelForTF = child(h.textFrameManagerObject, "blackBackPanelForTF");
		tf.blackBackPanelForTF.AddComponent<Image>();
		tf.blackBackPanelForTF.SetActive(false);
	}



	/// <summary>A parts list: shown (its panel at y -95 or -102 in the pack), a band across the bottom of the screen
	/// (y 50-150) that its ScrollRect drags sideways, the items 100 wide from x 50.</summary>
	static void list(GameObject pack, GameObject panel, GameObject scrollbar, GameObject scrollPanel, GameObject view, Type scroll) {
		pack.transform.localPosition = new Vector3(0, 195, 0);
		under(pack, panel);
		under(panel, scrollbar).AddComponent<Scrollbar>();
		ScrollRect sr = under(panel, scrollPanel).AddComponent<ScrollRect>();
		scrollPanel.transform.localPosition = new Vector3(320, 0, 0);
		scrollPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(640, 100);
		sr.content = under(scrollPanel, view).GetComponent<RectTransform>();
		sr.vertical = false;
		view.transform.localPosition = new Vector3(-270, 0, 0);
		GameObject item = child(view, "itemBase");
		item.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
		ItemBaseData_SE data = item.AddComponent<ItemBaseData_SE>();
		data.triggerObject = child(item, "triggerObject");
		data.dragEvent = data.triggerObject.AddComponent<DragEvent>();
		data.dragEvent.targetRectT = data.triggerObject.GetComponent<RectTransform>();
		scroll.GetField("itemBase").SetValue(view.AddComponent(scroll), item);
	}
}
