/*
 * Each frame while active, places this object at the target's world position plus a fixed offset.
 */
using UnityEngine;

public class AutoFollow01Script : MonoBehaviour {

	public GameObject targetObject;
	
	public bool isActive = true;
	
	public float addSpace_x;
	public float addSpace_y;
	public float addSpace_z;
	
	Transform selfTransform;
	
	public void play () {
		isActive = true;
		checkTargetObject ();
	}

	public void stop () {
		isActive = false;
	}
	
	/// <summary>
	/// Turns following off when the target is missing or is this object itself; in the self case it
	/// also clears the target.
	/// </summary>
	void checkTargetObject () {
		if (targetObject == null) {
			
			isActive = false;
			Debug.Log("ERROR! AutoSpaceScript : None TargetObject");
			
		} else if (targetObject == this.gameObject) {
			
			targetObject = null;
			isActive = false;
			Debug.Log("ERROR! AutoSpaceScript : TargetObject is self");
		}
	}
	
	void Start () {
		selfTransform = this.gameObject.transform;
		
		checkTargetObject();
		
	}
	
	
	void Update () {
		
		if (isActive) {
			
			Vector3 targetPosi = targetObject.transform.position;
			// Example: a target at (1,2,3) with offsets (0,5,-10) puts this object at (1,7,-7).
			selfTransform.position = new Vector3( targetPosi.x + addSpace_x, targetPosi.y + addSpace_y, targetPosi.z + addSpace_z);
		}
		
	}
}
