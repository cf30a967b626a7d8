/*
 * Scene-wide registry for the main menu: Awake stores this instance in a static field and looks up
 * each manager component once, so other scripts reach one another through GetClass.self instead of
 * searching the scene. Lookups go through the GetHierarchy component on the object named
 * GetHierarchyObject, whose Inspector references point at the objects holding each manager.
 * Callers should read self from Start or later, after this Awake has run.
 */
using UnityEngine;

namespace mainmenu {//Change Point
public class GetClass : MonoBehaviour {

    //-----------------------------------
    // Other publics
    //-----------------------------------
    static public GetClass self {
        // A null instance is only logged, not thrown; the caller still gets null and fails on its
        // first member access.
        get {
            if ( self_ == null ) Debug.Log ("ERROR! GetClass : None self");
            return self_;
        }
    }

    public EventManager eventManager { get; private set; }
    public GetHierarchy getHierarchy { get; private set; }
    public AudioList audioList { get; private set; }
    public SubAreaManager subAreaManager { get; private set; }
    public TextFrameManager textFrameManager { get; private set; }
    public OtherMenuManager otherMenuManager { get; private set; }
    public LoadingScreenPlayer loadingScreenPlayer { get; private set; }
    public LoginBonusManager loginBonusManager { get; private set; }

    //-----------------------------------
    // Private
    //-----------------------------------
    static private GetClass self_;

    //-----------------------------------
    // Private SerializeField
    //-----------------------------------
    [SerializeField] private MediumAdsDisplayer mediumAdsDisplayer_;

    //-----------------------------------
    // Public readonly
    //-----------------------------------
    public MediumAdsDisplayer mediumAdsDisplayer { get { return mediumAdsDisplayer_; } }

    //-----------------------------------
    // MonoBehaviour Methods
    //-----------------------------------
    void Awake () {
        self_ = this;

        // GameObject.Find returns null when no active object has this name; the GetComponent call
        // then throws, leaving every later reference unset.
        getHierarchy = GameObject.Find ( "GetHierarchyObject" ).GetComponent<GetHierarchy>();
        eventManager = getHierarchy.eventManagerObject.GetComponent<EventManager>();
        audioList = getHierarchy.audioListObject.GetComponent<AudioList>();
        subAreaManager = getHierarchy.subAreaManagerObject.GetComponent<SubAreaManager>();
        textFrameManager = getHierarchy.textFrameManagerObject.GetComponent<TextFrameManager>();
        otherMenuManager = getHierarchy.otherMenuManagerObject.GetComponent<OtherMenuManager>();
        loadingScreenPlayer = getHierarchy.loadingScreenPlayerObject.GetComponent<LoadingScreenPlayer>();
        loginBonusManager = getHierarchy.loginBonusManagerObject.GetComponent<LoginBonusManager>();
    }

}
}//Change Point
