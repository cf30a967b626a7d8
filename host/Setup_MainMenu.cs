using UnityEngine;
using UnityEngine.UI;

public static partial class SceneSetups {
	/// <summary>MainMenu: the menu buttons open; the text frame, the login bonus book, its stamps and the
	/// day's item texts start closed, each inside its pack.</summary>
	public static void MainMenu(GameObject root) {
		mainmenu.GetHierarchy h = root.GetComponent<mainmenu.GetHierarchy>();
		h.mainMenuPack.SetActive(true);
		mainmenu.TextFrameManager tf = h.textFrameManagerObject.GetComponent<mainmenu.TextFrameManager>();
		tf.textFrame_L = closed(tf.gameObject, "textFrame_L");
		tf.blackBackPanelForTF = closed(tf.gameObject, "blackBackPanelForTF");
		tf.lb_GetItemPack = closed(tf.gameObject, "lb_GetItemPack");
		for (int i = 1; i <= 10; i++) typeof(mainmenu.TextFrameManager).GetField("lb_GetItemText" + i.ToString("00")).SetValue(tf, closed(tf.lb_GetItemPack, "lb_GetItemText" + i.ToString("00")));
		tf.thanksForReviewPack = closed(tf.gameObject, "thanksForReviewPack");
		tf.thr_Text_JP = closed(tf.thanksForReviewPack, "thr_Text_JP");
		tf.thr_Text_EN = closed(tf.thanksForReviewPack, "thr_Text_EN");
		mainmenu.LoginBonusManager lb = h.loginBonusManagerObject.GetComponent<mainmenu.LoginBonusManager>();
		lb.loginBonusPack = closed(lb.gameObject, "loginBonusPack");
		lb.sketchBookFrame = closed(lb.loginBonusPack, "sketchBookFrame");
		for (int i = 1; i <= 10; i++) typeof(mainmenu.LoginBonusManager).GetField("getStamp" + i.ToString("00")).SetValue(lb, closed(lb.sketchBookFrame, "getStamp" + i.ToString("00")));
		lb.pleaseTouchDisplayLine = closed(lb.loginBonusPack, "pleaseTouchDisplayLine");

		// a closed UI object (a blank Image) under parent
		static GameObject closed(GameObject parent, string name) {
			GameObject go = child(parent, name, false);
			go.AddComponent<Image>();
			return go;
		}
	}
}
