using buildStore;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Sales: what its scene file holds beyond the generic assembly.</summary>
public static partial class SceneSetups {
	public static void Sales(GameObject root) {
		sales.GetHierarchy h = root.GetComponent<sales.GetHierarchy>();
		// the shop stands in storeObjectPack (a field object, not a closed dialog); the kits build into it, in play mode
		h.storeObjectPack.SetActive(true);
		h.hallKitObject.GetComponent<HallKit>().playingMode = HallKit.PlayMode.BuildStore;
		h.hallKitObject.GetComponent<HallKit>().ObjectsForAttachParts = fieldPack(h, "HallPack");
		h.wallKitObject.GetComponent<WallKit>().playingMode = WallKit.PlayMode.BuildStore;
		h.wallKitObject.GetComponent<WallKit>().ObjectsForAttachParts = fieldPack(h, "WallPack");
		h.floorKitObject.GetComponent<FloorKit>().playingMode = FloorKit.PlayMode.BuildStore;
		h.floorKitObject.GetComponent<FloorKit>().ObjectsForAttachParts = fieldPack(h, "FloorPack");
		h.railKitObject.GetComponent<RailKit>().playingMode = RailKit.PlayMode.BuildStore;
		h.railKitObject.GetComponent<RailKit>().ObjectsForAttachParts = fieldPack(h, "RailPack");
		h.decoKitObject.GetComponent<DecoKit>().playingMode = DecoKit.PlayMode.BuildStore;
		h.decoKitObject.GetComponent<DecoKit>().ObjectsForAttachParts = fieldPack(h, "DecoPack");
		h.charaKitObject.GetComponent<CharaKit>().playingMode = CharaKit.PlayMode.BuildStore;
		h.charaKitObject.GetComponent<CharaKit>().ObjectsForAttachParts = fieldPack(h, "CharaPack");

		// the camera rig: EventManager.resetCameraPosition turns the rig and the shop by 45 degrees and sets the rig's x
		// (10 for a 5x5 shop); the camera in it looks down at the shop's middle, so a touch picks the 3D parts
		h.mainCameraParentObject.transform.localPosition = new Vector3(10, 0, 0);
		h.mainCameraParentObject.transform.localEulerAngles = new Vector3(0, 45, 0);
		h.storeObjectPack.transform.localEulerAngles = new Vector3(0, 45, 0);
		h.mainCamera.transform.SetParent(h.mainCameraParentObject.transform, false);
		Vector3 middle = h.storeObjectPack.transform.TransformPoint(new Vector3(3, 0, 3));
		h.mainCamera.transform.position = middle + new Vector3(11, 9, 0);
		h.mainCamera.transform.LookAt(middle);

		FieldDragPlayer drag = h.fieldDragPlayerObject.GetComponent<FieldDragPlayer>();
		drag.moveCameraObject = h.mainCameraParentObject;
		drag.mainCamera = h.mainCamera;
		drag.rccObject_Left = rcc(h, "rccObject_Left");
		drag.rccObject_Right = rcc(h, "rccObject_Right");
		drag.rccObject_Upper = rcc(h, "rccObject_Upper");
		drag.rccObject_Lower = rcc(h, "rccObject_Lower");

		// titles and the text frame start hidden; the touch flags are read from ScreenTouchChecker
		h.titleImageOfOpen.SetActive(false);
		h.titleImageOfSuccess.SetActive(false);
		h.titleImageOfFailure.SetActive(false);
		sales.TextFrameManager tfm = h.textFrameManagerObject.GetComponent<sales.TextFrameManager>();
		tfm.textFrame_L = hidden(h.textFrameManagerObject, "textFrame_L");
		tfm.blackBackPanelForTF = hidden(h.textFrameManagerObject, "blackBackPanelForTF");
		// the put-away gauge stands in its closed effect
		under(h.putAwayEffectPack, h.putAwayGauge);
		// the bingo's ticket count stands in its closed pack
		tfm.getBingoPack = hidden(h.textFrameManagerObject, "getBingoPack");
		tfm.bingo_getTicketsText = child(tfm.getBingoPack, "bingo_getTicketsText").AddComponent<Text>();
		// the ad bonus window and its thank-you notes start closed
		sales.AdsBonusManager abm = h.adsBonusManagerObject.GetComponent<sales.AdsBonusManager>();
		abm.adsBonusPack = hidden(h.adsBonusManagerObject, "adsBonusPack");
		abm.thankYouSubPack_JP = hidden(abm.adsBonusPack, "thankYouSubPack_JP");
		abm.thankYouSubPack_EN = hidden(abm.adsBonusPack, "thankYouSubPack_EN");
		// VisitorManager makes the chair balloon itself at Start
		h.visitorManagerObject.GetComponent<sales.VisitorManager>().balloonOfChair3D = hidden(h.visitorManagerObject, "balloonOfChair3D");
		new GameObject("ScreenTouchChecker").AddComponent<ScreenTouchChecker>();
	}

	static GameObject fieldPack(sales.GetHierarchy h, string name) { return child(h.storeObjectPack, name); }

	static GameObject rcc(sales.GetHierarchy h, string name) { return checker(h.storeObjectPack, name); }

	static GameObject hidden(GameObject parent, string name) {
		GameObject go = child(parent, name, false);
		go.AddComponent<Image>();
		return go;
	}
}
