/*
 * Maps each FoodStuffType to its shop data: icon sprite, Japanese or English display names and
 * descriptions, batch purchase price, dishes per batch, base selling price, per-dish profit and
 * diamond unlock cost. Every method is a stateless static lookup, written as an if/else chain over
 * the enum. A value that matches no branch falls to a final else that logs a message and returns a
 * default: 0, an empty string, or a character icon sprite. The language is decided when each call
 * runs, by reading CheckKit.isJapaneseSystem. getProfitPrice is the only method that combines
 * others, deriving profit from the selling price, purchase price and batch size tables.
 */
using UnityEngine;
using System;

//FoodStuffType(食材のタイプ)と、そのユーティリティを多めにパックしてます。

public class FoodStuffKit : MonoBehaviour {

	//食材の種類
	//enumで宣言...高速処理が可能
	public enum FoodStuffType{
		/// <summary>
		/// Members get integers from 0 in declaration order, so Maguro is 0 and MitarashiDango is
		/// 13. Inserting a member shifts the integer of every later member, and each lookup method
		/// below needs a new branch for it.
		/// </summary>
		Maguro,

		//Row1
		Sake,
		Katsuo,
		ZuwaiGani,
		Ikura,
		YariIka,

		//Row2
		KurumaEbi,
		Toumorokoshi,
		Tamago,

		IchigoChocoDonut,
		WhiteChocoDonut,
		ChocoDonut,
		NormalDonut,
		MitarashiDango,
	};

	//「食材の数」を取得
	public static int maxCountOfFoodStuffType{
		get{
			// Counts the declared names, 14 at present, and builds a fresh array on every read.
			// Casting 0 through this value minus 1 to FoodStuffType therefore visits every member,
			// as long as the enum keeps default, gap-free numbering.
			return System.Enum.GetNames(typeof(FoodStuffKit.FoodStuffType)).Length;
		}
	}

	//指定タイプのIcon画像を取得
	public static Sprite getIconSprite(FoodStuffKit.FoodStuffType type){
		// Icons come from two sliced sheets: the nine non-donut types from
		// Shopping_Buy_FoodIconList_01 and the five sweets from Shopping_Buy_FoodIconList_02. The
		// third argument picks a slice, and slices are not in enum order. For example, Sake is
		// "03" while Katsuo is "02".
		Sprite spr;

		if(type == FoodStuffKit.FoodStuffType.Maguro){
			spr = GetResourcesKit.multiSprite("FoodStuff", "Shopping_Buy_FoodIconList_01", "01");
		}else if(type == FoodStuffKit.FoodStuffType.Sake){
			spr = GetResourcesKit.multiSprite("FoodStuff", "Shopping_Buy_FoodIconList_01", "03");
		}else if(type == FoodStuffKit.FoodStuffType.Katsuo){
			spr = GetResourcesKit.multiSprite("FoodStuff", "Shopping_Buy_FoodIconList_01", "02");
		}else if(type == FoodStuffKit.FoodStuffType.ZuwaiGani){
			spr = GetResourcesKit.multiSprite("FoodStuff", "Shopping_Buy_FoodIconList_01", "06");
		}else if(type == FoodStuffKit.FoodStuffType.Ikura){
			spr = GetResourcesKit.multiSprite("FoodStuff", "Shopping_Buy_FoodIconList_01", "04");
		}else if(type == FoodStuffKit.FoodStuffType.YariIka){
			spr = GetResourcesKit.multiSprite("FoodStuff", "Shopping_Buy_FoodIconList_01", "07");
		}else if(type == FoodStuffKit.FoodStuffType.KurumaEbi){
			spr = GetResourcesKit.multiSprite("FoodStuff", "Shopping_Buy_FoodIconList_01", "05");
		}else if(type == FoodStuffKit.FoodStuffType.Toumorokoshi){
			spr = GetResourcesKit.multiSprite("FoodStuff", "Shopping_Buy_FoodIconList_01", "08");
		}else if(type == FoodStuffKit.FoodStuffType.Tamago){
			spr = GetResourcesKit.multiSprite("FoodStuff", "Shopping_Buy_FoodIconList_01", "09");
		}else if(type == FoodStuffKit.FoodStuffType.IchigoChocoDonut){
			spr = GetResourcesKit.multiSprite("FoodStuff", "Shopping_Buy_FoodIconList_02", "03");
		}else if(type == FoodStuffKit.FoodStuffType.WhiteChocoDonut){
			spr = GetResourcesKit.multiSprite("FoodStuff", "Shopping_Buy_FoodIconList_02", "04");
		}else if(type == FoodStuffKit.FoodStuffType.ChocoDonut){
			spr = GetResourcesKit.multiSprite("FoodStuff", "Shopping_Buy_FoodIconList_02", "02");
		}else if(type == FoodStuffKit.FoodStuffType.NormalDonut){
			spr = GetResourcesKit.multiSprite("FoodStuff", "Shopping_Buy_FoodIconList_02", "01");
		}else if(type == FoodStuffKit.FoodStuffType.MitarashiDango){
			spr = GetResourcesKit.multiSprite("FoodStuff", "Shopping_Buy_FoodIconList_02", "05");
		}else{
			// Only reached for an integer cast to FoodStuffType that is not a declared member. It
			// returns a character icon instead of null, so callers still get a drawable sprite,
			// and writes an error through MakeKit.log.
			spr = GetResourcesKit.sprite ("CharaIcon", "_01_Jackie_01_Apron");
			MakeKit.log ("ERROR! FoodStuffKit : NoneType of getIconSprite");
		}

		return spr;
	}

