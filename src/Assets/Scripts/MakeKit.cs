/*
 * Static helpers used by other scripts: gated logging, cloning GameObjects into a hierarchy with
 * optional transform overrides, building Colors from RGBA numbers, and drawing random letters or
 * distinct random integers. The cloneObject overloads fall into two groups. One group reparents
 * the clone under the original's own parent; the other puts it under a given parentObject. Each
 * then optionally overwrites position, rotation and scale, in local or world space as isLocal
 * says. Logging depends on BodyInformation, so nothing is printed until its Awake has set the
 * editor flag or an instance enables the debug-log field.
 */
using UnityEngine;
using System.Collections.Generic;

public class MakeKit : MonoBehaviour{
	/// <summary>
	/// With no BodyInformation instance, isLogInDebugMode reads false, so only editor runs detected
	/// by BodyInformation print anything.
	/// </summary>
	public static void log(string text){

		if (BodyInformation.isPlaying_EditorMode || BodyInformation.isLogInDebugMode) {
			Debug.Log (text);
		}
	}

	//クローンオブジェクトを生成する
	public static GameObject cloneObject(GameObject originalObject){
		// Instantiate with no parent leaves the clone at the scene root. SetParent with false then
		// keeps the clone's current transform numbers as local values under the parent, rather
		// than preserving its world placement. Without a parent, the clone stays at the root and
		// only an error is logged.
		GameObject newObject = (GameObject)Instantiate(originalObject);

		if (originalObject.transform.parent != null) {//元として指定したオブジェクトの親が存在するのかチェック
			//存在するなら指定されたオブジェクトの子として追加する
			//ローカル座標として設定
			newObject.transform.SetParent(originalObject.transform.parent, false);
		} else {//originalObjectの親が存在しないなら（基本ありえないけど）
			//ログ
			log("ERROR! MakeKit : None parent of original object");
		}

		//親を継承したクローンオブジェクトを戻す
		return newObject;
	}

	public static GameObject cloneObject(GameObject originalObject, Vector3 position, bool isLocal){
		// The position is applied after reparenting, so it replaces whatever the reparenting left.
		// isLocal true means relative to the parent; false means world space.
		GameObject newObject = (GameObject)Instantiate(originalObject);

		if (originalObject.transform.parent != null) {//元として指定したオブジェクトの親が存在するのかチェック
			//存在するなら指定されたオブジェクトの子として追加する
			//ローカル座標として設定
			newObject.transform.SetParent(originalObject.transform.parent, false);
		} else {//originalObjectの親が存在しないなら（基本ありえないけど）
			//ログ
			log("ERROR! MakeKit : None parent of original object");
		}

		//渡された座標を元に、クローンオブジェクトの位置を調整
		if(isLocal){
			newObject.transform.localPosition = position;
		}else{
			newObject.transform.position = position;
		}

		//親を継承しつつ、指定された座標を持つクローンオブジェクトを戻す
		return newObject;

	}
	public static GameObject cloneObject(GameObject originalObject, Vector3 position, Vector3 angles, bool isLocal){
		// Angles are Euler degrees and follow the same isLocal choice as the position.
		GameObject newObject = (GameObject)Instantiate(originalObject);

		if (originalObject.transform.parent != null) {//元として指定したオブジェクトの親が存在するのかチェック
			//存在するなら指定されたオブジェクトの子として追加する
			//ローカル座標として設定
			newObject.transform.SetParent(originalObject.transform.parent, false);
		} else {//originalObjectの親が存在しないなら（基本ありえないけど）
			//ログ
			log("ERROR! MakeKit : None parent of original object");
		}


		//渡された座標を元に、クローンオブジェクトの位置を調整
		if(isLocal){
			newObject.transform.localPosition = position;
			newObject.transform.localEulerAngles = angles;
		}else{
			newObject.transform.position = position;
			newObject.transform.eulerAngles = angles;
		}

		//親を継承しつつ、指定された座標を持つクローンオブジェクトを戻す
		return newObject;
	}
	public static GameObject cloneObject(GameObject originalObject, Vector3 position, Vector3 angles, Vector3 scale, bool isLocal){
		// Scale is always written as localScale in both branches, since Unity offers no settable
		// world scale.
		GameObject newObject = (GameObject)Instantiate(originalObject);

		if (originalObject.transform.parent != null) {//元として指定したオブジェクトの親が存在するのかチェック
			//存在するなら指定されたオブジェクトの子として追加する
			//ローカル座標として設定
			newObject.transform.SetParent(originalObject.transform.parent, false);
		} else {//originalObjectの親が存在しないなら（基本ありえないけど）
			//ログ
			log("ERROR! MakeKit : None parent of original object");
		}


		//渡された座標を元に、クローンオブジェクトの位置を調整
		if(isLocal){
			newObject.transform.localPosition = position;
			newObject.transform.localEulerAngles = angles;
			newObject.transform.localScale = scale;
		}else{
			newObject.transform.position = position;
			newObject.transform.eulerAngles = angles;
			newObject.transform.localScale = scale;
		}

		//親を継承しつつ、指定された座標を持つクローンオブジェクトを戻す
		return newObject;
	}

