/*
 * Registry of scene GameObjects wired in the inspector. GetClass's Awake pulls manager components
 * from the *Object fields, and EventManager reads the sub-area texts, frame and list packs
 * directly.
 */
using UnityEngine;

namespace openUp
{
public class GetHierarchy : MonoBehaviour
{
	public GameObject mainCamera;
	public GameObject mainPanel;
	
	public GameObject eventManagerObject;
	public GameObject getClassObject;
	public GameObject audioListObject;
	public GameObject textFrameManagerObject;
	public GameObject loadingScreenPlayerObject;
	public GameObject heartAreaManagerObject;
	public GameObject touchingTimeCounterObject;
	public GameObject questListManagerObject;
	public GameObject foodListManagerObject;

	/// <summary>
	/// EventManager's show and hide tweens move this frame.
	/// </summary>
	public GameObject subAreaFrame;
	public GameObject sa_RankingNumberText;
	public GameObject sa_DiamondStockText;
	public GameObject sa_GoldMedalStockText;

	public GameObject questListPack;
	public GameObject foodListPack;
}
}
