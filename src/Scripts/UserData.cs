/*
 * Typed access to save data kept in PlayerPrefs. Most properties read their key on every get, and
 * every setter writes and saves at once. Ints, floats and strings map to PlayerPrefs directly;
 * bools become 0 or 1, times become DateTime.ToBinary text, and collections become JSON through
 * load and save. When a key is absent, a getter returns a default without writing it. The helpers
 * at the bottom build those defaults for the starting store, and the stock defaults count the
 * parts that store places.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

using buildStore;

//セーブデータ。値はPlayerPrefsに保存しています。
//取得するたびに新しい値（コレクションはコピー）を返すので、書き換えたら代入し直して保存してください。

public static class UserData {

	/// <summary>
	/// Key names used with AES_Kit; isHaveID_OfNCMB and loginID read the ID key.
	/// </summary>
	public const string KEY_DallaLinAdCount = "DallaLinAdCount";
	public const string KEY_NCMB_LoginID_AES = "NCMB_LoginID_AES";
	public const string KEY_NCMB_LoginPass_AES = "NCMB_LoginPass_AES";

	//広告ボーナスを再び受け取れるまでの時間（分）
	const int MINUTES_OF_PURCHASE_BONUS = 60;

	// ============================================================
	// 所持数
	// ============================================================

	public static int diamondStock { get { return PlayerPrefs.GetInt ("diamondStock", 0); } set { setInt ("diamondStock", value); } }
	/// <summary>
	/// Like every int here, the setter saves at once through setInt.
	/// </summary>
	public static int goldMedalStock { get { return PlayerPrefs.GetInt ("goldMedalStock", 0); } set { setInt ("goldMedalStock", value); } }
	public static int specialTicketStock { get { return PlayerPrefs.GetInt ("specialTicketStock", 0); } set { setInt ("specialTicketStock", value); } }
	public static int stockFriendshipPoint { get { return PlayerPrefs.GetInt ("stockFriendshipPoint", 0); } set { setInt ("stockFriendshipPoint", value); } }
	public static int fishingBaitStock { get { return PlayerPrefs.GetInt ("fishingBaitStock", 0); } set { setInt ("fishingBaitStock", value); } }

	//ハート（最大4）
	public static int activeRedHeartNumber { get { return PlayerPrefs.GetInt ("activeRedHeartNumber", 4); } set { setInt ("activeRedHeartNumber", value); } }
	/// <summary>
	/// A missing value reads as a full 4, the same as red.
	/// </summary>
	public static int activeBlueHeartNumber { get { return PlayerPrefs.GetInt ("activeBlueHeartNumber", 4); } set { setInt ("activeBlueHeartNumber", value); } }
	/// <summary>
	/// Stored by setTime as ToBinary text.
	/// </summary>
	public static DateTime firstLostTimeOfRedHeart { get { return getTime ("firstLostTimeOfRedHeart"); } set { setTime ("firstLostTimeOfRedHeart", value); } }
	public static DateTime firstLostTimeOfBlueHeart { get { return getTime ("firstLostTimeOfBlueHeart"); } set { setTime ("firstLostTimeOfBlueHeart", value); } }

	// ============================================================
	// 店とスタッフ
	// ============================================================

	public static int storeSize_x { get { return PlayerPrefs.GetInt ("storeSize_x", 5); } set { setInt ("storeSize_x", value); } }
	/// <summary>
	/// The default store is 5 by 5, matching the starting layouts built below.
	/// </summary>
	public static int storeSize_z { get { return PlayerPrefs.GetInt ("storeSize_z", 5); } set { setInt ("storeSize_z", value); } }
	public static int runnerLevel { get { return PlayerPrefs.GetInt ("runnerLevel", 1); } set { setInt ("runnerLevel", value); } }
	public static int putAwayLevel { get { return PlayerPrefs.GetInt ("putAwayLevel", 1); } set { setInt ("putAwayLevel", value); } }
	public static int makeSushiLevel { get { return PlayerPrefs.GetInt ("makeSushiLevel", 1); } set { setInt ("makeSushiLevel", value); } }
	/// <summary>
	/// foodSlotLevel starts at 2 and the other levels at 1.
	/// </summary>
	public static int foodSlotLevel { get { return PlayerPrefs.GetInt ("foodSlotLevel", 2); } set { setInt ("foodSlotLevel", value); } }
	/// <summary>
	/// The only float setter; it saves at once like the others.
	/// </summary>
	public static float scaleSizeOfCamera { get { return PlayerPrefs.GetFloat ("scaleSizeOfCamera", 4f); } set { PlayerPrefs.SetFloat ("scaleSizeOfCamera", value); PlayerPrefs.Save (); } }

	// ============================================================
	// 食材
	// ============================================================

	public static Dictionary<FoodStuffKit.FoodStuffType, int> stockFoodDict { get { return load ("stockFoodDict", new Dictionary<FoodStuffKit.FoodStuffType, int> ()); } set { save ("stockFoodDict", value); } }
	/// <summary>
	/// Example: unLockDictOfFoodStuff[t] = true on its own is lost. Read the dictionary into a
	/// variable, change it, then assign it back.
	/// </summary>
	public static Dictionary<FoodStuffKit.FoodStuffType, bool> unLockDictOfFoodStuff { get { return load ("unLockDictOfFoodStuff", new Dictionary<FoodStuffKit.FoodStuffType, bool> ()); } set { save ("unLockDictOfFoodStuff", value); } }
	public static List<FoodStuffKit.FoodStuffType> takeFoodList_01 { get { return load ("takeFoodList_01", new List<FoodStuffKit.FoodStuffType> ()); } set { save ("takeFoodList_01", value); } }
	public static List<FoodStuffKit.FoodStuffType> takeFoodList_02 { get { return load ("takeFoodList_02", new List<FoodStuffKit.FoodStuffType> ()); } set { save ("takeFoodList_02", value); } }

	// ============================================================
	// レイアウト（初期値はStoreDataのデモ店と同じ5x5の店）
	// ============================================================

	public static Dictionary<string, HallKit.HallType> hallLayoutDict { get { return load ("hallLayoutDict", firstHallDict ()); } set { save ("hallLayoutDict", value); } }
	/// <summary>
	/// Keys are position strings made by ChangeKit.toString.
	/// </summary>
	public static Dictionary<string, WallKit.WallType> wallLayoutDict { get { return load ("wallLayoutDict", firstWallDict ()); } set { save ("wallLayoutDict", value); } }
	public static Dictionary<string, FloorKit.FloorType> floorLayoutDict { get { return load ("floorLayoutDict", firstFloorDict ()); } set { save ("floorLayoutDict", value); } }

	/// <summary>
	/// Only the first rail list has a default layout, the three starting rails; lists 02 to 08
	/// start empty.
	/// </summary>
	public static List<RailKit.RailData> railLayoutList01 { get { return load ("railLayoutList01", firstRailList ()); } set { save ("railLayoutList01", value); } }
	public static List<RailKit.RailData> railLayoutList02 { get { return load ("railLayoutList02", new List<RailKit.RailData> ()); } set { save ("railLayoutList02", value); } }
	public static List<RailKit.RailData> railLayoutList03 { get { return load ("railLayoutList03", new List<RailKit.RailData> ()); } set { save ("railLayoutList03", value); } }
	public static List<RailKit.RailData> railLayoutList04 { get { return load ("railLayoutList04", new List<RailKit.RailData> ()); } set { save ("railLayoutList04", value); } }
	public static List<RailKit.RailData> railLayoutList05 { get { return load ("railLayoutList05", new List<RailKit.RailData> ()); } set { save ("railLayoutList05", value); } }
	public static List<RailKit.RailData> railLayoutList06 { get { return load ("railLayoutList06", new List<RailKit.RailData> ()); } set { save ("railLayoutList06", value); } }
	public static List<RailKit.RailData> railLayoutList07 { get { return load ("railLayoutList07", new List<RailKit.RailData> ()); } set { save ("railLayoutList07", value); } }
	public static List<RailKit.RailData> railLayoutList08 { get { return load ("railLayoutList08", new List<RailKit.RailData> ()); } set { save ("railLayoutList08", value); } }

	public static List<DecoKit.DecoData> decoLayoutList { get { return load ("decoLayoutList", firstDecoList ()); } set { save ("decoLayoutList", value); } }
	public static List<CharaKit.CharaData> charaLayoutList { get { return load ("charaLayoutList", firstCharaList ()); } set { save ("charaLayoutList", value); } }

	// ============================================================
	// パーツの在庫（初期値は初期の店で使っている分）とNORVANIXでの解放
	// ============================================================

	public static List<HallKit.HallType> hallStockList { get { return load ("hallStockList", firstHallDict ().Values.ToList ()); } set { save ("hallStockList", value); } }
	/// <summary>
	/// Defaults count what the starting store uses: one hall and one chara in the lists, 10 of the
	/// wall type, 25 of the floor type, and 1 for each placed rail and deco type.
	/// </summary>
	public static List<CharaKit.CharaType> charaStockList { get { return load ("charaStockList", firstCharaList ().Select (d => d.type).ToList ()); } set { save ("charaStockList", value); } }
	/// <summary>
	/// firstStockDict gives every enum member a key, so the default works with PartsListManager's
	/// direct indexing.
	/// </summary>
	public static Dictionary<WallKit.WallType, int> wallStockDict { get { return load ("wallStockDict", firstStockDict (firstWallDict ().Values)); } set { save ("wallStockDict", value); } }
	public static Dictionary<FloorKit.FloorType, int> floorStockDict { get { return load ("floorStockDict", firstStockDict (firstFloorDict ().Values)); } set { save ("floorStockDict", value); } }
	public static Dictionary<RailKit.RailType, int> railStockDict { get { return load ("railStockDict", firstStockDict (firstRailList ().Select (d => d.type))); } set { save ("railStockDict", value); } }
	public static Dictionary<DecoKit.DecoType, int> decoStockDict { get { return load ("decoStockDict", firstStockDict (firstDecoList ().Select (d => d.type))); } set { save ("decoStockDict", value); } }

	/// <summary>
	/// No default entries, so PartsListManager's TryGetValue reads every type as locked until an
	/// entry is saved.
	/// </summary>
	public static Dictionary<HallKit.HallType, bool> hallUnLockDictForNORVANIX { get { return load ("hallUnLockDictForNORVANIX", new Dictionary<HallKit.HallType, bool> ()); } set { save ("hallUnLockDictForNORVANIX", value); } }
	public static Dictionary<WallKit.WallType, bool> wallUnLockDictForNORVANIX { get { return load ("wallUnLockDictForNORVANIX", new Dictionary<WallKit.WallType, bool> ()); } set { save ("wallUnLockDictForNORVANIX", value); } }
	public static Dictionary<FloorKit.FloorType, bool> floorUnLockDictForNORVANIX { get { return load ("floorUnLockDictForNORVANIX", new Dictionary<FloorKit.FloorType, bool> ()); } set { save ("floorUnLockDictForNORVANIX", value); } }
	public static Dictionary<RailKit.RailType, bool> railUnLockDictForNORVANIX { get { return load ("railUnLockDictForNORVANIX", new Dictionary<RailKit.RailType, bool> ()); } set { save ("railUnLockDictForNORVANIX", value); } }
	public static Dictionary<DecoKit.DecoType, bool> decoUnLockDictForNORVANIX { get { return load ("decoUnLockDictForNORVANIX", new Dictionary<DecoKit.DecoType, bool> ()); } set { save ("decoUnLockDictForNORVANIX", value); } }
	public static Dictionary<CharaKit.CharaType, bool> charaUnLockDictForNORVANIX { get { return load ("charaUnLockDictForNORVANIX", new Dictionary<CharaKit.CharaType, bool> ()); } set { save ("charaUnLockDictForNORVANIX", value); } }

	// ============================================================
	// 初プレイとお知らせ
	// ============================================================

	public static bool isFirstPlay_QuestListOfOpenUp { get { return getBool ("isFirstPlay_QuestListOfOpenUp", true); } set { setBool ("isFirstPlay_QuestListOfOpenUp", value); } }
	/// <summary>
	/// First-play flags default to true, so each screen counts as first played until its flag is
	/// set false.
	/// </summary>
	public static bool isFirstPlay_OtherShop { get { return getBool ("isFirstPlay_OtherShop", true); } set { setBool ("isFirstPlay_OtherShop", value); } }
	public static bool isFirstPlay_StoreEditor_A { get { return getBool ("isFirstPlay_StoreEditor_A", true); } set { setBool ("isFirstPlay_StoreEditor_A", value); } }
	public static bool isFirstPlay_StoreEditor_B { get { return getBool ("isFirstPlay_StoreEditor_B", true); } set { setBool ("isFirstPlay_StoreEditor_B", value); } }
	public static bool isFirstPlay_NORVANIX_A { get { return getBool ("isFirstPlay_NORVANIX_A", true); } set { setBool ("isFirstPlay_NORVANIX_A", value); } }
	public static bool isFirstPlay_NORVANIX_B { get { return getBool ("isFirstPlay_NORVANIX_B", true); } set { setBool ("isFirstPlay_NORVANIX_B", value); } }

	/// <summary>
	/// Unlike the other notices, the going-out notice defaults to false.
	/// </summary>
	public static bool isNoticeOfGoingOut { get { return getBool ("isNoticeOfGoingOut", false); } set { setBool ("isNoticeOfGoingOut", value); } }
	public static bool isNoticeOfInvitation { get { return getBool ("isNoticeOfInvitation", true); } set { setBool ("isNoticeOfInvitation", value); } }
	public static bool isNoticeOfReview { get { return getBool ("isNoticeOfReview", true); } set { setBool ("isNoticeOfReview", value); } }

	//false：まだ初プレイ中か聞く　true：初プレイを終えたと記録する
	public static bool isFirstPlay_ThisGame (bool isFinished) {
		// Passing true writes false before the read, so that call returns false; passing false
		// only reads.
		if (isFinished) setBool ("isFirstPlay_ThisGame", false);
		return getBool ("isFirstPlay_ThisGame", true);
	}

	//ログイン日（日付が変わったら今日の初プレイ、記録より前の日付なら不正なログイン）
	public static bool isFirstPlay_ToDay { get { return DateTime.Today != getTime ("lastLoginDay"); } }
	/// <summary>
	/// isFirstPlay_ToDay above is true for any stored day other than today, including the MinValue
	/// of a first launch. This one is true only when the stored day is after today, as when the
	/// device clock is set back.
	/// </summary>
	public static bool isBadLogin { get { return DateTime.Today < getTime ("lastLoginDay"); } }
	/// <summary>
	/// Stores today's date at midnight, which is what DateTime.Today returns.
	/// </summary>
	public static void upDateLoginDay () { setTime ("lastLoginDay", DateTime.Today); }

	public static int nowLoginBonusIndex { get { return PlayerPrefs.GetInt ("nowLoginBonusIndex", 0); } set { setInt ("nowLoginBonusIndex", value); } }

	// ============================================================
	// 広告ボーナス（残り時間は分、受け取れるときは0）
	// ============================================================

	public static int getTimeLeftPurchaseDiamondBonus { get { return getTimeLeft ("playedTimePurchaseDiamondBonus"); } }
	public static int getTimeLeftPurchaseGoldMedalBonus { get { return getTimeLeft ("playedTimePurchaseGoldMedalBonus"); } }
	public static int getTimeLeftPurchaseTicketBonus { get { return getTimeLeft ("playedTimePurchaseTicketBonus"); } }
	/// <summary>
	/// Records now as the start of the 60-minute wait read by the matching getTimeLeft property.
	/// </summary>
	public static void upDatePlayedTimePruchaseDiamondBonus () { setTime ("playedTimePurchaseDiamondBonus", DateTime.Now); }
	public static void upDatePlayedTimePruchaseGoldMedalBonus () { setTime ("playedTimePurchaseGoldMedalBonus", DateTime.Now); }
	public static void upDatePlayedTimePruchaseTicketBonus () { setTime ("playedTimePurchaseTicketBonus", DateTime.Now); }

	public static DateTime timeOfTheLastNotifiedOfChanceBonus { get { return getTime ("timeOfTheLastNotifiedOfChanceBonus"); } set { setTime ("timeOfTheLastNotifiedOfChanceBonus", value); } }

	// ============================================================
	// オンライン
	// ============================================================

	public static float nowVersionOfApp { get { return 1.0f; } }
	/// <summary>
	/// Only checks that the key exists; the value is not decrypted.
	/// </summary>
	public static bool isHaveID_OfNCMB { get { return PlayerPrefs.HasKey (KEY_NCMB_LoginID_AES); } }
	/// <summary>
	/// Empty when no ID is stored, because loadStringFromPlayerPrefs returns an empty string for a
	/// missing key.
	/// </summary>
	public static string loginID { get { return AES_Kit.loadStringFromPlayerPrefs (KEY_NCMB_LoginID_AES); } }

	public static string myNickNameForOnline { get { return PlayerPrefs.GetString ("myNickNameForOnline", string.Empty); } set { setString ("myNickNameForOnline", value); } }
	public static string myShopNameForOnline { get { return PlayerPrefs.GetString ("myShopNameForOnline", string.Empty); } set { setString ("myShopNameForOnline", value); } }
	/// <summary>
	/// The default icon is the enum member's name as text, and the owned icon list below starts
	/// with that same name.
	/// </summary>
	public static string myIconNameForOnline { get { return PlayerPrefs.GetString ("myIconNameForOnline", FaceIconKit.IconName.FC_group01_01.ToString ()); } set { setString ("myIconNameForOnline", value); } }
	public static List<string> stockFaceIconNameList { get { return load ("stockFaceIconNameList", new List<string> { FaceIconKit.IconName.FC_group01_01.ToString () }); } set { save ("stockFaceIconNameList", value); } }

	//ランキング（取得から1時間で古いデータ）
	public static int myRankingNumber { get { return PlayerPrefs.GetInt ("myRankingNumber", 0); } set { setInt ("myRankingNumber", value); } }
	public static int totalUserNumberOfRanking { get { return PlayerPrefs.GetInt ("totalUserNumberOfRanking", 0); } set { setInt ("totalUserNumberOfRanking", value); } }
	public static int totalSalesScoreForRanking { get { return PlayerPrefs.GetInt ("totalSalesScoreForRanking", 0); } set { setInt ("totalSalesScoreForRanking", value); } }
	public static List<goingOut.RankingManager.RankData> topRankDataList { get { return load ("topRankDataList", new List<goingOut.RankingManager.RankData> ()); } set { save ("topRankDataList", value); } }
	public static List<goingOut.RankingManager.RankData> selfRankDataList { get { return load ("selfRankDataList", new List<goingOut.RankingManager.RankData> ()); } set { save ("selfRankDataList", value); } }
	public static DateTime lastLoadTimeOfRanking { get { return getTime ("lastLoadTimeOfRanking"); } }
	/// <summary>
	/// Passes the last load time plus one hour to CheckKit.isOldTimeThanNow; a time never loaded
	/// starts from MinValue.
	/// </summary>
	public static bool isOldRankingData { get { return CheckKit.isOldTimeThanNow (lastLoadTimeOfRanking.AddHours (1.0f)); } }
	public static void upDateLoadTimeOfRanking () { setTime ("lastLoadTimeOfRanking", DateTime.Now); }
	public static void upDateTimeOfMyRank () { setTime ("timeOfMyRank", DateTime.Now); }

	//フレンド・ブロック（ID, ニックネーム）、訪問履歴、メッセージ
	public static Dictionary<string, string> friendDict { get { return load ("friendDict", new Dictionary<string, string> ()); } set { save ("friendDict", value); } }
	public static Dictionary<string, string> blockUserDict { get { return load ("blockUserDict", new Dictionary<string, string> ()); } set { save ("blockUserDict", value); } }
	public static List<string> recordListOfGoFriendsShopOnToday { get { return load ("recordListOfGoFriendsShopOnToday", new List<string> ()); } set { save ("recordListOfGoFriendsShopOnToday", value); } }
	public static List<goingOut.VisitListManager.VisitData> visitHistoryList { get { return load ("visitHistoryList", new List<goingOut.VisitListManager.VisitData> ()); } set { save ("visitHistoryList", value); } }
	public static List<goingOut.MessageBoxManager.MessageData> messageBox { get { return load ("messageBox", new List<goingOut.MessageBoxManager.MessageData> ()); } set { save ("messageBox", value); } }

	//招待
	public static bool isActiveInvitationEvents { get { return true; } }
	public static bool isMyInvitationUnregistered { get { return getBool ("isMyInvitationUnregistered", true); } set { setBool ("isMyInvitationUnregistered", value); } }
	public static int newInvitationNumber { get { return PlayerPrefs.GetInt ("newInvitationNumber", 0); } set { setInt ("newInvitationNumber", value); } }
	public static int totalInvitationNumber { get { return PlayerPrefs.GetInt ("totalInvitationNumber", 0); } set { setInt ("totalInvitationNumber", value); } }

	// ============================================================
	// 初期の店
	// ============================================================

	static Dictionary<string, HallKit.HallType> firstHallDict () {
		// Each call builds a new dictionary, so callers can change it without touching the
		// default. It holds one hall piece at x 5, y 0.01, z 2.
		return new Dictionary<string, HallKit.HallType> { { ChangeKit.toString (new Vector3 (5, 0.01f, 2)), HallKit.HallType.A_01_White_01 } };
	}

	static Dictionary<string, WallKit.WallType> firstWallDict () {
		Dictionary<string, WallKit.WallType> dict = new Dictionary<string, WallKit.WallType> ();
		// Ten walls: five along x at z 0 and five along z at x 0. Keys never collide, because one
		// coordinate is 0 and the other runs from 1 to 5.
		for (int i = 1; i <= 5; i ++) {
			dict [ChangeKit.toString (new Vector3 (i, 0, 0))] = WallKit.WallType.A_01_White_01;
			dict [ChangeKit.toString (new Vector3 (0, 0, i))] = WallKit.WallType.A_01_White_01;
		}
		return dict;
	}

	static Dictionary<string, FloorKit.FloorType> firstFloorDict () {
		Dictionary<string, FloorKit.FloorType> dict = new Dictionary<string, FloorKit.FloorType> ();
		// Fills all 25 cells for x and z from 1 to 5.
		for (int z = 1; z <= 5; z ++) {
			for (int x = 1; x <= 5; x ++) {
				dict [ChangeKit.toString (new Vector3 (x, 0, z))] = FloorKit.FloorType.A_01_White_01;
			}
		}
		return dict;
	}

	static List<RailKit.RailData> firstRailList () {
		// Three rail pieces in a column at x 2, z 1 to 3, with types F, S and E.
		return new List<RailKit.RailData> {
			new RailKit.RailData { type = RailKit.RailType.A_01_White_01_F, x = 2, z = 1, angle = 270 },
			new RailKit.RailData { type = RailKit.RailType.A_01_White_01_S, x = 2, z = 2, angle = 90 },
			new RailKit.RailData { type = RailKit.RailType.A_01_White_01_E, x = 2, z = 3, angle = 90 },
		};
	}

	static List<DecoKit.DecoData> firstDecoList () {
		// A chair at x 3, z 1 and a table at x 3, z 2, both at angle 270.
		return new List<DecoKit.DecoData> {
			new DecoKit.DecoData { type = DecoKit.DecoType.Chair_01_01_01, x = 3, z = 1, angle = 270 },
			new DecoKit.DecoData { type = DecoKit.DecoType.Table_01_01_01, x = 3, z = 2, angle = 270 },
		};
	}

	static List<CharaKit.CharaData> firstCharaList () {
		// One chara at x 3, z 4, angle 0.
		return new List<CharaKit.CharaData> {
			new CharaKit.CharaData { type = CharaKit.CharaType._01_Jackie_01_Apron, x = 3, z = 4, angle = 0 },
		};
	}

	//全タイプを並べ、使っている数だけ在庫にする
	static Dictionary<T, int> firstStockDict<T> (IEnumerable<T> usedTypes) where T : struct, Enum {
		// Every enum member gets 0, then each used type adds 1. Example: the ten starting walls
		// give A_01_White_01 a count of 10 and every other wall type 0.
		Dictionary<T, int> dict = new Dictionary<T, int> ();
		foreach (T type in Enum.GetValues (typeof (T))) dict [type] = 0;
		foreach (T type in usedTypes) dict [type] ++;
		return dict;
	}

	// ============================================================
	// 保存
	// ============================================================

	static void setInt (string key, int value) { PlayerPrefs.SetInt (key, value); PlayerPrefs.Save (); }
	static void setString (string key, string value) { PlayerPrefs.SetString (key, value); PlayerPrefs.Save (); }
	/// <summary>
	/// Any stored int other than 1 reads as false.
	/// </summary>
	static bool getBool (string key, bool first) { return PlayerPrefs.GetInt (key, first ? 1 : 0) == 1; }
	static void setBool (string key, bool value) { setInt (key, value ? 1 : 0); }

	//日時（未記録ならDateTime.MinValue）
	static DateTime getTime (string key) { return DateTime.FromBinary (long.Parse (PlayerPrefs.GetString (key, "0"))); }
	/// <summary>
	/// ToBinary keeps the DateTime kind, and getTime reverses it with FromBinary; long.Parse in
	/// getTime throws if the stored text is not a number.
	/// </summary>
	static void setTime (string key, DateTime value) { setString (key, value.ToBinary ().ToString ()); }

	static int getTimeLeft (string key) {
		// Example: taken at 10:00:00 and read at 10:30:20 leaves 29 min 40 s, which rounds up to
		// 30. A time never recorded starts from MinValue, so the result is negative and clamps to
		// 0.
		TimeSpan left = getTime (key).AddMinutes (MINUTES_OF_PURCHASE_BONUS) - DateTime.Now;
		return Math.Max (0, (int)Math.Ceiling (left.TotalMinutes));
	}

	//コレクションはAES_Kitと同じ形式の文字列で保存
	static T load<T> (string key, T first) {
		// The default is returned but not stored, so it is built again on every read until a
		// setter saves a value.
		if (!PlayerPrefs.HasKey (key)) return first;
		// The stored JSON is parsed on each call, so every get returns a separate object.
		return JsonSerializer.Deserialize<T> (PlayerPrefs.GetString (key), AES_Kit.jsonOptions);
	}
	/// <summary>
	/// Stores the JSON text directly with setString; AES_Kit is used here only to convert the value
	/// to JSON.
	/// </summary>
	static void save<T> (string key, T value) { setString (key, AES_Kit.convertToStringForSave (value)); }
}
