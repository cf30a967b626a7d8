/*
 * Acts as a per-scene registry: Awake stores this instance in a static field, finds the
 * GetHierarchy object by name and resolves each manager and build kit component from its
 * GameObject fields, exposing them as properties other scripts cannot set. Other scripts read
 * GetClass.self in their Start, as AdsBonusManager does, which relies on Unity running Awake
 * before Start in a loaded scene. A missing GetHierarchyObject or an unassigned field there makes
 * Awake throw, leaving the remaining properties null.
 */
using UnityEngine;
using UnityEngine.UI;

namespace sales{
    //--所定のオブジェクトを取得し、外部に渡すクラス----

    public class GetClass : MonoBehaviour
    {
        /// <summary>
        /// Each GetClass that wakes overwrites this, so with two instances the last one to run
        /// Awake is returned.
        /// </summary>
        private static GetClass self_ ;
        public EventManager eventManager{get;private set;}
        public GetHierarchy getHierarchy{get;private set;}
        public AudioList audioList{get;private set;}
        /// <summary>
        /// Only logs when no instance exists and still returns null, so callers fail at their own
        /// use of the result.
        /// </summary>
        public static GetClass self{
            get{
                if(self_ == null)   Debug.Log("ERROR! GetClass : None self");
                return self_;
            }
        }
        public TextFrameManager textFrameManager{get;private set;}
        public ResultWindowManager resultWindowManager{get;private set;}
        public FieldDragPlayer fieldDragPlayer{get;private set;}
        public FoodListManager foodListManager{get;private set;}
        public StoreData storeData{get;private set;}
        public StoreRouteMaker storeRouteMaker{get;private set;}
        public TableSetManager tableSetManager{get;private set;}
        public FoodRailManager foodRailManager{get;private set;}
        public VisitorManager visitorManager{get;private set;}
        public AdsBonusManager adsBonusManager{get;private set;}
        public BingoManager bingoManager{get;private set;}

        public buildStore.HallKit hallKit{get;private set;}
        public buildStore.WallKit wallKit{get;private set;}
        public buildStore.FloorKit floorKit{get;private set;}
        public buildStore.RailKit railKit{get;private set;}
        public buildStore.DecoKit decoKit{get;private set;}
        public buildStore.CharaKit charaKit{get;private set;}


        //--スクリプトが有効になっているなら常に呼ばれる
        void Awake(){
            // Set before the lookups so self is already available even if a later lookup throws.
            self_ = this;

            //--所属オブジェクトの取得
            getHierarchy = GameObject.Find( "GetHierarchyObject" ).GetComponent<GetHierarchy>();

            //--Componentの取得
            eventManager = getHierarchy.eventManagerObject.GetComponent<EventManager>();
            // GetComponent returns null when the object lacks that component; nothing is checked
            // here, so such a null surfaces only where the property is used.
            audioList = getHierarchy.audioListObject.GetComponent<AudioList>();
            textFrameManager = getHierarchy.textFrameManagerObject.GetComponent<TextFrameManager>();
            resultWindowManager = getHierarchy.resultWindowManagerObject.GetComponent<ResultWindowManager>();
            fieldDragPlayer = getHierarchy.fieldDragPlayerObject.GetComponent<FieldDragPlayer>();
            foodListManager = getHierarchy.foodListManagerObject.GetComponent<FoodListManager>();
            storeData = getHierarchy.storeDataObject.GetComponent<StoreData>();
            storeRouteMaker = getHierarchy.storeRouteMakerObject.GetComponent<StoreRouteMaker>();
            tableSetManager = getHierarchy.tableSetManagerObject.GetComponent<TableSetManager>();
            foodRailManager = getHierarchy.foodRailManagerObject.GetComponent<FoodRailManager>();
                visitorManager = getHierarchy.visitorManagerObject.GetComponent<VisitorManager>();
                adsBonusManager = getHierarchy.adsBonusManagerObject.GetComponent<AdsBonusManager>();
                bingoManager = getHierarchy.bingoManagerObject.GetComponent<BingoManager>();

            // The build kits come from the buildStore namespace but are resolved the same way, one
            // component per assigned object.
            hallKit = getHierarchy.hallKitObject.GetComponent<buildStore.HallKit>();
            wallKit = getHierarchy.wallKitObject.GetComponent<buildStore.WallKit>();
            floorKit = getHierarchy.floorKitObject.GetComponent<buildStore.FloorKit>();
            railKit = getHierarchy.railKitObject.GetComponent<buildStore.RailKit>();
            decoKit = getHierarchy.decoKitObject.GetComponent<buildStore.DecoKit>();
            charaKit = getHierarchy.charaKitObject.GetComponent<buildStore.CharaKit>();
        }
    }
}
