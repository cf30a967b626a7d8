/*
 * Gathers the scene's manager and kit components into one object and exposes it through the static
 * self property. Awake stores the instance and resolves each component from the GameObject
 * references held by GetHierarchy, which is itself found by the object name "GetHierarchyObject".
 * Other scripts read GetClass.self in their Start, which relies on Unity running this Awake before
 * those Start calls.
 */
using UnityEngine;

namespace otherShop
{
	/// <summary>
	/// Get class.
	/// 
	/// GetClassは各メソッドで使われるコンポーネントを一括でＧｅｔして分かりやすく記述したもので、ＴＯＰでget済みでＳＥＬＦされている予定。
	/// ※prehabからインスタンスされるものとは（出てきている間に）ＳＥＬＦはできません
	/// クラスでstatic変数selfに上書きし、判断できるように仕掛けたものを基本とする。VISIBILITYのHierarchyのに記録されることはない
	/// </summary>
	public class GetClass : MonoBehaviour {

		/// <summary>
		/// Set only in Awake; a later Awake on another GetClass would overwrite it.
		/// </summary>
		private static GetClass self_;
		//Script

		public EventManager eventManager{ get; private set;}
		public GetHierarchy getHierarchy{ get; private set;}
		public AudioList audioList{ get; private set;}
		/// <summary>
		/// Logs an error when Awake has not run yet, but still returns the null value to the
		/// caller.
		/// </summary>
		public static GetClass self {
			get {
				if (self_ == null) {
					Debug.Log ("ERROR! GetClass : None self");
				}
				return self_;
			}
		}
		public TextFrameManager textFrameManager { get; private set; }
		public LoadingScreenPlayer loadingScreenPlayer { get; private set; }
		public FieldDragPlayer fieldDragPlayer { get; private set; }
		public StoreData storeData { get; private set; }
		public StoreRouteMaker storeRouteMaker { get; private set; }
		public TableSetManager tableSetManager { get; private set; }
		public FoodRailManager foodRailManager { get; private set; }
		public MenuManager menuManager { get; private set; }
		public AdsBonusManager adsBonusManager { get; private set; }

		public buildStore.HallKit hallKit { get; private set; }
		public buildStore.WallKit wallKit { get; private set; }
		public buildStore.FloorKit floorKit { get; private set; }
		public buildStore.RailKit railKit { get; private set; }
		public buildStore.DecoKit decoKit { get; private set; }
		public buildStore.CharaKit charaKit { get; private set; }

		/// <summary>
		/// self_ is assigned before any lookup, so self is already set even if a lookup below
		/// throws and stops the rest.
		/// </summary>
		void Awake(){
			self_ = this;
			// Each property below is a GetComponent call on a GetHierarchy field, so every
			// referenced object must carry the matching component or that property ends up null.
			getHierarchy	= GameObject.Find ("GetHierarchyObject").GetComponent <GetHierarchy>();
			eventManager	= getHierarchy.eventManagerObject.GetComponent <EventManager>();
			audioList		= getHierarchy.audioListObject.GetComponent <AudioList>();
			textFrameManager		= getHierarchy.textFrameManagerObject.GetComponent <TextFrameManager>();
			loadingScreenPlayer		= getHierarchy.loadingScreenPlayerObject.GetComponent <LoadingScreenPlayer>();
			fieldDragPlayer			= getHierarchy.fieldDragPlayerObject.GetComponent <FieldDragPlayer>();
			storeData		= getHierarchy.storeDataObject.GetComponent <StoreData>();
			storeRouteMaker		= getHierarchy.storeRouteMakerObject.GetComponent <StoreRouteMaker>();
			tableSetManager		= getHierarchy.tableSetManagerObject.GetComponent <TableSetManager>();
			foodRailManager		= getHierarchy.foodRailManagerObject.GetComponent <FoodRailManager>();
			menuManager		= getHierarchy.menuManagerObject.GetComponent <MenuManager>(); 
			adsBonusManager	= getHierarchy.adsBonusManagerObject.GetComponent <AdsBonusManager>(); 
			hallKit		= getHierarchy.hallKitObject.GetComponent <buildStore.HallKit>();
			wallKit	= getHierarchy.wallKitObject.GetComponent <buildStore.WallKit>();
			floorKit	= getHierarchy.floorKitObject.GetComponent <buildStore.FloorKit>();
			railKit	= getHierarchy.railKitObject.GetComponent <buildStore.RailKit>();
			decoKit	= getHierarchy.decoKitObject.GetComponent <buildStore.DecoKit>();
			charaKit= getHierarchy.charaKitObject.GetComponent <buildStore.CharaKit>();
		}
	}
}