	public static GameObject cloneObject(GameObject originalObject, GameObject parentObject, bool isWorldPosition){
		// isWorldPosition goes straight to SetParent. True keeps the clone's world placement;
		// false keeps its current numbers as local values under parentObject. A null parentObject
		// throws before SetParent runs.
		GameObject newObject = (GameObject)Instantiate (originalObject);
		newObject.transform.SetParent (parentObject.transform, isWorldPosition);

		return newObject;//新しいオブジェクトを帰す
	}

	public static GameObject cloneObject(GameObject originalObject, GameObject parentObject, Vector3 position, bool isLocal){
		// Reparents with false before the override. With isLocal false, the world position is set
		// after the parent exists, and Unity converts it to the matching local value.
		GameObject newObject = (GameObject)Instantiate (originalObject);
		newObject.transform.SetParent (parentObject.transform, false);

		//渡された座標を元に、クローンオブジェクトの位置を調整
		if(isLocal){
			newObject.transform.localPosition = position;
		}else{
			newObject.transform.position = position;
		}

		return newObject;//新しいオブジェクトを帰す
	}
	public static GameObject cloneObject(GameObject originalObject, GameObject parentObject, Vector3 position, Vector3 angles, bool isLocal){
		// Same as the position-only overload, with Euler angles applied in the same space as the
		// position.
		GameObject newObject = (GameObject)Instantiate (originalObject);
		newObject.transform.SetParent (parentObject.transform, false);

		//渡された座標を元に、クローンオブジェクトの位置を調整
		if(isLocal){
			newObject.transform.localPosition = position;
			newObject.transform.localEulerAngles = angles;
		}else{
			newObject.transform.position = position;
			newObject.transform.eulerAngles = angles;
		}

		return newObject;//新しいオブジェクトを帰す
	}

	public static GameObject cloneObject(GameObject originalObject, GameObject parentObject, Vector3 position, Vector3 angles, Vector3 scale, bool isLocal){
		// The full override: position and angles follow isLocal, while scale is always local.
		GameObject newObject = (GameObject)Instantiate (originalObject);
		newObject.transform.SetParent (parentObject.transform, false);

		//渡された座標を元に、クローンオブジェクトの位置を調整
		if(isLocal){
			newObject.transform.localPosition = position;
			newObject.transform.localEulerAngles = angles;
			newObject.transform.localScale = scale;
		}else{
			newObject.transform.position = position;
			newObject.transform.eulerAngles = angles;
			newObject.transform.localScale = scale;
		}

		//親を継承しつつ、指定された座標を持つクローンオブジェクトを戻す
		return newObject;
	}


	//
	//                                RGBA
	//

	public static Color colorFromRGBA_max255(float R, float G, float B, float A){
		// Divides each channel by 255, e.g. (255, 128, 0, 255) gives about (1, 0.502, 0, 1). The
		// Vector4 converts implicitly to Color.
		Vector4 RGBA = new Vector4(R/255, G/255, B/255, A/255);
		return RGBA;
	}

	public static Color colorFromRGBA(float R, float G, float B, float A){
		// Passes the four values through unchanged, so callers supply channels in Color's own
		// scale.
		Vector4 RGBA = new Vector4(R, G, B, A);
		return RGBA;
	}

	//
	//                                ランダム
	//

