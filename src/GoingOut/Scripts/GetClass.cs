/*
 * Serves as the scene's single access point to its managers. Awake stores this instance in self_
 * and resolves each manager by finding the object named "GetHierarchyObject" and calling
 * GetComponent on the GameObjects it references. Other scripts read GetClass.self in their Start;
 * Unity runs Awake on active objects before any Start, so the references are ready by then.
 * textWindowManager and movieAdsManager come from serialized fields instead of GetHierarchy.
 */
using UnityEngine;

namespace goingOut {
	public class GetClass : MonoBehaviour {

		public EventManager eventManager { get; private set; }

		public GetHierarchy getHierarchy { get; private set; }
		public AudioList audioList { get; private set; }

		static GetClass self_;
		/// <summary>
		/// Logs an error when no instance has been registered yet, but still returns null, so
		/// callers see a null reference.
		/// </summary>
		public static GetClass self {
			get {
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

		public TextFrameManager textFrameManager { get; private set; }
		public LoadingScreenPlayer loadingScreenPlayer { get; private set; }


		public SubAreaManager subAreaManager { get; private set; }
		public HeartAreaManager heartAreaManager { get; private set; }
		public FirstMenuManager firstMenuManager { get; private set; }
		public RankingManager rankingManager { get; private set; }
		public GoOutManager goOutManager { get; private set; }
		public InvitationManager invitationManager { get; private set; }
		public MessageBoxManager messageBoxManager { get; private set; }
		public VisitListManager visitListManager { get; private set; }
		public FriendListManager friendListManager { get; private set; }
		public BlockListManager blockListManager { get; private set; }
		public MyProfileManager myProfileManager { get; private set; }

        /// <summary>
        /// GameObject.Find only finds active objects, so GetHierarchyObject must be active and each
        /// referenced object must carry the matching component, or the properties end up null.
        /// </summary>
        void Awake() {
			self_ = this;

			getHierarchy = GameObject.Find("GetHierarchyObject").GetComponent<GetHierarchy>();
			eventManager = getHierarchy.eventManagerObject.GetComponent<EventManager>();
			audioList = getHierarchy.audioListObject.GetComponent<AudioList>();
			
			textFrameManager = getHierarchy.textFrameManagerObject.GetComponent<TextFrameManager>();
			loadingScreenPlayer = getHierarchy.loadingScreenPlayerObject.GetComponent<LoadingScreenPlayer>();
			
			subAreaManager = getHierarchy.subAreaManagerObject.GetComponent<SubAreaManager>();
			heartAreaManager = getHierarchy.heartAreaManagerObject.GetComponent<HeartAreaManager>();
			firstMenuManager = getHierarchy.firstMenuManagerObject.GetComponent<FirstMenuManager>();
			rankingManager = getHierarchy.rankingManagerObject.GetComponent<RankingManager>();
			goOutManager = getHierarchy.goOutManagerObject.GetComponent<GoOutManager>();
			invitationManager = getHierarchy.invitationManagerObject.GetComponent<InvitationManager>();
			messageBoxManager = getHierarchy.messageBoxManagerObject.GetComponent<MessageBoxManager>();
			visitListManager = getHierarchy.visitListManagerObject.GetComponent<VisitListManager>();
			friendListManager = getHierarchy.friendListManagerObject.GetComponent<FriendListManager>();
			blockListManager = getHierarchy.blockListManagerObject.GetComponent<BlockListManager>();
			myProfileManager = getHierarchy.myProfileManagerObject.GetComponent<MyProfileManager>();
		}
	}

}
