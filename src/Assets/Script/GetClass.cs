/*
 * Scene-wide service locator. In Awake it stores itself in a static slot, finds the GameObject
 * named GetHierarchyObject, and pulls each manager component off the GameObjects that GetHierarchy
 * references. Other scripts then reach every manager through GetClass.self, with read-only
 * properties whose setters are private.
 */
using UnityEngine;
using UnityEngine.UI;

namespace norvanix {
    public class GetClass : MonoBehaviour {
        private static GetClass self_;

        public EventManager eventManager { get; private set; }
        public GetHierarchy getHierarchy { get; private set; }
        public AudioList audioList { get; private set; }

        /// <summary>
        /// Logs an error when Awake has not run yet, but still returns null, so callers fail at
        /// their own dereference.
        /// </summary>
        public static GetClass self {
            get {
                if ( self_ == null ) {
                    Debug.Log("ERROR! GetClass : None self");
                }
                return self_;
            }
        }

        public SubAreaManager subAreaManager { get; private set; }
        public TextFrameManager textFrameManager { get; private set; }
        public LoadingScreenPlayer loadingScreenPlayer { get; private set; }

        public PartsListManager partsListManager { get; private set; }
        public OtherListManager otherListManager { get; private set; }

        /// <summary>
        /// Each Awake overwrites the static, so with two instances the last one to wake is the one
        /// returned.
        /// </summary>
        private void Awake() {
            self_ = this;

            // GameObject.Find looks up by exact name and returns null if no active object matches.
            getHierarchy = GameObject.Find("GetHierarchyObject").GetComponent<GetHierarchy>();
            eventManager = getHierarchy.eventManagerObject.GetComponent<EventManager>();
            audioList = getHierarchy.audioListObject.GetComponent<AudioList>();
            subAreaManager = getHierarchy.subAreaManagerObject.GetComponent<SubAreaManager>();
            textFrameManager = getHierarchy.textFrameManagerObject.GetComponent<TextFrameManager>();
            loadingScreenPlayer = getHierarchy.loadingScreenPlayerObject.GetComponent<LoadingScreenPlayer>();
            partsListManager = getHierarchy.partsListManagerObject.GetComponent<PartsListManager>();
            otherListManager = getHierarchy.otherListManagerObject.GetComponent<OtherListManager>();
        }
    }
}
