/*
 * Moves a UI rect with a touch. A touch-down picks the touch ID and snaps the rect to that touch.
 * Update keeps the rect under the touch until ScreenTouchChecker no longer reports it as dragging.
 */
using UnityEngine;


namespace EventTriggerSupporter{
	public class DragEvent : MonoBehaviour {

		public bool isPlaying;
		public bool isActive = true;
		public RectTransform targetRectT;

		public int touchID;

		public void touchDown (UnityEngine.EventSystems.BaseEventData baseEvent) {

			// isPlaying stops a second touch from taking over a drag already in progress.
			if (isActive && !isPlaying) {

				isPlaying = true;

				touchID = ScreenTouchChecker.getOverlapTouchID(targetRectT);
			
				Vector2 nowPosi = ScreenTouchChecker.getTouchPositionFromID(touchID);
			
				// Only x and y follow the touch; the rect's z is kept.
				targetRectT.position = new Vector3( nowPosi.x, nowPosi.y, targetRectT.position.z);

			}
		}

		public void touchDownWithTouchID (int TouchID) {

			if (isActive && !isPlaying) {
				
				isPlaying = true;
				
				touchID = TouchID;

				Vector2 nowPosi = ScreenTouchChecker.getTouchPositionFromID(touchID);
				
				targetRectT.position = new Vector3( nowPosi.x, nowPosi.y, targetRectT.position.z);
				
			}
		}

		public void stopDragging () {

			isPlaying = false;
		}


		void Update () {

			if (isActive && isPlaying) {

				if (ScreenTouchChecker.isDragging (touchID)) {

					Vector2 targetPosi = ScreenTouchChecker.getTouchPositionFromID (touchID);

					targetRectT.position = new Vector3 (targetPosi.x, targetPosi.y, targetRectT.position.z);


				} else {

					isPlaying = false;
				}

			}

		}
	}
}
