/*
 * Shows one of three loading screens by cloning a prefab under mainPanel and removes it again with
 * hide_Screen. The prefabs are loaded by name in Start, so the display methods only work after
 * Start has run.
 */
using UnityEngine;

public class LoadingScreenPlayer : MonoBehaviour {

	public GameObject mainPanel;

	private GameObject updatingRankingPrehab;
	private GameObject nowLoadingPrehab;
	private GameObject connectingToServerPrehab;

	/// <summary>
	/// Holds only the most recently shown screen. Showing a second screen before hide_Screen
	/// overwrites this, and hide_Screen then removes only the newest clone.
	/// </summary>
	GameObject keepingObject;


	public void display_UpDateRankingScreen()
	{
		keepingObject = MakeKit.cloneObject( updatingRankingPrehab , mainPanel , false );
	}
	public void display_NowLoadingScreen()
	{
		keepingObject = MakeKit.cloneObject( nowLoadingPrehab , mainPanel , false );
	}
	public void display_ConnectingToServerScreen()
	{
		keepingObject = MakeKit.cloneObject( connectingToServerPrehab , mainPanel , false );
	}
	public void hide_Screen()
	{
		// Skips the Destroy when nothing has been shown yet.
		if( keepingObject != null )
		{
			Destroy( keepingObject );
		}
	}

	// Use this for initialization
	void Start () {
	
		// Until these run, the three prefab fields are null, so the display methods depend on
		// Start having run first.
		updatingRankingPrehab = GetResourcesKit.prehab( "UpdatingRankingScreenSet" );
		nowLoadingPrehab = GetResourcesKit.prehab( "NowLoadingScreenSet" );
		connectingToServerPrehab = GetResourcesKit.prehab( "ConnectingToServerScreenSet" );

	}

}
