/*
 * Rebuilds the store data's eight rail lists into chains. Every F rail starts a line, and each
 * line keeps taking the first remaining rail that RailOrderChecker accepts after its current end.
 * The lines are then written back in order. getClass is set in Start, so remakeOrder must not run
 * before it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace buildStore {
	public class RailOrderMaker : MonoBehaviour {

		GetClass getClass;

		//置かれたRailを、FからEまで繋がる順番でrailList_01~08に並べ直す
		public void remakeOrder()
		{
			StoreData sData = getClass.storeData;

			List<RailKit.RailData> restList = new List<RailKit.RailData>();
			restList.AddRange(sData.railList_01);
			restList.AddRange(sData.railList_02);
			restList.AddRange(sData.railList_03);
			restList.AddRange(sData.railList_04);
			restList.AddRange(sData.railList_05);
			restList.AddRange(sData.railList_06);
			restList.AddRange(sData.railList_07);
			restList.AddRange(sData.railList_08);

			//Fごとにラインを作る
			List<List<RailKit.RailData>> lineList = new List<List<RailKit.RailData>>();
			// Walking backwards keeps the indexes still to visit valid after RemoveAt, and
			// inserting at 0 keeps the F rails in their original order.
			for (int i = restList.Count - 1; i >= 0; i--)
			{
				string rt = restList[i].type.ToString();
				if(rt.Substring(rt.Length - 1,1) == "F")
				{
					lineList.Insert(0, new List<RailKit.RailData>{ restList[i] });
					restList.RemoveAt(i);
				}
			}

			//ラインの最後に繋がるRailを、見つからなくなるまで付け足していく
			foreach(List<RailKit.RailData> line in lineList)
			{
				bool isFound = true;
				while(isFound)
				{
					isFound = false;
					for (int i = 0; i < restList.Count; i++)
					{
						if(RailOrderChecker.isSafetyOrder(line[line.Count - 1], restList[i]))
						{
							line.Add(restList[i]);
							restList.RemoveAt(i);
							isFound = true;
							break;
						}
					}
				}
			}

			//どこにも繋がらなかったRailと9本目以降のラインは最後のラインに残す(checkでエラーになる)
			if(restList.Count > 0){ lineList.Add(restList); }
			while(lineList.Count > 8)
			{
				lineList[7].AddRange(lineList[8]);
				lineList.RemoveAt(8);
			}
			while(lineList.Count < 8){ lineList.Add(new List<RailKit.RailData>()); }

			sData.railList_01 = lineList[0];
			sData.railList_02 = lineList[1];
			sData.railList_03 = lineList[2];
			sData.railList_04 = lineList[3];
			sData.railList_05 = lineList[4];
			sData.railList_06 = lineList[5];
			sData.railList_07 = lineList[6];
			sData.railList_08 = lineList[7];
		}

		void Start () {
			getClass = GetClass.self;
		}
	}
}
