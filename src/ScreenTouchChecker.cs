using UnityEngine;

/// <summary>
/// Polls Input once per frame into static one-frame flags and offers position helpers; each helper
/// falls back to the mouse when touchCount is 0.
/// </summary>
public class ScreenTouchChecker : MonoBehaviour {
	
	/////////////////////// Static Instance /////////////////////////
	
	private static ScreenTouchChecker self;				//StaticInstance参照用
	/// <summary>
	/// Set once when the first touch appears and never cleared; it only gates the log below.
	/// </summary>
	private bool isTouchActive;							//現在、タッチ入力検知中か確認用のフラグ
	
	/// <summary>
	/// タッチした時に１フレームだけtrueになるフラグ
	/// </summary>
	/// <value><c>true</c> if is touch down; otherwise, <c>false</c>.</value>
	public static bool isTouchDown {
		get;
		private set;
	}
	
	/// <summary>
	/// タッチを離した時に１フレームだけtrueになるフラグ
	/// </summary>
	/// <value><c>true</c> if is touch up; otherwise, <c>false</c>.</value>
	public static bool isTouchUp {
		get;
		private set;
	}
	
	/// <summary>
	/// タッチ移動を検知した時にtrueになるフラグ
	/// </summary>
	/// <value><c>true</c> if is touch move; otherwise, <c>false</c>.</value>
	public static bool isTouchMove {
		get;
		private set;
	}
	
	/// <summary>
	/// タッチ移動を検出していない時にtrueになるフラグ
	/// </summary>
	/// <value><c>true</c> if is touch stop; otherwise, <c>false</c>.</value>
	public static bool isTouchStop {
		get;
		private set;
	}
	
	/// <summary>
	/// タッチキャンセルを検出した時に、１フレームだけtrueになるフラグ
	/// </summary>
	/// <value><c>true</c> if is touch cancel; otherwise, <c>false</c>.</value>
	public static bool isTouchCancel {
		get;
		private set;
	}
	
	//最後にタッチした座標の取得
	public static Vector2 getLastTouchPosition {
		get {
			Vector2 touchPosition = new Vector2(0.0f, 0.0f);
			if(Input.touchCount > 0) {
				// "Last" means the highest index in the touch list, not the finger that landed
				// most recently.
				Touch touch = Input.GetTouch(Input.touchCount - 1);
				touchPosition = touch.position;
			} else {
				touchPosition.x = Input.mousePosition.x;
				touchPosition.y = Input.mousePosition.y;
			}
			
			return touchPosition;
		}
	}
	
	//指定indexのタッチ座標の取得
	public static Vector2 getTouchPosition(int index) {
		Vector2 touchPosition = new Vector2(0.0f, 0.0f);
		if(Input.touchCount > 0) {
			Touch touch;
			// An out-of-range index clamps to the last touch, e.g. index 5 with 2 touches reads
			// index 1.
			if(index < Input.touchCount) {
				touch = Input.GetTouch (index);
			} else {
				touch = Input.GetTouch (Input.touchCount - 1);
			}
			
			touchPosition = touch.position;
		} else {
			touchPosition.x = Input.mousePosition.x;
			touchPosition.y = Input.mousePosition.y;
		}
		
		return touchPosition;
	}
	
	//最初にタッチした座標の取得
	public static Vector2 getFirstTouchPosition {
		get {
			Vector2 touchPosition = new Vector2(0.0f, 0.0f);
			if(Input.touchCount > 0) {
				Touch touch = Input.GetTouch(0);
				touchPosition = touch.position;
			} else {
				touchPosition.x = Input.mousePosition.x;
				touchPosition.y = Input.mousePosition.y;
			}
			
			return touchPosition;
		}
	}
	
	//指定IDのTouch座標の取得
	public static Vector2 getTouchPositionFromID(int id) {
		Vector2 touchPostion = new Vector2(0.0f, 0.0f);
		if(Input.touchCount > 0) {
			for(int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch(i);
				// If touches exist but none has this id, the zero vector is returned.
				if(touch.fingerId == id) {
					touchPostion = touch.position;
					break;
				}
			}
		} else {
			touchPostion = getMousePosition;
		}
		
		return touchPostion;
	}
	
