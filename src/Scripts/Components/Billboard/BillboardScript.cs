/*
 * Turns this object each frame to face a target, the main camera by default. It can lock one axis
 * and add a fixed flip afterwards.
 */
using UnityEngine;

public class BillboardScript : MonoBehaviour {

	public GameObject targetObject;

	public bool isActive = true;

	public bool isNotChangeRotation_X;
	public bool isNotChangeRotation_Y;

	public bool isReverse_h;
	public bool isReverse_w;

	Transform selfTransform;


	void Start () {

		if (targetObject == null) {

			targetObject = Camera.main.gameObject;
		}

		selfTransform = this.gameObject.transform;
	
	}


	void Update () {
	
		if (isActive) {

			// Moving the look point onto this object's own x (or y, below) limits the turn to one
			// axis. The x lock wins if both flags are set.
			if (isNotChangeRotation_X) {


				Vector3 targetPosi = targetObject.transform.position;
				targetPosi.x = selfTransform.position.x;
				selfTransform.LookAt (targetPosi);


			
			} else if (isNotChangeRotation_Y) {

				
				Vector3 targetPosi = targetObject.transform.position;
				targetPosi.y = selfTransform.position.y;
				selfTransform.LookAt (targetPosi);
				
				
				
			} else {

				selfTransform.LookAt (targetObject.transform.position);

			}

			// Added after LookAt on every frame as world euler offsets; isReverse_h wins over
			// isReverse_w.
			if (isReverse_h) {
				selfTransform.eulerAnglePlus_x(180);
			} else if(isReverse_w){

			
				selfTransform.eulerAnglePlus_x(90);

				selfTransform.eulerAnglePlus_y(180);
			}
		}
	
	}
}
