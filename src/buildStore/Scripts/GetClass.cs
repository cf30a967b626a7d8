/*
 * Acts as the scene's service locator. In Awake it registers itself as the static self and
 * resolves the shared store-editor components once, by finding GetHierarchyObject and calling
 * GetComponent on the GameObjects it references. Other scripts then read those components through
 * GetClass.self instead of searching the scene. Each property has a private setter, so only Awake
 * assigns them.
 */
using UnityEngine;

namespace buildStore
{
	public class GetClass : MonoBehaviour
	{
		private static GetClass self_;


		//Get GameObjects
		public EventManager eventManager{ get; private set; }
		public GetHierarchy getHierarchy{get;private set;}

		//Get AudioList
		public AudioList audioList{get;private set;}

		/// <summary>
		/// Logs an error when no instance has registered yet but still returns null, so a caller
		/// reading it before this Awake gets a null reference.
		/// </summary>
		public static GetClass self
		{ 
			get 
			{ 
				if(self_ == null)
				{
					Debug.Log("ERROR! GetClass : None self");
				}
				return self_;
			}
		}
		public StoreData storeData{get;private set;}
		public MenuManager menuManager{get;private set;}
		public TextFrameManager textFrameManager {get;private set;}
		public TouchingTimeCounter touchingTimeCounter{get;private set;}
		public FieldDragPlayer fieldDragPlayer{get;private set;}
		public RailOrderMaker railOrderMaker{get;private set;}
		public StoreRouteMaker storeRouteMaker{get;private set;}
		public TableSetManager tableSetManager{get;private set;}
		public HallKit hallKit{get;private set;}
		public WallKit wallKit{get;private set;}
		public FloorKit floorKit{get;private set;}
		public RailKit railKit{get;private set;}
		public DecoKit decoKit{get;private set;}
		public CharaKit charaKit {get;private set;}






		/// <summary>
		/// self_ is set first. Other components read self from Start or later, because the Awake
		/// order between scripts is not fixed unless set in the project.
		/// </summary>
		void Awake () 
		{
			self_ = this;

			// GameObject.Find matches by name and only sees active objects. If GetHierarchyObject
			// is renamed or disabled, getHierarchy is null and the next line throws.
			getHierarchy = GameObject.Find("GetHierarchyObject").GetComponent<GetHierarchy>();

			eventManager = getHierarchy.eventManagerObject.GetComponent<EventManager>();
			audioList = getHierarchy.audioListObject.GetComponent<AudioList>();
			storeData = getHierarchy.storeDataObject.GetComponent<StoreData>();
			menuManager = getHierarchy.menuManagerObject.GetComponent<MenuManager>();
			textFrameManager = getHierarchy.textFrameManagerObject.GetComponent<TextFrameManager>();
			touchingTimeCounter = getHierarchy.touchingTimeCounterObject.GetComponent<TouchingTimeCounter>();
			// fieldDragPlayer is taken from the event manager's GameObject, not from an object of
			// its own.
			fieldDragPlayer = getHierarchy.eventManagerObject.GetComponent<FieldDragPlayer>();
			railOrderMaker = getHierarchy.railOrderMakerObject.GetComponent<RailOrderMaker>();
			storeRouteMaker = getHierarchy.storeRouteMakerObject.GetComponent<StoreRouteMaker>();
			tableSetManager = getHierarchy.tableSetManagerObject.GetComponent<TableSetManager>();
			hallKit = getHierarchy.hallKitObject.GetComponent<HallKit>();
			wallKit = getHierarchy.wallKitObject.GetComponent<WallKit>();
			floorKit = getHierarchy.floorKitObject.GetComponent<FloorKit>();
			railKit = getHierarchy.railKitObject.GetComponent<RailKit>();
			decoKit = getHierarchy.decoKitObject.GetComponent<DecoKit>();
			charaKit = getHierarchy.charaKitObject.GetComponent<CharaKit>();

		}


	}
}
