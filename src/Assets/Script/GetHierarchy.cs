/*
 * Inspector-filled holder of scene GameObject references. GetClass reads the *Object fields to
 * fetch manager components, and EventManager toggles the panel and pack fields to switch menus.
 */
using UnityEngine;
using UnityEngine.UI;

namespace norvanix {
    public class GetHierarchy : MonoBehaviour {
        public GameObject mainCamera;

        public GameObject eventManagerObject;
        public GameObject getClassObject;
        public GameObject audioListObject;
        public GameObject subAreaManagerObject;
        public GameObject textFrameManagerObject;
        public GameObject loadingScreenPlayerObject;
        public GameObject partsListManagerObject;
        public GameObject otherListManagerObject;
    
        public GameObject backImagePanelForBuy;
        public GameObject backImagePanelForMenu;

        public GameObject firstMenuPack;
        public GameObject chooseTypeMenuPack;

        public GameObject otherListPack;
    }
}
