/*
 * Drags a camera object across a market floor. touchDown records the floor point under the first
 * new touch. Each Update, while that touch keeps dragging over a hit object, moves the camera
 * opposite to the finger's movement in x and z. Four ReflectedCameraChecker objects, placed by
 * setUpRCC from the store size, each block movement in one direction when not reflected. When no
 * drag is active and none is reflected, the camera's local position is reset. setUpRCC must run
 * before Update, which reads the checkers.
 */
using UnityEngine;


/// <summary>
/// 魚市場の地面をドラッグを検知しguiCameraを動かす
/// </summary>
public class FieldDragPlayer : MonoBehaviour 
{
	// 外部ファイルから参照
	public bool isDragging;											// ドラッグ中かそうでないか判定するフラグ
	public GameObject moveCameraObject;								// 動かすターゲットのカメラ
	public GameObject mainCamera;									// メインカメラ
	public GameObject rccObject_Left;								// 左方向を探るＯｂｊｅｃｔ
	public GameObject rccObject_Right;								// 右方向
	public GameObject rccObject_Upper;								// 上
	public GameObject rccObject_Lower;								// 下
	public Vector3 resetMoveCameraVec3;								// ドラッグしなかった時にmoveCameraObjectの位置をリセットするVecter情報
	
	
	// RCC
	private ReflectedCameraChecker rcc_Left;						// 左チェッカー
	private ReflectedCameraChecker rcc_Right;						// 右チェッカー
	private ReflectedCameraChecker rcc_Upper;						// 上チェッカー
	private ReflectedCameraChecker rcc_Lower;						// 下チェッカー
	
	
	private Vector3 beforePosition;									// 前回タッチした場合のポジション情報
	private Vector3 newPosition;									// 今回タッチした場合のポジション情報
	
	
	// 魚市場の大きさに応じた表示制限をかけるためのもの(大きくなっても表示できる、など)
	private float upperLimit;										// moveCameraObject.transform.localPosotion.yのその時点での上限値
	
	
	/// <summary>
	/// Update follows only this touch, so other fingers do not move the camera.
	/// </summary>
	private int touchId;											// touchDown時に記録されるタッチIDを格納する変数
	
	/// <summary>
	/// Gates Update only; touchDown still records a drag while this is false.
	/// </summary>
	public bool isActive = true;
	
	
	public void touchDown()
	{
		Debug.Log("FieldDragPlayer : TouchDown");
		if( ! isDragging )
		{
			// Ignored while a drag is already in progress, so a second finger cannot take over the
			// drag.
			touchId = ScreenTouchChecker.getFirstTouchDownID;
			Vector2 pos = ScreenTouchChecker.getTouchPositionFromID(touchId);
			if( ObjectTouchChecker.getObjectFromTouchPosition(pos, 9) != null )
			{
				isDragging = true;
				// Starts the drag from the ground point hit by the touch, which is the reference
				// for the first move.
				beforePosition = ObjectTouchChecker.rayHitPosition;
			}
		}
	}
	
	
	
