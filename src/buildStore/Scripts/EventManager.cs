/*
 * Drives the store editor scene. On start it builds the hall, wall, floor, rail, deco and chara
 * layers from the shared StoreData, frames the camera, and then gives touch either to the tutorial
 * or to the main screen. It keeps a dictionary from grid-cell key strings to part types, so
 * placement code can ask whether a cell is taken without querying each kit. Before a save,
 * checkDataForSave checks that rails exist, that rail order is valid, that deco table sets are
 * usable, and that a chara can be reached. Each stage runs only while every earlier one passed.
 * All shared components come from GetClass.self, read in Start.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace buildStore
{
	public class EventManager : MonoBehaviour {

		//CheckDataする際のエラーを表すenum
		public enum CheckData
		{
			NoProblem,
			RailError,
			NoneRail,
			NoneDeco,
			NoneChara
		}

		//現在タッチしているか。どこを？何を？等の判定に使う
		public enum TouchType
		{
			None,
			HallOfList,WallOfList,FloorOfList,RailOfList,RailOf3D,
			DecoOfList,DecoOf3D,CharaOfList,CharaOf3D
		}

		GetClass getClass;
	
		void Start () {

			// Makes Unity report touches as mouse input as well, so code that reads mouse state
			// also reacts to touches on a device.
			UnityEngine.Input.simulateMouseWithTouches = true;

			// GetClass registers its singleton in Awake, and Unity runs Awake for the scene's
			// active objects before any Start, so self is ready here.
			getClass = GetClass.self;	
			StartCoroutine(startUpScene_IE());
		}

		/// <summary>
		/// Shortcut to the ads manager singleton, read again on each access.
		/// </summary>
		GoogleMobileAdsManager gmaMng { get {return GoogleMobileAdsManager.self;} }

		//FieldのPartsを配置する際に、各Class側に問合せをせずにここで一括管理する為の配列
		public Dictionary<string,string> partsPosiDictInField 
		= new Dictionary<string, string>();

		//partsPosiDictInFieldにデータを入れる関数
		public void setDataOf3dPartsInField(Vector3 position,string partsType)
		{
			// Snaps the position to the grid: x and z go through Math.Round, which rounds halves
			// to even, and y is forced to 0. So (2.5, 1.7, 3.6) stores under the key for (2, 0,
			// 4), and a later call for the same cell overwrites the stored type.
			int px = (int)Math.Round(position.x);
			int py = 0;
			int pz = (int)Math.Round(position.z);
			string positionStr = ChangeKit.toString(new Vector3(px,py,pz));
			partsPosiDictInField[positionStr] = partsType;
		}
		/// <summary>
		/// This overload stores positionStr as given, so it must already match what
		/// ChangeKit.toString produces for a rounded vector with y of 0, or the Vector3 remove will
		/// not find it.
		/// </summary>
		public void setDataOf3dPartsInField(string positionStr,string partsType)
		{
			partsPosiDictInField[positionStr] = partsType;
		}


		//partsPosiDictInFieldにデータを削除する関数
		public void removeDataOf3dPartsInField(Vector3 position)
		{
			// Uses the same rounding and y reset as the setter, so any position that rounds to the
			// same x and z removes that cell's entry; removing an absent key does nothing.
			int px = (int)Math.Round(position.x);
			int py = 0;
			int pz = (int)Math.Round(position.z);
			string positionStr = ChangeKit.toString(new Vector3(px,py,pz));
			partsPosiDictInField.Remove(positionStr);
		}
		/// <summary>
		/// Removes by the exact key string, with no rounding applied.
		/// </summary>
		public void removeDataOf3dPartsInField(string positionStr)
		{
			partsPosiDictInField.Remove(positionStr);
		}



		//partsPosiDictInFieldを参照して、特定の座標にPartsがあるのかを確認する関数
		public bool isThere3dParts(Vector3 vec3)
		{
			// Unlike the setters, this passes vec3 to ChangeKit.toString as it is, without
			// rounding or zeroing y, so only grid coordinates with y of 0 line up with keys stored
			// through the Vector3 setter.
			bool answer = false;
			//Dictionary内に目的のKeyのPartsがあるのか確認をして、あったらtrueを返す
			if(partsPosiDictInField.ContainsKey(ChangeKit.toString(vec3)))
			{
				answer = true;
			}
			return answer;
		}
		public bool isThere3dParts(string vec3str)
		{
			bool answer = false;
			//Dictionary内に目的のKeyのPartsがあるのか確認をして、あったらtrueを返す
			if(partsPosiDictInField.ContainsKey(vec3str))
			{
				answer = true;
			}
			return answer;
		}

		//現在タッチしているか。どこを？何を？等の判定に使う
		public TouchType touchingType = TouchType.None;


		//現在MainPanelの要素をタッチ出来る状態かどうか
		public bool isTouchActive_MainScreen = false;
		//現在TextFrameの要素をタッチ出来る状態かどうか
		public bool isTouchActive_TextFrame = false;
		//storeDataを更新して戻ったかどうか
		public bool isRenewStoreData = false;

		//保存する前に、ストアのデータにエラーが無いか調べる
		public CheckData checkDataForSave()
		{
			// Starts as NoProblem, and each later stage runs only while it is still NoProblem, so
			// the first failure found is the value returned.
			CheckData checkAnswer = CheckData.NoProblem;

			StoreData sData = getClass.storeData;

			//最初にRailがあるかどうか確認
			if(sData.railList_01.Count == 0
				&& sData.railList_02.Count == 0
				&& sData.railList_03.Count == 0
				&& sData.railList_04.Count == 0
				&& sData.railList_05.Count == 0
				&& sData.railList_06.Count == 0
				&& sData.railList_07.Count == 0
				&& sData.railList_08.Count == 0)
			{checkAnswer = CheckData.NoneRail;}


			//Railの順序が正しいかどうか
			if(checkAnswer == CheckData.NoProblem)
			{

				// Rebuilds the rail order before the eight direction lists are inspected below.
				getClass.railOrderMaker.remakeOrder();
				//0番から順番に見ていく[Railの方向ごとに]
				bool isSafety = true;

				// The eight lists are checked in turn, and checking stops at the first list that
				// fails; an empty list counts as passing.
				isSafety = isSafetyTheRailDataList(sData.railList_01);
				if(isSafety){isSafety = isSafetyTheRailDataList(sData.railList_02); }
				if(isSafety){isSafety = isSafetyTheRailDataList(sData.railList_03); }
				if(isSafety){isSafety = isSafetyTheRailDataList(sData.railList_04); }
				if(isSafety){isSafety = isSafetyTheRailDataList(sData.railList_05); }
				if(isSafety){isSafety = isSafetyTheRailDataList(sData.railList_06); }
				if(isSafety){isSafety = isSafetyTheRailDataList(sData.railList_07); }
				if(isSafety){isSafety = isSafetyTheRailDataList(sData.railList_08); }

				//エラーが発見された場合
				if(isSafety == false)
				{
					checkAnswer = CheckData.RailError;
				}
			}

			//recordPoint作成
			StoreRouteMaker.Point recordPoint
			= new StoreRouteMaker.Point();
			// Leaves recordPoint at the last hallDict entry enumerated, truncated to int; with an
			// empty hallDict it keeps the values new Point() gave it. This runs even after an
			// earlier failure, and the point is the start of the route search below.
			foreach( KeyValuePair<string, HallKit.HallType> pair in sData.hallDict )
			{
				Vector3 vec3 = ChangeKit.parseToVector3(pair.Key);
				recordPoint.x = (int)vec3.x;
				recordPoint.z = (int)vec3.z;
			}

			//置かれたDecoが通路を遮断しているかどうか
			if(checkAnswer == CheckData.NoProblem)
			{
				// The block list is refreshed first, and the same storeRouteMaker is handed to the
				// table-set collection that fills activeTableList; an empty result gives NoneDeco.
				getClass.storeRouteMaker.upDateBlockList();
				getClass.tableSetManager.collectActiveTableSetFromItemListOfDecoData(sData,getClass.storeRouteMaker);
				if(getClass.tableSetManager.activeTableList.Count == 0)
				{
					checkAnswer = CheckData.NoneDeco;
				}
			}

			//Charaが置かれているかどうか
			if(checkAnswer == CheckData.NoProblem)
			{
				//charaが置かれていない場合
				if(sData.charaList.Count == 0)
				{
					checkAnswer = CheckData.NoneChara;
					MakeKit.log("EventManager : None Chara");
				}

				//一人でも取れる場所がない場合
				if(checkAnswer == CheckData.NoProblem)
				{
					// Only the first chara in charaList is routed to; the others are not checked.
					CharaKit.CharaData charaData = sData.charaList[0];
					//ルート探索するためのセット
					StoreRouteMaker.Point charaPoint
						= new StoreRouteMaker.Point();
					charaPoint.x = charaData.x;
					charaPoint.z = charaData.z;
					//ルート探索する
					getClass.storeRouteMaker.makeShortestRoute(recordPoint,charaPoint);
					//帰り道を取得する
					if(getClass.storeRouteMaker.answerList.Count == 0)
					{
						// No route from recordPoint to that chara is reported with the same
						// NoneChara value as an empty charaList.
						checkAnswer = CheckData.NoneChara;
						MakeKit.log("EventManager : Chara place error");
					}else{
						MakeKit.log("EventManager : No problem chara");
					}
				}
			}

			//チェックしてきた事の結果を出す
			if(checkAnswer == CheckData.NoProblem)
			{
				MakeKit.log("EventManager : All no problem ");
			}else{
				MakeKit.log("EventManager : Error state is " + checkAnswer.ToString());
			}



			return checkAnswer;
		}

		/// <summary>
		/// Validates one direction's rail list. The first rail's type name must end in F and the
		/// last one's in E, then each adjacent pair must pass RailOrderChecker.isSafetyOrder. An
		/// empty list passes, and a one-element list always fails, because a single type name
		/// cannot end in both letters.
		/// </summary>
		bool isSafetyTheRailDataList(List<RailKit.RailData> list)
		{
			bool isSafety = true;

			if(list.Count>0)
			{				
				//最初がFであるのか
				RailKit.RailData firstRail = list[0];
				string rt = firstRail.type.ToString();
				// For a value with no enum name, ToString gives its number, whose last digit can
				// never be F or E, so such a rail fails here.
				string lastStr = rt.Substring(rt.Length - 1,1);
				//最後がEであるのか
				RailKit.RailData lastRail = list[list.Count-1];
				string rlt = lastRail.type.ToString();
				string llastStr = rlt.Substring(rlt.Length - 1,1);


				if(lastStr != "F" || llastStr != "E")
				{
					isSafety = false;
				}

				if(isSafety )
				{
					//最後以外を*と*の組み合わせで調べる
					for (int i = 0; i < list.Count-1; i++) 
					{
						RailKit.RailData railData =  list[i];
						RailKit.RailData nextRailData = list[i+1];

						//ダメだったらエラー
						isSafety = RailOrderChecker.isSafetyOrder(railData,nextRailData);
						if(!isSafety)
						{
							break;
						}
					}
				}


			}else{
				isSafety = true;
			}
			if(!isSafety)
			{
				MakeKit.log("EventManager : RailOrderError");
			}
			return isSafety;
		}



		/// <summary>
		/// Frames the camera for the store size. The camera parent and store pack are both turned
		/// to 45 degrees on y, z is reset to 0, and x becomes 10 plus 0.425 per unit of combined
		/// size above 10.
		/// </summary>
		void resetCameraPosition()
		{

			//カメラの角度とストアの角度を45度にする
			getClass.getHierarchy.mainCameraParentObject.transform.localEulerAngleSet_y(45);
			getClass.getHierarchy.storeObjectPack.transform.localEulerAngleSet_y(45);

			//カメラのパーツの座標を初期化
			getClass.getHierarchy.mainCameraParentObject.transform.localPositionSet_z(0);

			//ストアの大きさでカメラのX座標を伸ばす

			float cameraXPullValue = 0;
			float sumValue = getClass.storeData.storeSize_x + getClass.storeData.storeSize_z;
			float cameraXPower = 0.425f;
			// Example: a 10 by 10 store gives (20 - 10) * 0.425 = 4.25, so x is 14.25. A combined
			// size of 10 leaves x at 10, and smaller stores pull the camera below 10.
			cameraXPullValue = (sumValue-10) * cameraXPower;


			// The drag base position is copied after this move, so dragging starts from the framed
			// position.
			getClass.getHierarchy.mainCameraParentObject.transform.localPositionSet_x(10 + cameraXPullValue);


			//Drag処理をする時にカメラを動かす基準位置の初期化
			getClass.fieldDragPlayer.resetMoveCameraVec3 = getClass.getHierarchy.mainCameraParentObject.transform.localPosition;
		}



		//IKEAシーンにいく処理
		public IEnumerator changeSceneToNORVANIX_IE()
		{
			// The 0.2 second delay runs before the fade begins, and it only happens if the caller
			// starts this with StartCoroutine.
			yield return new WaitForSeconds(0.2f);

			SceneFadeChanger.start(SceneName.norvanix,0.5f,0.5f);
		}



		/// <summary>
		/// Runs once from Start. With object touch and pinch input switched off, it builds the
		/// layers from storeData in the order hall, wall, floor, rail, deco, chara, then frames the
		/// camera from the store size.
		/// </summary>
		IEnumerator startUpScene_IE()
		{
			//一時的に各タッチイベントがおきないよう止める
			ObjectTouchChecker.isActive = false;
			ScreenPinchChecker.isActive = false;

			getClass.fieldDragPlayer.setUpRCC(getClass.storeData);
			getClass.hallKit.buildToField(getClass.storeData);
			getClass.wallKit.buildToField(getClass.storeData);
			getClass.floorKit.buildToField(getClass.storeData);
			getClass.railKit.buildToField(getClass.storeData);
			getClass.decoKit.buildToField(getClass.storeData);
			getClass.charaKit.buildToField(getClass.storeData);

			resetCameraPosition();


			//iOS機器用の広告を出す
			if( BodyInformation.isPlaying_iOS && BodyInformation.isPlaying_iPad )
			{
				// On iOS iPads the upper banner is hidden and then readied, both before the
				// half-second wait.
				gmaMng.hide_Banner_320x50_Upper(true);
				gmaMng.startReady_Banner_320x50_Upper();
			}


			// The half-second wait comes before main-screen touch can be enabled.
			yield return new WaitForSeconds(0.5f);


			//チュートリアル
			if(UserData.isFirstPlay_StoreEditor_A)
			{
				// The first-play flag is cleared before the tutorial frame opens, so the tutorial
				// shows once; in that branch isTouchActive_MainScreen is left false here.
				UserData.isFirstPlay_StoreEditor_A = false;
				StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.htp_PageA01Pack));
			}else
			{
				isTouchActive_MainScreen = true;
			}


		}

	}
}
