/*
 * Decides whether one placed rail can follow another. Each rail's openings come from the last
 * letter of its type and from its angle. The second rail must stand on the cell that one opening
 * of the first rail faces, and it must have an opening of its own pointing back.
 */
using System.Collections.Generic;

namespace buildStore
{
	//2つのRailが順番に繋がっているかを調べる
	public static class RailOrderChecker
	{
		//railDataの次にnextRailDataが繋がっているか(Eの次とFの前には何も繋がらない)
		public static bool isSafetyOrder(RailKit.RailData railData, RailKit.RailData nextRailData)
		{
			bool isSafety = false;

			if(shapeOf(railData) != "E" && shapeOf(nextRailData) != "F")
			{
				foreach(int angle in openAngleList(railData))
				{
					//口の先のマスにnextRailDataがあり、その口がこちらを向いているか
					if(railData.x + dirX(angle) == nextRailData.x && railData.z + dirZ(angle) == nextRailData.z)
					{
						// Example: a C rail at angle 90 opens to 90 and 180, and its 180 side
						// faces x-1, so a rail there passes only if it opens to 0.
						isSafety = openAngleList(nextRailData).Contains((angle + 180) % 360);
					}
				}
			}
			return isSafety;
		}

		//RailTypeの最後の文字 F,S,C,E
		static string shapeOf(RailKit.RailData railData)
		{
			string rt = railData.type.ToString();
			return rt.Substring(rt.Length - 1,1);
		}

		//Railの口の向き(角度)。F,Eは正面だけ、Sは正面と背面、Cは正面と90度回した側
		static List<int> openAngleList(RailKit.RailData railData)
		{
			int angle = railData.angle % 360;
			List<int> list = new List<int>();
			list.Add(angle);
			if(shapeOf(railData) == "S"){ list.Add((angle + 180) % 360); }
			if(shapeOf(railData) == "C"){ list.Add((angle + 90) % 360); }
			return list;
		}

		//角度が向くマスへの差分 0:+x 90:-z 180:-x 270:+z (DecoKitの椅子とテーブルと同じ)
		static int dirX(int angle)
		{
			int dx = 0;
			if(angle == 0){ dx = 1; }
			else if(angle == 180){ dx = -1; }
			return dx;
		}
		static int dirZ(int angle)
		{
			int dz = 0;
			if(angle == 90){ dz = -1; }
			else if(angle == 270){ dz = 1; }
			return dz;
		}
	}
}
