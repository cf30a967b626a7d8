/*
 * Finds a step-by-step route across the store's integer grid from a start cell to a goal cell,
 * avoiding cells taken by rails and decorations. Obstacle cells are built from storeData and
 * cached in originalBlockList. Each makeShortestRoute call copies that cache, grows a set of
 * equal-length candidate routes one cell per round in raisePlan, and stops when isSuccessRoute
 * finds one whose tail reaches the goal or when no candidates remain. The result is left in
 * answerList, which is empty when no route exists. The play mode decides whether decorations whose
 * type begins with C block the way and whether a route must end on the goal or beside it.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreRouteMaker : MonoBehaviour {

    /// <summary>
    /// Defaults to Normal, the first enum value, until changeThePlayingMode is called; read by
    /// makeBlockListFromStoreData and isSuccessRoute.
    /// </summary>
    private PlayMode playingMode;
    /// <summary>
    /// Normal and ClerkMode accept a route that ends next to the goal, OverlapMode only one that
    /// ends on it; ClerkMode also lets C-type decorations be walked through.
    /// </summary>
    public enum PlayMode { Normal, OverlapMode, ClerkMode };



    /// <summary>
    /// Holds the winning plan's own list object, starting with the start cell. The next search
    /// clears this same object in place, so a caller that keeps a route must copy it.
    /// </summary>
    public List<Point> answerList = new List<Point>();
    /// <summary>
    /// Cached obstacle cells, built lazily when empty, and rebuilt on a ClerkMode switch and by
    /// upDateBlockList.
    /// </summary>
    private List<Point> originalBlockList = new List<Point>();
    /// <summary>
    /// Per-search copy of the cache, so the start or goal cell can be unblocked without altering
    /// originalBlockList.
    /// </summary>
    private List<Point> copyBlockList = new List<Point>();
    /// <summary>
    /// Every cell any candidate route has reached in the current search; shared by all plans so
    /// each cell is claimed by one plan only.
    /// </summary>
    private List<Point> alreadyPassingList = new List<Point>();


    /// <summary>
    /// Supplies the rail lists, the decorations and the store size that bound the search.
    /// </summary>
    public StoreData storeData;



    //Vector3は使いづらいから、自分用のPointに変換して使ってます
    public struct Point
    {
        public int x;
        public int z;
    }

    /// <summary>
    /// Kept as fields so isSuccessRoute can test plan tails against the goal without extra
    /// parameters.
    /// </summary>
    private Point startP;
    private Point goalP;



    /// <summary>
    /// The int cast truncates toward zero, so (2.7, 0, -0.5) becomes x 2, z 0.
    /// </summary>
    public static Point makePoint(Vector3 vec3)
    {
        Point point = new Point();
        point.x = (int)vec3.x;
        point.z = (int)vec3.z;
        return point;
    }

	/// <summary>
	/// Rail cells from all eight rail lists come first, then one cell per decoration; duplicate
	/// cells are kept as they are.
	/// </summary>
	private List<Point> makeBlockListFromStoreData()
    {
        List<Point> newBlockList = new List<Point>();
        copyThePointOfList(newBlockList, storeData.railList_01);
        copyThePointOfList(newBlockList, storeData.railList_02);
        copyThePointOfList(newBlockList, storeData.railList_03);
        copyThePointOfList(newBlockList, storeData.railList_04);
        copyThePointOfList(newBlockList, storeData.railList_05);
        copyThePointOfList(newBlockList, storeData.railList_06);
        copyThePointOfList(newBlockList, storeData.railList_07);
        copyThePointOfList(newBlockList, storeData.railList_08);
        for (int i = 0; i < storeData.decoList.Count; i++)
        {
            buildStore.DecoKit.DecoData decoData = storeData.decoList[i];
            Point decoPoint = new Point();
            decoPoint.x = decoData.x;
            decoPoint.z = decoData.z;

            if (playingMode == PlayMode.ClerkMode)
            {
                //Chairだけは店員でも通るぞ
                string typeString = decoData.type.ToString();
                // Only the first letter of the decoration type's name is checked, so every type
                // whose name starts with C is walkable in ClerkMode.
                string substring = typeString.Substring(0, 1);
                if (substring != "C")
                {
                    newBlockList.Add(decoPoint);
                }
            }
            else
            {
                newBlockList.Add(decoPoint);
            }
        }
        return newBlockList;
    }

    private void copyThePointOfList(List<Point> toList, List<buildStore.RailKit.RailData> fromList)
    {
        // An empty source list adds nothing to toList.
        if(fromList.Count > 0)
        {
            for(int i = 0; i < fromList.Count; i ++)
            {
                buildStore.RailKit.RailData rd = fromList[i];
                Point point = new Point();
                point.x = rd.x;
                point.z = rd.z;
                toList.Add(point);
            }
        }
    }


    //******PointのBoolメソッド*********************
    //それぞれのPointの座標が同じならTrue
    public bool isSamePoint(Point p1, Point p2)
    {
        bool answer = false;
        if(p1.x == p2.x && p1.z == p2.z)
        {
            answer = true;
        }
        return answer;
    }

    public bool isSamePoint(Point p1, int p2_x, int p2_z)
    {
        bool answer = false;
        if (p1.x == p2_x && p1.z == p2_z)
        {
            answer = true;
        }
        return answer;
    }

    //それぞれのPointがマスで隣り合わせならTrue
    public bool isNextToPoint(Point p1, Point p2)
    {
        bool answer = false;
        // True only for the four orthogonal neighbours; the same cell or a diagonal one, such as
        // (3,3) against (4,4), gives false.
        if (p1.x == p2.x + 1 && p1.z == p2.z
            || p1.x == p2.x - 1 && p1.z == p2.z
            || p1.x == p2.x && p1.z == p2.z + 1
            || p1.x == p2.x && p1.z == p2.z - 1)
        {
            answer = true;
        }
        return answer;
    }


    //startPointはお客さんの確定済みの位置など. goalPointは行きたい場所.
    public void makeShortestRoute(Point startP_, Point goalP_)
    {
        MakeKit.log("StoreRouteMaker : Research the route");

        // Layout changes made after the cache exists are seen only once upDateBlockList or a
        // switch into or out of ClerkMode rebuilds it.
        if(originalBlockList.Count == 0)
		{
			originalBlockList = makeBlockListFromStoreData();
		}

        copyBlockList = new List<Point>(originalBlockList);

		startP = startP_;
		goalP = goalP_;

		MakeKit.log(originalBlockList.Count.ToString());

        //blockListにstartPointかgoalPointが含まれていたら、最初に見つかった方をblockListから削除する
        int removeIndex = -1;
        // Unblocking lets a route end on an occupied goal, such as a chair in OverlapMode, or
        // leave an occupied start.
        for (int i = 0; i < copyBlockList.Count; i ++)
        {
            Point bp = copyBlockList[i];
            if (isSamePoint(startP, bp))
            {
                removeIndex = i;
            }
            else if (isSamePoint(goalP, bp))
            {
                removeIndex = i;
            }
            if (removeIndex != -1)
            {
                break;
            }
        }
        if (removeIndex != -1)
        {
			copyBlockList.RemoveAt(removeIndex);
        }


        //startPointからゴールへ行く為の1本道の計画のリスト
        List<List<Point>> planList = new List<List<Point>>();

		// plan代わりのリストを作る
		List<Point> firstList = new List<Point> ();
        
		//plan代わりのリストはstartPointから始まるから頭にstartPointを入れとく.
		firstList.Add(startP);
        
		//planList（plan代わりのリスト が入っているリスト）にplan代わりのリストを入れる
		planList.Add(firstList);


        // Marking the start as visited keeps any plan from stepping back onto it.
        alreadyPassingList.Clear();
        alreadyPassingList.Add(startP);


        // planの経路探索を終了するか否か
        bool isEndResearch = false;

        List<int> removeIndexList = new List<int>();

        int repeatNum = 0;
        // Each round either accepts a plan or extends every plan by one cell, so all plans stay
        // the same length and the first to meet the goal has the fewest steps. Example: in Normal
        // mode with start (2,2) and goal (2,4), round one adds (2,3) as one of the branches, and
        // round two accepts it because it is beside the goal. If the start already meets the goal,
        // the answer is just the start.
        while (!isEndResearch)
        {
            if (isSuccessRoute(planList) == true)
            {
                isEndResearch = true;
                MakeKit.log("StoreRouteMaker : Found a route");
            }
            else
            {
                raisePlan(planList, removeIndexList);
            }

            // A round that drops every plan means no free, unvisited cell is left to reach, so the
            // search ends without a route.
            if (planList.Count == 0)
            {
                isEndResearch = true;
                MakeKit.log("StoreRouteMaker : Plan is not");
            }
            repeatNum++;
        }
        MakeKit.log("StoreRouteMaker : Repeat raise number is " + repeatNum.ToString());


        // Clearing empties the previous answer's list object, so a failed search leaves answerList
        // empty.
        if (answerList.Count > 0)
        {
            answerList.Clear();
        }
        if (planList.Count > 1)
        {
            MakeKit.log("ERROR! StoreRouteMaker : Plan there is more than one");
        }
        if (planList.Count == 1)
        {
            // In OverlapMode this route ends on the goal; in the other modes it ends on the cell
            // beside it and leaves the goal out.
            answerList = planList[0];
            MakeKit.log("StoreRouteMaker : Input answerList");
        }
    }

    //planList（plan代わりのリスト が入っているリスト）のplan代わりのリスト が成功ならTrue
    //成功したら、成功したplan代わりのリストだけが残るplanListにする.
    private bool isSuccessRoute(List<List<Point>> planList)
    {
        // Plans are scanned in list order, so among equally short routes the earliest one in
        // planList wins.
        bool answer = false;
        int successPlanIndex = 0;
        for (int i = 0; i < planList.Count; i++)
        {
            List<Point> plan = planList[i];

            Point lastp = plan[plan.Count - 1];

            if (playingMode == PlayMode.OverlapMode)
            {
                if (isSamePoint(lastp, goalP))
                {
                    answer = true;
                    successPlanIndex = i;
                    break;
                }
            }
            else
            {
                if (isNextToPoint(lastp, goalP))
                {
                    answer = true;
                    successPlanIndex = i;
                    break;
                }
            }
        }
        if (answer == true)
        {
            List<Point> sp = planList[successPlanIndex];
            planList.Clear();
            planList.Add(sp);
        }
        return answer;
    }

    /// <summary>
    /// Extends every plan by free, unvisited neighbours tried in the order up (z-1), left (x-1),
    /// down (z+1), right (x+1). The first accepted neighbour is appended to the plan itself; each
    /// later one copies the already extended plan and overwrites its last cell, so a plan can fork
    /// into up to four. Example: tail (3,3) with up and right free gives [..,(3,3),(3,2)] and a new
    /// [..,(3,3),(4,3)].
    /// </summary>
    private void raisePlan(List<List<Point>> planList, List<int> removeIndexList)
    {
        // Walking backwards means forks appended at the end are not extended this round, and
        // RemoveAt(planIndex) shifts only plans already handled.
        for (int planIndex = planList.Count - 1; planIndex >= 0; planIndex--)
        {
            List<Point> plan = planList[planIndex];

            Point lastp = plan[plan.Count - 1];
            bool firstOverwrite = true;

            //現時点の最後尾planの末端が進める道がある限り追加する

            //*上*******
            if (lastp.z > 1)
            {
                // Up is tried only above z 1, so routes never enter z 0 or below; left, down and
                // right use the bounds 1, storeSize_z and storeSize_x the same way.
                Point p_up = new Point();
                p_up.x = lastp.x;
                p_up.z = lastp.z - 1;
                if (isSafetyPointFromBlockList(p_up) && !isAlreadyPointOfPlan(p_up))
                {
                    // Recording the cell now stops a plan handled later in this round from
                    // reaching it too.
                    alreadyPassingList.Add(p_up);
                    plan.Add(p_up);
                    firstOverwrite = false;
                }
            }

            //左*******
            if (lastp.x > 1)
            {
                Point p_left = new Point();
                p_left.x = lastp.x - 1;
                p_left.z = lastp.z;
                if (isSafetyPointFromBlockList(p_left) && !isAlreadyPointOfPlan(p_left))
                {
                    alreadyPassingList.Add(p_left);
                    if (firstOverwrite)
                    {
                        plan.Add(p_left);
                        firstOverwrite = false;
                    }
                    else
                    {
                        // newPlan already ends with the first accepted neighbour, so replacing its
                        // last element gives a sibling route of the same length.
                        List<Point> newPlan = new List<Point>(plan);
                        newPlan[newPlan.Count - 1] = p_left;
                        planList.Add(newPlan);
                    }
                }
            }

            
            //下*******
            if (lastp.z < storeData.storeSize_z)
            {
                Point p_down = new Point();
                p_down.x = lastp.x;
                p_down.z = lastp.z + 1;
                if (isSafetyPointFromBlockList(p_down) && !isAlreadyPointOfPlan(p_down))
                {
                    alreadyPassingList.Add(p_down);
                    if (firstOverwrite)
                    {
                        plan.Add(p_down);
                        firstOverwrite = false;
                    }
                    else
                    {
                        List<Point> newPlan = new List<Point>(plan);
                        newPlan[newPlan.Count - 1] = p_down;
                        planList.Add(newPlan);
                    }
                }
            }


            //右*******
            if (lastp.x < storeData.storeSize_x)
            {
                Point p_right = new Point();
                p_right.x = lastp.x + 1;
                p_right.z = lastp.z;
                if (isSafetyPointFromBlockList(p_right) && !isAlreadyPointOfPlan(p_right))
                {
                    alreadyPassingList.Add(p_right);
                    if (firstOverwrite)
                    {
                        plan.Add(p_right);
                        firstOverwrite = false;
                    }
                    else
                    {
                        List<Point> newPlan = new List<Point>(plan);
                        newPlan[newPlan.Count - 1] = p_right;
                        planList.Add(newPlan);
                    }
                }
            }

            // Nothing was added, so the plan is a dead end and is removed.
            if (firstOverwrite)
            {
                planList.RemoveAt(planIndex);
            }
        }
    }

	/// <summary>
	/// Linear scan of the per-search obstacle copy; false as soon as one block matches p.
	/// </summary>
	private bool isSafetyPointFromBlockList(Point p)
	{
		bool safety = true;

        for (int i = 0; i < copyBlockList.Count; i++)
        {
            Point wp = copyBlockList[i];
            if (isSamePoint(p, wp))
            {
                safety = false;
                break;
            }
        }
		return safety;
	}

    /// <summary>
    /// Checks the shared visited list rather than this plan, so a cell reached by any plan counts.
    /// </summary>
    private bool isAlreadyPointOfPlan(Point p)
    {
        bool isAlready = false;

        for (int i = 0; i < alreadyPassingList.Count; i++)
        {
            Point ap = alreadyPassingList[i];
            if (isSamePoint(p, ap))
            {
                isAlready = true;
                break;
            }
        }
        return isAlready;
    }

    /// <summary>
    /// Only ClerkMode changes which decorations block, so the cache is rebuilt only on a switch
    /// into or out of it; Normal and OverlapMode share the same obstacle cells.
    /// </summary>
    public void changeThePlayingMode(PlayMode mode)
    {
        PlayMode oldMode = playingMode;
        playingMode = mode;
        if(oldMode != PlayMode.ClerkMode && mode == PlayMode.ClerkMode
            || oldMode == PlayMode.ClerkMode && mode != PlayMode.ClerkMode)
        {
            originalBlockList = makeBlockListFromStoreData();
        }
    }

    /// <summary>
    /// Rebuilds the cache from the current storeData, applying the current mode's decoration rule.
    /// </summary>
    public void upDateBlockList()
    {
        originalBlockList.Clear();
        originalBlockList = makeBlockListFromStoreData();
    }
}
