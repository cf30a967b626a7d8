using System.Reflection;
using buildStore;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// OtherShop as its scene file holds it: StoreData in otherStore mode, the kits building the visited shop
/// (BuildStore) under the store pack, the touch checker, the camera looking down at the shop from the
/// camera parent that EventManager places, the rail's food pack and the dish prefab, the opening's banner;
/// the menu's, the ad bonus's and the cleared shop's widgets inside the packs that open them.
/// </summary>
public static partial class SceneSetups {
	public static void OtherShop(GameObject root) {
		otherShop.GetHierarchy h = root.GetComponent<otherShop.GetHierarchy>();
		root.AddComponent<ScreenTouchChecker>();
		h.storeDataObject.GetComponent<StoreData>().nowMode = StoreData.Mode.otherStore;
		h.storeObjectPack.SetActive(true);
		h.profileTitlePack.SetActive(true);
		h.sa_DishNumber.AddComponent<Text>();
		h.sa_DishNumber.transform.SetParent(h.subAreaFrame.transform, false);
		// the banner that comes down at the opening: the owner's icon and names
		h.pt_faceIconImage = child(h.profileTitlePack, "pt_faceIconImage").AddComponent<Image>();
		h.pt_nickNameText = child(h.profileTitlePack, "pt_nickNameText").AddComponent<Text>();
		h.pt_shopNameText = child(h.profileTitlePack, "pt_shopNameText").AddComponent<Text>();
		// the menu: the first sub-menu open inside it, the message page closed with its send button and error hidden until typed
		otherShop.MenuManager menu = h.menuManagerObject.GetComponent<otherShop.MenuManager>();
		menu.menuPack = ui(menu.gameObject, "menuPack", false);
		menu.firstSubPack = ui(menu.menuPack, "firstSubPack", true);
		menu.f_sendMessageBtn = ui(menu.firstSubPack, "f_sendMessageBtn", true);
		menu.faceIconImage = ui(menu.firstSubPack, "faceIconImage", true).GetComponent<Image>();
		menu.nickNameText = ui(menu.firstSubPack, "nickNameText", true).GetComponent<Text>();
		menu.shopNameText = ui(menu.firstSubPack, "shopNameText", true).GetComponent<Text>();
		menu.messageSubPack = ui(menu.menuPack, "messageSubPack", false);
		menu.m_inputField = ui(menu.messageSubPack, "m_inputField", true).AddComponent<InputField>();
		menu.m_LimitText = ui(menu.messageSubPack, "m_LimitText", true);
		menu.m_sendBtn = ui(menu.messageSubPack, "m_sendBtn", false);
		menu.m_ErrorText = ui(menu.messageSubPack, "m_ErrorText", false);
		// the ad bonus: its texts in the closed pack; the present and the thank-you notes show on the click
		otherShop.AdsBonusManager ads = h.adsBonusManagerObject.GetComponent<otherShop.AdsBonusManager>();
		ads.adsBonusPack = ui(ads.gameObject, "adsBonusPack", false);
		ads.upperText = ui(ads.adsBonusPack, "upperText", true);
		ads.lowerText = ui(ads.adsBonusPack, "lowerText", true);
		ads.thankYouSubPack_JP = ui(ads.adsBonusPack, "thankYouSubPack_JP", false);
		ads.thankYouSubPack_EN = ui(ads.adsBonusPack, "thankYouSubPack_EN", false);
		ads.presentImage = ui(ads.adsBonusPack, "presentImage", false);
		// the gauge fills inside the put-away effect
		under(h.putAwayEffectPack, h.putAwayGauge);
		// the text frame and its black back panel start closed; TextFrameManager opens them with a pack
		otherShop.TextFrameManager tf = h.textFrameManagerObject.GetComponent<otherShop.TextFrameManager>();
		tf.textFrame_L = ui(tf.gameObject, "textFrame_L", false);
		tf.blackBackPanelForTF = ui(tf.gameObject, "blackBackPanelForTF", false);
		// the points of a cleared shop in their closed pack
		tf.cleanUpSuccessPack = ui(tf.gameObject, "cleanUpSuccessPack", false);
		tf.cus_GetPointText = ui(tf.cleanUpSuccessPack, "cus_GetPointText", true).GetComponent<Text>();
		// the sound assets the scene's AudioList holds, named after its fields
		otherShop.AudioList audio = h.audioListObject.GetComponent<otherShop.AudioList>();
		foreach (FieldInfo f in typeof(otherShop.AudioList).GetFields()) {
			AudioMaterial sound = new AudioMaterial { name = f.Name, audioClip = new AudioClip { name = f.Name } };
			f.SetValue(audio, sound);
		}

		h.hallKitObject.GetComponent<HallKit>().playingMode = HallKit.PlayMode.BuildStore;
		h.wallKitObject.GetComponent<WallKit>().playingMode = WallKit.PlayMode.BuildStore;
		h.floorKitObject.GetComponent<FloorKit>().playingMode = FloorKit.PlayMode.BuildStore;
		h.railKitObject.GetComponent<RailKit>().playingMode = RailKit.PlayMode.BuildStore;
		h.decoKitObject.GetComponent<DecoKit>().playingMode = DecoKit.PlayMode.BuildStore;
		h.charaKitObject.GetComponent<CharaKit>().playingMode = CharaKit.PlayMode.BuildStore;
		h.hallKitObject.GetComponent<HallKit>().ObjectsForAttachParts = child(h.storeObjectPack, "Halls");
		h.wallKitObject.GetComponent<WallKit>().ObjectsForAttachParts = child(h.storeObjectPack, "Walls");
		h.floorKitObject.GetComponent<FloorKit>().ObjectsForAttachParts = child(h.storeObjectPack, "Floors");
		h.railKitObject.GetComponent<RailKit>().ObjectsForAttachParts = child(h.storeObjectPack, "Rails");
		h.decoKitObject.GetComponent<DecoKit>().ObjectsForAttachParts = child(h.storeObjectPack, "Decos");
		h.charaKitObject.GetComponent<CharaKit>().ObjectsForAttachParts = child(h.storeObjectPack, "Charas");

		otherShop.FoodRailManager food = h.foodRailManagerObject.GetComponent<otherShop.FoodRailManager>();
		food.so_FoodPack = child(h.storeObjectPack, "so_FoodPack");
		food.blankDishPrehab = Resources.Load<GameObject>("Prehab/BlankDish");

		// the camera's parent is turned and moved along x by EventManager.resetCameraPosition; the camera looks down at the shop
		Transform parent = h.mainCameraParentObject.transform;
		parent.localEulerAngles = new Vector3(0, 45, 0);
		parent.localPosition = new Vector3(10, 12, 0);
		h.mainCamera.transform.SetParent(parent, false);
		h.mainCamera.transform.LookAt(new Vector3(4.2f, 0, 0));

		FieldDragPlayer drag = h.fieldDragPlayerObject.GetComponent<FieldDragPlayer>();
		drag.moveCameraObject = h.mainCameraParentObject;
		drag.mainCamera = h.mainCamera;
		drag.rccObject_Left = checker(h.storeObjectPack, "rccObject_Left");
		drag.rccObject_Right = checker(h.storeObjectPack, "rccObject_Right");
		drag.rccObject_Upper = checker(h.storeObjectPack, "rccObject_Upper");
		drag.rccObject_Lower = checker(h.storeObjectPack, "rccObject_Lower");
	}


}
