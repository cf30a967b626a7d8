/*
 * Acts as a scene-wide lookup: Awake stores this instance as self, finds the object named
 * GetHierarchyObject and takes the EventManager, AudioList and TextFrameManager components from
 * the objects it references.
 */
using UnityEngine;
using shopping;

namespace shopping {
public class GetClass : MonoBehaviour{

    private static GetClass self_;
    /// <summary>
    /// If this is read before any Awake has set the instance, it logs an error and still returns
    /// null.
    /// </summary>
    public static GetClass self{get{ if(self_==null){ Debug.Log("ERROR! GetClass : None self"); }return self_;}}

    //┏━━━━━━━━━━━━━━━━━━━━━━┓
    //┃　プロパティ宣言　　　　　　　　　　　　　┃
    //┗━━━━━━━━━━━━━━━━━━━━━━┛
    public EventManager eventManager{get; private set;}
    public GetHierarchy getHierarchy{get; private set;}
    public AudioList audioList{get; private set;}
    public TextFrameManager textFrameManager{get; private set;}


    private void Awake(){ self_ = this;


        getHierarchy = GameObject.Find("GetHierarchyObject").GetComponent<GetHierarchy>();
        eventManager = getHierarchy.eventManagerObject.GetComponent<EventManager>();
        audioList = getHierarchy.audioListObject.GetComponent<AudioList>();
        textFrameManager= getHierarchy.textFrameManagerObject.GetComponent<TextFrameManager>();

    }


}

}
