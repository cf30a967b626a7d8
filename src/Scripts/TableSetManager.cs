/*
 * Pairs each reachable chair in the store layout with the table it faces and keeps those pairs in
 * activeTableList. collectActiveTableSetFromItemListOfDecoData fills that list first: it routes
 * from the hall to each chair with StoreRouteMaker, looks for the facing table, then drops pairs
 * with no rail within two cells of the chair. The other methods read the list to place hidden
 * balloon objects at each pair, strip BoxColliders from placed items that belong to no pair, and
 * map a chair or table position back to a list index. TableData is a struct, so each change to an
 * entry is made on a copy and written back by index.
 */
using UnityEngine;
using System.Collections.Generic;
public class TableSetManager : MonoBehaviour {

	/// <summary>
	/// Rebuilt on each collect call; the getIndex methods return positions in this list.
	/// </summary>
	public List<TableData> activeTableList;


    /// <summary>
    /// Reading an entry from activeTableList gives a copy, so changed fields must be stored back
    /// with activeTableList[i] = td. Points, angle, route and rail indexes are set when pairs are
    /// collected, the balloons by addBalloonObjectsToActiveTableData; other fields keep their
    /// defaults here.
    /// </summary>
    public struct TableData
    {
        public StoreRouteMaker.Point tablePoint;
        public StoreRouteMaker.Point chairPoint;
        public int chairAngle;
        public bool isThereBlankDish;
        public GameObject dishObject;
        public GameObject balloonOfArrow3D;
        public GameObject balloonOfGoldMedal3D;
        public GameObject balloonOfBlankDish3D;
        public string visitorId;
        public CharacterData cdOfVisitor;
        /// <summary>
        /// Copy of the route from the hall cell to the chair, both ends included.
        /// </summary>
        public List<StoreRouteMaker.Point> routePointFromHallToChair;
        /// <summary>
        /// Indexes into the concatenation of railList_01 to railList_08 built during collection,
        /// not into any single rail list.
        /// </summary>
        public List<int> targetRailIndexList;
    }

