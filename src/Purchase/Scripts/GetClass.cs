/*
 * Holds the scene's managers as inspector-assigned references and exposes them through read-only
 * properties. It publishes itself as a static instance in Awake. The other managers fetch
 * GetClass.self in their Start, which depends on this Awake having run first.
 */
using UnityEngine;

namespace purchase
{
    public class GetClass : MonoBehaviour
    {
        // SerializeField
        [SerializeField] EventManager eventManager_;
        [SerializeField] GetHierarchy getHierarchy_;
        [SerializeField] AudioList audioList_;
        [SerializeField] TextWindowManager textWindowManager_;
        [SerializeField] SubAreaManager subAreaManager_;
        [SerializeField] MainMenuManager mainMenuManager_;
        [SerializeField] AdsBonusManager adsBonusManager_;


        // self
        static GetClass self_;

        // properties
        public EventManager eventManager
        {
            get { return eventManager_; }
        }

        public GetHierarchy getHierarchy
        {
            get { return getHierarchy_; }
        }

        public AudioList audioList
        {
            get { return audioList_; }
        }

        public static GetClass self
        {
            get
            {
                // A missing instance is only logged; the null is still returned, so callers fail
                // on first use of it.
                if (self_ == null)
                {
                    Debug.Log("ERROR! GetClass : None self");
                }
                return self_;
            }
        }

        public TextWindowManager textWindowManager
        {
            get { return textWindowManager_; }
        }

        public SubAreaManager subAreaManager
        {
            get { return subAreaManager_; }
        }

        public MainMenuManager mainMenuManager
        {
            get { return mainMenuManager_; }
        }

        public AdsBonusManager adsBonusManager
        {
            get { return adsBonusManager_; }
        }


        void Awake()
        {
            // Each Awake overwrites the static reference, so with more than one GetClass the last
            // to wake wins.
            self_ = this;
        }
    }
}
