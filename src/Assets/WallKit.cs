using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;


namespace buildStore {
  public class WallKit: MonoBehaviour {
    /// <summary>
    /// StoreEdit is the only mode in which Start assigns getClass and buildToField loads and
    /// decrements stock; in BuildStore both are skipped, so the touch handlers, which go through
    /// getClass, expect StoreEdit.
    /// </summary>
    public enum PlayMode {
      StoreEdit,
      BuildStore
    }
    /// <summary>
    /// Public field, so Unity serializes it and the value chosen on the component overrides this
    /// StoreEdit default.
    /// </summary>
    public PlayMode playingMode = PlayMode.StoreEdit;

    /**
     Could not be using null reference.
     Plase assign a object of "PartsCollectin".
     */
    public GameObject ObjectsForAttachParts;

    /// <summary>
    /// Set by buildToField; wallDict maps a position-string key to the wall type shown there, and
    /// touchUpItemFromList writes the new type back into it after a successful drop.
    /// </summary>
    public StoreData storeData {get; set;}

    /// <summary>
    /// Each member's name doubles as the texture file name that getTexture loads, and its integer
    /// position is what list items store in typeIndex and what getTexture(int) casts back, so
    /// renaming or reordering members changes which texture and which stock entry an item uses. The
    /// 209 members are grouped by price in declaration order: the first 26 cost 500, the next 49
    /// cost 1500, then 53 at 3000, 53 at 10000 and the last 28 at 25000.
    /// </summary>
    public enum WallType {
      A_01_White_01,
      A_02_Red_01,
      A_03_Blue_01,
      A_03_Blue_02,
      A_04_Beige_01,
      A_04_Beige_02,
      A_05_Yellow_01,
      A_06_Pink_01,
      A_07_Green_01,
      A_07_Green_02,
      I_Mono_01_01,
      I_Mono_02_01,
      I_Mono_03_01,
      I_Mono_04_01,
      I_Mono_05_01,
      I_Mono_05_02,
      I_Mono_06_01,
      I_Mono_07_01,
      I_Mono_08_01,
      I_Mono_09_01,
      R_Cloth_02_01,
      R_Cloth_02_02,
      R_Cloth_02_03,
      R_Cloth_02_04,
      R_Cloth_02_05,
      R_Concrete_01_01,
      I_Pattern_01_01,
      I_Pattern_01_02,
      I_Pattern_01_03,
      I_Pattern_02_01,
      I_Pattern_02_02,
      I_Pattern_02_03,
      I_Pattern_02_04,
      I_Pattern_02_05,
      I_Pattern_03_01,
      I_Pattern_03_02,
      I_Pattern_03_03,
      I_Pattern_04_01,
      I_Pattern_04_02,
      I_Pattern_04_03,
      I_Pattern_04_04,
      I_Pattern_04_05,
      I_Pattern_05_01,
      I_Pattern_05_02,
      I_Pattern_05_03,
      I_Pattern_05_04,
      I_Pattern_05_05,
      I_Pattern_16_01,
      I_Pattern_17_01,
      I_Pattern_17_02,
      I_Pattern_40_01,
      I_Pattern_46_01,
      I_Pattern_48_01,
      I_Pattern_48_02,
      I_Pattern_48_03,
      I_Pattern_48_04,
      R_Carbon_01_01,
      R_Carbon_01_02,
      R_Carbon_01_03,
      R_Carbon_01_04,
      R_Carbon_01_05,
      R_Cloth_01_01,
      R_Cloth_01_02,
      R_Cloth_01_03,
      R_Concrete_02_01,
      R_Concrete_02_02,
      R_Concrete_02_03,
      R_Concrete_02_04,
      R_Concrete_02_05,
      R_Concrete_02_06,
      R_Metal_01_01,
      R_Metal_01_02,
      R_Metal_01_03,
      R_Metal_01_04,
      R_Metal_01_05,
      I_Pattern_07_01,
      I_Pattern_07_02,
      I_Pattern_07_03,
      I_Pattern_07_04,
      I_Pattern_07_05,
      I_Pattern_07_06,
      I_Pattern_08_01,
      I_Pattern_09_01,
      I_Pattern_10_01,
      I_Pattern_11_01,
      I_Pattern_12_01,
      I_Pattern_14_01,
      I_Pattern_14_02,
      I_Pattern_15_01,
      I_Pattern_15_02,
      I_Pattern_15_03,
      I_Pattern_15_04,
      I_Pattern_15_05,
      I_Pattern_15_06,
      I_Pattern_15_07,
      I_Pattern_20_01,
      I_Pattern_21_01,
      I_Pattern_24_01,
      I_Pattern_24_02,
      I_Pattern_25_01,
      I_Pattern_26_01,
      I_Pattern_32_01,
      I_Pattern_32_02,
      I_Pattern_34_01,
      I_Pattern_34_02,
      I_Pattern_36_01,
      I_Pattern_36_02,
      I_Pattern_38_01,
      I_Pattern_41_01,
      I_Pattern_44_01,
      I_Pattern_45_01,
      I_Pattern_49_01,
      I_Pattern_49_02,
      I_Pattern_49_03,
      I_Pattern_56_01,
      I_Pattern_57_01,
      I_Pattern_65_01,
      R_Paper_01_01,
      R_Paper_01_02,
      R_Paper_01_03,
      R_Paper_01_04,
      R_Wood_01_01,
      R_Wood_01_02,
      R_Wood_01_03,
      R_Wood_02_01,
      R_Wood_02_02,
      R_Wood_02_03,
      R_Wood_03_01,
      I_Pattern_13_01,
      I_Pattern_31_01,
      I_Pattern_31_02,
      I_Pattern_31_03,
      I_Pattern_33_01,
      I_Pattern_35_01,
      I_Pattern_35_02,
      I_Pattern_39_01,
      I_Pattern_47_01,
      I_Pattern_50_01,
      I_Pattern_52_01,
      I_Pattern_53_01,
      I_Pattern_54_01,
      I_Pattern_54_02,
      I_Pattern_54_03,
      I_Pattern_54_04,
      I_Pattern_55_01,
      I_Pattern_55_02,
      I_Pattern_58_01,
      I_Pattern_66_01,
      I_Pattern_67_01,
      I_Pattern_68_01,
      I_Pattern_69_01,
      I_Pattern_70_01,
      I_Pattern_71_01,
      I_Pattern_72_01,
      I_Pattern_73_01,
      I_Pattern_74_01,
      I_Pattern_75_01,
      I_Pattern_76_01,
      R_Bamboo_01_01,
      R_Bamboo_01_02,
      R_Bamboo_01_03,
      R_Bricks_01_01,
      R_Bricks_02_01,
      R_Bricks_03_01,
      R_Bricks_04_01,
      R_Paper_02_01,
      R_Paper_02_02,
      R_Paper_02_03,
      R_Paper_02_04,
      R_Paper_02_05,
      R_Paper_02_06,
      R_Paper_03_01,
      R_Paper_03_02,
      R_Paper_03_03,
      R_Paper_03_04,
      R_Paper_03_05,
      R_Stone_01_01,
      R_Stone_01_02,
      R_Stone_01_03,
      R_Stone_01_04,
      R_Stone_01_05,
      I_Pattern_18_01,
      I_Pattern_19_01,
      I_Pattern_22_01,
      I_Pattern_23_01,
      I_Pattern_27_01,
      I_Pattern_28_01,
      I_Pattern_29_01,
      I_Pattern_30_01,
      I_Pattern_37_01,
      I_Pattern_42_01,
      I_Pattern_42_02,
      I_Pattern_43_01,
      I_Pattern_43_02,
      I_Pattern_51_01,
      I_Pattern_59_01,
      I_Pattern_60_01,
      I_Pattern_61_01,
      I_Pattern_62_01,
      I_Pattern_63_01,
      I_Pattern_64_01,
      R_Metal_02_01,
      R_Metal_02_02,
      R_MetalOld_01_01,
      R_Rock_01_01,
      R_Rock_02_01,
      R_Rock_03_01,
      R_Rock_04_01,
      R_Rock_05_01
    }

