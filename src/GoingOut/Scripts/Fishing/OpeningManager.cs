/*
 * Start records the camera's position, angles and orthographic size and the first character's
 * position. startTheReplay puts them back, turns the wait animation on and zeroes the catch gauge.
 * startTheReplay needs Start to have run first.
 */
using UnityEngine;

namespace fishing {
	public class OpeningManager : MonoBehaviour {
		GetClass getClass;

		public enum JackiesAnimation { Wait }

		//竿を投げる前のジャッキー
		public GameObject jackieObj_1nd;

		Vector3 firstPosiOfCamera;
		Vector3 firstAngleOfCamera;
		float firstSizeOfCamera;
		Vector3 firstPosiOfJackie;

		//アニメーターの "Is〇〇" を切り替える
		public void changeAnimationStateOfJackie(JackiesAnimation type, bool isOn) {
			// The parameter name is "Is" plus the enum name, so Wait sets "IsWait".
			jackieObj_1nd.GetComponent<Animator>().SetBool("Is" + type.ToString(), isOn);
		}

		//もう一回：カメラとジャッキーを最初の位置に戻す
		public void startTheReplay() {
			GameObject mainCamera = getClass.getHierarchy.mainCamera;
			mainCamera.transform.position = firstPosiOfCamera;
			mainCamera.transform.eulerAngles = firstAngleOfCamera;
			mainCamera.GetComponent<Camera>().orthographicSize = firstSizeOfCamera;

			jackieObj_1nd.transform.position = firstPosiOfJackie;
			changeAnimationStateOfJackie(JackiesAnimation.Wait, true);

			// Zeroing the gauge clears the catch chance left from the last attempt.
			getClass.gameManager.gotGaugePoint = 0;
		}

		void Start() {
			getClass = GetClass.self;

			GameObject mainCamera = getClass.getHierarchy.mainCamera;
			firstPosiOfCamera = mainCamera.transform.position;
			firstAngleOfCamera = mainCamera.transform.eulerAngles;
			firstSizeOfCamera = mainCamera.GetComponent<Camera>().orthographicSize;
			firstPosiOfJackie = jackieObj_1nd.transform.position;
		}
	}
}