    /// <summary>
    /// Leaves storeRouteMaker in OverlapMode. Chairs are taken in decoList order and each table is
    /// paired with at most one chair.
    /// </summary>
    public void collectActiveTableSetFromItemListOfDecoData(StoreData sd, StoreRouteMaker storeRouteMaker)
    {
        List<buildStore.DecoKit.DecoData> decoDataList = sd.decoList;

        List<int> tablesIndexList = new List<int>();
        List<int> chairsIndexList = new List<int> ();

        activeTableList = new List<TableData>();

        {
            StoreRouteMaker.Point startHallPoint = new StoreRouteMaker.Point();
            // Each pair overwrites startHallPoint, so the last pair enumerated becomes the start;
            // with an empty hallDict the start stays at (0,0).
            foreach (KeyValuePair<string, buildStore.HallKit.HallType> kvp in sd.hallDict)
            {
                Vector3 hpoint = ChangeKit.parseToVector3(kvp.Key);
                startHallPoint.x = (int)hpoint.x;
                startHallPoint.z = (int)hpoint.z;
            }


            for (int i = 0; i < decoDataList.Count; i++)
            {
                buildStore.DecoKit.DecoData dd = decoDataList[i];
                // Decorations are sorted by the first letter of their type name: C counts as a
                // chair, T as a table, anything else is ignored.
                string typeString = dd.type.ToString();
                string substring = typeString.Substring(0, 1);
                if (substring == "C")
                {
                    chairsIndexList.Add(i); 
                }
                else if (substring == "T")
                {
                    tablesIndexList.Add(i);
                }
            }

            // OverlapMode makes each route end on the chair cell itself, which makeShortestRoute
            // unblocks as the goal.
            storeRouteMaker.changeThePlayingMode(StoreRouteMaker.PlayMode.OverlapMode);

            //椅子一つずつに、その近くにテーブルがあるか確認していく
            for (int i = 0; i < chairsIndexList.Count; i++)
            {
                // Once every table is paired, no remaining chair can match, so the loop stops.
                if (tablesIndexList.Count == 0)
                {
                    break;
                }
                int chairIndex = chairsIndexList[i];
                buildStore.DecoKit.DecoData chairData = sd.decoList[chairIndex];

                StoreRouteMaker.Point chairPoint = new StoreRouteMaker.Point();
                chairPoint.x = chairData.x;
                chairPoint.z = chairData.z;

				MakeKit.log(chairPoint.x.ToString() + " " + chairPoint.z.ToString());


                storeRouteMaker.makeShortestRoute(startHallPoint, chairPoint);

                

                // An empty answer means the chair cannot be reached from the hall, and it gets no
                // pair.
                if (storeRouteMaker.answerList.Count > 0)
                {
                    StoreRouteMaker.Point targetTablePoint = new StoreRouteMaker.Point();
                    targetTablePoint.x = chairPoint.x;
                    targetTablePoint.z = chairPoint.z;
                    // The table is sought one cell from the chair: angle 0 gives x+1, 90 gives
                    // z-1, 180 gives x-1, 270 gives z+1. Example: a chair at (4,6) with angle 90
                    // looks for a table at (4,5). Any other angle leaves the target on the chair's
                    // own cell.
                    if (chairData.angle == 0)
                    {
                        targetTablePoint.x += 1;
                    }
                    else if (chairData.angle == 90)
                    {
                        targetTablePoint.z -= 1;
                    }
                    else if (chairData.angle == 180)
                    {
                        targetTablePoint.x -= 1;
                    }
                    else if (chairData.angle == 270)
                    {
                        targetTablePoint.z += 1;
                    }

                    MakeKit.log("chairPoint " + chairPoint.x.ToString() + " " + chairPoint.z.ToString() + 
                               " : TargetTable " + targetTablePoint.x.ToString() + " " + targetTablePoint.z.ToString());

                    //テーブルが存在する場所を探す
                    for (int j = 0; j < tablesIndexList.Count; j++)
                    {

                        int tableIndex = tablesIndexList[j];
                        buildStore.DecoKit.DecoData tableData = sd.decoList[tableIndex];
                        StoreRouteMaker.Point tablePoint = new StoreRouteMaker.Point();
                        tablePoint.x = tableData.x;
                        tablePoint.z = tableData.z;
                        if(storeRouteMaker.isSamePoint(targetTablePoint, tablePoint))
                        {

                            TableData newTableData = new TableData();
                            newTableData.tablePoint = targetTablePoint;
                            newTableData.chairPoint = chairPoint;
                            newTableData.chairAngle = chairData.angle;
                            newTableData.isThereBlankDish = false;
                            newTableData.visitorId = "none";
                            // Copied because answerList is the route maker's own list, and its
                            // next makeShortestRoute call clears it in place.
                            newTableData.routePointFromHallToChair = new List<StoreRouteMaker.Point>(storeRouteMaker.answerList);
                            activeTableList.Add(newTableData);

                            // Removing the matched table stops a later chair from claiming it; the
                            // break is needed because the list has just shifted.
                            tablesIndexList.RemoveAt(j);
                            break;
                        }

                    }

                }

            }
        }

        MakeKit.log("TableSet " + activeTableList.Count.ToString());

        if (activeTableList.Count > 0)
        {
            // Concatenated in fixed order 01 to 08, so an index j below is a position in this
            // combined list.
            List<buildStore.RailKit.RailData> railList = new List<buildStore.RailKit.RailData>();
            {
                if (sd.railList_01.Count > 0)
                {
                    railList.AddRange(sd.railList_01);
                }
                if (sd.railList_02.Count > 0)
                {
                    railList.AddRange(sd.railList_02);
                }
                if (sd.railList_03.Count > 0)
                {
                    railList.AddRange(sd.railList_03);
                }
                if (sd.railList_04.Count > 0)
                {
                    railList.AddRange(sd.railList_04);
                }
                if (sd.railList_05.Count > 0)
                {
                    railList.AddRange(sd.railList_05);
                }
                if (sd.railList_06.Count > 0)
                {
                    railList.AddRange(sd.railList_06);
                }
                if (sd.railList_07.Count > 0)
                {
                    railList.AddRange(sd.railList_07);
                }
                if (sd.railList_08.Count > 0)
                {
                    railList.AddRange(sd.railList_08);
                }
            }

            // Runs backwards so RemoveAt(i) does not shift entries still to be checked.
            for (int i = activeTableList.Count - 1; i >= 0 ; i--)
            {
                TableData td = activeTableList[i];
                td.targetRailIndexList = new List<int> ();
                // The window is inclusive, 5 by 5 cells centred on the chair: a chair at (4,6)
                // accepts rails with x 2 to 6 and z 4 to 8.
                int plusRange = 2;
                int minusRange = -2;

                int rangeRightSide = td.chairPoint.x + plusRange;
                int rangeLeftSide = td.chairPoint.x + minusRange;
                int rangeRearSide = td.chairPoint.z + plusRange;
                int rangeFrontSide = td.chairPoint.z + minusRange;

                for (int j = 0; j < railList.Count; j++)
                {
                    buildStore.RailKit.RailData rd = railList[j];
                    if (rd.x >= rangeLeftSide && rd.x <= rangeRightSide &&
                        rd.z >= rangeFrontSide && rd.z <= rangeRearSide)
                    {
                        td.targetRailIndexList.Add(j);
                    }
            
                }

                //近くに廊下が一切ないテーブルだったら.
                if(td.targetRailIndexList.Count == 0)
                {
                    activeTableList.RemoveAt(i);
                }
                else
                {
                    // td is a copy, so without this write-back its new targetRailIndexList would
                    // be lost.
                    activeTableList[i] = td;
                }
            }
        }
    }