    /// <summary>
    /// The five price tiers; diamondOfUnlock identifies a tier by comparing getPrice's result
    /// against these values, so a new tier needs a branch in both getPrice and diamondOfUnlock.
    /// </summary>
    private static int DEF_PRICE_500 {
      get {
        return 500;
      }
    }
    private static int DEF_PRICE_1500 {
      get {
        return 1500;
      }
    }
    private static int DEF_PRICE_3000 {
      get {
        return 3000;
      }
    }
    private static int DEF_PRICE_10000 {
      get {
        return 10000;
      }
    }
    private static int DEF_PRICE_25000 {
      get {
        return 25000;
      }
    }
    /// <summary>
    /// Resolves the price through a chain of equality tests following the enum's declaration order,
    /// for example I_Pattern_07_01 falls through the first 75 tests and gets 3000. Any value that
    /// matches no branch, such as an integer cast to WallType outside the declared members, logs an
    /// error and returns 0.
    /// </summary>
    public static int getPrice(WallType type) {
      // Starts at 0, which is the result returned for an unmatched type.
      int price = 0;
      if (type == WallType.A_01_White_01) {
        price = DEF_PRICE_500;
      } else if (type == WallType.A_02_Red_01) {
        price = DEF_PRICE_500;
      } else if (type == WallType.A_03_Blue_01) {
        price = DEF_PRICE_500;
      } else if (type == WallType.A_03_Blue_02) {
        price = DEF_PRICE_500;
      } else if (type == WallType.A_04_Beige_01) {
        price = DEF_PRICE_500;
      } else if (type == WallType.A_04_Beige_02) {
        price = DEF_PRICE_500;
      } else if (type == WallType.A_05_Yellow_01) {
        price = DEF_PRICE_500;
      } else if (type == WallType.A_06_Pink_01) {
        price = DEF_PRICE_500;
      } else if (type == WallType.A_07_Green_01) {
        price = DEF_PRICE_500;
      } else if (type == WallType.A_07_Green_02) {
        price = DEF_PRICE_500;
      } else if (type == WallType.I_Mono_01_01) {
        price = DEF_PRICE_500;
      } else if (type == WallType.I_Mono_02_01) {
        price = DEF_PRICE_500;
      } else if (type == WallType.I_Mono_03_01) {
        price = DEF_PRICE_500;
      } else if (type == WallType.I_Mono_04_01) {
        price = DEF_PRICE_500;
      } else if (type == WallType.I_Mono_05_01) {
        price = DEF_PRICE_500;
      } else if (type == WallType.I_Mono_05_02) {
        price = DEF_PRICE_500;
      } else if (type == WallType.I_Mono_06_01) {
        price = DEF_PRICE_500;
      } else if (type == WallType.I_Mono_07_01) {
        price = DEF_PRICE_500;
      } else if (type == WallType.I_Mono_08_01) {
        price = DEF_PRICE_500;
      } else if (type == WallType.I_Mono_09_01) {
        price = DEF_PRICE_500;
      } else if (type == WallType.R_Cloth_02_01) {
        price = DEF_PRICE_500;
      } else if (type == WallType.R_Cloth_02_02) {
        price = DEF_PRICE_500;
      } else if (type == WallType.R_Cloth_02_03) {
        price = DEF_PRICE_500;
      } else if (type == WallType.R_Cloth_02_04) {
        price = DEF_PRICE_500;
      } else if (type == WallType.R_Cloth_02_05) {
        price = DEF_PRICE_500;
      } else if (type == WallType.R_Concrete_01_01) {
        price = DEF_PRICE_500;
      } else if (type == WallType.I_Pattern_01_01) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_01_02) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_01_03) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_02_01) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_02_02) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_02_03) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_02_04) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_02_05) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_03_01) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_03_02) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_03_03) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_04_01) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_04_02) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_04_03) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_04_04) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_04_05) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_05_01) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_05_02) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_05_03) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_05_04) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_05_05) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_16_01) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_17_01) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_17_02) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_40_01) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_46_01) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_48_01) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_48_02) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_48_03) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_48_04) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.R_Carbon_01_01) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.R_Carbon_01_02) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.R_Carbon_01_03) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.R_Carbon_01_04) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.R_Carbon_01_05) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.R_Cloth_01_01) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.R_Cloth_01_02) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.R_Cloth_01_03) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.R_Concrete_02_01) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.R_Concrete_02_02) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.R_Concrete_02_03) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.R_Concrete_02_04) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.R_Concrete_02_05) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.R_Concrete_02_06) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.R_Metal_01_01) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.R_Metal_01_02) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.R_Metal_01_03) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.R_Metal_01_04) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.R_Metal_01_05) {
        price = DEF_PRICE_1500;
      } else if (type == WallType.I_Pattern_07_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_07_02) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_07_03) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_07_04) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_07_05) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_07_06) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_08_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_09_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_10_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_11_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_12_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_14_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_14_02) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_15_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_15_02) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_15_03) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_15_04) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_15_05) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_15_06) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_15_07) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_20_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_21_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_24_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_24_02) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_25_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_26_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_32_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_32_02) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_34_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_34_02) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_36_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_36_02) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_38_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_41_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_44_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_45_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_49_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_49_02) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_49_03) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_56_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_57_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_65_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.R_Paper_01_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.R_Paper_01_02) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.R_Paper_01_03) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.R_Paper_01_04) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.R_Wood_01_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.R_Wood_01_02) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.R_Wood_01_03) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.R_Wood_02_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.R_Wood_02_02) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.R_Wood_02_03) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.R_Wood_03_01) {
        price = DEF_PRICE_3000;
      } else if (type == WallType.I_Pattern_13_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_31_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_31_02) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_31_03) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_33_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_35_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_35_02) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_39_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_47_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_50_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_52_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_53_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_54_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_54_02) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_54_03) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_54_04) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_55_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_55_02) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_58_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_66_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_67_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_68_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_69_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_70_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_71_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_72_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_73_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_74_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_75_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_76_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Bamboo_01_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Bamboo_01_02) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Bamboo_01_03) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Bricks_01_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Bricks_02_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Bricks_03_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Bricks_04_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Paper_02_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Paper_02_02) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Paper_02_03) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Paper_02_04) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Paper_02_05) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Paper_02_06) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Paper_03_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Paper_03_02) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Paper_03_03) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Paper_03_04) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Paper_03_05) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Stone_01_01) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Stone_01_02) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Stone_01_03) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Stone_01_04) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.R_Stone_01_05) {
        price = DEF_PRICE_10000;
      } else if (type == WallType.I_Pattern_18_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.I_Pattern_19_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.I_Pattern_22_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.I_Pattern_23_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.I_Pattern_27_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.I_Pattern_28_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.I_Pattern_29_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.I_Pattern_30_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.I_Pattern_37_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.I_Pattern_42_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.I_Pattern_42_02) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.I_Pattern_43_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.I_Pattern_43_02) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.I_Pattern_51_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.I_Pattern_59_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.I_Pattern_60_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.I_Pattern_61_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.I_Pattern_62_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.I_Pattern_63_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.I_Pattern_64_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.R_Metal_02_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.R_Metal_02_02) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.R_MetalOld_01_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.R_Rock_01_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.R_Rock_02_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.R_Rock_03_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.R_Rock_04_01) {
        price = DEF_PRICE_25000;
      } else if (type == WallType.R_Rock_05_01) {
        price = DEF_PRICE_25000;
      } else {
        // Reached only by a value that is not one of the declared members, since every declared
        // member has its own branch above.
        Debug.Log("ERROR! WallKit : No price type");
      }

      return price;
    }
    /// <summary>
    /// Maps a type's price tier to a diamond cost: 500 gives 0, 1500 gives 5, 3000 gives 10, 10000
    /// gives 30 and 25000 gives 60. For example R_Wood_01_01 costs 3000, so it returns 10; an
    /// undeclared value prices at 0, matches no tier, logs and returns the default of 1.
    /// </summary>
    public static int diamondOfUnlock(WallType type) {
      int price = getPrice(type);
      // The default of 1 survives only when the price matches none of the five tiers.
      int diamond = 1;

      if (price == DEF_PRICE_500) {
        diamond = 0;
      } else if (price == DEF_PRICE_1500) {
        diamond = 5;
      } else if (price == DEF_PRICE_3000) {
        diamond = 10;
      } else if (price == DEF_PRICE_10000) {
        diamond = 30;
      } else if (price == DEF_PRICE_25000) {
        diamond = 60;
      } else {
        Debug.Log("ERROR! WallKit : No diamond type");
      }

      return diamond;
    }

    /// <summary>
    /// Count of each type available to place; set from UserData.wallStockDict in StoreEdit mode and
    /// left unset in BuildStore. Every lookup indexes it directly, so each WallType that can be
    /// placed or dragged must already be a key or the indexer throws.
    /// </summary>
    public Dictionary<WallType,int> stockDict {get; private set;}
    /// <summary>
    /// Counts the enum's names, currently 209, each time it is read.
    /// </summary>
    public static int maxCountOfWallType {
      get {
        return System.Enum.GetNames(typeof(WallType)).Length;
      }
    }

    /// <summary>
    /// Loads from the Store/Wall resources using the member name as file name, so the texture asset
    /// must carry exactly that name.
    /// </summary>
    public static Texture getTexture(WallType type) {
      string fileName = type.ToString();
      return GetResourcesKit.texture("Store", "Wall", fileName);
    }
    /// <summary>
    /// Casts the index straight to WallType; an index outside the declared range gives a numeric
    /// ToString, so the lookup asks for a file named by digits.
    /// </summary>
    public static Texture getTexture(int index) {
      return getTexture((WallType)index);
    }

    /// <summary>
    /// Same lookup as the typed overload, for callers that already hold a file name.
    /// </summary>
    public static Texture getTexture(string fileName) {
      return GetResourcesKit.texture("Store", "Wall", fileName);
    }

    /// <summary>
    /// The list item being dragged; set in touchDownItemFromList, read in touchUpItemFromList and
    /// cleared to null at the end of a drop.
    /// </summary>
    public GameObject touchedItemBase {get; private set;}
    /// <summary>
    /// Assigned only in Start in StoreEdit mode; every touch-related property and UI step below
    /// reaches shared managers through it.
    /// </summary>
    GetClass getClass;

    /// <summary>
    /// Reads and writes the flag on the shared event manager, so any other code using that manager
    /// sees and controls the same main-screen input switch.
    /// </summary>
    private bool isTouchActive_MainScreen {
      get {
        return getClass.eventManager.isTouchActive_MainScreen;
      }
      set {
        getClass.eventManager.isTouchActive_MainScreen = value;
      }
    }
    /// <summary>
    /// Serves as a lock on the shared event manager: touchDownItemFromList proceeds only when it is
    /// None and sets WallOfList, and touchUpItemFromList proceeds only on WallOfList and resets it
    /// to None, so a second touch-up call for the same drag does nothing.
    /// </summary>
    private EventManager.TouchType touchingType {
      get {
        return getClass.eventManager.touchingType;
      }
      set {
        getClass.eventManager.touchingType = value;
      }
    }
    /// <summary>
    /// While the lower menu is moving, new drags are refused and the wall list is not redisplayed
    /// after a drop.
    /// </summary>
    private bool isMovingLowerMenu {
      get {
        return getClass.menuManager.isMovingLowerMenu;
      }
    }
    /// <summary>
    /// Touch id of the finger that started the drag; the polling coroutine and touchUpItemFromList
    /// both use it to follow that same finger.
    /// </summary>
    private int touchingID;
    /// <summary>
    /// The trigger object's local position inside its list item, saved before reparenting so the
    /// drop can put it back exactly.
    /// </summary>
    private Vector3 memorizeVec3;

    /// <summary>
    /// Starts dragging a wall type out of the list: it validates input state and stock, claims the
    /// touch lock, hides the list and freezes scrolling, lifts the item's trigger object to follow
    /// the finger, highlights the placed walls and begins polling for the finger lifting.
    /// </summary>
    public void touchDownItemFromList(GameObject itemBase) {
      MakeKit.log("WallKit : TouchDown item of list");

      // When main-screen input is off the touch is ignored silently, with no sound.
      if (! isTouchActive_MainScreen) {
        return;
      }

      // Another touch already holds the lock or the menu is animating, so the drag is refused with
      // the rejection sound.
      if (touchingType != EventManager.TouchType.None
        || isMovingLowerMenu
        ) {
        Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
        return;
      }

      ItemBaseData_SE ibData = itemBase.GetComponent<ItemBaseData_SE>();
      // typeIndex is cast straight to WallType, so list items must store the enum's integer order.
      WallType type = (WallType)ibData.typeIndex;
      // A type with zero or negative stock cannot be dragged.
      if (stockDict[type] < 1) {
        Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
        return;
      }

      // The lock is claimed before the UI changes so that a second touch arriving during this drag
      // is rejected by the check above.
      touchingType = EventManager.TouchType.WallOfList;

      Audio2dPlayerKit.playSE(getClass.audioList.touchSE01);

      // List is hided
      getClass.menuManager.playMode = MenuManager.Mode.DraggingItem;
      // Both coroutines run alongside; the scroll rect is disabled one frame later, after its
      // inertia has been switched off.
      StartCoroutine(getClass.menuManager.hide_WallList_IE());
      StartCoroutine(OFF_TheScrollRect_IE());

      // ------- Get dragging-object from ItemBase of List -------
      touchedItemBase = itemBase;
      RectTransform itemBaseRT = itemBase.GetComponent<RectTransform>();
      // The drag follows whichever touch overlaps the item's rect, and that touch's current screen
      // position is where the trigger object is placed.
      touchingID = ScreenTouchChecker.getOverlapTouchID(itemBaseRT);
      Vector2 touchPosition = ScreenTouchChecker.getTouchPositionFromID(touchingID);

      // Made visible for the drag; touchUpItemFromList sets its alpha back to 0 when it returns to
      // the list.
      ChangeObjectKit.alpha(ibData.triggerObject, 1f);


      // Change Hierarchy
      RectTransform triggerObjectRT = ibData.triggerObject.GetComponent<RectTransform>();
      // Saved before SetParent because the local position is relative to the parent and has a
      // different meaning under the new one.
      memorizeVec3 = triggerObjectRT.localPosition;
      triggerObjectRT.SetParent(
        getClass.getHierarchy.wallListPack.GetComponent<RectTransform>()
        );
      ChangeObjectKit.mostDownSiblingIndex(ibData.triggerObject);
      // Set after reparenting so the object sits under the finger in its new place in the
      // hierarchy.
      triggerObjectRT.position = touchPosition;

      // The item's drag event is switched on and bound to the same touch id, so it tracks the
      // finger that started the drag.
      ibData.dragEvent.isActive = true;
      ibData.dragEvent.touchDownWithTouchID(touchingID);

      // Highlights every wall in itemList as a possible drop target until the drop turns it off
      // again.
      lightUpTargetAreaOf3D();

      // The coroutine ends the drag by calling touchUpItemFromList once this finger stops
      // dragging.
      StartCoroutine(checkingTouchUpOfDrag_IE());
      return;
    }
    /// <summary>
    /// Finishes a drag: it releases the lock, returns the trigger object to its list item, restores
    /// the list, scrolling and wall colours, then checks what lies under the drop point and, for a
    /// wall of a different type, swaps stock and retextures that wall.
    /// </summary>
    public void touchUpItemFromList() {
      // Ignores calls when no list drag is in progress, which also makes a repeated call harmless.
      if (touchingType != EventManager.TouchType.WallOfList) {
        return;
      }

      touchingType = EventManager.TouchType.None;

      ItemBaseData_SE ibData = touchedItemBase.GetComponent<ItemBaseData_SE>();
      EventTriggerSupporter.DragEvent drag = ibData.dragEvent;
      // The drop point, read from the dragging finger and used below to find the wall under it.
      Vector2 touchPosition = ScreenTouchChecker.getTouchPositionFromID(touchingID);


      // Return drag-object from Hierarchy
      drag.stopDragging();
      RectTransform triggerObjectRT = ibData.triggerObject.GetComponent<RectTransform>();;
      // Moved back under its own list item, where the saved local position applies again.
      triggerObjectRT.SetParent(
        touchedItemBase.GetComponent<RectTransform>()
        );
      triggerObjectRT.localPosition = memorizeVec3;

      // Hidden again; only the lifted copy was made visible during the drag.
      ChangeObjectKit.alpha(ibData.triggerObject, 0f);
      // The list comes back only if the lower menu is not moving.
      if (! isMovingLowerMenu) {
        StartCoroutine(getClass.menuManager.delayDisplay_WallList_IE(0f));
      }

      // Scrolling and wall colours are restored whether or not the drop lands on a wall.
      ON_TheScrollRect();
      lightOffTargetAreaOf3D();

      // Looks up the object under the drop point; null means the drop hit nothing and no data
      // changes.
      GameObject targetObject = ObjectTouchChecker.getObjectFromTouchPosition(touchPosition, 8);
      if (targetObject != null) {
        MemorizeString memorize = MemorizeString.getSelf(targetObject);
        // Only objects tagged "Wall" by buildToField are accepted, and their text02 holds the
        // wallDict key for that position.
        if (memorize.text01 == "Wall") {
          Audio2dPlayerKit.playSE(getClass.audioList.putSE01);
          string key = memorize.text02;
          // The key comes from a wall built by buildToField from this same dictionary, so the
          // lookup finds an entry.
          WallType type = storeData.wallDict[key];
          WallType replaceType = (WallType)ibData.typeIndex;
          // Dropping the same type onto a wall plays the placement sound but changes neither stock
          // nor data.
          if (type != replaceType) {
            // Marks the store data as changed on the shared event manager; repeated drops leave it
            // true.
            if (! getClass.eventManager.isRenewStoreData) {
              getClass.eventManager.isRenewStoreData = true;
            }

            InfinityWallScroll_SE infiniteScroll = getClass.getHierarchy.infiniteView_Wall.GetComponent<InfinityWallScroll_SE>();

            // Plus item
            stockDict[type] += 1;
            // The displaced type goes back into stock and the dropped type is used up, with the
            // list's displayed counts changed by the same amounts. For example, dropping
            // R_Wood_01_01 with stock 2 onto a wall showing A_01_White_01 with stock 0 leaves wood
            // at 1 and white at 1.
            infiniteScroll.changeStock(type, 1);

            // Minus item
            stockDict[replaceType] -= 1;
            infiniteScroll.changeStock(replaceType, -1);

            // The new type is stored under the same position key, so a later rebuild from
            // storeData shows it.
            storeData.wallDict[key] = replaceType;
            Texture texture = getTexture(replaceType);
            // Unity's Renderer.material gives this renderer its own material instance, so only
            // this wall changes texture.
            targetObject.GetComponent<Renderer>().material.mainTexture = texture;
          }
        }
      }

      // Cleared so no stale item remains referenced once the drop is finished.
      touchedItemBase = null;
      return;
    }

    /// <summary>
    /// Checks the dragging finger once per frame and, on the first frame it is no longer dragging,
    /// calls touchUpItemFromList and ends the loop.
    /// </summary>
    private IEnumerator checkingTouchUpOfDrag_IE() {
      bool isDragging = true;
      while (isDragging) {
        if (! ScreenTouchChecker.isDragging(touchingID)) {
          isDragging = false;
          touchUpItemFromList();
        }

        // Waits one frame between checks; after the touch-up call the loop condition is false and
        // the coroutine ends.
        yield return null;
      }
    }

    /// <summary>
    /// The wall objects spawned by buildToField, used as the highlight targets during a drag;
    /// emptied at the start of each rebuild.
    /// </summary>
    List<GameObject> itemList = new List<GameObject>();

    /// <summary>
    /// Turns inertia off for one frame before disabling the scroll rect and scrollbar, so the list
    /// stays still while an item is being dragged; inertia is switched back on so it works once
    /// scrolling is re-enabled.
    /// </summary>
    private IEnumerator OFF_TheScrollRect_IE() {
      ScrollRect sr = getClass.getHierarchy.infiniteScrollPanel_Wall.GetComponent<ScrollRect>();
      Scrollbar sb = getClass.getHierarchy.wallListScrollbar.GetComponent<Scrollbar>();
      sr.inertia = false;
      yield return null; // Wait a frame for handle the inertia
      sr.inertia = true;
      sr.enabled = false;
      sb.enabled = false;
    }
    /// <summary>
    /// Counterpart of OFF_TheScrollRect_IE, called on every drop; it re-enables only the
    /// components, since inertia was already restored.
    /// </summary>
    private void ON_TheScrollRect() {
      ScrollRect sr = getClass.getHierarchy.infiniteScrollPanel_Wall.GetComponent<ScrollRect>();
      Scrollbar sb = getClass.getHierarchy.wallListScrollbar.GetComponent<Scrollbar>();
      sr.enabled = true;
      sb.enabled = true;
    }

    /// <summary>
    /// Highlight colour, darker at 203 per channel than the 253 of lightOffColor that walls return
    /// to after a drag.
    /// </summary>
    private Vector4 lightUpColor {
      get {
        return MakeKit.colorFromRGBA_max255(203f, 203f, 203f, 255f);
      }
    }
    private Vector4 lightOffColor {
      get {
        return MakeKit.colorFromRGBA_max255(253f, 253f, 253f, 255f);
      }
    }
    /// <summary>
    /// Starts a repeating colour fade toward lightUpColor on every spawned wall;
    /// lightOffTargetAreaOf3D ends it.
    /// </summary>
    private void lightUpTargetAreaOf3D() {
      for (int i = 0; i < itemList.Count; ++i) {
        GameObject item = itemList[i];
        FadeKit.LoopColorTo(item, lightUpColor, 0.5f, 0f, true);
      }
    }
    /// <summary>
    /// Stops each wall's fade before setting the colour, so every wall ends at lightOffColor
    /// whatever point its fade had reached.
    /// </summary>
    private void lightOffTargetAreaOf3D() {
      for (int i = 0; i < itemList.Count; ++i) {
        GameObject item = itemList[i];
        FadeKit.stop(item);
        ChangeObjectKit.color(item, lightOffColor);
      }
    }
    /**
     If you add a wall, you should add after called by this func.
     WARNING! : Called by Initializer
     */
    public void buildToField(StoreData sd) {
      // Clear..
      foreach (Transform child in ObjectsForAttachParts.transform) {
        // Unity's Destroy takes effect at the end of the frame, so these old walls still exist
        // during the rest of this call but are no longer referenced by itemList.
        Destroy(child.gameObject);
      }
      // Emptied so highlights only reach the walls built by this call.
      if (itemList.Count > 0) {
        itemList.Clear();
      }

      storeData = sd;
      // In StoreEdit mode stock is taken from user data and then reduced by one for each wall
      // placed below; other modes keep whatever stockDict already holds and skip the reduction.
      if (playingMode == PlayMode.StoreEdit) {
        stockDict = UserData.wallStockDict;
      }

      // ----------

      Dictionary<string, WallType> wallDict = storeData.wallDict;
      // Each entry's key is a position string and its value the wall type displayed at that
      // position.
      foreach (KeyValuePair<string, WallType> pair in wallDict) {
        // ------- Make of Each wall -------
        Vector3 wallPos = ChangeKit.parseToVector3(pair.Key);

        GameObject newWall = GetResourcesKit.makePrehabContents("Store", "SimpleWall", ObjectsForAttachParts, true);
        // The dictionary key parsed as a vector becomes the wall's local position under
        // ObjectsForAttachParts.
        newWall.transform.localPosition = wallPos;
        Texture wallTex = getTexture(pair.Value);
        newWall.GetComponent<Renderer>().material.mainTexture = wallTex;
        // These tags let touchUpItemFromList recognise the object as a wall and find its entry in
        // wallDict.
        newWall.GetComponent<MemorizeString>().text01 = "Wall";
        newWall.GetComponent<MemorizeString>().text02 = pair.Key;

        // Walls with local z above 0.5 are turned 180 degrees about y; all others keep their
        // spawned rotation.
        if (wallPos.z > 0.5f) {
          newWall.transform.localEulerAngleSet_y(180f);
        }

        // Recorded so the drag highlight reaches this wall.
        itemList.Add(newWall);

        if (playingMode == PlayMode.StoreEdit) {
          // Each placed wall consumes one unit of its type; for example, with 3 of a type in stock
          // and two walls of it placed, 1 remains available to drag.
          stockDict[pair.Value] -= 1;
        }
      }
    }

    /// <summary>
    /// Only StoreEdit mode picks up the shared GetClass instance; BuildStore leaves getClass unset.
    /// </summary>
    void Start() {
      if (playingMode == PlayMode.StoreEdit) {
        getClass = GetClass.self;
      } else if (playingMode == PlayMode.BuildStore) {
        // nothing write
      }
    }
  }
}