	public static Vector2 getMousePosition {
		get {
			return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}
	}

	/// <summary>
	/// タッチした際に、そのタッチ座標を返す
	/// Returns the touch down point.
	/// PCのマウス入力に対応
	/// </summary>
	/// <value>The touch down point.</value>
	public static Vector2 getTouchDownPosition {
		get {
			Vector2 touchPos = new Vector2(0.0f, 0.0f);
			
			if(Input.touchCount > 0) {
				
				Touch touch;
				
				for(int i = 0; i < Input.touchCount; i++) {
					touch = Input.GetTouch(i);
					
					if(touch.phase == TouchPhase.Began) {
						touchPos = touch.position;
						break;
					}
				}
				
			} else if(isTouchDown) {
				touchPos.x = Input.mousePosition.x;
				touchPos.y = Input.mousePosition.y;
			}
			
			return touchPos;
		}
	}
	
	//指定IDのDragチェック
	public static bool isDragging(int touchID) {
		bool isDragging = false;
		
		if(Input.touchCount > 0) {
			for(int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch(i);
				if(touch.fingerId == touchID) {
					// Began, Moved and Stationary count as held; Ended, Canceled or an absent id
					// give false.
					if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
						isDragging = true;
					}
					break;
				}
			}
		} else {
			// With no touches, the left mouse button stands in for every id.
			if(Input.GetMouseButton(0)) isDragging = true;
		}
		