	/*
	 * 食材の名前の日英作表記
	 */

	//買い物画面で使用する
	//とかくサイズを毎回調整しないといけないので、日英で若干違う charactor を期待する
	public static string getFoodNameForShopping(FoodStuffKit.FoodStuffType type){
		// Starts as an empty string, so an undeclared value returns "" and never null.
		string name="";

		if(type == FoodStuffKit.FoodStuffType.Maguro){
			// Any system language other than Japanese takes the English branch. Only one type
			// branch runs, so the flag is read once per call.
			if(CheckKit.isJapaneseSystem){
				name = "マグロ";
			}else{
				name = "TUNA";
			}
		}else if(type == FoodStuffKit.FoodStuffType.Sake){
			if(CheckKit.isJapaneseSystem){
				name = "サーモン";
			}else{
				name = "SALMON";
			}
		}else if(type == FoodStuffKit.FoodStuffType.Katsuo){
			if(CheckKit.isJapaneseSystem){
				name = "カツオ";
			}else{
				name = "BONITO";
			}
		}else if(type == FoodStuffKit.FoodStuffType.ZuwaiGani){
			if(CheckKit.isJapaneseSystem){
				name = "ズワイガニ";
			}else{
				name = "SNOW CRAB";
			}
		}else if(type == FoodStuffKit.FoodStuffType.Ikura){
			if(CheckKit.isJapaneseSystem){
				name = "イクラ";
			}else{
				name = "SALMON ROE";
			}
		}else if(type == FoodStuffKit.FoodStuffType.YariIka){
			if(CheckKit.isJapaneseSystem){
				name = "ヤリイカ";
			}else{
				name = "SPEAR SQUID";
			}
		}else if(type == FoodStuffKit.FoodStuffType.KurumaEbi){
			if(CheckKit.isJapaneseSystem){
				name = "クルマエビ";
			}else{
				name = "PRAWN";
			}
		}else if(type == FoodStuffKit.FoodStuffType.Toumorokoshi){
			if(CheckKit.isJapaneseSystem){
				name = "とうもろこし";
			}else{
				name = "CORN";
			}
		}else if(type == FoodStuffKit.FoodStuffType.Tamago){
			if(CheckKit.isJapaneseSystem){
				name = "たまご";
			}else{
				name = "EGG";
			}
		}else if(type == FoodStuffKit.FoodStuffType.IchigoChocoDonut){
			// The shopping names keep "チョコ" for the strawberry and white chocolate donuts. The
			// names from getFoodNameForOpenUp drop it, so changing one method does not change the
			// other.
			if(CheckKit.isJapaneseSystem){
				name = "いちごチョコドーナツ";
			}else{
				name = "STRAWBERRY DONUT";
			}
		}else if(type == FoodStuffKit.FoodStuffType.WhiteChocoDonut){
			if(CheckKit.isJapaneseSystem){
				name = "ホワイトチョコドーナツ";
			}else{
				name = "WHITE CHOCO DONUT";
			}
		}else if(type == FoodStuffKit.FoodStuffType.ChocoDonut){
			if(CheckKit.isJapaneseSystem){
				name = "チョコドーナツ";
			}else{
				name = "CHOCO DONUT";
			}
		}else if(type == FoodStuffKit.FoodStuffType.NormalDonut){
			if(CheckKit.isJapaneseSystem){
				name = "ドーナツ";
			}else{
				name = "DONUT";
			}
		}else if(type == FoodStuffKit.FoodStuffType.MitarashiDango){
			if(CheckKit.isJapaneseSystem){
				name = "みたらしだんご";
			}else{
				name = "MITARASHI DUMPLING";
			}
		}else{
			// An undeclared value logs this message and returns the empty string set above.
			Debug.Log("ERROR! EventManager : None food name");
		}

		return name;
	}