	/// <summary>
	/// 魚市場の上限移動生値を求める
	/// </summary>
	/// <param name="setStoreData">使用予定の市場データ</param>
	public void inputUpperLimit(StoreData setStoreData)
	{
		float firstLimit = 19.8f;				// 小さいお店の時のmoveCameraObject.transform.localPositionのｙの上限値(guiCameraは100に設置)
		float secondLimit = 40.8f;				// 大きいお店の時のmoveCameraObject.transform.localPostionのｙの上限値(guiCameraは100に設置)
		// Linear in the store's average side: average 5 gives 19.8 and average 15 gives 40.8, a
		// slope of 2.1 per unit; e.g. sizes 10 and 6 average 8, so upperLimit = 19.8 + 2.1 × 3 =
		// 26.1.
		float slope = (secondLimit - firstLimit) / 10f;		// 傾きｘ
		int size_x = setStoreData.storeSize_x;
		int size_z = setStoreData.storeSize_z;
		
		float storeAverage = (size_x + size_z) / 2f;
		float address = storeAverage - 5f;
		
		upperLimit = firstLimit + slope * address;
	}
	
	
	/// <summary>
	/// RCC(ReflectedCameraChecker)のセットアップする
	/// </summary>
	public void setUpRCC(StoreData storeData)
	{
		// e.g. storeSize_x 10 gives half_x 5.5, so the left checker sits at x 6.5; all four sit at
		// y -0.5, offset from these halves.
		float half_x = storeData.storeSize_x / 2f + 0.5f;	// 魚市場の大きさ(x)の半分
		float half_z = storeData.storeSize_z / 2f + 0.5f;	// 魚市場の大きさ(z)の半分
		
		rccObject_Left.transform.localPosition = new Vector3(
			half_x + 1, -0.5f, half_z - 1);
		
		rccObject_Right.transform.localPosition = new Vector3(
			half_x - 1, -0.5f, half_z + 1);
		
		rccObject_Upper.transform.localPosition = new Vector3(
			half_x - 2, -0.5f, half_z - 2);
		
		rccObject_Lower.transform.localPosition = new Vector3(
			half_x + 1, -0.5f, half_z + 1);
		
		// Cached here for Update and updateCameraPosition; until this runs those fields are null.
		rcc_Left = rccObject_Left.GetComponent<ReflectedCameraChecker>();
		rcc_Right = rccObject_Right.GetComponent<ReflectedCameraChecker>();
		rcc_Upper = rccObject_Upper.GetComponent<ReflectedCameraChecker>();
		rcc_Lower = rccObject_Lower.GetComponent<ReflectedCameraChecker>();
	}
	
	
	
	
	/// <summary>
	/// guiCameraを動かしていく関数
	/// </summary>
	private void updateCameraPosition()
	{
		// 相対的な動く量を決める
		float move_x = newPosition.x - beforePosition.x;
		float move_z = newPosition.z - beforePosition.z;
		
		
		// 変化前を基準にして現在のguiCameraの位置を現す
		Vector3 vec3 = moveCameraObject.transform.position;
		
		
		// 地面がreflectedオブジェクトに当たっていたら移動できないように数値を調整をする
		if( ! rcc_Left.isReflected && move_z < 0 ) { move_z = 0; }
		// Together with the line above, each checker that is not reflected zeroes movement in one
		// direction only: left blocks negative z, right positive z, upper negative x, lower
		// positive x.
		if( ! rcc_Right.isReflected && move_z > 0 ) { move_z= 0; }
		if( ! rcc_Upper.isReflected && move_x < 0 ) { move_x = 0; }
		if( ! rcc_Lower.isReflected && move_x > 0 ) { move_x = 0; }
		
		
		// 移動量を変化前位置に足していく
		vec3.x -= move_x;
		// Subtracting moves the camera against the finger's delta, so the ground appears to follow
		// the finger.
		vec3.z -= move_z;
		
		// 変化前を基準にした移動をしているので移動結果を代入
		moveCameraObject.transform.position = vec3;
		
		// 変化前位置を更新する
		newPosition.x -= move_x;
		// Taking off the applied move keeps the reference on the grabbed ground point; e.g. before
		// x 2 and new x 3 give move 1, the camera moves by -1 and newPosition.x returns to 2. A
		// blocked axis has move 0, so its reference becomes the new hit point.
		newPosition.z -= move_z;
		beforePosition = newPosition;	// 比較するポジションを更新する
	}
	
	
	
	
	/// <summary>
	/// ドラッグ中かどうかを判定するフラグをfalseに書き換える(ドラッグしなくなる)
	/// </summary>
	public void cancelTheDragging()
	{
		// Update then stops moving the camera and may reset it if no checker is reflected.
		isDragging = false;
	}
	
	
	
	
	
	
	
	
	void Update () 
	{
		if(isActive)
		{
			if(isDragging)		// TouchDown時フラグをonにする予定
			{
				bool isDraggingSaveScreenVec3 = false;
				
				// The drag continues only while this touch is still dragging and still over an
				// object; otherwise the flag drops and the next frame takes the non-drag branch.
				if(	ScreenTouchChecker.isDragging(touchId) && 
					ObjectTouchChecker.getObjectFromTouchPosition( ScreenTouchChecker.getTouchPositionFromID(touchId), 9 ) != null )
				{
					isDraggingSaveScreenVec3 = true;
					// mousePositionsをドラアグが開始したときタッチオブジェクトと定める
					
					
					newPosition = ObjectTouchChecker.rayHitPosition;
					
					// Skips the update when the hit point has not changed, so a still finger moves
					// nothing.
					if(newPosition != beforePosition)
					{
						updateCameraPosition();
					}
				}
				
				if(! isDraggingSaveScreenVec3)
				{
					isDragging = false;
				}// ドラッグ中か判定
			}
			else
			{
				// ドラッグしていなかったらRCC(ReflectedCameraChecker)が反応してなかったら
				
				if( ! rcc_Left.isReflected && ! rcc_Right.isReflected && ! rcc_Upper.isReflected && ! rcc_Lower.isReflected )
				{
					// With no drag and no checker reflected, the camera jumps back to the
					// configured local position, while dragging moves its world position.
					this.moveCameraObject.transform.localPosition = resetMoveCameraVec3;
				}
			}
		}
	}
}
