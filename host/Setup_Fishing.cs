using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneSetups {
	/// <summary>Fishing as its scene file holds it: the text window manager, ResultManager and MovieAdsManager
	/// on objects of their own; each window a TextWindowParts of its own (the catch leads to the one-more
	/// window, the thanks for the video to the use-bait window, which holds the bait count); both Jackies
	/// with their Animator; the catch: the fish models in the turning pack and the miss text, hidden, inside
	/// the closed getItemPack.</summary>
	public static void Fishing(GameObject root) {
		fishing.GetHierarchy h = root.GetComponent<fishing.GetHierarchy>();
		textWindowManager(root, "textWindowManager");
		fishing.ResultManager result = child(root, "resultManager").AddComponent<fishing.ResultManager>();
		fishing.MovieAdsManager movie = child(root, "movieAdsManager").AddComponent<fishing.MovieAdsManager>();
		fishing.EventManager events = h.eventManagerObject.GetComponent<fishing.EventManager>();
		// the way back to the main menu shows once ResultManager asks for it
		setField(events, "backToMainMenuBtn", ui(events.gameObject, "backToMainMenuBtn", false));
		foreach (Component c in new Component[] { events, result, movie })
			foreach (FieldInfo f in SceneBuilder.serializedFields(c.GetType()))
				if (f.FieldType == typeof(TextWindowParts)) f.SetValue(c, child(c.gameObject, f.Name).AddComponent<TextWindowParts>());
		fishingParts(result, "getTheItemParts").nextToWindowParts = fishingParts(result, "askOneMoreParts");
		movie.thanksForWatchingParts.nextToWindowParts = events.askUseBaitParts;
		// the bait count shows in the use-bait window
		events.askUseBaitParts.windowPack = ui(events.askUseBaitParts.gameObject, "windowPack", false);
		setField(events, "stockTextOfAskUseBaitParts", child(events.askUseBaitParts.windowPack, "stockTextOfAskUseBaitParts").AddComponent<Text>());
		fishingField(h.openingManagerObject.GetComponent<fishing.OpeningManager>(), "jackieObj_1nd", h.openingManagerObject, true).AddComponent<Animator>();
		fishingField(h.gameManagerObject.GetComponent<fishing.GameManager>(), "jackieObj_2nd", h.gameManagerObject, true).AddComponent<Animator>();
		GameObject pack = fishingField(result, "getItemPack", result.gameObject, false);
		GameObject models = fishingField(result, "modelsSubPack", pack, true);
		fishingField(result, "blackBackLine", pack, true);
		fishingField(result, "wasNotPossibleToGetTextObj", pack, false).AddComponent<Text>();
		foreach (string fish in new[] { "sake_3D", "yariIka_3D", "zuwaiGani_3D", "kurumaEbi_3D", "katsuo_3D" }) fishingField(result, fish, models, false);
	}

	static TextWindowParts fishingParts(Component owner, string field) {
		return (TextWindowParts)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
	}


	static GameObject fishingField(Component owner, string field, GameObject parent, bool active) {
		GameObject go = child(parent, field, active);
		setField(owner, field, go);
		return go;
	}
}