	//ドーナツ神社の開放演出で使用する
	//説明文のイメージPOPで記載するので日英同じcharactorにしている
	public static string getFoodNameForOpenUp(FoodStuffKit.FoodStuffType type){
		string name = string.Empty;
		// Reads the language flag once and reuses it in the branch below, with the same result as
		// the per-branch reads in getFoodNameForShopping.
		bool isJapanese = CheckKit.isJapaneseSystem;

		if(type == FoodStuffKit.FoodStuffType.Maguro){
			if(isJapanese){
				name = "マグロ";
			}else{
				name = "TUNA";
			}
		}else if(type == FoodStuffKit.FoodStuffType.Sake){
			if(isJapanese){
				name = "サーモン";
			}else{
				name = "SALMON";
			}
		}else if(type == FoodStuffKit.FoodStuffType.Katsuo){
			if(isJapanese){
				name = "カツオ";
			}else{
				name = "BONITO";
			}
		}else if(type == FoodStuffKit.FoodStuffType.ZuwaiGani){
			if(isJapanese){
				name = "ズワイガニ";
			}else{
				name = "SNOW CRAB";
			}
		}else if(type == FoodStuffKit.FoodStuffType.Ikura){
			if(isJapanese){
				name = "イクラ";
			}else{
				name = "SALMON ROE";
			}
		}else if(type == FoodStuffKit.FoodStuffType.YariIka){
			if(isJapanese){
				name = "ヤリイカ";
			}else{
				name = "SPEAR SQUID";
			}
		}else if(type == FoodStuffKit.FoodStuffType.KurumaEbi){
			if(isJapanese){
				name = "クルマエビ";
			}else{
				name = "PRAWN";
			}
		}else if(type == FoodStuffKit.FoodStuffType.Toumorokoshi){
			if(isJapanese){
				name = "とうもろこし";
			}else{
				name = "CORN";
			}
		}else if(type == FoodStuffKit.FoodStuffType.Tamago){
			if(isJapanese){
				name = "たまご";
			}else{
				name = "EGG";
			}
		}else if(type == FoodStuffKit.FoodStuffType.IchigoChocoDonut){
			// Differs from the shopping name: "いちごドーナツ" here versus "いちごチョコドーナツ" there. The
			// English text is the same in both methods.
			if(isJapanese){
				name = "いちごドーナツ";
			}else{
				name = "STRAWBERRY DONUT";
			}
		}else if(type == FoodStuffKit.FoodStuffType.WhiteChocoDonut){
			// Differs from the shopping name in both languages: "ホワイトドーナツ" versus "ホワイトチョコドーナツ",
			// and "WHITE DONUT" versus "WHITE CHOCO DONUT".
			if(isJapanese){
				name = "ホワイトドーナツ";
			}else{
				name = "WHITE DONUT";
			}
		}else if(type == FoodStuffKit.FoodStuffType.ChocoDonut){
			if(isJapanese){
				name = "チョコドーナツ";
			}else{
				name = "CHOCO DONUT";
			}
		}else if(type == FoodStuffKit.FoodStuffType.NormalDonut){
			if(isJapanese){
				name = "ドーナツ";
			}else{
				name = "DONUT";
			}
		}else if(type == FoodStuffKit.FoodStuffType.MitarashiDango){
			if(isJapanese){
				name = "みたらしだんご";
			}else{
				name = "MITARASHI DUMPLING";
			}
		}else{
			Debug.Log("ERROR! EventManager : None food name");
		}

		return name;
	}

