/*
 * Lists the face icons as an enum, gives each one an unlock cost and loads its sprite. Each enum
 * name also serves as the sprite file name under the FaceIcon resource folder, so getSprite by
 * enum, by int index and by string all end in the same load. maxCountOfIcon counts the enum names.
 * Adding or removing a member therefore changes that count and shifts the index of every later
 * member.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class FaceIconKit : MonoBehaviour
{
	/// <summary>
	/// Members are numbered from 0 in declaration order, 76 in all: FC_group01_01 is 0,
	/// FC_group02_01 is 13 and FC_group07_12 is 75. Inserting a member moves every later index,
	/// which changes what getSprite(int) returns for a stored index. Each name has to match a
	/// sprite file name exactly.
	/// </summary>
	public enum IconName
	{
		//FC_group01_XX
		FC_group01_01,
		FC_group01_02,
		FC_group01_03,
		FC_group01_04,
		FC_group01_05,
		FC_group01_06,
		FC_group01_07,
		FC_group01_08,
		FC_group01_09,
		FC_group01_10,
		FC_group01_11,
		FC_group01_12,
		FC_group01_13,
		//FC_group02_XX
		FC_group02_01,
		//FC_group03_XX
		FC_group03_01,
		FC_group03_02,
		FC_group03_03,
		FC_group03_04,
		FC_group03_05,
		FC_group03_06,
		FC_group03_07,
		//FC_group04_XX
		FC_group04_01,
		FC_group04_02,
		//FC_group05_XX
		FC_group05_01,
		FC_group05_02,
		FC_group05_03,
		FC_group05_04,
		FC_group05_05,
		FC_group05_06,
		FC_group05_07,
		FC_group05_08,
		FC_group05_09,
		//FC_group06_XX
		FC_group06_01,
		FC_group06_02,
		FC_group06_03,
		FC_group06_04,
		FC_group06_05,
		FC_group06_06,
		FC_group06_07,
		FC_group06_08,
		FC_group06_09,
		FC_group06_10,
		FC_group06_11,
		FC_group06_12,
		FC_group06_13,
		FC_group06_14,
		FC_group06_15,
		FC_group06_16,
		FC_group06_17,
		FC_group06_18,
		FC_group06_19,
		FC_group06_20,
		FC_group06_21,
		FC_group06_22,
		FC_group06_23,
		FC_group06_24,
		FC_group06_25,
		FC_group06_26,
		FC_group06_27,
		FC_group06_28,
		FC_group06_29,
		FC_group06_30,
		FC_group06_31,
		FC_group06_32,
		//FC_group07_XX
		FC_group07_01,
		FC_group07_02,
		FC_group07_03,
		FC_group07_04,
		FC_group07_05,
		FC_group07_06,
		FC_group07_07,
		FC_group07_08,
		FC_group07_09,
		FC_group07_10,
		FC_group07_11,
		FC_group07_12
	}

	/// <summary>
	/// The cost depends only on the group: groups 01 and 02 cost 5, groups 03 to 05 cost 10, and
	/// groups 06 and 07 cost 20. For example, FC_group05_09 returns 10 and FC_group06_01 returns
	/// 20. A value that matches no branch, such as an int above 75 cast to IconName, gets the
	/// starting 0.
	/// </summary>
	public static int diamondOfUnlock(IconName name)
	{
		// Returned unchanged when no branch matches.
		int perDiamond = 0;
		//FC_group01_XX
		if (name == IconName.FC_group01_01) {
			perDiamond = 5;
		} else if (name == IconName.FC_group01_02) {
			perDiamond = 5;
		} else if (name == IconName.FC_group01_03) {
			perDiamond = 5;
		} else if (name == IconName.FC_group01_04) {
			perDiamond = 5;
		} else if (name == IconName.FC_group01_05) {
			perDiamond = 5;
		} else if (name == IconName.FC_group01_06) {
			perDiamond = 5;
		} else if (name == IconName.FC_group01_07) {
			perDiamond = 5;
		} else if (name == IconName.FC_group01_08) {
			perDiamond = 5;
		} else if (name == IconName.FC_group01_09) {
			perDiamond = 5;
		} else if (name == IconName.FC_group01_10) {
			perDiamond = 5;
		} else if (name == IconName.FC_group01_11) {
			perDiamond = 5;
		} else if (name == IconName.FC_group01_12) {
			perDiamond = 5;
		} else if (name == IconName.FC_group01_13) {
			perDiamond = 5;
		//FC_group02_XX
		} else if (name == IconName.FC_group02_01) {
			perDiamond = 5;
		//FC_group03_XX
		} else if (name == IconName.FC_group03_01) {
			perDiamond = 10;
		} else if (name == IconName.FC_group03_02) {
			perDiamond = 10;
		} else if (name == IconName.FC_group03_03) {
			perDiamond = 10;
		} else if (name == IconName.FC_group03_04) {
			perDiamond = 10;
		} else if (name == IconName.FC_group03_05) {
			perDiamond = 10;
		} else if (name == IconName.FC_group03_06) {
			perDiamond = 10;
		} else if (name == IconName.FC_group03_07) {
			perDiamond = 10;
		//FC_group04_XX
		} else if (name == IconName.FC_group04_01) {
			perDiamond = 10;
		} else if (name == IconName.FC_group04_02) {
			perDiamond = 10;
		//FC_group05_XX
		} else if (name == IconName.FC_group05_01) {
			perDiamond = 10;
		} else if (name == IconName.FC_group05_02) {
			perDiamond = 10;
		} else if (name == IconName.FC_group05_03) {
			perDiamond = 10;
		} else if (name == IconName.FC_group05_04) {
			perDiamond = 10;
		} else if (name == IconName.FC_group05_05) {
			perDiamond = 10;
		} else if (name == IconName.FC_group05_06) {
			perDiamond = 10;
		} else if (name == IconName.FC_group05_07) {
			perDiamond = 10;
		} else if (name == IconName.FC_group05_08) {
			perDiamond = 10;
		} else if (name == IconName.FC_group05_09) {
			perDiamond = 10;
		//FC_group06_XX
		} else if (name == IconName.FC_group06_01) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_02) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_03) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_04) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_05) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_06) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_07) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_08) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_09) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_10) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_11) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_12) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_13) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_14) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_15) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_16) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_17) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_18) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_19) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_20) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_21) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_22) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_23) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_24) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_25) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_26) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_27) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_28) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_29) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_30) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_31) {
			perDiamond = 20;
		} else if (name == IconName.FC_group06_32) {
			perDiamond = 20;
		//FC_group07_XX
		} else if (name == IconName.FC_group07_01) {
			perDiamond = 20;
		} else if (name == IconName.FC_group07_02) {
			perDiamond = 20;
		} else if (name == IconName.FC_group07_03) {
			perDiamond = 20;
		} else if (name == IconName.FC_group07_04) {
			perDiamond = 20;
		} else if (name == IconName.FC_group07_05) {
			perDiamond = 20;
		} else if (name == IconName.FC_group07_06) {
			perDiamond = 20;
		} else if (name == IconName.FC_group07_07) {
			perDiamond = 20;
		} else if (name == IconName.FC_group07_08) {
			perDiamond = 20;
		} else if (name == IconName.FC_group07_09) {
			perDiamond = 20;
		} else if (name == IconName.FC_group07_10) {
			perDiamond = 20;
		} else if (name == IconName.FC_group07_11) {
			perDiamond = 20;
		} else if (name == IconName.FC_group07_12) {
			perDiamond = 20;
		}

		return perDiamond;
	}

	/// <summary>
	/// Enum.GetNames returns one entry per member name, 76 here. The valid indexes for
	/// getSprite(int) are 0 to 75 as long as the members keep their default numbering.
	/// </summary>
	public static int maxCountOfIcon {
		get {
			return Enum.GetNames (typeof(IconName)).Length;
		}
	}

	public static Sprite getSprite (IconName type)
	{
		// Enum.ToString gives the member name, for example "FC_group03_02", and that name is the
		// file looked up.
		string newName = type.ToString ();

		return getSprite (newName);
	}

	public static Sprite getSprite (int index)
	{
		// The int is cast without a range check. For a value with no member name, ToString returns
		// its digits, so index 80 looks up a file named "80".
		return getSprite ((IconName)index);
	}

	public static Sprite getSprite (string fileName)
	{
		// Every overload ends here; the string is passed to GetResourcesKit together with the
		// FaceIcon folder name.
		return GetResourcesKit.sprite ("FaceIcon", fileName);
	}
}
