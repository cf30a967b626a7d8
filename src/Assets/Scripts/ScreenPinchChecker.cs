/*
 * Tracks a two-finger pinch in Update and publishes its phase and distances through static
 * properties. The state moves from pinchStart, when the second touch begins, to pinching, then to
 * pinchEnd when fewer than two touches remain, and then to noPinch. pinchStart lasts a single
 * frame. While isActive is false, Update does nothing and the last state and distances stay as
 * they were.
 */
using UnityEngine;

public class ScreenPinchChecker : MonoBehaviour {
	static ScreenPinchChecker self;

	public static bool isActive = true;//判定を開始するか否か

	public static Vector2 pinchCenter = new Vector2 (0, 0);

	//ピンチの状態
	public enum PinchState{
		noPinch,//ピンチが無い場合。
		pinchStart,//ピンチが開始した瞬間
		pinching,//ピンチ実行中
		pinchEnd,//ピンチが終了した瞬間
	}

	//ピンチの状態をプロパティ化
	public static PinchState nowPinchState{get; private set;}

	//ピンチの情報
	public static float firstDistance{get; private set;}
	public static float newDistance{get; private set;}
	public static float beforeDistance{get; private set;}
	public static float newPlusDistance{get; private set;}
	public static float totalPlusDistance{get; private set;}


	void Awake(){
		//self変数にスクリプトをアタッチする
		if (self == null) {//self変数にスクリプトが無ければ
			//self変数にこのスクリプトを代入
			self = this;
		} else {//self変数に既にこのスクリプトが入っているなら
			//このスクリプトを破壊
			Destroy(this);
			return;
		}
	}

	void Update(){
		//ピンチ判定が有効なら
		if (isActive) {
			//ピンチの検知
			if( 1 < Input.touchCount ){

				//一番目と二番目のタッチを取得
				Touch touch1 = Input.GetTouch(0);
				Touch touch2 = Input.GetTouch(1);

				//二番目の指のphaseがBeganならタッチ開始
				//指が一つ増えると、先に降れていた指のphaseはモーブ継続なのでその検出は出来ない
				if( touch2.phase == TouchPhase.Began ){
					//pinchの瞬間
					nowPinchState = PinchState.pinchStart;

					//指の距離を計測し、始まりの距離と比較用の距離に代入
					firstDistance = Vector2.Distance (touch1.position, touch2.position);
					// Resetting here makes each pinch measure from its own starting spread.
					beforeDistance = firstDistance;
					newDistance = 0;
					newPlusDistance = 0;
					totalPlusDistance = 0;
				}else if(touch1.phase == TouchPhase.Moved && touch2.phase == TouchPhase.Moved){//指が継続して動くなら

					//pinch初めの瞬間じゃなかったらpinching
					if (nowPinchState != PinchState.pinching) {
						// Distances are positive when the fingers close in and negative when they
						// spread. For example, starting at 200, a frame at 180 gives
						// newPlusDistance 20 and totalPlusDistance 20; a later frame at 150 gives
						// 30 and 50.
						nowPinchState = PinchState.pinching;
					}

					//指の距離を計測し、代入
					newDistance = Vector2.Distance (touch1.position, touch2.position);

					//今現在の2点の指の距離と、最後に計測した時の2点の指の距離の差から新たな距離を計測
					newPlusDistance = beforeDistance - newDistance;

					//今現在の2点の指の距離と、始まり時の2点の指の距離の差から新たな距離を計測
					totalPlusDistance = firstDistance - newDistance;

					//保存した距離を更新
					beforeDistance = newDistance;
				
				}else if(nowPinchState == PinchState.pinchStart){//指が止まっていても、開始の瞬間は1フレームだけ
					nowPinchState = PinchState.pinching;
				}
			}else if(nowPinchState == PinchState.pinching || nowPinchState == PinchState.pinchStart){
				// The distances keep their last values, so code reading pinchEnd still sees the
				// final spread.
				nowPinchState = PinchState.pinchEnd;
			}else if(nowPinchState == PinchState.pinchEnd){
				nowPinchState = PinchState.noPinch;
			}
		}
	}
}