	//食材の説明文の日英作
	public static string getFoodDescriptionTextForShopping(FoodStuffKit.FoodStuffType type){
		// Starts empty, so an undeclared value yields "" after the log below.
		string str = string.Empty;

		if(type == FoodStuffKit.FoodStuffType.Maguro){
			if(CheckKit.isJapaneseSystem){
				// The Japanese descriptions use \n to split the text into short lines, usually
				// four. The English versions are one or two longer lines, so the same text area
				// must fit both shapes.
				str = "おすしと いえば\nこれ！ かたまりで\nみると まるで\nぎゅうにく みたい";
			}else{
				str = "Representative of sushi! It is a luxury type among the fish.";
			}
		}else if(type == FoodStuffKit.FoodStuffType.Sake){
			if(CheckKit.isJapaneseSystem){
				str = "えいようが たっぷり\nおいしさ ばつぐん！\nちいさい こどもにも\nだいにんき！";
			}else{
				str = "Nutrition are many very delicious!\nIt is popular with children.";
			}
		}else if(type == FoodStuffKit.FoodStuffType.Katsuo){
			if(CheckKit.isJapaneseSystem){
				str = "おなかの しまもよう\nが とくちょうてきで\nはごたえがある\nおいしい おさかな";
			}else{
				str = "Delicious fish that there is crunchy.";
			}
		}else if(type == FoodStuffKit.FoodStuffType.ZuwaiGani){
			if(CheckKit.isJapaneseSystem){
				str = "ふかい うみにいて\nあしが ながい\nあまくて ふうみが\nある おいしいカニ";
			}else{
				str = "Crab that lives in the deep sea.\nDelicious and sweet.";
			}
		}else if(type == FoodStuffKit.FoodStuffType.Ikura){
			if(CheckKit.isJapaneseSystem){
				str = "さけの たまご\nかむと ぷちっとして\nあまくて やさしい\nあじが ひろがる";
			}else{
				str = "Eggs of salmon.\nPopular sushi to children.\nVery sweet.";
			}
		}else if(type == FoodStuffKit.FoodStuffType.YariIka){
			if(CheckKit.isJapaneseSystem){
				str = "やりのように ながい\nからだのイカ\nくさみが すくなく\nみずみずしい";
			}else{
				str = "Long body of the squid as spear.\nTaste sweeter than other squid it is.";
			}
		}else if(type == FoodStuffKit.FoodStuffType.KurumaEbi){
			if(CheckKit.isJapaneseSystem){
				str = "からだを まるめると\nタイヤみたいだから\nクルマエビって\nよばれるんだって";
			}else{
				str = "Large compared to other shrimp,\nit is delicious when heated.";
			}
		}else if(type == FoodStuffKit.FoodStuffType.Toumorokoshi){
			if(CheckKit.isJapaneseSystem){
				str = "ゆでると ほんのり\nあまくなる\nマヨネーズと まぜて\nおすしにしよう";
			}else{
				str = "More sweet Once boiled.\nAnd it mixed with mayonnaise.";
			}
		}else if(type == FoodStuffKit.FoodStuffType.Tamago){
			if(CheckKit.isJapaneseSystem){
				str = "たまごやきだって\nおすしに なれちゃう\nおしょうゆは\nおこのみで どうぞ";
			}else{
				str = "Sushi topped egg is popular with children. It is an excellent sushi.";
			}
		}else if(type == FoodStuffKit.FoodStuffType.IchigoChocoDonut){
			if(CheckKit.isJapaneseSystem){
				str = "あまずっぱい いちご\nの あじが ひろがる\nちょっと ぜいたくな\nドーナツだよ";
			}else{
				str = "It is a delicious chocolate taste of fresh strawberries is.";
			}
		}else if(type == FoodStuffKit.FoodStuffType.WhiteChocoDonut){
			if(CheckKit.isJapaneseSystem){
				str = "ふつうの チョコより\nあまくて ミルクの\nふうみが する しろい チョコだよ";
			}else{
				str = "Sweet than the usual chocolate,";
			}
		}else if(type == FoodStuffKit.FoodStuffType.ChocoDonut){
			if(CheckKit.isJapaneseSystem){
				str = "おいしい ドーナツに\nあまーいチョコを\nたっぷり ぬったよ\nおいしそうでしょ？";
			}else{
				str = "Donut and chocolate of compatibility is the best.";
			}
		}else if(type == FoodStuffKit.FoodStuffType.NormalDonut){
			if(CheckKit.isJapaneseSystem){
				str = "おすしを いっぱい\nたべたら たまには\nあまいものが\nたべたくなるよね";
			}else{
				str = "Not only sushi,\ndelicious donut also please.";
			}
		}else if(type == FoodStuffKit.FoodStuffType.MitarashiDango){
			if(CheckKit.isJapaneseSystem){
				str = "さとうじょうゆの\nあまからさが\nなんともいえない\nおいしい くしだんご";
			}else{
				str = "Sugar soy sauce took skewer dumpling.";
			}
		}else{
			Debug.Log("ERROR! EventManager : None description of food");
		}

		return str;
	}

