/*
 * Holds a fixed table of six quests and a slot for the quest the player picks. makeQuestData
 * builds each row and copies its well-sell items into a new list. The quest list screen reads the
 * table to draw its rows. It also stores the chosen row in memorizeQuestData and reads that row's
 * well-sell items.
 */
using UnityEngine;
using System.Collections.Generic;

//クエスト(開店時に選ぶお題)のデータを持ってます。

public class QuestKit {

	//1つのクエストのデータ
	public struct QuestData{
		/// <summary>
		/// First row: 2 visitors, one every 8 s, a 90 s limit shown as 1:30, 30 gold medals and no
		/// diamonds.
		/// </summary>
		public int visitors;				//来店するお客さんの数
		public float delayOfMakeVisitor;	//お客さんが来る間隔(秒)
		public float timeLimit;				//制限時間(秒)
		public int rewardGoldMedal;			//クリア報酬のゴールドメダル
		public int rewardDiamond;			//クリア報酬のダイヤ
		/// <summary>
		/// QuestListManager reads indices 0 to 4, so every row needs at least five items. QuestData
		/// is a struct, so a copy gets its own numbers, but its wellSellList is the same List
		/// object as the table's.
		/// </summary>
		public List<FoodStuffKit.FoodStuffType> wellSellList;	//よく売れる食材(5つ)
	}

	//OpenUpで選ばれたクエスト(Salesで使う)
	public static QuestData memorizeQuestData;

	//クエストの一覧
	public static readonly QuestData[] questDataList = {
		makeQuestData(2, 8f, 90f, 30, 0,
			FoodStuffKit.FoodStuffType.Maguro, FoodStuffKit.FoodStuffType.Sake, FoodStuffKit.FoodStuffType.Katsuo,
			FoodStuffKit.FoodStuffType.Tamago, FoodStuffKit.FoodStuffType.Toumorokoshi),
		makeQuestData(10, 6f, 120f, 60, 0,
			FoodStuffKit.FoodStuffType.Maguro, FoodStuffKit.FoodStuffType.Ikura, FoodStuffKit.FoodStuffType.YariIka,
			FoodStuffKit.FoodStuffType.Tamago, FoodStuffKit.FoodStuffType.NormalDonut),
		makeQuestData(15, 5f, 150f, 100, 1,
			FoodStuffKit.FoodStuffType.Sake, FoodStuffKit.FoodStuffType.ZuwaiGani, FoodStuffKit.FoodStuffType.KurumaEbi,
			FoodStuffKit.FoodStuffType.ChocoDonut, FoodStuffKit.FoodStuffType.MitarashiDango),
		makeQuestData(20, 4f, 180f, 150, 2,
			FoodStuffKit.FoodStuffType.Katsuo, FoodStuffKit.FoodStuffType.Ikura, FoodStuffKit.FoodStuffType.Toumorokoshi,
			FoodStuffKit.FoodStuffType.IchigoChocoDonut, FoodStuffKit.FoodStuffType.WhiteChocoDonut),
		makeQuestData(30, 3f, 210f, 250, 3,
			FoodStuffKit.FoodStuffType.ZuwaiGani, FoodStuffKit.FoodStuffType.YariIka, FoodStuffKit.FoodStuffType.KurumaEbi,
			FoodStuffKit.FoodStuffType.Ikura, FoodStuffKit.FoodStuffType.MitarashiDango),
		makeQuestData(40, 2.5f, 240f, 400, 5,
			FoodStuffKit.FoodStuffType.Maguro, FoodStuffKit.FoodStuffType.ZuwaiGani, FoodStuffKit.FoodStuffType.KurumaEbi,
			FoodStuffKit.FoodStuffType.IchigoChocoDonut, FoodStuffKit.FoodStuffType.WhiteChocoDonut),
	};

	/// <summary>
	/// params lets each row list its items inline. The array goes into a new List, so each quest
	/// has its own list.
	/// </summary>
	static QuestData makeQuestData(int visitors, float delayOfMakeVisitor, float timeLimit, int rewardGoldMedal, int rewardDiamond, params FoodStuffKit.FoodStuffType[] wellSell){
		QuestData data = new QuestData();
		data.visitors = visitors;
		data.delayOfMakeVisitor = delayOfMakeVisitor;
		data.timeLimit = timeLimit;
		data.rewardGoldMedal = rewardGoldMedal;
		data.rewardDiamond = rewardDiamond;
		data.wellSellList = new List<FoodStuffKit.FoodStuffType>(wellSell);
		return data;
	}
}
