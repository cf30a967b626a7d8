/*
 * Holds inspector-assigned references to the shopping scene's objects so other scripts can reach
 * them without searching by name. GetClass finds this component by object name in its Awake and
 * reads eventManagerObject, audioListObject and textFrameManagerObject from it. The remaining
 * fields are plain references grouped by screen area: the plated 3D food sets, the sub-area
 * counters, the panels, the buy game's menus and the text frame's dialogs.
 */
using UnityEngine;

namespace shopping {
/*
 * ┌────────────────────────────────────┐
 * │    Hierarchy上のセットアップができ次第、一気に登録作業に入る
 * └────────────────────────────────────┘
 */

public class GetHierarchy : MonoBehaviour {


    //┏━━━━━━━━━━━━━━━━━━━━━┓
    //┃　全般　　　　　　　　　　　　　　　　　　　　　　　　　　┃
    //┗━━━━━━━━━━━━━━━━━━━━━┛
     public GameObject mainCamera;
     /// <summary>
     /// GetClass calls GetComponent on this, audioListObject and textFrameManagerObject in its
     /// Awake, so they must be assigned in the scene before play or that lookup fails.
     /// </summary>
     public GameObject eventManagerObject;
     public GameObject getClassObject;
     public GameObject audioListObject;
     public GameObject textFrameManagerObject;


    //┏━━━━━━━━━━━━━━━━━━━━━┓
    //┃　食材の３Dセット　　　　　　　　　　　　　　　　┃
    //┗━━━━━━━━━━━━━━━━━━━━━┛
    public GameObject foodStuff_RoteStage;

    /// <summary>
    /// Each of these fields holds one dish's 3D set on its plate. The seafood and other savoury
    /// items come first and the sweets follow.
    /// </summary>
    public GameObject maguro_WithOsara_3dSet;
    public GameObject sake_WithOsara_3dSet;
    public GameObject katsuo_WithOsara_3dSet;
    public GameObject zuwaiGani_WithOsara_3dSet;
    public GameObject ikura_WithOsara_3dSet;
    public GameObject yariIka_WithOsara_3dSet;
    public GameObject kurumaEbi_WithOsara_3dSet;
    public GameObject toumorokoshi_WithOsara_3dSet;
    public GameObject tamago_WithOsara_3dSet;

    public GameObject ichigoChocoDonut_WithOsara_3dSet;
    public GameObject whiteChocoDonut_WithOsara_3dSet;
    public GameObject chocoDonut_WithOsara_3dSet;
    public GameObject nomalDonut_WithOsara_3dSet;
    public GameObject mitarashiDango_WithOsara_3dSet;


    //┏━━━━━━━━━━━━━━━━━━━━━┓
    //┃　サブエリアのプロパティ　　　　　　　　　　　　　┃
    //┗━━━━━━━━━━━━━━━━━━━━━┛
    public GameObject subAreaFrame; 
    /// <summary>
    /// These are the text objects inside the sub-area frame for the ranking number, diamond stock
    /// and gold medal stock.
    /// </summary>
    public GameObject sa_RankingNumberText;
    public GameObject sa_DiamondStockText;   
    public GameObject sa_GoldMedalStockText;
    

    //┏━━━━━━━━━━━━━━━━━━━━━┓
    //┃　画面上の全パネル　　　　　　　　　　　　　　　　┃
    //┗━━━━━━━━━━━━━━━━━━━━━┛
    public GameObject backImagePanel_Base; // 購入ゲーム用
    public GameObject backImagePanel_Buy; // 購入ゲーム用
    public GameObject blackFullCover_01;
    public GameObject textFrame_L;
    public GameObject backToHomeBtn;


    //┏━━━━━━━━━━━━━━━━━━━━━┓
    //┃　購入ゲーム上の全コンテンツ　　　　　　　　　　　┃
    //┗━━━━━━━━━━━━━━━━━━━━━┛
    //fm
    public GameObject firstMenuPack;
    public GameObject fm_Buy_FrameImage;
    public GameObject fm_Bonus_FrameImage;
    public GameObject fm_Bonus_Image;

    //bl
    public GameObject buyLeftPack;

    public GameObject bl_FirstTextPack;

    public GameObject bl_SecondTextPack;
    public GameObject bl_SecondText_Name;
    public GameObject bl_SecondText_Lower;

    //br_FL
    public GameObject buyRightPack_FoodList;
    public GameObject br_FL_ScrollRect;
    /// <summary>
    /// The food list has lock objects only for these nine foods, so some dishes that have a 3D set
    /// have no lock field here.
    /// </summary>
    public GameObject bl_FL_IB_Lock_Maguro;
    public GameObject bl_FL_IB_Lock_Sake;
    public GameObject bl_FL_IB_Lock_ZuwaiGani;
    public GameObject bl_FL_IB_Lock_Ikura;
    public GameObject bl_FL_IB_Lock_YariIka;
    public GameObject bl_FL_IB_Lock_IchigoChocoDonut;
    public GameObject bl_FL_IB_Lock_WhiteChocoDonut;
    public GameObject bl_FL_IB_Lock_ChocoDonut;
    public GameObject bl_FL_IB_Lock_MitarashiDango;

    //br_FD
    public GameObject buyRightPack_FoodDetail;
    public GameObject br_FD_Frame;
    public GameObject br_FD_TextSubPack;
    public GameObject br_FD_FullPriceText;
    public GameObject br_FD_FullDishText;
    public GameObject br_FD_SellingPriceText;
    public GameObject br_FD_CostText;
    public GameObject br_FD_ProfitText;
    public GameObject br_FD_StockText;
    public GameObject br_FD_BuyBtn;

    public GameObject noneSPTicketPack;
    public GameObject noneSPTicketText03;
 


    //┏━━━━━━━━━━━━━━━━━━━━━┓
    //┃　テキストフレーム上の全コンテンツ　　　　　　　　┃
    //┗━━━━━━━━━━━━━━━━━━━━━┛
    public GameObject tf_ChooseLockedFoodPack;
    public GameObject tf_CLF_DiamondCostText;

    public GameObject tf_NoneDamondPack;
    public GameObject tf_FoodUnlockingPack;

    public GameObject tf_NoneGoldMedalPack;
    public GameObject tf_BuySomeFoodPack;
    /// <summary>
    /// These are the slider, count text and total text of the buy-some-food dialog.
    /// TextFrameManager steps a slider through its own bsf_Slider field, not through this one.
    /// </summary>
    public GameObject tf_BSF_Slider;
    public GameObject tf_BSF_BuyNumberText;
    public GameObject tf_BSF_TotalText;

    public GameObject tf_CompletionBuyPack;

}

}
