using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using EventTriggerSupporter;
using openUp;

public static partial class SceneSetups {
	/// <summary>OpenUp: the quest row template, the food list's slots and stock items where a finger finds
	/// them (slots at y 800, stock at y 400, x 80..560), the long-press gauge, the video windows, the sounds.</summary>
	public static void OpenUp(GameObject root) {
		GetHierarchy h = root.GetComponent<GetHierarchy>();
		// the quest row (its texts and icons are filled as ItemBaseData_Quest's fields), in the quest list
		GameObject itemBase = uiObject<Image>(h.questListPack, "itemBase", 320, 900);
		itemBase.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 120);
		itemBase.AddComponent<ItemBaseData_Quest>();
		h.questListManagerObject.GetComponent<QuestListManager>().itemBase = itemBase;
		// the food list's widgets in its pack; "...Text_0N" are Texts
		FoodListManager flm = h.foodListManagerObject.GetComponent<FoodListManager>();
		GameObject stockArea = uiObject<Image>(h.foodListPack, "stockArea", 320, 400);
		foreach (FieldInfo f in typeof(FoodListManager).GetFields()) {
			if (f.FieldType != typeof(GameObject) && f.FieldType != typeof(Image)) continue;
			int i = f.Name[f.Name.Length - 1] - '1';
			bool stock = f.Name.StartsWith("stockFood");
			GameObject go = f.Name.Contains("Text")
				? uiObject<Text>(stock ? stockArea : h.foodListPack, f.Name, 80 + 120 * i, stock ? 340 : 740)
				: uiObject<Image>(stock ? stockArea : h.foodListPack, f.Name, 80 + 120 * i, stock ? 400 : f.Name.StartsWith("takeFood") ? 800 : 1000);
			f.SetValue(flm, f.FieldType == typeof(GameObject) ? (object)go : go.GetComponent<Image>());
			// a slot takes a long press (touchDown_TakeFood); a stock item is dragged (touchDown_StockFood)
			if (f.Name.StartsWith("takeFoodImage") || f.Name.StartsWith("stockFoodTriggerImage")) go.AddComponent<MemorizeNumbers>().index = i;
			if (f.Name.StartsWith("stockFoodTriggerImage")) go.AddComponent<DragEvent>().targetRectT = go.GetComponent<RectTransform>();
		}
		// the long-press gauge: a prefab whose child is the filling Image
		Resources.RegisterPrefab("Prehab/OpenUp/touchingGauge", go => new GameObject("gauge").AddComponent<Image>().transform.SetParent(go.transform, false));
		h.touchingTimeCounterObject.GetComponent<TouchingTimeCounter>().effectPrehab = Resources.Load<GameObject>("Prehab/OpenUp/touchingGauge");
		// the text frame and its black back panel start closed; TextFrameManager opens them with a pack
		TextFrameManager tf = h.textFrameManagerObject.GetComponent<TextFrameManager>();
		tf.textFrame_L = ui(tf.gameObject, "textFrame_L", false);
		tf.blackBackPanelForTF = ui(tf.gameObject, "blackBackPanelForTF", false);
		// the message windows' manager, its black back panel closed
		setField(h.getClassObject.GetComponent<GetClass>(), "textWindowManager_", textWindowManager(h.getClassObject, "textWindowManager_"));
		// the video prompt and its two answers are windows of their own
		MovieAdsManager mam = new GameObject("movieAdsManager").AddComponent<MovieAdsManager>();
		setField(h.getClassObject.GetComponent<GetClass>(), "movieAdsManager_", mam);
		foreach (string parts in new[] { "askPlayMaioParts", "notReadyMaioParts", "thanksForWatchingParts" }) {
			GameObject go = new GameObject(parts);
			go.transform.SetParent(mam.transform, false);
			setField(mam, parts, go.AddComponent<TextWindowParts>());
		}
		// each sound carries a clip of its name
		AudioList audioList = h.audioListObject.GetComponent<AudioList>();
		foreach (FieldInfo f in typeof(AudioList).GetFields())
			f.SetValue(audioList, new AudioMaterial { name = f.Name, audioClip = new AudioClip { name = f.Name } });
	}

	static GameObject uiObject<T>(GameObject parent, string name, float x, float y) where T : Component {
		GameObject go = new GameObject(name);
		go.AddComponent<T>();
		go.transform.SetParent(parent.transform, false);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

}
