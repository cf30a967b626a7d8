/*
 * Moves food objects around a conveyor rail built from the store's rail lists, one step about
 * every 1.5 seconds. Start joins up to eight rail lists into railDataList, derives a cap on how
 * many foods may ride at once, and creates Count+3 random foods that all start in
 * waitingFoodIdList. Update moves each carrying food one rail point per tick, sends the oldest
 * food down at the last point, and launches at most one waiting food onto point 0. A food that
 * finishes its run goes through changeFoodStateToWaitingAfterCarryEnd to the back of the waiting
 * queue, so the same objects keep circulating.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace otherShop
{
	
	public class FoodRailManager : MonoBehaviour
	{
		/// <summary>
		/// Taken from GetClass.self in Start, so the touch property below cannot be used before
		/// Start has run.
		/// </summary>
		private GetClass getClass;

		public GameObject so_FoodPack;
		/// <summary>
		/// Every food created here, keyed by its FoodData.id; objects stay in the dictionary and
		/// only move between the two id lists below.
		/// </summary>
		public Dictionary<string, GameObject> foodDict = new Dictionary<string, GameObject> ();
		public GameObject blankDishPrehab;

		/// <summary>
		/// Ids parked off the rail and inactive, launched from the front in first-in first-out
		/// order.
		/// </summary>
		public List<string> waitingFoodIdList 			= new List<string>();
		/// <summary>
		/// Ids on the rail, oldest first; changeFoodStateToWaitingAfterCarryEnd removes index 0, so
		/// the first entry must be the food that reaches the end.
		/// </summary>
		public List<string> carryingFoodIdList			= new List<string>();	

		/// <summary>
		/// One entry per rail point in travel order; foods enter at index 0 and leave from the last
		/// index.
		/// </summary>
		public List<RailData>		railDataList			= new List<RailData>();
		/// <summary>
		/// Set from the rail kit type name in inputRailDataFromList; End points make a food sink
		/// and reappear at the next point instead of gliding there.
		/// </summary>
		public enum ShapeType { Other, First, End }
		/// <summary>
		/// A struct, so code that edits an entry must write the copy back into railDataList, as
		/// Update does after each change.
		/// </summary>
		public struct RailData 
		{
			public StoreRouteMaker.Point 	point;
			public ShapeType shape;
			/// <summary>
			/// Id of the food currently on this point, or "none" when the point is empty.
			/// </summary>
			public string rideFoodId;
		}

		private int TotalTurnNumberOfCarry;
		/// <summary>
		/// Seconds per step, used both as the tween duration and as the tick interval.
		/// </summary>
		private float carryTimeOfOnce 		= 1.5f;
		/// <summary>
		/// Countdown to the next tick; starting at 1.5 delays the first step by that long after the
		/// scene starts.
		/// </summary>
		private float delayTimeOfUpdate		= 1.5f;

		private bool isTouchActive_MainScreen 
		{
			get { return getClass.eventManager.isTouchActive_MainScreen; }
			set { getClass.eventManager.isTouchActive_MainScreen = value; }
		}

		/// <summary>
		/// Instantiates a food prefab named after the type under so_FoodPack and registers it as
		/// waiting and inactive. The id is the 12-hour clock time as hhmmss followed by the current
		/// dictionary count, for example 03:07:42 with 5 foods gives "0307425"; the indexer
		/// assignment replaces an entry with the same id instead of throwing.
		/// </summary>
		public void addCookingToRail(FoodStuffKit.FoodStuffType addType) 
		{
			GameObject cookPrehab = GetResourcesKit.makePrehabContents ("_Cooking", addType.ToString(), so_FoodPack, false);

			FoodData cookData = cookPrehab.GetComponent <FoodData> ();
			cookData.id = System.DateTime.Now.ToString ("hhmmss") + foodDict.Count.ToString ();
			cookData.type = addType;

			foodDict [cookData.id] = cookPrehab;
			waitingFoodIdList.Add (cookData.id);
			cookPrehab.SetActive (false);
		}
		/// <summary>
		/// Appends one RailData per kit entry. The shape comes from the last character of the kit
		/// type's enum name: a name ending in F gives First, one ending in E gives End, anything
		/// else Other. Every point starts empty.
		/// </summary>
		private void inputRailDataFromList(List<buildStore.RailKit.RailData> fromList) 
		{
			for (int i = 0; i < fromList.Count; i++) 
			{
				buildStore.RailKit.RailData nowKitRailData = fromList[i];
				string prehabName = nowKitRailData.type.ToString();
				string shapeString = prehabName.Substring(prehabName.Length-1, 1);
				RailData railData = new RailData ();
				if (shapeString == "F") {
					railData.shape = ShapeType.First;
				} else if (shapeString == "E") {
					railData.shape= ShapeType.End;
				} else {
					railData.shape= ShapeType.Other;
				}
				railData.point 		= new StoreRouteMaker.Point () {x = nowKitRailData.x, z = nowKitRailData.z};
				railData.rideFoodId	= "none";
				railDataList.Add (railData);
			}
		}

		/// <summary>
		/// iTween oncomplete target for the drop at the last rail point, named by string in Update.
		/// It resets the object to the local origin, hides it, drops the head of carryingFoodIdList
		/// and queues the id at the back of waitingFoodIdList; removing index 0 rather than the id
		/// relies on the finishing food being the oldest carrier.
		/// </summary>
		public void changeFoodStateToWaitingAfterCarryEnd(string id) 
		{
			GameObject cookingObj = foodDict [id];
			cookingObj.transform.localPosition = new Vector3 (0f,0f,0f);
			cookingObj.SetActive (false);
			carryingFoodIdList.RemoveAt (0);
			waitingFoodIdList.Add (id);
		}

		private void Start() 
		{
			getClass 		= GetClass.self;

			// railList_01 is always read; lists 02 to 08 are appended only when they hold points,
			// so their points follow on as one continuous route.
			inputRailDataFromList (getClass.storeData.railList_01);
			if (getClass.storeData.railList_02.Count > 0) inputRailDataFromList (getClass.storeData.railList_02);
			if (getClass.storeData.railList_03.Count > 0) inputRailDataFromList (getClass.storeData.railList_03);
			if (getClass.storeData.railList_04.Count > 0) inputRailDataFromList (getClass.storeData.railList_04);

			if (getClass.storeData.railList_05.Count > 0) inputRailDataFromList (getClass.storeData.railList_05);
			if (getClass.storeData.railList_06.Count > 0) inputRailDataFromList (getClass.storeData.railList_06);
			if (getClass.storeData.railList_07.Count > 0) inputRailDataFromList (getClass.storeData.railList_07);
			if (getClass.storeData.railList_08.Count > 0) inputRailDataFromList (getClass.storeData.railList_08);

			// Counts First and End points but skips the first and last entries; with 12 points
			// where interior indices 5 and 6 are End and First, the count is 2 and
			// TotalTurnNumberOfCarry becomes 14.
			int nowNumOfRailData = railDataList.Count - 1;
			int totalShapeFNumber	= 0;
			for (int i = 1; i < nowNumOfRailData; i++) {
				if (railDataList [i].shape != ShapeType.Other) totalShapeFNumber++;
			}
			// Update launches a waiting food only while the carrying count is at most this value.
			TotalTurnNumberOfCarry = railDataList.Count + totalShapeFNumber;

			// Three more foods than rail points, for example 15 for 12 points, each type picked
			// uniformly from the nine candidates; the int form of Random.Range excludes its upper
			// bound, so randomInt runs from 0 to 8.
			int AddNum = railDataList.Count + 3;
			List<FoodStuffKit.FoodStuffType> typeCandidates = new List<FoodStuffKit.FoodStuffType> ();
			typeCandidates.Add (FoodStuffKit.FoodStuffType.Maguro);
			typeCandidates.Add (FoodStuffKit.FoodStuffType.Sake);
			typeCandidates.Add (FoodStuffKit.FoodStuffType.ZuwaiGani);
			typeCandidates.Add (FoodStuffKit.FoodStuffType.YariIka);
			typeCandidates.Add (FoodStuffKit.FoodStuffType.KurumaEbi);
			typeCandidates.Add (FoodStuffKit.FoodStuffType.Ikura);
			typeCandidates.Add (FoodStuffKit.FoodStuffType.Tamago);
			typeCandidates.Add (FoodStuffKit.FoodStuffType.ChocoDonut);
			typeCandidates.Add (FoodStuffKit.FoodStuffType.MitarashiDango);
			for (int i = 0; i < AddNum; i++) {
				int randomInt = Random.Range (0, typeCandidates.Count);
				FoodStuffKit.FoodStuffType addType = typeCandidates [randomInt];
				addCookingToRail (addType);
			}
		}

		/// <summary>
		/// A tick runs each time delayTimeOfUpdate drops below zero; the timer is refilled to
		/// carryTimeOfOnce first, so ticks stay about 1.5 seconds apart whatever the frame rate.
		/// </summary>
		private void Update() 
		{	
			if (delayTimeOfUpdate < 0.0f) {
				delayTimeOfUpdate = carryTimeOfOnce;

				if (carryingFoodIdList.Count > 0) {
					for (int i = 0; i < carryingFoodIdList.Count; i++) {
						string prepareToPutAwayId = carryingFoodIdList[i];
						GameObject cookObj = foodDict [prepareToPutAwayId];
						FoodData cookData = cookObj.GetComponent <FoodData> ();
						// A copy of the point the food currently sits on.
						RailData nowRailData = railDataList [cookData.nowIndexOfRailPointList];
						// Only the oldest carrier at the final point is sent down; its tween lasts
						// 0.2 seconds less than a tick, so the oncomplete callback has moved the
						// food back to waiting before the next tick walks the list.
						if (i == 0 && cookData.nowIndexOfRailPointList == railDataList.Count - 1) {
							nowRailData.rideFoodId = "none";	
							railDataList [cookData.nowIndexOfRailPointList] = nowRailData;
							float preTime = carryTimeOfOnce - 0.2f;
							Hashtable rideToPutAwayTable = iTweenSupporter.timeHashY (-0.3f, true, preTime, 0.0f, iTween.EaseType.linear);
							// These keys make iTween call changeFoodStateToWaitingAfterCarryEnd on
							// this manager, with the food's id, when the drop finishes.
							rideToPutAwayTable ["oncomplete"] = "changeFoodStateToWaitingAfterCarryEnd";
							rideToPutAwayTable ["oncompletetarget"] = gameObject;
							rideToPutAwayTable ["oncompleteparams"] = prepareToPutAwayId;
							iTween.MoveTo (cookObj, rideToPutAwayTable);
						} else {
							bool isCommon = true;
							// An End point takes two ticks: the first sinks the food to y -0.3,
							// and the next finds it below -0.15 and hands it on to the following
							// point.
							if (nowRailData.shape == FoodRailManager.ShapeType.End) {
								isCommon = false;
								if (cookObj.transform.localPosition.y < -0.15f) {
									RailData nextRailData = railDataList [cookData.nowIndexOfRailPointList + 1];
									// Any running tween is stopped before the jump so it cannot
									// keep pulling the object toward its old target.
									if (cookObj.GetComponent <iTween> () != null) iTween.Stop (cookObj);
									// Jumps straight to the next point below the surface and rises
									// there, so the food is never seen travelling between an End
									// point and the point after it.
									cookObj.transform.localPosition = new Vector3 (nextRailData.point.x, -0.3f, nextRailData.point.z);
									iTween.MoveTo (cookObj, iTweenSupporter.timeHashY (0.0f, true, carryTimeOfOnce, 0.0f, iTween.EaseType.linear));

									nextRailData.rideFoodId = cookData.id;
									nowRailData.rideFoodId = "none";	
									railDataList [cookData.nowIndexOfRailPointList] = nowRailData;
									railDataList [cookData.nowIndexOfRailPointList + 1] = nextRailData;
									// The index advances only when the food actually leaves, which
									// keeps it on the End point during the sinking tick.
									cookData.nowIndexOfRailPointList++;
								} else{
									iTween.MoveTo (cookObj, iTweenSupporter.timeHashY (-0.3f, true, carryTimeOfOnce, 0.0f, iTween.EaseType.linear));
								}
							}
							// Ordinary step: glide in x and z to the next point at surface height,
							// then move the ride marker and advance the index.
							if (isCommon) {
								RailData nextRailData 	= railDataList [cookData.nowIndexOfRailPointList + 1];
								int nextX 				= nextRailData.point.x;
								int nextZ 				= nextRailData.point.z;
								iTween.MoveTo (cookObj, iTweenSupporter.timeHashXYZ (nextX, 0.0f, nextZ, true, carryTimeOfOnce, 0.0f, iTween.EaseType.linear));

								nextRailData.rideFoodId = cookData.id;
								nowRailData.rideFoodId = "none";
								railDataList [cookData.nowIndexOfRailPointList] = nowRailData;
								railDataList [cookData.nowIndexOfRailPointList + 1] = nextRailData;
								cookData.nowIndexOfRailPointList++;
							}
						}
					}
				} 
				// Runs after the loop, so a food launched this tick is not stepped until the next
				// one, and at most one food is launched per tick.
				if ((waitingFoodIdList.Count > 0)
					&& (carryingFoodIdList.Count <= TotalTurnNumberOfCarry)) {
					string prepareToSendId = waitingFoodIdList [0];
					GameObject cookObj = foodDict[prepareToSendId];

					cookObj.SetActive(true);
					waitingFoodIdList.RemoveAt (0);
					carryingFoodIdList.Add (prepareToSendId);

					FoodData cookData = cookObj.GetComponent <FoodData> ();
					// The food appears below point 0 at y -0.3 and rises to the surface over one
					// step; the loop above has already advanced the earlier carriers.
					cookData.nowIndexOfRailPointList = 0;
					RailData nowRailData = railDataList [0];	
					nowRailData.rideFoodId = prepareToSendId;
					cookObj.transform.localPosition = new Vector3 (nowRailData.point.x, -0.3f, nowRailData.point.z);
					iTween.MoveTo (cookObj, iTweenSupporter.timeHashY (0.0f, true, carryTimeOfOnce, 0.0f, iTween.EaseType.linear));
					railDataList [0] = nowRailData;
				}

			} else {
				delayTimeOfUpdate -= Time.deltaTime;
			}

		}
	}
}
