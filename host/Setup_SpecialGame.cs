using UnityEngine;

public static partial class SceneSetups {
	/// <summary>SpecialGame holds only its GetHierarchy and, on audioListObject, its AudioList.</summary>
	public static void SpecialGame(GameObject root) {
		root.GetComponent<specialGame.GetHierarchy>().audioListObject.AddComponent<specialGame.AudioList>();
	}
}
