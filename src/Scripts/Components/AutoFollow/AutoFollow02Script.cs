/*
 * Keeps this object on the line from the look-at object through the target, a fixed distance
 * beyond the target. The position is recomputed only on frames where the target has moved.
 */
using UnityEngine;

public class AutoFollow02Script : MonoBehaviour {

	public GameObject lookAtObject;
	public GameObject targetObject;
	
	public bool isActive = true;
	
	public float addSpacePx;
	
	Transform selfTransform;
	
	Vector3 beforeTargetPosition;
	
	
	public void play () {
		isActive = true;
		checkTargetObject ();
	}
	
	public void stop () {
		isActive = false;
	}
	
	
	void checkTargetObject () {
		
		// Falls back to the main camera when no look-at object is set or it is this object.
		if (lookAtObject == null || lookAtObject == this.gameObject) {
			lookAtObject = Camera.main.gameObject;
		}
		
		if (targetObject == null) {
			
			isActive = false;
			Debug.Log("ERROR! AutoSpaceScript : None TargetObject");
			
		} else if (targetObject == this.gameObject) {
			
			targetObject = null;
			isActive = false;
			Debug.Log("ERROR! AutoSpaceScript : TargetObject is self");
			
		} else if (lookAtObject == targetObject) {
			
			targetObject = null;
			isActive = false;
			Debug.Log("ERROR! AutoSpaceScript : TargetObject is the same");
			
		} else {
			
			// Because the current position is stored here, Update does nothing until the target
			// first moves, so this object is not placed before then.
			beforeTargetPosition = targetObject.transform.position;
		}
	}
	
	
	
	
	void Start () {
		
		selfTransform = this.gameObject.transform;
		
		checkTargetObject();
		
	}
	
	
	void Update () {
		
		if (isActive && 
		    beforeTargetPosition != targetObject.transform.position) {
			
			// A negative maximum distance makes MoveTowards move away from the look-at object.
			// Example: target at the origin, camera at (0,0,-10) and addSpacePx 2 give (0,0,2).
			selfTransform.position = Vector3.MoveTowards (targetObject.transform.position, lookAtObject.transform.position, -addSpacePx);
			
			beforeTargetPosition = targetObject.transform.position;
		}
		
	}
}
