using System;
using buildStore;
using UnityEngine;

/// <summary>
/// What the game's prefabs hold, where a job needs more than a blank placeholder: the shop's parts
/// (floor and wall tiles pick on layer 8, placed rails, decos and characters on layer 10, each with a BoxCollider,
/// a Renderer and a MemorizeString), the characters' CharacterData and Animator, and the balloons
/// over the tables, whose inner object (MemorizeGameObject.obj) is what a tap picks; the ten pieces of
/// UIEffectMaker01's burst, and the offline notice (a clear dark back panel and a closed frame).
/// </summary>
public static class Prefabs {
	public static void Register() {
		// the entrance stands against the wall: the floor tile under it stays pickable (HallKit re-skins it there)
		Resources.RegisterPrefab("Prehab/Store/Hall", go => { go.AddComponent<Renderer>(); go.AddComponent<MemorizeString>(); });
		part("Prehab/Store/Floor", 8, new Vector3(1, 0.1f, 1));
		part("Prehab/Store/SimpleWall", 8, new Vector3(1, 1, 0.1f));
		foreach (string t in Enum.GetNames(typeof(RailKit.RailType))) part("Prehab/_Rail/" + t, 10, Vector3.one);
		foreach (string t in Enum.GetNames(typeof(DecoKit.DecoType))) part("Prehab/_Deco/" + t, 10, Vector3.one);
		foreach (string t in Enum.GetNames(typeof(CharaKit.CharaType)))
			Resources.RegisterPrefab("Prehab/_Chara/" + t, go => {
				collider(go, 10, Vector3.one);
				go.AddComponent<MemorizeString>();
				go.AddComponent<CharacterData>();
				go.AddComponent<Animator>();
				GameObject mesh = new GameObject("Mesh");
				mesh.AddComponent<Renderer>();
				mesh.transform.SetParent(go.transform, false);
			});
		foreach (string t in Enum.GetNames(typeof(FoodStuffKit.FoodStuffType)))
			Resources.RegisterPrefab("Prehab/_Cooking/" + t, go => { go.AddComponent<otherShop.FoodData>(); go.AddComponent<Renderer>(); });
		balloon("BalloonOfChair", "Chara", "");
		balloon("BalloonOfGoldMedal", "Deco", "C");
		balloon("BalloonOfBlankDish", "Deco", "T");
		Resources.RegisterPrefab("Prehab/BalloonOfArrow", go => go.AddComponent<Renderer>());
		Resources.RegisterPrefab("Prehab/UIEffect/UIEffectMaker01", go => {
			for (int i = 1; i <= 10; i++) image(go, "Effect" + i.ToString("00"));
		});
		Resources.RegisterPrefab("Prehab/OffLineWindowSet", go => {
			OffLineWindowManager window = go.AddComponent<OffLineWindowManager>();
			window.blackBackPanel = image(go, "blackBackPanel");
			window.blackBackPanel.GetComponent<UnityEngine.UI.Image>().color = new Color(0, 0, 0, 0);
			window.frame_01 = image(go, "frame_01");
			window.frame_01.SetActive(false);
		});
	}

	static GameObject image(GameObject parent, string name) {
		GameObject go = new GameObject(name);
		go.AddComponent<UnityEngine.UI.Image>();
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	static BoxCollider collider(GameObject go, int layer, Vector3 size) {
		go.layer = layer;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		return box;
	}

	static void part(string path, int layer, Vector3 size) {
		Resources.RegisterPrefab(path, go => {
			collider(go, layer, size);
			go.AddComponent<Renderer>();
			go.AddComponent<MemorizeString>();
		});
	}

	static void balloon(string name, string text01, string text02) {
		Resources.RegisterPrefab("Prehab/" + name, go => {
			GameObject inner = new GameObject("Balloon");
			inner.transform.SetParent(go.transform, false);
			inner.transform.localPosition = new Vector3(0, 1.5f, 0);
			collider(inner, 10, Vector3.one);
			inner.AddComponent<Renderer>();
			MemorizeString ms = inner.AddComponent<MemorizeString>();
			ms.text01 = text01; ms.text02 = text02; ms.text03 = "Balloon";
			go.AddComponent<MemorizeGameObject>().obj = inner;
		});
	}
}