	//乱数。アルファベット一文字分の
	public static string randomString_Once(bool isInLarge){
		string randomString = "a";

		int random = 0;


		// Integer Random.Range excludes its upper bound, giving 0..51 or 0..25. Values 0..25 map
		// to lowercase a..z and 26..51 to uppercase A..Z, so isInLarge false yields lowercase
		// only.
		if(isInLarge){
			random = UnityEngine.Random.Range(0, 52);
		}else{
			random = UnityEngine.Random.Range(0, 26);
		}
		if(random == 0){
			randomString = "a";
		}else if(random == 1){
			randomString = "b";
		}else if(random == 2){
			randomString = "c";
		}else if(random == 3){
			randomString = "d";
		}else if(random == 4){
			randomString = "e";
		}else if(random == 5){
			randomString = "f";
		}else if(random == 6){
			randomString = "g";
		}else if(random == 7){
			randomString = "h";
		}else if(random == 8){
			randomString = "i";
		}else if(random == 9){
			randomString = "j";
		}else if(random == 10){
			randomString = "k";
		}else if(random == 11){
			randomString = "l";
		}else if(random == 12){
			randomString = "m";
		}else if(random == 13){
			randomString = "n";
		}else if(random == 14){
			randomString = "o";
		}else if(random == 15){
			randomString = "p";
		}else if(random == 16){
			randomString = "q";
		}else if(random == 17){
			randomString = "r";
		}else if(random == 18){
			randomString = "s";
		}else if(random == 19){
			randomString = "t";
		}else if(random == 20){
			randomString = "u";
		}else if(random == 21){
			randomString = "v";
		}else if(random == 22){
			randomString = "w";
		}else if(random == 23){
			randomString = "x";
		}else if(random == 24){
			randomString = "y";
		}else if(random == 25){
			randomString = "z";
		}else if(random == 26){
			randomString = "A";
		}else if(random == 27){
			randomString = "B";
		}else if(random == 28){
			randomString = "C";
		}else if(random == 29){
			randomString = "D";
		}else if(random == 30){
			randomString = "E";
		}else if(random == 31){
			randomString = "F";
		}else if(random == 32){
			randomString = "G";
		}else if(random == 33){
			randomString = "H";
		}else if(random == 34){
			randomString = "I";
		}else if(random == 35){
			randomString = "J";
		}else if(random == 36){
			randomString = "K";
		}else if(random == 37){
			randomString = "L";
		}else if(random == 38){
			randomString = "M";
		}else if(random == 39){
			randomString = "N";
		}else if(random == 40){
			randomString = "O";
		}else if(random == 41){
			randomString = "P";
		}else if(random == 42){
			randomString = "Q";
		}else if(random == 43){
			randomString = "R";
		}else if(random == 44){
			randomString = "S";
		}else if(random == 45){
			randomString = "T";
		}else if(random == 46){
			randomString = "U";
		}else if(random == 47){
			randomString = "V";
		}else if(random == 48){
			randomString = "W";
		}else if(random == 49){
			randomString = "X";
		}else if(random == 50){
			randomString = "Y";
		}else if(random == 51){
			randomString = "Z";
		}

		return randomString;
	}

	//乱数...複数個分
	public static List<int> multipleRandomNumber(int mini, int max, int getCount){
		// Returns getCount distinct integers from mini..max in random order, drawing without
		// replacement. For example, with mini 3, max 7 and getCount 2, the source is [3,4,5,6,7].
		// Picking index 1 takes 4 and leaves [3,5,6,7]; picking index 3 then takes 7, giving
		// [4,7]. A getCount of 0 or less returns an empty list.
		List<int> sourceIntList = new List<int> ();
		List<int> resultIntList = new List<int> ();

		// Both ends are inclusive, e.g. mini 3 and max 7 give 5 values.
		int allCount = max + 1 - mini;//0を含める為、1を足すのを忘れないように

		//最大値と最小値から加えられるintを調整し、要素数をソースに追加
		for (int i = 0; i < allCount; i++) {
			sourceIntList.Add (mini + i);
		}

		//指定された数がソースリストの数以上なら、全部帰す
		if (getCount >= allCount) {
			// Asking for every value or more returns the source list itself, in ascending order
			// and unshuffled.
			resultIntList = sourceIntList;
		} else {

			//resultListに指定された数を入れる
			while (getCount > 0) {
				//ランダムに指定した数値をソースリストから取得・・・毎回数値が変わるので注意
				int value_ = UnityEngine.Random.Range(0, sourceIntList.Count);

				//取得した数値を、リザルトリストに追加
				resultIntList.Add(sourceIntList[value_]);

				//取得した数値を、ソースリストから削除する
				sourceIntList.RemoveAt(value_);

				//削除したので、必要要素の待ちカウントを減らす
				getCount--;

				// Logs once per drawn value.
				log ("GetCountCool");
			}
		}

		//resultIntListを帰す
		return resultIntList;
	}
}
