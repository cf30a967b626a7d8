/*
 * Logs a message when a dragged object is dropped on this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace EventTriggerSupporter{
	public class DropEvent : MonoBehaviour {


		void OnDrop (GameObject drag) {

			Debug.Log ("called");
		}
	}

}
