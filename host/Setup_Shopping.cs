/*
 * Arranges the Shopping scene from its GetHierarchy: each piece is nested into its frame, inner
 * frames before outer ones, then the open and closed packs are set and the UI components the
 * managers read are added. The order matters, since closing a pack also hides everything nested in
 * it, and the stage's models are hidden by walking its children, which works only once they are
 * under it.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneSetups {
	/// <summary>Shopping as its scene file holds it: packs inside their frames (the food models on the
	/// turning stage, which hides them by its children), the first menu open and the buy screens closed,
	/// the texts, the food list's ScrollRect and the lot slider (from 1) that TextFrameManager shares.</summary>
	public static void Shopping(GameObject root) {
		shopping.GetHierarchy h = root.GetComponent<shopping.GetHierarchy>();
		under(h.subAreaFrame, h.sa_RankingNumberText, h.sa_DiamondStockText, h.sa_GoldMedalStockText);
		under(h.foodStuff_RoteStage, h.maguro_WithOsara_3dSet, h.sake_WithOsara_3dSet, h.katsuo_WithOsara_3dSet, h.zuwaiGani_WithOsara_3dSet,
			h.ikura_WithOsara_3dSet, h.yariIka_WithOsara_3dSet, h.kurumaEbi_WithOsara_3dSet, h.toumorokoshi_WithOsara_3dSet, h.tamago_WithOsara_3dSet,
			h.ichigoChocoDonut_WithOsara_3dSet, h.whiteChocoDonut_WithOsara_3dSet, h.chocoDonut_WithOsara_3dSet, h.nomalDonut_WithOsara_3dSet, h.mitarashiDango_WithOsara_3dSet);
		// Hides whatever children the stage holds at this point, so it must follow the line that
		// places the fourteen models under it; a model placed later would stay visible.
		foreach (Transform model in h.foodStuff_RoteStage.transform) model.gameObject.SetActive(false);
		under(h.fm_Bonus_FrameImage, h.fm_Bonus_Image);
		under(h.firstMenuPack, h.fm_Buy_FrameImage, h.fm_Bonus_FrameImage);
		under(h.bl_SecondTextPack, h.bl_SecondText_Name, h.bl_SecondText_Lower);
		under(h.buyLeftPack, h.bl_FirstTextPack, h.bl_SecondTextPack);
		under(h.br_FL_ScrollRect, h.bl_FL_IB_Lock_Maguro, h.bl_FL_IB_Lock_Sake, h.bl_FL_IB_Lock_ZuwaiGani, h.bl_FL_IB_Lock_Ikura, h.bl_FL_IB_Lock_YariIka,
			h.bl_FL_IB_Lock_IchigoChocoDonut, h.bl_FL_IB_Lock_WhiteChocoDonut, h.bl_FL_IB_Lock_ChocoDonut, h.bl_FL_IB_Lock_MitarashiDango);
		under(h.buyRightPack_FoodList, h.br_FL_ScrollRect);
		under(h.br_FD_TextSubPack, h.br_FD_FullPriceText, h.br_FD_FullDishText, h.br_FD_SellingPriceText, h.br_FD_CostText, h.br_FD_ProfitText, h.br_FD_StockText);
		under(h.br_FD_Frame, h.br_FD_TextSubPack, h.br_FD_BuyBtn);
		under(h.buyRightPack_FoodDetail, h.br_FD_Frame);
		under(h.noneSPTicketPack, h.noneSPTicketText03);
		under(h.tf_ChooseLockedFoodPack, h.tf_CLF_DiamondCostText);
		under(h.tf_BuySomeFoodPack, h.tf_BSF_Slider, h.tf_BSF_BuyNumberText, h.tf_BSF_TotalText);
		// All seven text-frame packs sit in textFrame_L, so closing textFrame_L below hides them
		// together.
		under(h.textFrame_L, h.noneSPTicketPack, h.tf_ChooseLockedFoodPack, h.tf_NoneDamondPack, h.tf_FoodUnlockingPack,
			h.tf_NoneGoldMedalPack, h.tf_BuySomeFoodPack, h.tf_CompletionBuyPack);
		h.firstMenuPack.SetActive(true);
		foreach (GameObject closed in new[] { h.backImagePanel_Buy, h.blackFullCover_01, h.textFrame_L, h.buyRightPack_FoodList, h.buyRightPack_FoodDetail })
			closed.SetActive(false);
		foreach (GameObject text in new[] { h.bl_SecondText_Name, h.bl_SecondText_Lower, h.noneSPTicketText03 }) text.AddComponent<Text>();
		h.br_FL_ScrollRect.AddComponent<ScrollRect>();
		// The lowest lot that can be set is 1, so a purchase of zero can't be chosen.
		h.tf_BSF_Slider.AddComponent<Slider>().minValue = 1;
		// TextFrameManager reads this same slider object through bsf_Slider.
		h.textFrameManagerObject.GetComponent<shopping.TextFrameManager>().bsf_Slider = h.tf_BSF_Slider;
	}

}
