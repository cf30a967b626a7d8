using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneSetups {
	/// <summary>Norvanix as its scene file holds it: the first menu open; the text frame's packs inside it,
	/// closed, each with its texts; the item list with one scroll a type (item templates on screen, two a
	/// row, dragged by its ScrollRect) and its left area; the other list's rows; a ScreenTouchChecker for the item taps.</summary>
	public static void Norvanix(GameObject root) {
		norvanix.GetHierarchy h = root.GetComponent<norvanix.GetHierarchy>();
		h.firstMenuPack.SetActive(true);
		h.backImagePanelForBuy.SetActive(false);
		h.eventManagerObject.AddComponent<ScreenTouchChecker>();

		norvanix.TextFrameManager tf = h.textFrameManagerObject.GetComponent<norvanix.TextFrameManager>();
		tf.textFrame_L = norvanixUI<Image>(tf.gameObject, "textFrame_L", false);
		tf.blackBackPanelForTF = norvanixUI<Image>(tf.gameObject, "blackBackPanelForTF", false);
		string[] textsOfPack = { "cl_chooseLockedPack", "obi_oneBuyItemPack", "bsi_buySomeItemPack", "alu_askLevelUpPack",
			"alur_askLvUpRunnerPack", "alup_askLvUpPutAwayPack", "alums_askLvUpMakeSushiPack" };
		foreach (FieldInfo f in typeof(norvanix.TextFrameManager).GetFields()) {
			if (f.FieldType == typeof(GameObject) && f.Name.EndsWith("Pack")) f.SetValue(tf, norvanixUI<Image>(tf.textFrame_L, f.Name, false));
		}
		foreach (FieldInfo f in typeof(norvanix.TextFrameManager).GetFields()) {
			foreach (string t in textsOfPack) {
				string prefix = t.Substring(0, t.IndexOf('_') + 1);
				if (!f.Name.StartsWith(prefix)) continue;
				GameObject pack = (GameObject)typeof(norvanix.TextFrameManager).GetField(t.Substring(prefix.Length)).GetValue(tf);
				if (f.FieldType == typeof(Text)) f.SetValue(tf, norvanixUI<Text>(pack, f.Name, true).GetComponent<Text>());
				else if (f.FieldType == typeof(Slider)) f.SetValue(tf, norvanixUI<Slider>(pack, f.Name, true).GetComponent<Slider>());
			}
		}
		tf.bsi_Slider.minValue = 1;

		norvanix.PartsListManager pl = h.partsListManagerObject.GetComponent<norvanix.PartsListManager>();
		pl.itemListPack = norvanixUI<Image>(pl.gameObject, "itemListPack", false);
		pl.inPanelOfHall = norvanixScroll<norvanix.InfinityHallScroll_NORVANIX>(pl.itemListPack, "inPanelOfHall");
		pl.inPanelOfWall = norvanixScroll<norvanix.InfinityWallScroll_NORVANIX>(pl.itemListPack, "inPanelOfWall");
		pl.inPanelOfFloor = norvanixScroll<norvanix.InfinityFloorScroll_NORVANIX>(pl.itemListPack, "inPanelOfFloor");
		pl.inPanelOfRail = norvanixScroll<norvanix.InfinityRailScroll_NORVANIX>(pl.itemListPack, "inPanelOfRail");
		pl.inPanelOfDeco = norvanixScroll<norvanix.InfinityDecoScroll_NORVANIX>(pl.itemListPack, "inPanelOfDeco");
		pl.inPanelOfChara = norvanixScroll<norvanix.InfinityCharaScroll_NORVANIX>(pl.itemListPack, "inPanelOfChara");
		pl.leftArea_StockText = norvanixUI<Text>(pl.itemListPack, "leftArea_StockText", true).GetComponent<Text>();
		pl.toUnLockBtn = norvanixUI<Image>(pl.itemListPack, "toUnLockBtn", false);
		pl.buyThisBtn = norvanixUI<Image>(pl.itemListPack, "buyThisBtn", false);

		norvanix.OtherListManager ol = h.otherListManagerObject.GetComponent<norvanix.OtherListManager>();
		ol.scrollRect = norvanixUI<ScrollRect>(h.otherListPack, "scrollRect", true).GetComponent<ScrollRect>();
		ol.inPanel = norvanixUI<Image>(ol.scrollRect.gameObject, "inPanel", true).GetComponent<RectTransform>();
		foreach (string t in new[] { "storeSizeText", "runnerLevelText", "putAwayLevelText", "makeSushiLevelText", "foodSlotLevelText" })
			typeof(norvanix.OtherListManager).GetField(t).SetValue(ol, norvanixUI<Text>(ol.inPanel.gameObject, t, true).GetComponent<Text>());
	}

	static GameObject norvanixUI<T>(GameObject parent, string name, bool active) where T : Component {
		GameObject go = child(parent, name, active);
		go.AddComponent<T>();
		return go;
	}

	/// <summary>A type's scroll, closed, in a ScrollRect that drags it up and down over the catalogue's window
	/// (both columns, seven rows: x 165-375, y 220-948); its first row on screen at y 896 (left x 217, right x 322).</summary>
	static GameObject norvanixScroll<T>(GameObject parent, string name) where T : Component {
		GameObject view = norvanixUI<ScrollRect>(parent, "scrollRectOf" + name.Substring("inPanelOf".Length), true);
		view.transform.localPosition = new Vector3(270, 584, 0);
		view.GetComponent<RectTransform>().sizeDelta = new Vector2(210, 728);
		GameObject panel = norvanixUI<T>(view, name, false);
		panel.transform.localPosition = new Vector3(50, 316, 0);
		ScrollRect sr = view.GetComponent<ScrollRect>();
		sr.content = panel.GetComponent<RectTransform>();
		sr.horizontal = false;
		foreach (string side in new[] { "itemBase_L", "itemBase_R" }) {
			GameObject b = norvanixUI<norvanix.ItemBaseData_NORVANIX>(panel, side, true);
			typeof(T).GetField(side).SetValue(panel.GetComponent<T>(), b);
		}
		return panel;
	}
}
