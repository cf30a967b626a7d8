/*
 * Keeps three static flags, one per ActiveType, that record whether touch input is allowed for
 * that area, and pairs flag changes with GameObject.SetActive calls on one object or a list. The
 * delayed variants go from a static entry point through the single instance stored in self to an
 * instance method that starts a coroutine. That coroutine waits delay seconds and then does the
 * same work as the immediate version. Awake must have run on one instance before any delayed call,
 * because those calls dereference self.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class ActiveManager : MonoBehaviour {

	/// <summary>
	/// Holds the first instance to wake. The delayed coroutines run on it, so they stop if that
	/// component is destroyed or its GameObject is deactivated.
	/// </summary>
	static ActiveManager self = null;

	//なんのオブジェクトのActiveをいじるか
	public enum ActiveType{
		MainPanel,
		TextFrame,
		_3dArea
	}

	//それぞれのタイプのActiveが許可を受けたかの変数
	public static bool isTouchActive_MainPanel = false;
	public static bool isTouchActive_TextFrame = false;
	public static bool isTouchActive_3dArea = false;

	//
	//                                ActiveContorol
	//

	//全てのタイプのActiveTouch状態をまとめて変化
	public static void changeAllActiveState(bool isActive){
		// Changes only the flags. No GameObject is activated or deactivated here.
		isTouchActive_MainPanel = isActive;
		isTouchActive_TextFrame = isActive;
		isTouchActive_3dArea = isActive;
	}

	//完全にオブジェクトのActive状態を変化
	public static void changeActiveStateWithAnyObject(ActiveType targetType, bool isActive, GameObject anyObject, bool isActiveOfObj){
		//判断されたタイプのActiveTouch状態を変化
		if (targetType == ActiveType.MainPanel) {
			// The touch flag and the object's active state are set independently, so a caller can,
			// for example, block MainPanel touches (isActive false) while leaving the object shown
			// (isActiveOfObj true).
			isTouchActive_MainPanel = isActive;
		} else if (targetType == ActiveType.TextFrame) {
			isTouchActive_TextFrame = isActive;
		} else if (targetType == ActiveType._3dArea) {
			isTouchActive_3dArea = isActive;
		}

		//完全にオブジェクトのオブジェクトのActiveを変化
		anyObject.SetActive (isActiveOfObj);
	}
	/// <summary>
	/// Works like the single-object version but applies isActiveOfObj to each list entry in order.
	/// An empty list only changes the flag, and a null or destroyed entry throws partway, leaving
	/// the earlier entries already changed.
	/// </summary>
	public static void changeActiveStateWithAnyObject(ActiveType targetType, bool isActive, List<GameObject> objectsList, bool isActiveOfObj){
		//判断されたタイプのActiveTouch状態を変化
		if (targetType == ActiveType.MainPanel) {
			isTouchActive_MainPanel = isActive;
		} else if (targetType == ActiveType.TextFrame) {
			isTouchActive_TextFrame = isActive;
		} else if (targetType == ActiveType._3dArea) {
			isTouchActive_3dArea = isActive;
		}

		//完全にオブジェクトのオブジェクトのActiveを変化
		for (int i = 0; i < objectsList.Count; i++) {
			GameObject indexObject = objectsList [i];
			indexObject.SetActive (isActiveOfObj);
		}
	}

	//遅らせて完全動作停止を実行
	public static void changeActiveStateWithAnyObject(ActiveType targetType, bool isActive, GameObject anyObject, bool isActiveOfObj, float delay){
		//Staticから参照出来るPrivateメソッドを通して、コルーチンを展開する
		self.changeActiveStateWithAnyObject_ForPrivate (targetType, isActive, anyObject, isActiveOfObj, delay);
	}
	/// <summary>
	/// Needed because StartCoroutine is an instance method; the static overload reaches it through
	/// self.
	/// </summary>
	public void changeActiveStateWithAnyObject_ForPrivate(ActiveType targetType, bool isActive, GameObject anyObject, bool isActiveOfObj, float delay){
		StartCoroutine (changeActiveStateWithAnyObject_IE(targetType, isActive, anyObject, isActiveOfObj, delay));
	}
	/// <summary>
	/// WaitForSeconds counts scaled game time, so Time.timeScale stretches the delay. The flag
	/// keeps its old value until the wait ends, and then the immediate overload changes the flag
	/// and the object together.
	/// </summary>
	IEnumerator changeActiveStateWithAnyObject_IE(ActiveType targetType, bool isActive, GameObject anyObject, bool isActiveOfObj, float delay){
		//指定された時間待機
		yield return new WaitForSeconds (delay);

		//メソッドを実行
		changeActiveStateWithAnyObject (targetType, isActive, anyObject, isActiveOfObj);
	}
	public static void changeActiveStateWithAnyObject(ActiveType targetType, bool isActive, List<GameObject> objectsList, bool isActiveOfObj, float delay){
		//Staticから参照出来るPrivateメソッドを通して、コルーチンを展開する
		self.changeActiveStateWithAnyObject_ForPrivate (targetType, isActive, objectsList, isActiveOfObj, delay);
	}
	public void changeActiveStateWithAnyObject_ForPrivate(ActiveType targetType, bool isActive, List<GameObject> objectsList, bool isActiveOfObj, float delay){
		StartCoroutine (changeActiveStateWithAnyObject_IE(targetType, isActive, objectsList, isActiveOfObj, delay));
	}
	/// <summary>
	/// The list is read only after the wait, so entries added or removed in the meantime are
	/// reflected in what gets switched.
	/// </summary>
	IEnumerator changeActiveStateWithAnyObject_IE(ActiveType targetType, bool isActive, List<GameObject> objectsList, bool isActiveOfObj, float delay){
		//指定された時間待機
		yield return new WaitForSeconds (delay);

		//メソッドを実行
		changeActiveStateWithAnyObject (targetType, isActive, objectsList, isActiveOfObj);
	}



	
	/// <summary>
	/// Changes only the object's active state after the delay. None of the touch flags is touched.
	/// </summary>
	public static void changeActiveOnlyAnyObject(GameObject anyObject, bool isActive, float delay){
		//Staticから参照出来るPrivateメソッドを通して、コルーチンを展開する
		self.changeActiveOnlyAnyObject_ForPrivate (anyObject, isActive, delay);
	}
	public void changeActiveOnlyAnyObject_ForPrivate(GameObject anyObject, bool isActive, float delay){
		StartCoroutine (changeActiveOnlyAnyObject_IE(anyObject, isActive, delay));
	}
	IEnumerator changeActiveOnlyAnyObject_IE(GameObject anyObject, bool isActive, float delay){
		//指定された時間待機
		yield return new WaitForSeconds (delay);

		//メソッドを実行
		anyObject.SetActive (isActive);
	}

	public static void changeActiveOnlyAnyObject(List<GameObject> anyObjectList, bool isActive, float delay){
		//Staticから参照出来るPrivateメソッドを通して、コルーチンを展開する
		self.changeActiveOnlyAnyObject_ForPrivate (anyObjectList, isActive, delay);
	}
	public void changeActiveOnlyAnyObject_ForPrivate(List<GameObject> anyObjectList, bool isActive, float delay){
		StartCoroutine (changeActiveOnlyAnyObject_IE(anyObjectList, isActive, delay));
	}
	IEnumerator changeActiveOnlyAnyObject_IE(List<GameObject> anyObjectList, bool isActive, float delay){
		//指定された時間待機
		yield return new WaitForSeconds (delay);

		//メソッドを実行
		for (int i = 0; i < anyObjectList.Count; i++) {
			GameObject indexObject = anyObjectList [i];
			indexObject.SetActive (isActive);
		}
	}

	/// <summary>
	/// Keeps the first instance as self. Any later one removes only this component and leaves its
	/// GameObject alive.
	/// </summary>
	void Awake(){
		if (self == null) {
			self = this;
		} else {
			Destroy(this);
			return;
		}
	}
}