	/*
	 * 計算系の情報
	 */

	//1ダースの値段を取得
	public static int getShiirePrice (FoodStuffKit.FoodStuffType type){

		// Returns the cost of one whole purchase batch, not of one dish. The dish count for that
		// batch comes from getShiireNoDishNumber, and getProfitPrice divides the two. An
		// undeclared value returns 0.
		int price = 0;
		if(type == FoodStuffKit.FoodStuffType.Maguro){
			price = 1000;
		}else if(type == FoodStuffKit.FoodStuffType.Sake){
			price = 750;
		}else if(type == FoodStuffKit.FoodStuffType.Katsuo){
			price = 500;
		}else if(type == FoodStuffKit.FoodStuffType.ZuwaiGani){
			price = 750;
		}else if(type == FoodStuffKit.FoodStuffType.Ikura){
			price = 750;
		}else if(type == FoodStuffKit.FoodStuffType.YariIka){
			price = 250;
		}else if(type == FoodStuffKit.FoodStuffType.KurumaEbi){
			price = 200;
		}else if(type == FoodStuffKit.FoodStuffType.Toumorokoshi){
			price = 200;
		}else if(type == FoodStuffKit.FoodStuffType.Tamago){
			price = 200;
		}else if(type == FoodStuffKit.FoodStuffType.IchigoChocoDonut){
			price = 700;
		}else if(type == FoodStuffKit.FoodStuffType.WhiteChocoDonut){
			price = 600;
		}else if(type == FoodStuffKit.FoodStuffType.ChocoDonut){
			price = 500;
		}else if(type == FoodStuffKit.FoodStuffType.NormalDonut){
			price = 400;
		}else if(type == FoodStuffKit.FoodStuffType.MitarashiDango){
			price = 200;
		}else{
			Debug.Log("ERROR! EventManager : None Food Full Price");
		}

		return price;
	}

	//1ダースの数を取得
	//それぞれ変更する可能性あるので分けてます
	public static int getShiireNoDishNumber (FoodStuffKit.FoodStuffType type){

		// Despite its name, the local holds a dish count, 10 or 5 per type. getProfitPrice divides
		// by this result, so every declared member must map to a nonzero count. An undeclared
		// value returns 0, and that division then throws DivideByZeroException.
		int price = 0;
		if(type == FoodStuffKit.FoodStuffType.Maguro){
			price = 10;
		}else if(type == FoodStuffKit.FoodStuffType.Sake){
			price = 10;
		}else if(type == FoodStuffKit.FoodStuffType.Katsuo){
			price = 10;
		}else if(type == FoodStuffKit.FoodStuffType.ZuwaiGani){
			price = 10;
		}else if(type == FoodStuffKit.FoodStuffType.Ikura){
			price = 10;
		}else if(type == FoodStuffKit.FoodStuffType.YariIka){
			price = 5;
		}else if(type == FoodStuffKit.FoodStuffType.KurumaEbi){
			price = 5;
		}else if(type == FoodStuffKit.FoodStuffType.Toumorokoshi){
			price = 5;
		}else if(type == FoodStuffKit.FoodStuffType.Tamago){
			price = 5;
		}else if(type == FoodStuffKit.FoodStuffType.IchigoChocoDonut){
			price = 10;
		}else if(type == FoodStuffKit.FoodStuffType.WhiteChocoDonut){
			price = 10;
		}else if(type == FoodStuffKit.FoodStuffType.ChocoDonut){
			price = 10;
		}else if(type == FoodStuffKit.FoodStuffType.NormalDonut){
			price = 10;
		}else if(type == FoodStuffKit.FoodStuffType.MitarashiDango){
			price = 5;
		}else{
			Debug.Log("ERROR! EventManager : None Food Full Price");
		}

		return price;
	}

