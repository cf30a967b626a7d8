/*
 * Runs a sales round: Start launches startUpScene_IE, which builds the shop from StoreData, places
 * the camera, gathers the usable tables, loads the quest's visitor count and time limit, and plays
 * the opening. Update then counts time down while the state is Playing and unpaused, and sends a
 * touch on the waiting visitor to touchedVisitorOfWaitingAtHall, which seats them and starts
 * stayAtChair_IE. The pause flag is shared by Update, the stop menu handlers and those seat
 * timers; endGame_IE closes the round.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace sales {
	public class EventManager : MonoBehaviour {

		/// <summary>
		/// Taken from GetClass.self in Start; every other method reaches scene objects through it,
		/// so they need Start to have run first.
		/// </summary>
		GetClass getClass;

		//ゲームの進行状態
		public enum GameState { Opening, Playing, End }
		/// <summary>
		/// While the state is not Playing, Update neither counts time down nor takes visitor
		/// touches.
		/// </summary>
		public GameState nowGameState = GameState.Opening;

		//現在MainPanelの要素をタッチ出来る状態かどうか
		public bool isTouchActive_MainScreen = false;
		//現在TextFrameの要素をタッチ出来る状態かどうか
		public bool isTouchActive_TextFrame = false;
		//一時停止中かどうか
		public bool isStopGameTime = false;
		//クエストを達成したかどうか
		public bool isSuccessQuest = false;

		//まだ来店していないお客さんの数
		public int restVisitorNumber;
		//帰ったお客さんの数
		public int endedVisitorNumber;

		//残り時間(秒)
		float restTime;
		//お客さんが席に座っている時間(秒)
		float stayTimeOfVisitor = 5f;

		/// <summary>
		/// Read on each use, so the banner call sees whatever GoogleMobileAdsManager.self holds at
		/// that moment.
		/// </summary>
		GoogleMobileAdsManager gmaMng { get {return GoogleMobileAdsManager.self;} }

		public void upDateVisitorTextOfSubArea () {
			// Shows departed visitors over the quest's total, e.g. 3 gone of 10 gives "3/10"; it
			// is public and also called once at startup.
			getClass.getHierarchy.sa_VisitorText.GetComponent<Text>().text = endedVisitorNumber.ToString() + "/" + QuestKit.memorizeQuestData.visitors.ToString();
		}

		void upDateTimeTextOfSubArea () {
			// Rounds up, so 4.2 seconds left shows "5" and only exactly 0 shows "0".
			getClass.getHierarchy.sa_TimeText.GetComponent<Text>().text = Mathf.CeilToInt(restTime).ToString();
		}

		void resetCameraPosition () {
			Transform trans = getClass.getHierarchy.mainCameraParentObject.transform;
			// Turns the rig and the shop by the same 45 degrees and zeroes the rig's z, so only x
			// depends on the shop size.
			trans.localEulerAngleSet_y (45f);
			getClass.getHierarchy.storeObjectPack.transform.localEulerAngleSet_y (45f);
			trans.localPositionSet_z (0);

			float storeSize = getClass.storeData.storeSize_x + getClass.storeData.storeSize_z;
			// Width plus depth: a 5x5 shop gives 10 and x = 10; an 8x8 shop gives 16 and x = 10 +
			// 6 × 0.425 = 12.55, so bigger shops move the rig farther out.
			trans.localPositionSet_x (10 + (storeSize - 10) * 0.425f);

			// Recorded after x is final, so the drag player gets the computed position rather than
			// an earlier one.
			getClass.fieldDragPlayer.resetMoveCameraVec3 = trans.localPosition;
		}

		// ------------------------------------------------------------
		//一時停止ボタン
		public void touchDown_Stop () {
			// Only during play with main-screen touches on; setting isStopGameTime also halts the
			// countdown in Update and the seat timers in stayAtChair_IE.
			if (isTouchActive_MainScreen && nowGameState == GameState.Playing) {
				isTouchActive_MainScreen = false;
				isStopGameTime = true;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				getClass.getHierarchy.stopMenuPack.SetActive (true);
			}
		}

		//一時停止メニュー : 遊び方(閉じるとTextFrameManagerがstopMenuPackに戻す)
		public void touchDown_StopMenu_HowToPlay () {
			// The pause stays set while the how-to-play pages show, so time does not run, and
			// main-screen touches stay off.
			if (isStopGameTime) {
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				getClass.getHierarchy.stopMenuPack.SetActive (false);
				getClass.textFrameManager.textFrame_L.SetActive (true);
				getClass.textFrameManager.blackBackPanelForTF.SetActive (true);
				getClass.textFrameManager.htp_Page01Pack.SetActive (true);
				isTouchActive_TextFrame = true;
			}
		}

		//一時停止メニュー : 再開
		public void touchDown_StopMenu_Close () {
			if (isStopGameTime) {
				// Clearing the pause resumes Update's countdown and any running seat timers.
				isStopGameTime = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				getClass.getHierarchy.stopMenuPack.SetActive (false);
				isTouchActive_MainScreen = true;
			}
		}

		// ------------------------------------------------------------
		//ホールで待つお客さん(その上の椅子の吹き出し)をタッチしたら、空いている席に座らせに行く
		void touchedVisitorOfWaitingAtHall () {
			List<TableSetManager.TableData> tableList = getClass.tableSetManager.activeTableList;
			// Picks the first table with no visitor and no blank dish left on it; "none" marks an
			// empty seat and an empty waiting slot alike.
			int indexOfTableDataList = tableList.FindIndex (td => td.visitorId == "none" && !td.isThereBlankDish);
			Audio2dPlayerKit.playSE (getClass.audioList.selectSE02);

			VisitorManager vm = getClass.visitorManager;
			string id = vm.waitingAtHallVisitorID;
			CharacterData visitorCD = vm.visitorDict [id].GetComponent<CharacterData> ();
			TableSetManager.TableData freeTable = tableList [indexOfTableDataList];
			freeTable.visitorId = id;
			freeTable.cdOfVisitor = visitorCD;
			tableList [indexOfTableDataList] = freeTable;	// Listなので更新する必要あり

			// Clearing the balloon, the waiting id and the touch flag stops Update from routing
			// further touches to this visitor until the flag is set again.
			vm.balloonOfChair3D.SetActive (false);
			vm.waitingAtHallVisitorID = "none";
			vm.isTouchAcitve_VisitorOfWaitingAtHall = false;

			visitorCD.targetIndexOfTableDataList = indexOfTableDataList;
			// The walk starts at route point 1 toward this table; the stay coroutine starts at
			// once but only counts after the visitor sits.
			visitorCD.nextIndexOfRouteList = 1;
			visitorCD.animator.SetBool ("IsWalk", true);
			vm.moveToNextPointForChairRoute (id);
			StartCoroutine (stayAtChair_IE (id, indexOfTableDataList));
		}

		//座ってから一定時間で席を空けて帰る
		IEnumerator stayAtChair_IE (string id, int indexOfTableDataList) {
			VisitorManager vm = getClass.visitorManager;
			float stayTime = 0;
			while (stayTime < stayTimeOfVisitor) {
				// Time accrues only while the id is in sitToChairIdList and the game is unpaused,
				// so walking to the chair and pauses do not count toward the 5 seconds.
				if (vm.sitToChairIdList.Contains (id) && !isStopGameTime) {
					stayTime += Time.deltaTime;
				}
				yield return null;
			}
			// Removes the visitor from the seated list, then frees the table by writing back a
			// changed copy.
			vm.sitToChairIdList.Remove (id);

			TableSetManager.TableData td = getClass.tableSetManager.activeTableList [indexOfTableDataList];
			td.visitorId = "none";
			td.cdOfVisitor = null;
			getClass.tableSetManager.activeTableList [indexOfTableDataList] = td;

			CharacterData visitorCD = vm.visitorDict [id].GetComponent<CharacterData> ();
			visitorCD.animator.SetBool ("IsSit", false);
			visitorCD.animator.SetBool ("IsWalk", true);
			// Starts the walk out from the second-to-last point of the table's hall-to-chair
			// route.
			visitorCD.nextIndexOfRouteList = td.routePointFromHallToChair.Count - 2;
			vm.moveToNextPointForOutsideRoute (id);
		}

		// ------------------------------------------------------------
		//ゲーム終了(全員帰ったら成功、時間切れなら失敗)
		public IEnumerator endGame_IE () {
			// Setting End first stops Update from counting and from starting this coroutine again
			// on the next frame.
			nowGameState = GameState.End;
			isTouchActive_MainScreen = false;

			if (isSuccessQuest) {
				Audio2dPlayerKit.playSE (getClass.audioList.successSE01);
				getClass.getHierarchy.titleImageOfSuccess.SetActive (true);
				// Rewards are added only on success; a time-out just shows the failure title.
				UserData.goldMedalStock += QuestKit.memorizeQuestData.rewardGoldMedal;
				UserData.diamondStock += QuestKit.memorizeQuestData.rewardDiamond;
			} else {
				Audio2dPlayerKit.playSE (getClass.audioList.timeUpSE01);
				getClass.getHierarchy.titleImageOfFailure.SetActive (true);
			}
			// The title stays for 2 seconds before the ad-bonus question opens.
			yield return new WaitForSeconds (2.0f);
			getClass.getHierarchy.titleImageOfSuccess.SetActive (false);
			getClass.getHierarchy.titleImageOfFailure.SetActive (false);

			//広告ボーナスを見るか聞く
			getClass.textFrameManager.display_AnyPackWithFrame (getClass.textFrameManager.askDisplayAdsBonusPack);
		}

		public IEnumerator changeSceneToMainMenu_IE () {
			// Waits 0.2 s, fades the BGM over 0.4 s, then changes scene with 0.5 s fades.
			yield return new WaitForSeconds (0.2f);
			Audio2dPlayerKit.fadeOutBGM (0.4f, 0);
			//iPad以外ではバナー広告を表示する
			if (!BodyInformation.isPlaying_iPad) {gmaMng.display_Banner_320x50_Upper();}
			SceneFadeChanger.start (SceneName.mainMenu, 0.5f, 0.5f);
		}

		// ------------------------------------------------------------
		IEnumerator startUpScene_IE () {
			// StoreDataのセットアップ
			getClass.fieldDragPlayer.setUpRCC (getClass.storeData);
			// The limit checkers are set up before the kits build their parts from the same
			// StoreData.
			getClass.hallKit.buildToField (getClass.storeData);
			getClass.wallKit.buildToField (getClass.storeData);
			getClass.floorKit.buildToField (getClass.storeData);
			getClass.railKit.buildToField (getClass.storeData);
			getClass.decoKit.buildToField (getClass.storeData);
			getClass.charaKit.buildToField (getClass.storeData);

			// Runs after building and reads the shop's size from StoreData.
			resetCameraPosition ();

			// テーブルセットを集める(使えない椅子とテーブルはタッチさせない)
			getClass.tableSetManager.collectActiveTableSetFromItemListOfDecoData (getClass.storeData, getClass.storeRouteMaker);
			// Table gathering follows the build because it reads the placed decorations and the
			// deco kit's item list; balloons then attach to usable tables and inactive ones lose
			// their colliders.
			getClass.tableSetManager.addBalloonObjectsToActiveTableData (getClass.getHierarchy.storeObjectPack);
			getClass.tableSetManager.removeBoxColliderOfInactiveFromDecoItemList (getClass.decoKit.itemList);

			// クエストのセットアップ
			restVisitorNumber = QuestKit.memorizeQuestData.visitors;
			// The quest's limits start the round, and both texts show them before the opening
			// title.
			restTime = QuestKit.memorizeQuestData.timeLimit;
			upDateVisitorTextOfSubArea ();
			upDateTimeTextOfSubArea ();

			// A 0.5 s pause, then the opening title for 2 s with its sound, then the how-to-play
			// pages.
			yield return new WaitForSeconds (0.5f);

			// オープニング
			getClass.getHierarchy.titleImageOfOpen.SetActive (true);
			Audio2dPlayerKit.playSE (getClass.audioList.salesBGM_Start);
			yield return new WaitForSeconds (2.0f);
			getClass.getHierarchy.titleImageOfOpen.SetActive (false);

			//遊び方のOKでPlayingになる
			getClass.textFrameManager.display_AnyPackWithFrame (getClass.textFrameManager.htp_Page01Pack);
		}

		void Start () {
			// GetClass.self must already exist when this Start runs.
			getClass = GetClass.self;

			// Turns off ObjectTouchChecker's own handling and makes touches also produce mouse
			// events.
			ObjectTouchChecker.isActive = false;
			Input.simulateMouseWithTouches = true;

			StartCoroutine (startUpScene_IE ());
		}

		void Update () {
			if (nowGameState == GameState.Playing && !isStopGameTime) {
				restTime -= Time.deltaTime;
				// At zero the time is clamped, the round counts as failed, and endGame_IE sets End
				// before its first yield, so this branch runs once.
				if (restTime <= 0) {
					restTime = 0;
					isSuccessQuest = false;
					StartCoroutine (endGame_IE ());
				}
				upDateTimeTextOfSubArea ();

				if (ScreenTouchChecker.isTouchDown && isTouchActive_MainScreen && getClass.visitorManager.isTouchAcitve_VisitorOfWaitingAtHall) {
					// Raycasts at the first touch; a hit on the visitor or its chair balloon
					// carries the waiting visitor's id in MemorizeString.text02.
					GameObject raycastObject = ObjectTouchChecker.getObjectFromTouchPosition (ScreenTouchChecker.getFirstTouchPosition, 10);
					if (raycastObject != null) {
						//お客さんか、その上の椅子の吹き出し
						if (MemorizeString.getSelf (raycastObject).text02 == getClass.visitorManager.waitingAtHallVisitorID) {
							touchedVisitorOfWaitingAtHall ();
						}
					}
				}
			}
		}
	}
}
