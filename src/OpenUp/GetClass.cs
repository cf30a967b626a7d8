/*
 * Acts as the scene's service locator. Awake stores the instance in a static slot and finds the
 * object named GetHierarchyObject. It then resolves each manager component from the GameObjects
 * that object references. Other components reach managers through GetClass.self, so they read it
 * in Start or later, after this Awake has run.
 */
using UnityEngine;

namespace openUp
{
public class GetClass : MonoBehaviour
{
	private static GetClass self_;
	/// <summary>
	/// When no instance is set yet, this logs the error but still returns null, so the caller fails
	/// on its next member access.
	/// </summary>
	public static GetClass self{get{if(self_ == null){Debug.Log("ERROR! GetClass : None self");}  return self_;}}
	
	public EventManager eventManager{get; private set;}
	public GetHierarchy getHierarchy{get; private set;}
	public AudioList audioList{get; private set;}
	public TextFrameManager textFrameManager{get; private set;}
	public LoadingScreenPlayer loadingScreenPlayer{get; private set;}
	public HeartAreaManager heartAreaManager{get; private set;}
	public TouchingTimeCounter touchingTimeCounter{get; private set;}
	public QuestListManager questListManager{get; private set;}
	public FoodListManager foodListManager{get; private set;}

	/// <summary>
	/// These two come from serialized fields set in the inspector, not from the lookup in Awake.
	/// </summary>
	[SerializeField]private TextWindowManager textWindowManager_;
	public TextWindowManager textWindowManager{get{return textWindowManager_;}}

	[SerializeField]private MovieAdsManager movieAdsManager_;
	public MovieAdsManager movieAdsManager{get{return movieAdsManager_;}}

	void Awake()
	{
		self_ = this;
		getHierarchy = GameObject.Find("GetHierarchyObject").GetComponent<GetHierarchy>();
		eventManager = getHierarchy.eventManagerObject.GetComponent<EventManager>();
		audioList = getHierarchy.audioListObject.GetComponent<AudioList>();
		textFrameManager = getHierarchy.textFrameManagerObject.GetComponent<TextFrameManager>();
		loadingScreenPlayer = getHierarchy.loadingScreenPlayerObject.GetComponent<LoadingScreenPlayer>();
		heartAreaManager = getHierarchy.heartAreaManagerObject.GetComponent<HeartAreaManager>();
		touchingTimeCounter = getHierarchy.touchingTimeCounterObject.GetComponent<TouchingTimeCounter>();
		questListManager = getHierarchy.questListManagerObject.GetComponent<QuestListManager>();
		foodListManager = getHierarchy.foodListManagerObject.GetComponent<FoodListManager>();
	}
}
}
