/*
 * Spins this object around z without end, using iTween. Start builds the tween settings and starts
 * the chain, and each tween calls nextTurn on this object when it completes. The count steps 0, 1,
 * 2 and back to 0, choosing end angles of 120, 240 and 0 degrees (negative when turning right).
 * One full turn therefore takes oneRotationTime.
 */
using UnityEngine;
using System.Collections;

namespace autoRun{
	public class EndlessRoller : MonoBehaviour {

		Hashtable turnToRightHash_01;
		Hashtable turnToRightHash_02;
		
		Hashtable turnToLeftHash_01;
		Hashtable turnToLeftHash_02;
		
		Hashtable turnEndHash;

		/// <summary>
		/// Which of the three segments runs next; only nextTurn changes it.
		/// </summary>
		int count;

		public float oneRotationTime = 1.0f;

		/// <summary>
		/// Read at the start of each segment, so a change takes effect on the next segment. The
		/// last segment, back to 0, is shared by both directions.
		/// </summary>
		public bool isTurnToRight = true;

		public void nextTurn () {

			if (count == 0) {

				if (isTurnToRight) {
					
					iTween.RotateTo (this.gameObject, turnToRightHash_01);
					
				} else {
					
					iTween.RotateTo (this.gameObject, turnToLeftHash_01);
					
				}

				count = 1;
			} else if (count == 1) {

				if (isTurnToRight) {
					
					iTween.RotateTo (this.gameObject, turnToRightHash_02);
					
				} else {
					
					iTween.RotateTo (this.gameObject, turnToLeftHash_02);
					
				}

				count = 2;

			} else if (count == 2){

				iTween.RotateTo (this.gameObject, turnEndHash);
				
				count = 0;
			}
		}

		void Start () {

			// Example: oneRotationTime 1.0 gives about 0.333 seconds per segment. Splitting the
			// turn into thirds gives each tween an end angle different from where it starts.
			float timeForSegment = oneRotationTime / 3.0f;

			turnToRightHash_01 = iTweenSupporter.timeHashZ(-120, true, timeForSegment, 0, iTween.EaseType.linear);

			// oncomplete together with oncompletetarget makes iTween send nextTurn to this object
			// when the tween ends, which keeps the loop running.
			turnToRightHash_01 ["oncomplete"] = "nextTurn";
			turnToRightHash_01 ["oncompletetarget"] = this.gameObject;


			turnToRightHash_02 = iTweenSupporter.timeHashZ(-240, true, timeForSegment, 0, iTween.EaseType.linear);

			turnToRightHash_02 ["oncomplete"] = "nextTurn";
			turnToRightHash_02 ["oncompletetarget"] = this.gameObject;

			




			turnToLeftHash_01 = iTweenSupporter.timeHashZ(120, true, timeForSegment, 0, iTween.EaseType.linear);

			turnToLeftHash_01 ["oncomplete"] = "nextTurn";
			turnToLeftHash_01 ["oncompletetarget"] = this.gameObject;


			turnToLeftHash_02 = iTweenSupporter.timeHashZ(240, true, timeForSegment, 0, iTween.EaseType.linear);

			turnToLeftHash_02 ["oncomplete"] = "nextTurn";
			turnToLeftHash_02 ["oncompletetarget"] = this.gameObject;
			


			turnEndHash = iTweenSupporter.timeHashZ(0, true, timeForSegment, 0, iTween.EaseType.linear);
			
			turnEndHash ["oncomplete"] = "nextTurn";
			turnEndHash ["oncompletetarget"] = this.gameObject;

			nextTurn ();




		}
	}
}
