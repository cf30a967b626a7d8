/*
 * Runs the scene for visiting another player's store: it builds the store, places up to three
 * empty dishes on tables and lets the player tap them to clear them. startUpScene_IE, started from
 * Start, builds everything and then chains into opening_IE, which plays the profile intro and then
 * either opens the how-to-play frame on first play or unlocks input. Update raycasts taps on
 * tables and starts putAwayAction_IE, which fills a timed gauge and removes the dish. Once
 * emptyDishNumber reaches zero, it awards friendship points and opens a completion frame.
 * isPlayingPutAway lets only one put-away run at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NCMB;
using openUp;

namespace otherShop {

public class EventManager : MonoBehaviour {

	// ------------------------------------------------------------
	#region オブジェクト参照
	private GetClass getClass;

	#endregion

	// ------------------------------------------------------------
	#region アクセスキー
	public bool isTouchActive_MainScreen = false;
	/// <summary>
	/// The text frame and ad bonus managers also read and write these flags through wrapper
	/// properties; all start false until the opening or a frame unlocks them.
	/// </summary>
	public bool isTouchActive_TextFrame = false;
	public bool isTouchActive_3dParts = false;

	/// <summary>
	/// Defaults to 3, which is the value kept when more than three tables are trimmed to three;
	/// otherwise startUpScene_IE sets it to the table count.
	/// </summary>
	public int emptyDishNumber = 3;
	public bool isPlayingPutAway = false;	// オブジェクトクリックのフラグ管理(touchDown_HELP/BACKがきたら交替させる)
	/// <summary>
	/// Seconds needed to fill the gauge, set from UserData.putAwayLevel in startUpScene_IE.
	/// </summary>
	private float timeOfPutAway;
	#endregion

	// ------------------------------------------------------------
	#region 空皿数の表示UIについて[ //Text(SubAreaFrame//空皿数)]

	private void upDateTextOfSubArea () {
		// Must be called after each change to emptyDishNumber, because the label is not bound to
		// the field.
		getClass.getHierarchy.sa_DishNumber.GetComponent <Text>().text = emptyDishNumber.ToString();
		}

	#endregion


	#region カメラ位置のリセット
	private void resetCameraPosition () {
		// 参照位置はインスペクター上のまま（内部装飾な為）
		Transform trans = getClass.getHierarchy.mainCameraParentObject.transform;
		trans.localEulerAngleSet_y (45f);
		getClass.getHierarchy.storeObjectPack.transform.localEulerAngleSet_y (45f);
		trans.localPositionSet_z (0);

		float xPosition = 0;
		// Example: storeSize_x 10 and storeSize_z 12 give 22, so x = 10 + (22 - 10) * 0.425 =
		// 15.1; a combined size of 10 leaves x at 10.
		float storeSize = getClass.storeData.storeSize_x + getClass.storeData.storeSize_z;
		float rateKeisuu = 0.425f;
		xPosition = (storeSize - 10) * rateKeisuu;
		trans.localPositionSet_x (10 + xPosition);

		// Stored as the drag player's reset target, so a camera reset returns to this adjusted
		// position.
		getClass.fieldDragPlayer.resetMoveCameraVec3 = trans.localPosition;
		}
	#endregion

	// ------------------------------------------------------------
	#region ボタン用メソッド
	public void touchDown_HELP () {
		if (isTouchActive_MainScreen) {
			// Refused with the ng sound while a put-away runs; otherwise 3D taps and dragging are
			// switched off before the tutorial frame opens.
			if (isPlayingPutAway) {
				Audio2dPlayerKit.playSE (getClass.audioList.ngSE01);
			} else {
				isTouchActive_3dParts = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				getClass.fieldDragPlayer.isActive = false;

				StartCoroutine (getClass.textFrameManager.display_AnyPackWithFrame_IE (getClass.textFrameManager.htp_PageA01Pack));
				}
		}
	}

	public void touchDown_BACK () {
		if (isTouchActive_MainScreen) {
			if (isPlayingPutAway) {
				Audio2dPlayerKit.playSE (getClass.audioList.ngSE01);
			} else {
				isTouchActive_3dParts = false;
				Audio2dPlayerKit.playSE (getClass.audioList.pikonSE01);
				getClass.fieldDragPlayer.isActive = false;

				// Only the menu is shown; the main-screen flag stays set.
				getClass.menuManager.menuPack.SetActive (true);
				}
			}
	}
	#endregion

	// ------------------------------------------------------------
	#region 片付けアクションについて
	private IEnumerator putAwayAction_IE (TableSetManager.TableData td, int indexOfTableDataList) {
		Audio2dPlayerKit.playSE (getClass.audioList.putAwaySE01);
		isPlayingPutAway = true;
		// 片付けエフェクトのオブジェクトをオブジェクトの上にくるようにさせる
		{
			Vector3 globalPoint = new Vector3 ();
			// Finds the deco item whose local x and z exactly equal the table point; if none
			// matches, globalPoint stays at the world origin.
			for (int i = 0; i < getClass.decoKit.itemList.Count; i++) {
				GameObject ob = getClass.decoKit.itemList [i];
				if (td.tablePoint.x == ob.transform.localPosition.x) {
					if (td.tablePoint.z == ob.transform.localPosition.z) {
						globalPoint = ob.transform.position;
						break;
						}
					}
				}

			// カメラ位置の修正
			Camera cam = getClass.getHierarchy.mainCamera.GetComponent <Camera>();
			// The world position is turned into a screen point so that the UI effect sits over the
			// table.
			Vector3 ansPoint = cam.WorldToScreenPoint (globalPoint);

			getClass.getHierarchy.putAwayEffectPack.GetComponent <RectTransform>().position = ansPoint;
			}

		getClass.getHierarchy.putAwayEffectPack.SetActive (true);

		// X秒かけてゲージを溜める
		{
			Image gaugeImage = getClass.getHierarchy.putAwayGauge.GetComponent <Image>();
			gaugeImage.fillAmount = 0;

			yield return null;	// このワンフレームを足さないと一気に表示されてしまうので(1/30秒)

			float playingTime = 0;
			bool isFinish = false;
			while (!isFinish) {
				// Example: with timeOfPutAway at 2.0, fillAmount is 0.5 after 1 second; the clamp
				// makes the last value exactly 1.0, so the equality test ends the loop.
				playingTime += Time.deltaTime;
				float ansValue = playingTime / timeOfPutAway;
				if (ansValue > 1.0f) {
					ansValue = 1.0f;
					}
				gaugeImage.fillAmount = ansValue;

				if (ansValue == 1.0f) {
					isFinish = true;
					}

				yield return null;
				}
			}

		getClass.getHierarchy.putAwayEffectPack.SetActive (false);
		Audio2dPlayerKit.playSE (getClass.audioList.putAwaySE02);

		// 皿　削除
		td.isThereBlankDish = false;
		// Hiding the balloon as well stops Update from reacting to this table again, because
		// Update checks whether the balloon is active.
		Destroy (td.dishObject);
		td.dishObject = null;
		td.balloonOfBlankDish3D.SetActive (false);

		getClass.tableSetManager.activeTableList [indexOfTableDataList] = td;	// Listなので更新する必要あり
		emptyDishNumber--;
		upDateTextOfSubArea ();

		if (emptyDishNumber == 0) {	// 全部片付けた時のみのイベント
			isTouchActive_MainScreen = false;
			getClass.fieldDragPlayer.isActive = false;

			// Base reward is 30; it becomes 50 only when the visited user is in friendDict and not
			// yet in today's visit list, so a repeat visit on the same day gets 30.
			int getPoint = 30;
			if (UserData.friendDict.ContainsKey (NCMB_Kit.memorizeUserClass.id)) {

				List<string> tempList = UserData.recordListOfGoFriendsShopOnToday;
				if (!tempList.Contains (NCMB_Kit.memorizeUserClass.id)) {
					tempList.Add (NCMB_Kit.memorizeUserClass.id);
					getPoint = 50;
					// Assigned back to the property so that UserData receives the updated list.
					UserData.recordListOfGoFriendsShopOnToday = tempList;
					}
				}

			UserData.stockFriendshipPoint += getPoint;
			getClass.textFrameManager.cus_GetPointText.text = getPoint.ToString ();

			StartCoroutine (getClass.textFrameManager.display_AnyPackWithFrame_IE (getClass.textFrameManager.cleanUpSuccessPack));
			// isPlayingPutAway stays true through this wait, so taps on tables are refused until
			// the completion frame is up.
			yield return new WaitForSeconds (0.3f);	// 会話アニメーションを待つ
			Audio2dPlayerKit.playSE (getClass.audioList.getItemSE01);
			}
		isPlayingPutAway = false;
		}

	public IEnumerator changeSceneToGoingOut_IE () {
		// Waits briefly, then fades the music and starts the fade to the goingOut scene.
		yield return new WaitForSeconds (0.2f);
		Audio2dPlayerKit.fadeOutBGM (0.4f, 0);
		SceneFadeChanger.start (SceneName.goingOut, 0.5f, 0.5f);
		}
	#endregion

	// ------------------------------------------------------------
	#region オープニングについて
	private IEnumerator opening_IE () {
		// PlayerProfileが降りてくる表現
		GameObject profilePack = getClass.getHierarchy.profileTitlePack;
		// Drops the profile pack 203 units with a bounce over 1.5 seconds; the later rise adds the
		// same 203, so the pack ends where it began.
		float liftPoint = profilePack.transform.localPosition.y - 203;
		iTween.MoveTo (profilePack, iTweenSupporter.timeHashY (liftPoint, true, 1.5f, 0, iTween.EaseType.easeOutBounce));
		yield return new WaitForSeconds (0.5f);	// 着地してから鳴らす
		Audio2dPlayerKit.playSE (getClass.audioList.cameVisitorSE01);

		yield return new WaitForSeconds (2.0f);	// 見せる時間

		GameObject profilePack2 = getClass.getHierarchy.profileTitlePack;
		float liftPoint2 = profilePack2.transform.localPosition.y + 203;
		iTween.MoveTo (profilePack2, iTweenSupporter.timeHashY (liftPoint2, true, 0.4f, 0, iTween.EaseType.easeInQuad));	// 上昇

		yield return new WaitForSeconds (0.4f);	// 上昇を待つ
		getClass.getHierarchy.subAreaFrame.SetActive (true);
		getClass.getHierarchy.scalingPanel.SetActive (true);
		getClass.getHierarchy.helpBtn.SetActive (true);
		getClass.getHierarchy.backBtn.SetActive (true);

		getClass.getHierarchy.profileTitlePack.SetActive (false);

		// TextFrameを出現させる
		if (UserData.isFirstPlay_OtherShop) {
			UserData.isFirstPlay_OtherShop = false;
			StartCoroutine (getClass.textFrameManager.display_AnyPackWithFrame_IE (getClass.textFrameManager.htp_PageA01Pack));
		} else {
			isTouchActive_MainScreen = true;
			isTouchActive_3dParts = true;
			getClass.fieldDragPlayer.isActive = true;
			}
	}
	#endregion

	// ------------------------------------------------------------
	#region シーン起動について
	private IEnumerator startUpScene_IE () {
		// カメラ位置のセットアップ
		getClass.fieldDragPlayer.setUpRCC (getClass.storeData);
		getClass.fieldDragPlayer.isActive = false;	// 一応ここでもOFFにする

		// StoreDataのセットアップ
		getClass.hallKit.buildToField (getClass.storeData);
		getClass.wallKit.buildToField (getClass.storeData);
		getClass.floorKit.buildToField (getClass.storeData);
		getClass.railKit.buildToField (getClass.storeData);
		getClass.decoKit.buildToField (getClass.storeData);
		getClass.charaKit.buildToField (getClass.storeData);

		// UIをはずしておく(自分のシーン上のUI再現の為)(firstPersonは最後に表示させる)
		getClass.getHierarchy.subAreaFrame.SetActive (false);
		getClass.getHierarchy.scalingPanel.SetActive (false);
		getClass.getHierarchy.helpBtn.SetActive (false);
		getClass.getHierarchy.backBtn.SetActive (false);

		// takePanel
		Sprite sprite = FaceIconKit.getSprite (NCMB_Kit.memorizeUserClass.faceIconName);
		getClass.getHierarchy.pt_faceIconImage.sprite = sprite;
		getClass.getHierarchy.pt_nickNameText.text = NCMB_Kit.memorizeUserClass.nickName;
		getClass.getHierarchy.pt_shopNameText.text = NCMB_Kit.memorizeUserClass.shopName;

		// 表示演出やカメラ位置の補正
		resetCameraPosition ();

		// 皿処理（追加）(皿を使わないテーブルは採用しない)
		getClass.tableSetManager.collectActiveTableSetFromItemListOfDecoData (getClass.storeData, getClass.storeRouteMaker);

		// Dish描写数を調整
		if (getClass.tableSetManager.activeTableList.Count > 3) {
			List<TableSetManager.TableData> bgList = getClass.tableSetManager.activeTableList;
			List<TableSetManager.TableData> ansList = new List<TableSetManager.TableData> ();

			// ３つに絞る
			List<int> indexList = MakeKit.multipleRandomNumber (0, bgList.Count - 1, 3);
			for (int i = 0; i < indexList.Count; i++) {
				int index = indexList [i];
				ansList.Add (bgList [index]);
				}

			getClass.tableSetManager.activeTableList = ansList;
		} else {
			emptyDishNumber = getClass.tableSetManager.activeTableList.Count;
			}

		// 皿の追加（皿とテーブルの紐つけ処理）
		getClass.tableSetManager.addBalloonObjectsToActiveTableData (getClass.getHierarchy.storeObjectPack);

		// 既に表示しているデコの内で、テーブルセットが不可能なもの（表示していない皿を配置する箇所のデコBoxColliderを除去）
		getClass.tableSetManager.removeBoxColliderOfInactiveFromDecoItemList (getClass.decoKit.itemList);


		// isThereBlankDishをＴｒｕｅにして用意のＯＮ表示をする
		List<TableSetManager.TableData> tempList = getClass.tableSetManager.activeTableList;
		// Spawns a blank dish at each remaining table point and turns on its balloon, writing each
		// changed entry back into the list.
		for (int i = 0; i < tempList.Count; i++) {
			TableSetManager.TableData beforeData = tempList [i];

			// 皿のオブジェクトを用意
			GameObject newDishObject = MakeKit.cloneObject (getClass.foodRailManager.blankDishPrehab, getClass.foodRailManager.so_FoodPack, false);
			newDishObject.transform.localPosition = new Vector3 (beforeData.tablePoint.x, 0, beforeData.tablePoint.z);

			beforeData.dishObject = newDishObject;
			beforeData.isThereBlankDish = true;

			beforeData.balloonOfBlankDish3D.SetActive (true);
			tempList [i] = beforeData;
			}

		// お客のboxColliderを除去する
		GameObject visitorObject = getClass.charaKit.itemList[0];
		Destroy (visitorObject.GetComponent<BoxCollider>());

		// プレイヤーデータからタイムの設定
		{
			// Levels 1 to 6 map to 3.0 down to 0.5 seconds in steps of 0.5; any other level leaves
			// timeOfPutAway unchanged.
			int level = UserData.putAwayLevel;
			if (level == 1) {
				timeOfPutAway = 3f;
			} else if (level == 2) {
				timeOfPutAway = 2.5f;
			} else if (level == 3) {
				timeOfPutAway = 2.0f;
			} else if (level == 4) {
				timeOfPutAway = 1.5f;
			} else if (level == 5) {
				timeOfPutAway = 1.0f;
			} else if (level == 6) {
				timeOfPutAway = 0.5f;
				}
		}

		// ここまでストアの生成 -------------------------


		// UIのセットアップ
		upDateTextOfSubArea ();

		yield return new WaitForSeconds (0.5f);
		StartCoroutine (opening_IE ());
		}

	#endregion

	// ------------------------------------------------------------
	#region Standard Methods
	void Start () {
		// オブジェクト参照
		getClass = GetClass.self;

		ObjectTouchChecker.isActive = false;
		// Makes touches also produce Unity's mouse input events.
		Input.simulateMouseWithTouches = true;

		StartCoroutine (startUpScene_IE ());
		}
	#endregion

	#region Update Methods
	void Update () {
		// Acts only on taps that begin while 3D touches are unlocked; the MemorizeString tags pick
		// out table deco objects.
		if (ScreenTouchChecker.isTouchDown && isTouchActive_3dParts) {
			// 初めにタッチされた座標
			Vector2 touchPosition = ScreenTouchChecker.getFirstTouchPosition;
			GameObject raycastObject = ObjectTouchChecker.getObjectFromTouchPosition (touchPosition, 10);
			if (raycastObject != null) {
				MemorizeString ms = MemorizeString.getSelf (raycastObject);
				if (ms.text01 == "Deco" && ms.text02 == "T") {

					Vector3 searchVec3 = new Vector3 ();
					// A balloon is a child of its table, so the parent's local position is the one
					// that matches a table point.
					if (ms.text03 == "Balloon") {
						//  ms.text04 == "T1_02"と同じ座標
						searchVec3 = raycastObject.transform.parent.localPosition;
					} else {
						//  ms.text04 == "T1_02"と同じ座標
						searchVec3 = raycastObject.transform.localPosition;
						}

					// The same index is passed on so that putAwayAction_IE can write the updated
					// entry back to this slot.
					int indexOfTableDataList = getClass.tableSetManager.getIndexOfTableDataFromTablePosition (searchVec3);
					TableSetManager.TableData td = getClass.tableSetManager.activeTableList [indexOfTableDataList];

					if (td.balloonOfBlankDish3D.activeSelf) {	// 皿がtrueの時のみ反応
						// Clears the drag state whether the put-away then starts or is refused.
						getClass.fieldDragPlayer.isDragging = false;
						if (isPlayingPutAway) {
							Audio2dPlayerKit.playSE (getClass.audioList.ngSE01);
						} else {
							StartCoroutine (putAwayAction_IE (td, indexOfTableDataList));
							}
						}
					}
				}
			}
		}
	#endregion
	}

}
