/*
 * Inspector-assigned scene object references. GetClass finds this component by object name and
 * calls GetComponent on these fields to reach each manager, so each field must point to an object
 * carrying the matching component.
 */
using UnityEngine;

namespace goingOut {
    public class GetHierarchy : MonoBehaviour {

        public GameObject mainCamera = default;
        public GameObject mainPanel = default;

        public GameObject eventManagerObject = default;
        public GameObject getClassObject = default;
        public GameObject audioListObject = default;

        public GameObject textFrameManagerObject = default;
        public GameObject loadingScreenPlayerObject = default;

        public GameObject subAreaManagerObject = default;
        public GameObject heartAreaManagerObject = default;
        public GameObject firstMenuManagerObject = default;
        public GameObject rankingManagerObject = default;
        public GameObject goOutManagerObject = default;
        public GameObject invitationManagerObject = default;
        public GameObject messageBoxManagerObject = default;
        public GameObject friendListManagerObject = default;
        public GameObject blockListManagerObject = default;
        public GameObject visitListManagerObject = default;
        public GameObject myProfileManagerObject = default;
    }

}
