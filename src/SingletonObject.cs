/*
 * Keeps the first GameObject carrying this component alive across scene loads, giving it to
 * Audio2dPlayerKit before init; later copies destroy themselves.
 */
using UnityEngine;

namespace autoRun {
	public class SingletonObject : MonoBehaviour {
		/// <summary>
		/// このオブジェクトを参照する用のインスタンス
		/// </summary>
		private static GameObject selfObject;
		
		public static GameObject getSingletonObject {
			get {
				return selfObject;
			}
		}
		
		void Awake() {
			//StaticInstanceを取得
			if(selfObject == null) {
				selfObject = gameObject;
				
				//破棄しない
				DontDestroyOnLoad(gameObject);
				
				//Audio2dPlayerKitで必要な処理を実行
				Audio2dPlayerKit.attachObject = gameObject;
				Audio2dPlayerKit.init();
			} 
			//既に自分以外のインスタンスが存在する場合
			else if(selfObject != gameObject) {
				// Another instance on the same object skips this branch, leaving it intact.
				Destroy(gameObject);
				Destroy(this);
			}
		}
	}
}
