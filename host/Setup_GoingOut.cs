using UnityEngine;
using UnityEngine.UI;
using goingOut;

public static partial class SceneSetups {
	/// <summary>GoingOut: the first menu open; every other screen closed with its texts inside; each scroll list
	/// (a row template with its ItemBaseData) inside its pack, so that it is built when first shown; 15 icon slots
	/// a list; the video windows of the blue hearts apart.</summary>
	public static void GoingOut(GameObject root) {
		GetHierarchy h = root.GetComponent<GetHierarchy>();

		TextFrameManager tf = h.textFrameManagerObject.GetComponent<TextFrameManager>();
		tf.textFrame_L = goingOutUI(tf.gameObject, "textFrame_L", false);
		tf.blackBackPanelForTF = goingOutUI(tf.gameObject, "blackBackPanelForTF", false);
		tf.changedPointPack = goingOutUI(tf.gameObject, "changedPointPack", false);
		goingOutUI(tf.changedPointPack, "getTicketNumberText", true);
		tf.getNewInvitaitonPack = goingOutUI(tf.gameObject, "getNewInvitaitonPack", false);
		tf.newInvitationNumberText = goingOutUI(tf.getNewInvitaitonPack, "newInvitationNumberText", true).GetComponent<Text>();
		tf.askBuyIconPack = goingOutUI(tf.gameObject, "askBuyIconPack", false);
		tf.abi_diamondText = goingOutUI(tf.askBuyIconPack, "abi_diamondText", true).GetComponent<Text>();
		tf.abi_iconImage = goingOutUI(tf.askBuyIconPack, "abi_iconImage", true).GetComponent<Image>();
		// the name makers: an input, the first hint shown, OK / NG and the Decide button hidden until typed
		foreach (string p in new[] { "mnn", "msn" }) {
			GameObject pack = goingOutUI(tf.gameObject, p == "mnn" ? "makeNickNamePack" : "makeShopNamePack", false);
			setField(tf, pack.name, pack);
			setField(tf, p + "_InputField", goingOutUI(pack, p + "_InputField", true).AddComponent<InputField>());
			setField(tf, p + "_FirstText", goingOutUI(pack, p + "_FirstText", true));
			setField(tf, p + "_SafeText", goingOutUI(pack, p + "_SafeText", false));
			setField(tf, p + "_NgText", goingOutUI(pack, p + "_NgText", false));
			setField(tf, p + "_DecideBtn", goingOutUI(pack, p + "_DecideBtn", false));
		}

		FirstMenuManager fm = h.firstMenuManagerObject.GetComponent<FirstMenuManager>();
		fm.firstMenuPack = goingOutUI(fm.gameObject, "firstMenuPack", true);
		fm.lastUpDateTimeText = goingOutUI(fm.firstMenuPack, "lastUpDateTimeText", true).GetComponent<Text>();
		fm.friendshipPointText = goingOutUI(fm.firstMenuPack, "friendshipPointText", true).GetComponent<Text>();
		fm.if_YouGotMailText = goingOutUI(fm.firstMenuPack, "if_YouGotMailText", true);
		fm.if_InvitationText = goingOutUI(fm.firstMenuPack, "if_InvitationText", true);
		fm.if_ExchangePointText = goingOutUI(fm.firstMenuPack, "if_ExchangePointText", true);
		fm.if_NormalText = goingOutUI(fm.firstMenuPack, "if_NormalText", true);
		fm.newMessageMark = goingOutUI(fm.firstMenuPack, "newMessageMark", true);

		RankingManager rm = h.rankingManagerObject.GetComponent<RankingManager>();
		rm.listPack = goingOutUI(rm.gameObject, "listPack", false);
		rm.topRankingSubPack = goingOutUI(rm.listPack, "topRankingSubPack", false);
		rm.selfRankingSubPack = goingOutUI(rm.listPack, "selfRankingSubPack", false);
		rm.topRankScrollManager = goingOutList<RankScrollManager, ItemBaseData_Rank>(rm.topRankingSubPack, "topRankScrollManager");
		rm.selfRankScrollManager = goingOutList<RankScrollManager, ItemBaseData_Rank>(rm.selfRankingSubPack, "selfRankScrollManager");
		rm.selfRankScrollManager.displayRankType = RankingManager.RankType.SelfRanking;

		GoOutManager gm = h.goOutManagerObject.GetComponent<GoOutManager>();
		gm.menuPack = goingOutUI(gm.gameObject, "menuPack", false);
		gm.looksForPack = goingOutUI(gm.gameObject, "looksForPack", false);
		gm.inputField = goingOutUI(gm.looksForPack, "inputField", true).AddComponent<InputField>();

		InvitationManager im = h.invitationManagerObject.GetComponent<InvitationManager>();
		im.menuPack = goingOutUI(im.gameObject, "menuPack", false);
		im.androidSubPackOfMenu = goingOutUI(im.menuPack, "androidSubPackOfMenu", false);
		im.iOS_SubPackOfMenu = goingOutUI(im.menuPack, "iOS_SubPackOfMenu", false);
		im.allInvitationText = goingOutUI(im.menuPack, "allInvitationText", true).GetComponent<Text>();
		im.myIdText = goingOutUI(im.menuPack, "myIdText", true).GetComponent<Text>();
		im.rewardBtn = goingOutUI(im.androidSubPackOfMenu, "rewardBtn", true);
		im.whoBtn = goingOutUI(im.androidSubPackOfMenu, "whoBtn", true);
		im.looksForPack = goingOutUI(im.gameObject, "looksForPack", false);
		im.inputField = goingOutUI(im.looksForPack, "inputField", true).AddComponent<InputField>();

		MessageBoxManager mb = h.messageBoxManagerObject.GetComponent<MessageBoxManager>();
		mb.listPack = goingOutUI(mb.gameObject, "listPack", false);
		mb.messageScrollManager = goingOutList<MessageScrollManager, ItemBaseData_Message>(mb.listPack, "messageScrollManager");
		mb.readPack = goingOutUI(mb.gameObject, "readPack", false);
		mb.messageFrameOfRead = goingOutUI(mb.readPack, "messageFrameOfRead", true);
		mb.itemBaseOfRead = goingOutUI(mb.readPack, "itemBaseOfRead", true);
		mb.itemBaseOfRead.AddComponent<ItemBaseData_Message>();

		FriendListManager fl = h.friendListManagerObject.GetComponent<FriendListManager>();
		fl.listPack = goingOutUI(fl.gameObject, "listPack", false);
		fl.friendScrollManager = goingOutList<FriendScrollManager, ItemBaseData_Friend>(fl.listPack, "friendScrollManager");
		BlockListManager bl = h.blockListManagerObject.GetComponent<BlockListManager>();
		bl.listPack = goingOutUI(bl.gameObject, "listPack", false);
		bl.blockScrollManager = goingOutList<BlockScrollManager, ItemBaseData_Friend>(bl.listPack, "blockScrollManager");
		VisitListManager vl = h.visitListManagerObject.GetComponent<VisitListManager>();
		vl.listPack = goingOutUI(vl.gameObject, "listPack", false);
		vl.visitScrollManager = goingOutList<VisitScrollManager, ItemBaseData_Visit>(vl.listPack, "visitScrollManager");

		MyProfileManager mp = h.myProfileManagerObject.GetComponent<MyProfileManager>();
		mp.firstMenuPack = goingOutUI(mp.gameObject, "firstMenuPack", false);
		foreach (string name in new[] { "rankText", "nickNameText", "idText", "shopNameText", "totalSalesText" })
			setField(mp, name, goingOutUI(mp.firstMenuPack, name, true).GetComponent<Text>());
		mp.iconImage = goingOutUI(mp.firstMenuPack, "iconImage", true).GetComponent<Image>();
		mp.IconListPack = goingOutUI(mp.gameObject, "IconListPack", false);
		mp.stockIconSubPack = goingOutUI(mp.IconListPack, "stockIconSubPack", false);
		mp.buyIconSubPack = goingOutUI(mp.IconListPack, "buyIconSubPack", false);
		mp.stockIconParent = goingOutUI(mp.stockIconSubPack, "stockIconParent", true);
		mp.buyIconParent = goingOutUI(mp.buyIconSubPack, "buyIconParent", true);
		for (int i = 0; i < 15; i++) {
			goingOutIconSlot(mp.stockIconParent, "stockIcon_" + i.ToString("00"), i);
			goingOutIconSlot(mp.buyIconParent, "buyIcon_" + i.ToString("00"), i);
		}
		mp.nowUseMark = goingOutUI(mp.stockIconParent, "nowUseMark", false);

		// the blue hearts' video: asking, not ready and thanks are windows of their own
		GetClass gc = h.getClassObject.GetComponent<GetClass>();
		TextWindowManager tw = goingOutUI(gc.gameObject, "textWindowManager", true).AddComponent<TextWindowManager>();
		tw.blackBackPanel = goingOutUI(tw.gameObject, "blackBackPanel", false);
		MovieAdsManager ma = goingOutUI(gc.gameObject, "movieAdsManager", true).AddComponent<MovieAdsManager>();
		setField(gc, "textWindowManager_", tw);
		setField(gc, "movieAdsManager_", ma);
		foreach (string name in new[] { "askPlayMaioParts", "notReadyMaioParts", "thanksForWatchingParts" }) {
			TextWindowParts parts = goingOutUI(ma.gameObject, name, true).AddComponent<TextWindowParts>();
			parts.textWindowManager = tw;
			parts.windowPack = goingOutUI(parts.gameObject, "windowPack", false);
			setField(ma, name, parts);
		}
	}

	/// <summary>A serialized field by name, as the scene file holds it.</summary>

	/// <summary>A UI object under parent: a Text where the name says so, else a blank Image.</summary>
	static GameObject goingOutUI(GameObject parent, string name, bool active) {
		return SceneBuilder.placeholder(child(parent, name, active));
	}

	/// <summary>A scroll list under its pack, with the row template "itemBase" that it clones for each row.</summary>
	static TList goingOutList<TList, TItem>(GameObject pack, string name) where TList : Component where TItem : Component {
		GameObject list = new GameObject(name);
		list.transform.SetParent(pack.transform, false);
		GameObject itemBase = goingOutUI(list, "itemBase", true);
		itemBase.AddComponent<TItem>();
		TList manager = list.AddComponent<TList>();
		setField(manager, "itemBase", itemBase);
		return manager;
	}

	/// <summary>An icon slot of the profile's lists: its image and its index.</summary>
	static void goingOutIconSlot(GameObject parent, string name, int index) {
		GameObject slot = goingOutUI(parent, name, true);
		slot.AddComponent<MemorizeImage>().image = slot.GetComponent<Image>();
		slot.AddComponent<MemorizeNumbers>().index = index;
	}
}