	//販売価格の基準値を取得
	public static int getSellingPrice (FoodStuffKit.FoodStuffType type){

		// The base price of one dish. getProfitPrice subtracts the per-dish purchase cost from it.
		// An undeclared value returns 0.
		int price = 0;

		if(type == FoodStuffKit.FoodStuffType.Maguro){
			price = 200;
		}else if(type == FoodStuffKit.FoodStuffType.Sake){
			price = 150;
		}else if(type == FoodStuffKit.FoodStuffType.Katsuo){
			price = 100;
		}else if(type == FoodStuffKit.FoodStuffType.ZuwaiGani){
			price = 150;
		}else if(type == FoodStuffKit.FoodStuffType.Ikura){
			price = 150;
		}else if(type == FoodStuffKit.FoodStuffType.YariIka){
			price = 100;
		}else if(type == FoodStuffKit.FoodStuffType.KurumaEbi){
			price = 80;
		}else if(type == FoodStuffKit.FoodStuffType.Toumorokoshi){
			price = 80;
		}else if(type == FoodStuffKit.FoodStuffType.Tamago){
			price = 80;
		}else if(type == FoodStuffKit.FoodStuffType.IchigoChocoDonut){
			price = 190;
		}else if(type == FoodStuffKit.FoodStuffType.WhiteChocoDonut){
			price = 160;
		}else if(type == FoodStuffKit.FoodStuffType.ChocoDonut){
			price = 130;
		}else if(type == FoodStuffKit.FoodStuffType.NormalDonut){
			price = 100;
		}else if(type == FoodStuffKit.FoodStuffType.MitarashiDango){
			price = 100;
		}else{
			Debug.Log("ERROR! EventManager : None Food Full Price");
		}

		return price;
	}

	//1皿あたりの利益(売値と仕入値の差金)を取得
	public static int getProfitPrice (FoodStuffKit.FoodStuffType type){
		int sell = getSellingPrice (type);
		// Integer division gives the purchase cost of one dish. Maguro: 1000 / 10 = 100. YariIka:
		// 250 / 5 = 50. Every current price divides evenly by its count. If one stopped doing so,
		// the remainder would be dropped and profit would come out slightly high.
		int buy = getShiirePrice (type)/getShiireNoDishNumber (type);//1皿あたりの値段出してます...
		// For example, Maguro gives 200 − 100 = 100 per dish, Sake 150 − 75 = 75 and KurumaEbi 80
		// − 40 = 40. No check stops the result going negative if a selling price is set below the
		// per-dish cost.
		int profit = sell - buy;
		return profit;
	}

	//食材の開放に必要なダイヤ数を取得
	public static int getDiamondOfUnLockFoodStuff (FoodStuffKit.FoodStuffType type){

		// Only nine types have a branch here: Maguro, Sake, ZuwaiGani, Ikura, YariIka and the four
		// sweets other than NormalDonut. Katsuo, KurumaEbi, Toumorokoshi, Tamago and NormalDonut
		// fall to the else branch, write the error log and return 0.
		int price = 0;
		if(type == FoodStuffKit.FoodStuffType.Maguro){
			price = 200;//SmartPhone用
		}else if(type == FoodStuffKit.FoodStuffType.Sake){
			price = 100;//SmartPhone用
		}else if(type == FoodStuffKit.FoodStuffType.ZuwaiGani){
			price = 100;//SmartPhone用
		}else if(type == FoodStuffKit.FoodStuffType.Ikura){
			price = 100;//SmartPhone用
		}else if(type == FoodStuffKit.FoodStuffType.YariIka){
			price = 50;//SmartPhone用
		}else if(type == FoodStuffKit.FoodStuffType.IchigoChocoDonut){
			price = 150;//SmartPhone用
		}else if(type == FoodStuffKit.FoodStuffType.WhiteChocoDonut){
			price = 75;//SmartPhone用
		}else if(type == FoodStuffKit.FoodStuffType.ChocoDonut){
			price = 20;//SmartPhone用
		}else if(type == FoodStuffKit.FoodStuffType.MitarashiDango){
			price = 10;//SmartPhone用
		}else{
			Debug.Log("ERROR! EventManager : None Food Full Price");
		}

		return price;
	}
}
