using UnityEngine;

/// <summary>
/// Singleton component that, while isActive is true, raycasts each new tap against layer
/// targetLayerMaskIndexForAutoRunObject and sends "TouchedRunCode" to the object hit.
/// </summary>
public class ObjectTouchChecker : MonoBehaviour {

	/// <summary>
	/// 通常は起動する？
	/// Whether touch checking is active.
	/// </summary>
	public static bool isActive = true;
	
	/// <summary>
	/// 一番手前のオブジェクトのレイヤーマスクIndex
	/// The layer mask index for the object which is near here.
	/// </summary>
	public static int targetLayerMaskIndexForAutoRunObject;
	
	/// <summary>
	/// スタティックインスタンス
	/// Static instance.
	/// </summary>
	public static ObjectTouchChecker self {
		get;
		private set;
	}
	
	public static Vector3 rayHitPosition = new Vector3(0.0f, 0.0f, 0.0f);
	public static Vector3 touchPosition = new Vector3(0.0f, 0.0f, 0.0f);
	
	/// <summary>
	/// 最初のタッチ座標から、指定したindexのlayerのオブジェクトを取得
	/// </summary>
	public static GameObject getObjectFromFristTouch(int layerMaskIndex) {
		return getObjectFromTouchPosition(ScreenTouchChecker.getFirstTouchPosition, layerMaskIndex);
	}

	/// <summary>
	/// 指定した点から一番近く子オブジェクトのgameObjectを返す
	/// Gets the object from touch position.
	/// </summary>
	/// <returns>The object from touch position.</returns>
	public static GameObject getObjectFromTouchPosition(Vector2 touchPoint, int layerMaskIndex) {
		GameObject tmpObject = null;
		
		RaycastHit hitObj;
		Ray temporaryRay = makeRayToPoint(touchPoint.x, touchPoint.y);
		// The argument is a layer index, not a mask: index 8 gives mask 256, so only that single
		// layer is tested.
		int yourLayerMask = 1 << layerMaskIndex;
		
		// Hits farther than 100 world units along the ray are ignored; on a miss touchPosition and
		// rayHitPosition keep their values from the last hit.
		if(Physics.Raycast(temporaryRay, out hitObj, 100.0f, yourLayerMask)) {
			
			tmpObject = hitObj.collider.gameObject;
			
			//タッチ座標を取得
			Vector3 tmpVec3 = new Vector3(touchPoint.x, touchPoint.y, tmpObject.transform.position.z - Camera.main.transform.position.z);
			// ScreenToWorldPoint reads z as distance from the camera; here it is the z gap between
			// object and camera.
			touchPosition = Camera.main.ScreenToWorldPoint(tmpVec3);
			
			//Rayの当たった座標を取得
			rayHitPosition = hitObj.point;
			
		}
		
		return tmpObject;
	}
	
	/// <summary>
	/// 指定した座標とレイヤーから、rayが当たった点のポジションを返す
	/// </summary>
	/// <returns>The hit point from touch position.</returns>
	/// <param name="touchPoint">Touch point.</param>
	/// <param name="layerMaskIndex">Layer mask index.</param>
	public static Vector3 getHitPointFromTouchPosition(Vector2 touchPoint, int layerMaskIndex) {
		// A miss returns the zero vector, which looks the same as a hit exactly at the origin.
		Vector3 returnPos = new Vector3(0.0f, 0.0f, 0.0f);
		
		RaycastHit hitObj;
		Ray temporaryRay = makeRayToPoint(touchPoint.x, touchPoint.y);
		int yourLayerMask = 1 << layerMaskIndex;
		if(Physics.Raycast(temporaryRay, out hitObj, 100.0f, yourLayerMask)) {
			returnPos = hitObj.point;
		}
		
		return returnPos;
	}
	
	/// <summary>
	/// 指定した座標から、カメラから飛ぶRayを作成する
	/// Makes the ray to point.
	/// </summary>
	/// <returns>The ray to point.</returns>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	public static Ray makeRayToPoint(float x, float y) {
		return Camera.main.ScreenPointToRay(new Vector2(x, y));
	}
	
	
	/// <summary>
	/// Awake
	/// </summary>
	void Awake() {
		if(self == null) {
			self = this;
		} else {
			// Only the first instance becomes self; later ones remove just this component and
			// leave their GameObject alive.
			Destroy(this);
			return;
		}
	}
	
	/// <summary>
	/// Update
	/// </summary>
	void Update () {
		if(isActive) {
			// Touch input wins; the mouse is read only when no touch exists. Every touch that
			// began this frame raycasts on its own, so two fingers landing together can message
			// two objects.
			if(Input.touchCount > 0) {
				//タッチ入力が検知されている場合
				
				Touch touch;
				
				for(int i = 0; i < Input.touchCount; i++) {
					//タッチ数分のデータを取得してチェックする
					touch = Input.GetTouch(i);
					
					//初めてタッチ入力された時
					if(touch.phase == TouchPhase.Began) {
						
						GameObject tmpO = getObjectFromTouchPosition(touch.position, targetLayerMaskIndexForAutoRunObject);
						if(tmpO != null) {
							// SendMessage requires a receiver by default, so a hit object without
							// TouchedRunCode logs an error.
							tmpO.SendMessage("TouchedRunCode");
						}
						
					}
				}
				
			} else if (Input.GetMouseButtonDown(0)) {
				//タッチされていないが、マウス入力で代用 ひとまずクリックした事にする
				GameObject tmpO = getObjectFromTouchPosition(ScreenTouchChecker.getMousePosition, targetLayerMaskIndexForAutoRunObject);
				if(tmpO != null) {
					tmpO.SendMessage("TouchedRunCode");
				}
			}
		}
	}
}
