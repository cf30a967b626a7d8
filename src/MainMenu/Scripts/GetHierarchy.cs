/*
 * Holds Inspector-assigned references to main menu scene objects; GetClass.Awake reads several of
 * them to fetch each manager component.
 */
using UnityEngine;

namespace mainmenu {//Change Point
public class GetHierarchy : MonoBehaviour {

	public GameObject mainCamera;
	public GameObject eventManagerObject;
	public GameObject getClassObject;
	public GameObject audioListObject;
	public GameObject subAreaManagerObject;
	public GameObject textFrameManagerObject;
	public GameObject otherMenuManagerObject;
	public GameObject loadingScreenPlayerObject;
	public GameObject loginBonusManagerObject;
	public GameObject mainMenuPack;
}
}//Change Point