    //activeTableListのTableそれぞれに、Balloonを作る
    public void addBalloonObjectsToActiveTableData(GameObject parentObj)
    {
        // Each prefab is loaded once, then cloned per table under parentObj.
        GameObject baloOfArrowPre = GetResourcesKit.prehab("BalloonOfArrow");
        GameObject baloOfMedalPre = GetResourcesKit.prehab("BalloonOfGoldMedal");
        GameObject baloOfBlDishPre = GetResourcesKit.prehab("BalloonOfBlankDish");
        for (int i = 0; i < activeTableList.Count; i++)
        {
            TableData td = activeTableList[i];
            td.balloonOfArrow3D = MakeKit.cloneObject(baloOfArrowPre, parentObj, true);
            // Arrow and gold medal sit on the chair cell and the blank-dish balloon on the table
            // cell, all at height 0 and all hidden at first.
            td.balloonOfArrow3D.transform.localPosition =
                    new Vector3(td.chairPoint.x, 0, td.chairPoint.z);
            td.balloonOfArrow3D.SetActive(false);
          
            GameObject baloOfGoldMedal = MakeKit.cloneObject(baloOfMedalPre, parentObj, true);
            baloOfGoldMedal.transform.localPosition =
                    new Vector3(td.chairPoint.x, 0, td.chairPoint.z);
            // For the medal and the blank dish the stored reference is whatever
            // MemorizeGameObject.getObject returns for the clone, while the arrow stores the clone
            // directly.
            td.balloonOfGoldMedal3D = MemorizeGameObject.getObject(baloOfGoldMedal);
            td.balloonOfGoldMedal3D.SetActive(false);
            
            GameObject baloOfBlankDish = MakeKit.cloneObject(baloOfBlDishPre, parentObj, true);
            baloOfBlankDish.transform.localPosition =
                    new Vector3(td.tablePoint.x, 0, td.tablePoint.z);
            td.balloonOfBlankDish3D = MemorizeGameObject.getObject(baloOfBlankDish);
            td.balloonOfBlankDish3D.SetActive(false);
            
            // Write-back keeps the balloon references, which were set on a copy.
            activeTableList[i] = td;
        }
    }


    //itemListのアイテムの配置で、Active状態ではないChairとTableだけはBoxColliderを省く.
    public void removeBoxColliderOfInactiveFromDecoItemList(List<GameObject> itemList)
    {
        // Holds the chair and table cells of every active pair, two entries per pair; entries are
        // used up as items match.
        List<StoreRouteMaker.Point> tablePoint = new List<StoreRouteMaker.Point>();
        for (int i = 0; i < activeTableList.Count; i ++ )
        {
            TableData atd = activeTableList[i];
            tablePoint.Add(atd.chairPoint);
            tablePoint.Add(atd.tablePoint);
        }

        for(int i = 0; i < itemList.Count; i ++)
        {
            GameObject iObj = itemList[i];
            // Positions are truncated to int so they compare with the stored grid points.
            int iobjX = (int)iObj.transform.localPosition.x;
            int iobjZ = (int)iObj.transform.localPosition.z;

            if (tablePoint.Count > 0)
            {
                bool isColFromList = false;
                for (int j = 0; j < tablePoint.Count; j++)
                {
                    StoreRouteMaker.Point tp = tablePoint[j];
                    if (tp.x == iobjX && tp.z == iobjZ)
                    {
                        isColFromList = true;
                        // Removing the matched point means it spares only one item, so a second
                        // item on the same cell loses its collider.
                        tablePoint.RemoveAt(j);
                        break;
                    }
                }
                if (!isColFromList)
                {
                    // Unity's Destroy removes the component at the end of the current frame, not
                    // at once.
                    Destroy(iObj.GetComponent<BoxCollider>());
                }
            }
            else
            {
                // With no points left to match, every remaining item loses its BoxCollider.
                Destroy(iObj.GetComponent<BoxCollider>());
            }
        }
    }
    //Position情報が合致するchairやtableのデータを
    //activeTableListから探して、そのIndexを返す
    public int getIndexOfTableDataFromChairPosition(Vector3 localPosition)
    {
        int lpX = (int)localPosition.x;
        int lpZ = (int)localPosition.z;
        // Starts at 0, so both no match and a match on the first entry return 0.
        int index = 0;
        for (int i = 0; i < activeTableList.Count; i++)
        {
            TableData atd = activeTableList[i];
            if(atd.chairPoint.x == lpX && atd.chairPoint.z == lpZ)
            {
                index = i;
                break;
            }
        }
        return index;
    }
    public int getIndexOfTableDataFromTablePosition(Vector3 localPosition)
    {
        int lpX = (int)localPosition.x;
        int lpZ = (int)localPosition.z;
        // Same lookup against tablePoint; 0 is returned when nothing matches as well.
        int index = 0;
        for (int i = 0; i < activeTableList.Count; i++)
        {
            TableData atd = activeTableList[i];
            if (atd.tablePoint.x == lpX && atd.tablePoint.z == lpZ)
            {
                index = i;
                break;
            }
        }
        return index;
    }

}
