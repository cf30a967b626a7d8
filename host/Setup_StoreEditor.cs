using System;
using buildStore;
using EventTriggerSupporter;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// StoreEditor as its scene file holds it: the camera over the shop (EventManager turns its parent and the shop
/// by 45 degrees; a touch lands on a tile), the kits' parts and the field plane (layer 9) under storeObjectPack,
/// the menus, the six parts lists with their item template, the long-press gauge, and the text frame hidden.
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
		under(h.mainCamera, h.mainCameraParentObject);
		h.mainCamera.transform.localPosition = new Vector3(0, 11, 0);
		h.mainCamera.transform.localRotation = Quaternion.Euler(62, 225, 0);
		drag.moveCameraObject = h.mainCameraParentObject;
		drag.mainCamera = h.mainCamera;

		// the shop: the field plane, the camera's limit checkers and each kit's parts
		h.storeObjectPack.SetActive(true);
		under(h.fieldDragCheckerObject, h.storeObjectPack).layer = 9;
		h.fieldDragCheckerObject.AddComponent<BoxCollider>().size = new Vector3(100, 0, 100);
		drag.rccObject_Left = checker("rccObject_Left", h.storeObjectPack);
		drag.rccObject_Right = checker("rccObject_Right", h.storeObjectPack);
		drag.rccObject_Upper = checker("rccObject_Upper", h.storeObjectPack);
		drag.rccObject_Lower = checker("rccObject_Lower", h.storeObjectPack);
		h.hallKitObject.GetComponent<HallKit>().ObjectsForAttachParts = under(new GameObject("hallParts"), h.storeObjectPack);
		h.wallKitObject.GetComponent<WallKit>().ObjectsForAttachParts = under(new GameObject("wallParts"), h.storeObjectPack);
		h.floorKitObject.GetComponent<FloorKit>().ObjectsForAttachParts = under(new GameObject("floorParts"), h.storeObjectPack);
		h.railKitObject.GetComponent<RailKit>().ObjectsForAttachParts = under(new GameObject("railParts"), h.storeObjectPack);
		h.decoKitObject.GetComponent<DecoKit>().ObjectsForAttachParts = under(new GameObject("decoParts"), h.storeObjectPack);
		h.charaKitObject.GetComponent<CharaKit>().ObjectsForAttachParts = under(new GameObject("charaParts"), h.storeObjectPack);

		// the menus and the parts lists (each list opens from below with its item template)
		h.mainMenuPack.SetActive(true);
		under(h.subMenuFrame, h.subMenuPack).GetComponent<RectTransform>().sizeDelta = new Vector2(200, 600);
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
			under(new GameObject("gauge"), go).AddComponent<Image>();
		});
		TouchingTimeCounter counter = h.touchingTimeCounterObject.GetComponent<TouchingTimeCounter>();
		counter.effectPrehab = Resources.Load<GameObject>("Prehab/TouchingTimeGauge");
		counter.mainPanel = h.mainPanel;

		// the text frame and its black back are hidden until a pack is shown
		TextFrameManager tf = h.textFrameManagerObject.GetComponent<TextFrameManager>();
		tf.textFrame_L = under(new GameObject("textFrame_L"), h.textFrameManagerObject);
		tf.textFrame_L.AddComponent<Image>();
		tf.textFrame_L.SetActive(false);
		tf.blackBackPanelForTF = under(new GameObject("blackBackPanelForTF"), h.textFrameManagerObject);
		tf.blackBackPanelForTF.AddComponent<Image>();
		tf.blackBackPanelForTF.SetActive(false);
	}

	static GameObject under(GameObject go, GameObject parent) {
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	static GameObject checker(string name, GameObject parent) {
		GameObject go = under(new GameObject(name), parent);
		go.AddComponent<ReflectedCameraChecker>();
		return go;
	}

	static void list(GameObject pack, GameObject panel, GameObject scrollbar, GameObject scrollPanel, GameObject view, Type scroll) {
		under(panel, pack);
		under(scrollbar, panel).AddComponent<Scrollbar>();
		under(scrollPanel, panel).AddComponent<ScrollRect>();
		under(view, scrollPanel);
		GameObject item = under(new GameObject("itemBase"), view);
		item.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
		ItemBaseData_SE data = item.AddComponent<ItemBaseData_SE>();
		data.triggerObject = under(new GameObject("triggerObject"), item);
		data.dragEvent = data.triggerObject.AddComponent<DragEvent>();
		data.dragEvent.targetRectT = data.triggerObject.GetComponent<RectTransform>();
		scroll.GetField("itemBase").SetValue(view.AddComponent(scroll), item);
	}
}
