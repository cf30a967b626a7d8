/*
 * Lets the inspector wire listeners that receive this component's GameObject whenever runCode is
 * called.
 */
using UnityEngine;

namespace EventTriggerSupporter{
	public class PointerDownEvent : MonoBehaviour {

		[System.Serializable]
		public class SetRunCode : UnityEngine.Events.UnityEvent<GameObject>{
			
		}
		
		public SetRunCode src = new SetRunCode();
		
		
		public void runCode () {
			src.Invoke(gameObject);
		}
	}
}