		return isDragging;
	}
	
	/// <summary>
	/// 最後にタッチした座標のIDを返す。
	/// Returns the finger ID of the last touch.
	/// </summary>
	/// <value>The last touch I. D.</value>
	public static int getLastTouchID {
		get {
			// 0 is returned when nothing is touching, which is also a valid fingerId.
			int id = 0;
			
			if(Input.touchCount > 0) {
				id = Input.GetTouch(Input.touchCount - 1).fingerId;
			}
			
			return id;
		}
	}
	
	/// <summary>
	/// タッチダウンした内容を取得して、最初にタッチDownした座標のIDを返す
	/// Returns the finger ID of the first touch that began this frame.
	/// </summary>
	/// <value>The touch down I. D.</value>
	public static int getFirstTouchDownID {
		get {
			// 0 when no touch began this frame, indistinguishable from finger 0.
			int id = 0;
			
			if(Input.touchCount > 0) {
				
				Touch touch;
				
				for(int i = 0; i < Input.touchCount; i++) {
					touch = Input.GetTouch(i);
					
					if(touch.phase == TouchPhase.Began) {
						id = touch.fingerId;
						break;
					}
				}
			}
			
			return id;
		}
	}
	
	public static int getOverlapTouchID(RectTransform rectT) {
		// Ended and Canceled touches are skipped; returns 0 when none overlaps, and the mouse is
		// never checked here, unlike getOverlapTouchPosition.
		int fingerID = 0;
		
		if(Input.touchCount > 0) {
			for(int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch(i);
				if(CheckKit.isOverlapToRectT(touch.position, rectT) && touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended) {
					fingerID = touch.fingerId;
					break;
				}
			}
		}
		
		return fingerID;
	}
	
	public static Vector2 getOverlapTouchPosition(RectTransform rectT) {
		Vector2 position = new Vector2(0.0f, 0.0f);
		
		if(Input.touchCount > 0) {
			for(int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch(i);
				if(CheckKit.isOverlapToRectT(touch.position, rectT) && touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended) {
					position = touch.position;
					break;
				}
			}
		} else if(CheckKit.isOverlapToRectT(getMousePosition, rectT)) {
			position = getMousePosition;
		}
		
		return position;
	}
	
	/// <summary>
	/// 最初にタッチした座標から、カメラから飛ぶRayを作成する
	/// Makes the ray from first touch position.
	/// </summary>
	/// <returns>The ray from first touch position.</returns>
	public static Ray makeRayFromFirstTouchPosition() {
		Ray temporaryRay = Camera.main.ScreenPointToRay(getFirstTouchPosition);
		return temporaryRay;
	}
	
	/// <summary>
	/// 最後にタッチした座標から、カメラから飛ぶRayを作成する
	/// Makes the ray from last touch position.
	/// </summary>
	/// <returns>The ray from last touch position.</returns>
	public static Ray makeRayFromLastTouchPosition() {
		Ray temporaryRay = Camera.main.ScreenPointToRay(getLastTouchPosition);
		return temporaryRay;
	}
	
	/// <summary>
	/// 指定のタッチ座標から、カメラから飛ぶRayを作成する
	/// Makes the ray from touch position.
	/// </summary>
	/// <returns>The ray from touch position.</returns>
	/// <param name="index">Index.</param>
	public static Ray makeRayFromTouchPosition(int index) {
		Ray temporaryRay = Camera.main.ScreenPointToRay(getTouchPosition(index));
		return temporaryRay;
	}
	
	//タッチパネル入力が有効になっているか確認
	void checkTouchActive() {
		if(isTouchActive == false) {
			if(Input.touchCount > 0) {
				isTouchActive = true;
				Debug.Log("Touch Active!");
			}
		}
	}
	
	//タッチ入力のフラグを一括で初期化
	void resetAllTouchBool() {
		// Clears every flag so each one reflects only the current frame.
		if(isTouchDown) isTouchDown = false;
		if(isTouchUp) isTouchUp = false;
		if(isTouchMove) isTouchMove = false;
		if(isTouchStop) isTouchStop = false;
		if(isTouchCancel) isTouchCancel = false;
	}
	
	void Awake() {
		//StaticInstanceを作成
		if(self == null) {
			self = this;
		} else {
			Destroy(this);
			return;
		}
		
		// Touches also raise mouse events; Update still reads the mouse only when touchCount is 0.
		Input.simulateMouseWithTouches = true;
		resetAllTouchBool();
	}

	/// <summary>
	/// Other scripts see this frame's flags only if this Update runs before theirs.
	/// </summary>
	void Update () {
		checkTouchActive();
		
		//チェック用フラグがtrueならタッチ入力をチェックする
		if(isCheckTouchState) {
		
			//タッチ入力チェックの前に、タッチ入力のフラグを初期化しておく
			resetAllTouchBool();
			
			// Each flag is the OR over all touches: one finger beginning while another ends sets
			// both isTouchDown and isTouchUp.
			if(Input.touchCount > 0) {
				//タッチ入力が検知されている場合
				
				Touch touch;
				
				for(int i = 0; i < Input.touchCount; i++) {
					//タッチ数分のデータを取得してチェックする
					touch = Input.GetTouch(i);
					
					//初めてタッチ入力された時
					if(touch.phase == TouchPhase.Began) {
						if(isTouchDown == false) {
							isTouchDown = true;
						}
						
					//タッチを離した時
					} else if(touch.phase == TouchPhase.Ended) {
						if(isTouchUp == false) {
							isTouchUp = true;
						}
						
					//タッチ移動を検知時
					} else if(touch.phase == TouchPhase.Moved) {
						if(isTouchMove == false) {
							isTouchMove = true;
						}
						
					//タッチ移動を検出していない時はtrue
					} else if(touch.phase == TouchPhase.Stationary) {
						if(isTouchStop == false) {
							isTouchStop = true;
						}
						
					//タッチが何らかのかたちでキャンセルされた時(アプリを一時中断したり、タッチ数が5以上になった時)
					} else if(touch.phase == TouchPhase.Canceled) {
						if(isTouchCancel == false) {
							isTouchCancel = true;
						}
					}
				}
				
			} else if (Input.GetMouseButtonDown(0)) {
				//タッチされていないが、マウス入力で代用 ひとまずクリックした事にする
				isTouchDown = true;
				
			} else if (Input.GetMouseButtonUp(0)) {
				isTouchUp = true;
				
			} else if(Input.GetMouseButton(0)) {
				// Mouse movement is not measured, so a held button sets move and stop together.
				isTouchMove = true;
				isTouchStop = true;
			}
		}

	}
	
	/// <summary>
	/// When false, Update skips the reset, so the flags freeze at their last values.
	/// </summary>
	public static bool isCheckTouchState = true;
	
}
