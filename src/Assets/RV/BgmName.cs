/*
 * Static getters supply background music asset names and their playback volumes; each vol_
 * property pairs with the name property of the same suffix, e.g. seaWave_01 with vol_seaWave_01 at
 * 0.25.
 */
using UnityEngine;

public class BgmName : MonoBehaviour 
{	
	// mainMenu
	
	public static string mainMenu_01 { get { return "TitleBGM_Dova_Composer01"; } }
	
	
	// fishing
	
	public static string fishing_01 { get { return "SeaBGM_Dova_Composer02"; } }
	
	
	// seaWave_01
	
	public static string seaWave_01 { get { return "SeaWaveBGM_Org"; } }
	
	
	// purchase_01
	
	public static string purchase_01 { get { return "PurchaseBGM_Dova_Composer03"; } }
	
	
	
	// 与えられている音量について
	
	// mainMenu_01
	
	public static float vol_mainMenu_01 { get { return 0.4f; } }
	
	
	// fishing_01
	
	public static float vol_fishing_01{ get { return 0.4f; } }
	
	
	// seaWave_01
	
	public static float vol_seaWave_01 { get { return 0.25f; } }
	
	
	// purchase_01
	
	public static float vol_purchase_01 { get { return 0.5f; } }
}
