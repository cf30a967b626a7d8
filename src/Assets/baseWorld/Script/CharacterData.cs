/*
 * Holds per-character state. A visitor setup caches the character's animator and mesh, and a
 * static helper turns a grid step into a facing angle.
 */
using UnityEngine;
using System.Collections;

public class CharacterData : MonoBehaviour {
	public enum VisitorState { WaitingAtHoor, WaitingAtChair }
	public enum PlayMode { Visitor }

	public string id;
	public Animator animator;
	//フェードさせるメッシュ（Rendererの付いた子）
	public GameObject meshObject;

	//お客用
	public VisitorState nowVisitorState;
	public int targetIndexOfTableDataList;
	public int nextIndexOfRouteList;
	public int delayCount;

	//非アクティブのまま呼ばれるので、非アクティブの子からも探す
	public void setUp (PlayMode mode) {
		if (mode == PlayMode.Visitor) {
			id = System.Guid.NewGuid ().ToString ();
			// GetComponentsInChildren includes the object itself, and [0] throws if no Animator or
			// Renderer is found.
			animator = gameObject.GetComponentsInChildren<Animator> (true) [0];
			meshObject = gameObject.GetComponentsInChildren<Renderer> (true) [0].gameObject;
		}
	}

	//次のマスへの向き（0:+x 90:-z 180:-x 270:+z）
	public static int getNextAngle (StoreRouteMaker.Point nowPoint, StoreRouteMaker.Point nextPoint) {
		// Checks run in the order +x, -z, -x, +z, and the first match wins. Example: from (2,3) to
		// (2,2) gives 90; two equal points give 0.
		int angle = 0;
		if (nextPoint.x > nowPoint.x) {
			angle = 0;
		} else if (nextPoint.z < nowPoint.z) {
			angle = 90;
		} else if (nextPoint.x < nowPoint.x) {
			angle = 180;
		} else if (nextPoint.z > nowPoint.z) {
			angle = 270;
		}
		return angle;
	}
}
