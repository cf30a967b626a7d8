/*
 * Holds Inspector-assigned references to the scene's GameObjects so other scripts can reach them
 * without searching by name; GetClass reads the manager and kit fields to resolve their
 * components.
 */
using UnityEngine;

namespace sales{
    //--各オブジェクトを持つクラス----
    public class GetHierarchy : MonoBehaviour
    {
        public GameObject mainCamera ;
        /// <summary>
        /// Each manager object must carry the matching component, since GetClass.Awake calls
        /// GetComponent on it and stores whatever it gets.
        /// </summary>
        public GameObject eventManagerObject ;
        public GameObject getClassObject ;
        public GameObject audioListObject ;
        public GameObject textFrameManagerObject ;
        public GameObject resultWindowManagerObject;
        public GameObject fieldDragPlayerObject;
        public GameObject foodListManagerObject;
        public GameObject storeDataObject;
        public GameObject storeRouteMakerObject;
        public GameObject tableSetManagerObject;
        public GameObject foodRailManagerObject;
        public GameObject visitorManagerObject;
        public GameObject adsBonusManagerObject;
        public GameObject bingoManagerObject;

        /// <summary>
        /// Same rule for the kit objects: each needs its buildStore component.
        /// </summary>
        public GameObject hallKitObject;
        public GameObject wallKitObject;
        public GameObject floorKitObject;
        public GameObject railKitObject;
        public GameObject decoKitObject;
        public GameObject charaKitObject;

        /// <summary>
        /// GetClass resolves no components from these; they are held only as GameObjects.
        /// </summary>
        public GameObject mainCameraParentObject;
        public GameObject storeObjectPack;
        public GameObject subAreaFrame;
        public GameObject sa_TimeText;
        public GameObject sa_VisitorText;
        public GameObject sa_GoldMedalText;
        public GameObject scalingPanel;
        public GameObject sushiBtn;
        public GameObject stopBtn;
        public GameObject putAwayEffectPack;
        public GameObject putAwayGauge;
        public GameObject foodListPack;
        public GameObject titleImageOfOpen;
        public GameObject titleImageOfSuccess;
        public GameObject titleImageOfFailure;
        public GameObject stopMenuPack;




    }
}
