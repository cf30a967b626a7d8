/*
 * Builds the GoingOut scene's screens on top of the GetHierarchy that SceneBuilder.Build has
 * already filled, before Build fills the remaining empty serialized fields. Each manager is
 * fetched from its holder object and gets its packs as UI children under it, with texts, images
 * and buttons nested inside them. Of the packs, only FirstMenuManager's first menu starts active,
 * so the rest stay hidden until their manager opens them. Scroll lists come from goingOutList and
 * icon slots from goingOutIconSlot. The GetClass object gets its own TextWindowManager and
 * MovieAdsManager, and the three video windows share that text window manager.
 */
using UnityEngine;
using UnityEngine.UI;
using goingOut;

public static partial class SceneSetups {
	/// <summary>GoingOut: the first menu open; every other screen closed with its texts inside; each scroll list
	/// (a row template with its ItemBaseData) inside its pack, so that it is built when first shown; 15 icon slots
	/// a list; the video windows of the blue hearts apart.</summary>
	public static void GoingOut(GameObject root) {
		// Each GetComponent below expects the component Build added to the matching "...Object"
		// field; without it the result is null and the next assignment throws.
		GetHierarchy h = root.GetComponent<GetHierarchy>();

		TextFrameManager tf = h.textFrameManagerObject.GetComponent<TextFrameManager>();
		tf.textFrame_L = ui(tf.gameObject, "textFrame_L", false);
		tf.blackBackPanelForTF = ui(tf.gameObject, "blackBackPanelForTF", false);
		tf.changedPointPack = ui(tf.gameObject, "changedPointPack", false);
		// The name ends in Text, so placeholder gives it a Text; no field keeps it, and it only
		// sits inside the pack.
		ui(tf.changedPointPack, "getTicketNumberText", true);
		tf.getNewInvitaitonPack = ui(tf.gameObject, "getNewInvitaitonPack", false);
		// ui gives a Text only to names ending in Text or text, and a blank Image to every other
		// name, so each GetComponent call matches the name it follows.
		tf.newInvitationNumberText = ui(tf.getNewInvitaitonPack, "newInvitationNumberText", true).GetComponent<Text>();
		tf.askBuyIconPack = ui(tf.gameObject, "askBuyIconPack", false);
		tf.abi_diamondText = ui(tf.askBuyIconPack, "abi_diamondText", true).GetComponent<Text>();
		tf.abi_iconImage = ui(tf.askBuyIconPack, "abi_iconImage", true).GetComponent<Image>();
		// the name makers: an input, the first hint shown, OK / NG and the Decide button hidden until typed
		foreach (string p in new[] { "mnn", "msn" }) {
			// For "mnn" this builds makeNickNamePack and the fields mnn_InputField, mnn_FirstText
			// and so on; setField finds private fields too, but a name with no matching field
			// makes it throw.
			GameObject pack = ui(tf.gameObject, p == "mnn" ? "makeNickNamePack" : "makeShopNamePack", false);
			setField(tf, pack.name, pack);
			// The InputField is added to an object that ui has already given an Image.
			setField(tf, p + "_InputField", ui(pack, p + "_InputField", true).AddComponent<InputField>());
			setField(tf, p + "_FirstText", ui(pack, p + "_FirstText", true));
			// _SafeText and _NgText end in Text, so they are closed Texts; _DecideBtn below is a
			// closed Image.
			setField(tf, p + "_SafeText", ui(pack, p + "_SafeText", false));
			setField(tf, p + "_NgText", ui(pack, p + "_NgText", false));
			setField(tf, p + "_DecideBtn", ui(pack, p + "_DecideBtn", false));
		}

		FirstMenuManager fm = h.firstMenuManagerObject.GetComponent<FirstMenuManager>();
		// This is the one pack created open, so the first menu is what shows at start.
		fm.firstMenuPack = ui(fm.gameObject, "firstMenuPack", true);
		fm.lastUpDateTimeText = ui(fm.firstMenuPack, "lastUpDateTimeText", true).GetComponent<Text>();
		fm.friendshipPointText = ui(fm.firstMenuPack, "friendshipPointText", true).GetComponent<Text>();
		fm.if_YouGotMailText = ui(fm.firstMenuPack, "if_YouGotMailText", true);
		fm.if_InvitationText = ui(fm.firstMenuPack, "if_InvitationText", true);
		fm.if_ExchangePointText = ui(fm.firstMenuPack, "if_ExchangePointText", true);
		fm.if_NormalText = ui(fm.firstMenuPack, "if_NormalText", true);
		fm.newMessageMark = ui(fm.firstMenuPack, "newMessageMark", true);

		RankingManager rm = h.rankingManagerObject.GetComponent<RankingManager>();
		rm.listPack = ui(rm.gameObject, "listPack", false);
		rm.topRankingSubPack = ui(rm.listPack, "topRankingSubPack", false);
		rm.selfRankingSubPack = ui(rm.listPack, "selfRankingSubPack", false);
		rm.topRankScrollManager = goingOutList<RankScrollManager, ItemBaseData_Rank>(rm.topRankingSubPack, "topRankScrollManager");
		rm.selfRankScrollManager = goingOutList<RankScrollManager, ItemBaseData_Rank>(rm.selfRankingSubPack, "selfRankScrollManager");
		// Only the self list is switched to SelfRanking; the top list keeps its field's default.
		rm.selfRankScrollManager.displayRankType = RankingManager.RankType.SelfRanking;

		GoOutManager gm = h.goOutManagerObject.GetComponent<GoOutManager>();
		gm.menuPack = ui(gm.gameObject, "menuPack", false);
		gm.looksForPack = ui(gm.gameObject, "looksForPack", false);
		gm.inputField = ui(gm.looksForPack, "inputField", true).AddComponent<InputField>();

		InvitationManager im = h.invitationManagerObject.GetComponent<InvitationManager>();
		im.menuPack = ui(im.gameObject, "menuPack", false);
		im.androidSubPackOfMenu = ui(im.menuPack, "androidSubPackOfMenu", false);
		im.iOS_SubPackOfMenu = ui(im.menuPack, "iOS_SubPackOfMenu", false);
		im.allInvitationText = ui(im.menuPack, "allInvitationText", true).GetComponent<Text>();
		im.myIdText = ui(im.menuPack, "myIdText", true).GetComponent<Text>();
		im.rewardBtn = ui(im.androidSubPackOfMenu, "rewardBtn", true);
		im.whoBtn = ui(im.androidSubPackOfMenu, "whoBtn", true);
		im.looksForPack = ui(im.gameObject, "looksForPack", false);
		im.inputField = ui(im.looksForPack, "inputField", true).AddComponent<InputField>();

		MessageBoxManager mb = h.messageBoxManagerObject.GetComponent<MessageBoxManager>();
		mb.listPack = ui(mb.gameObject, "listPack", false);
		mb.messageScrollManager = goingOutList<MessageScrollManager, ItemBaseData_Message>(mb.listPack, "messageScrollManager");
		mb.readPack = ui(mb.gameObject, "readPack", false);
		mb.messageFrameOfRead = ui(mb.readPack, "messageFrameOfRead", true);
		mb.itemBaseOfRead = ui(mb.readPack, "itemBaseOfRead", true);
		mb.itemBaseOfRead.AddComponent<ItemBaseData_Message>();

		FriendListManager fl = h.friendListManagerObject.GetComponent<FriendListManager>();
		fl.listPack = ui(fl.gameObject, "listPack", false);
		fl.friendScrollManager = goingOutList<FriendScrollManager, ItemBaseData_Friend>(fl.listPack, "friendScrollManager");
		BlockListManager bl = h.blockListManagerObject.GetComponent<BlockListManager>();
		bl.listPack = ui(bl.gameObject, "listPack", false);
		bl.blockScrollManager = goingOutList<BlockScrollManager, ItemBaseData_Friend>(bl.listPack, "blockScrollManager");
		VisitListManager vl = h.visitListManagerObject.GetComponent<VisitListManager>();
		vl.listPack = ui(vl.gameObject, "listPack", false);
		vl.visitScrollManager = goingOutList<VisitScrollManager, ItemBaseData_Visit>(vl.listPack, "visitScrollManager");

		MyProfileManager mp = h.myProfileManagerObject.GetComponent<MyProfileManager>();
		// Unlike FirstMenuManager's pack of the same name, the profile's first menu starts closed.
		mp.firstMenuPack = ui(mp.gameObject, "firstMenuPack", false);
		foreach (string name in new[] { "rankText", "nickNameText", "idText", "shopNameText", "totalSalesText" })
			setField(mp, name, ui(mp.firstMenuPack, name, true).GetComponent<Text>());
		mp.iconImage = ui(mp.firstMenuPack, "iconImage", true).GetComponent<Image>();
		mp.IconListPack = ui(mp.gameObject, "IconListPack", false);
		mp.stockIconSubPack = ui(mp.IconListPack, "stockIconSubPack", false);
		mp.buyIconSubPack = ui(mp.IconListPack, "buyIconSubPack", false);
		mp.stockIconParent = ui(mp.stockIconSubPack, "stockIconParent", true);
		mp.buyIconParent = ui(mp.buyIconSubPack, "buyIconParent", true);
		// i runs 0 to 14, so each list gets slots _00 to _14 whose index equals i.
		for (int i = 0; i < 15; i++) {
			goingOutIconSlot(mp.stockIconParent, "stockIcon_" + i.ToString("00"), i);
			goingOutIconSlot(mp.buyIconParent, "buyIcon_" + i.ToString("00"), i);
		}
		// Created after the fifteen slots, the mark is the last child of stockIconParent.
		mp.nowUseMark = ui(mp.stockIconParent, "nowUseMark", false);

		// the blue hearts' video: asking, not ready and thanks are windows of their own
		GetClass gc = h.getClassObject.GetComponent<GetClass>();
		// ui gives this object an Image, and the TextWindowManager is added beside it.
		TextWindowManager tw = ui(gc.gameObject, "textWindowManager", true).AddComponent<TextWindowManager>();
		tw.blackBackPanel = ui(tw.gameObject, "blackBackPanel", false);
		MovieAdsManager ma = ui(gc.gameObject, "movieAdsManager", true).AddComponent<MovieAdsManager>();
		setField(gc, "textWindowManager_", tw);
		setField(gc, "movieAdsManager_", ma);
		foreach (string name in new[] { "askPlayMaioParts", "notReadyMaioParts", "thanksForWatchingParts" }) {
			// The field name on MovieAdsManager must match the string exactly, or setField throws.
			TextWindowParts parts = ui(ma.gameObject, name, true).AddComponent<TextWindowParts>();
			parts.textWindowManager = tw;
			// Each window's pack starts closed under its parts object.
			parts.windowPack = ui(parts.gameObject, "windowPack", false);
			setField(ma, name, parts);
		}
	}

	/// <summary>A scroll list under its pack, with the row template "itemBase" that it clones for each row.</summary>
	static TList goingOutList<TList, TItem>(GameObject pack, string name) where TList : Component where TItem : Component {
		// The list object gets no UI component of its own; only the row template is made with ui.
		GameObject list = new GameObject(name);
		list.transform.SetParent(pack.transform, false);
		GameObject itemBase = ui(list, "itemBase", true);
		// The template carries the row's data component, so each clone brings one along.
		itemBase.AddComponent<TItem>();
		TList manager = list.AddComponent<TList>();
		// TList must declare a field named itemBase, since setField looks it up by that exact
		// name.
		setField(manager, "itemBase", itemBase);
		return manager;
	}

	/// <summary>An icon slot of the profile's lists: its image and its index.</summary>
	static void goingOutIconSlot(GameObject parent, string name, int index) {
		GameObject slot = ui(parent, name, true);
		// ui already put an Image on the slot, and MemorizeImage is pointed at that same Image.
		slot.AddComponent<MemorizeImage>().image = slot.GetComponent<Image>();
		// The index repeats the loop counter, so slot _07 holds index 7.
		slot.AddComponent<MemorizeNumbers>().index = index;
	}
}
