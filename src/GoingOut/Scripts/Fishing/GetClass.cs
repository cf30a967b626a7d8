/*
 * Registry for the fishing scene. Awake stores this instance and finds the GetHierarchy object by
 * name to fetch the managers from its references. Other scripts then reach the managers through
 * GetClass.self in their Start. The text window and ads managers come from serialized fields
 * instead.
 */
using UnityEngine;

namespace fishing {
	public class GetClass : MonoBehaviour {

		public EventManager eventManager { get; private set; }

		public GetHierarchy getHierarchy { get; private set; }
		public AudioList audioList { get; private set; }

		static GetClass self_;
		public static GetClass self {
			get {
				// Logs an error but still returns null when no instance has run Awake yet.
				if (self_ == null) Debug.Log("ERROR! GetClass : None self");
				return self_;
			}
		}

		[SerializeField] TextWindowManager textWindowManager_ = default;
		public TextWindowManager textWindowManager {
			get => textWindowManager_;
		}
		[SerializeField] MovieAdsManager movieAdsManager_ = default;
		public MovieAdsManager movieAdsManager {
			get => movieAdsManager_;
		}

		public OpeningManager openingManager { get; private set; }
		public GameManager gameManager { get; private set; }

		void Awake() {
			self_ = this;

			// GameObject.Find only finds active objects, so GetHierarchyObject must be active when
			// Awake runs.
			getHierarchy = GameObject.Find("GetHierarchyObject").GetComponent<GetHierarchy>();
			eventManager = getHierarchy.eventManagerObject.GetComponent<EventManager>();
			audioList = getHierarchy.audioListObject.GetComponent<AudioList>();

			openingManager = getHierarchy.openingManagerObject.GetComponent<OpeningManager>();
			gameManager = getHierarchy.gameManagerObject.GetComponent<GameManager>();
		}
	}
}
