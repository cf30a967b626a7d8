using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds a scene as Unity's scene file would: the scene's GetHierarchy and its objects, on each
/// "xxxObject" the component that GetClass fetches as "xxx", GetClass itself, then every serialized
/// field still empty. Awake runs once the whole scene stands.
/// </summary>
public static class SceneBuilder {
	public static readonly Assembly game = typeof(autoRun.SingletonObject).Assembly;
	public static readonly Dictionary<string, string> namespaces = new Dictionary<string, string> {
		{ "Title", null }, { "MainMenu", "mainmenu" }, { "OpenUp", "openUp" }, { "Sales", "sales" },
		{ "Shopping", "shopping" }, { "SpecialGame", "specialGame" }, { "Fishing", "fishing" },
		{ "Norvanix", "norvanix" }, { "StoreEditor", "buildStore" }, { "GoingOut", "goingOut" },
		{ "OtherShop", "otherShop" }, { "Purchase", "purchase" },
	};

	public static Type type(string ns, string name) { return game.GetType(ns == null ? name : ns + "." + name); }

	public static void Build(string scene) {
		Engine.loading = true;
		namespaces.TryGetValue(scene, out string ns);
		Type hierarchyType = type(ns, "GetHierarchy"), getClassType = type(ns, "GetClass");
		GameObject getClassObject = null;
		if (ns != null && hierarchyType != null) {
			GameObject root = new GameObject("GetHierarchyObject");
			Component hierarchy = root.AddComponent(hierarchyType);
			foreach (FieldInfo f in serializedFields(hierarchyType).Where(f => f.FieldType == typeof(GameObject))) {
				GameObject go = new GameObject(f.Name);
				if (f.Name == "mainCamera") { go.AddComponent<Camera>(); go.tag = "MainCamera"; }
				else if (!f.Name.EndsWith("Object")) placeholder(go);
				if (f.Name.EndsWith("Pack") || f.Name.EndsWith("Parts")) go.SetActive(false);
				f.SetValue(hierarchy, go);
			}
			if (getClassType != null) {
				foreach (PropertyInfo p in getClassType.GetProperties(BindingFlags.Instance | BindingFlags.Public)) {
					if (!typeof(Component).IsAssignableFrom(p.PropertyType) || p.PropertyType == hierarchyType) continue;
					FieldInfo holder = hierarchyType.GetField(p.Name + "Object");
					if (holder?.GetValue(hierarchy) is GameObject go && go.GetComponent(p.PropertyType) == null) go.AddComponent(p.PropertyType);
				}
				getClassObject = hierarchyType.GetField("getClassObject")?.GetValue(hierarchy) as GameObject ?? root;
				getClassObject.AddComponent(getClassType);
			}
			// per-scene setup where the generic assembly falls short (host/Setup*.cs), before the fields are filled
			typeof(SceneSetups).GetMethod(scene)?.Invoke(null, new object[] { root });
		}
		fillSerializedFields(Engine.allObjects.Where(g => !isPersistent(g)));
		Engine.AwakeAll(getClassObject);
	}

	static bool isPersistent(GameObject g) {
		return g.transform.root.gameObject == autoRun.SingletonObject.getSingletonObject || g.transform.root.name == Host.persistentName;
	}

	public static IEnumerable<FieldInfo> serializedFields(Type t) {
		for (; t != null && t.Assembly == game; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) yield return f;
	}

	/// <summary>Fills what a scene file would hold: objects for GameObject fields (packs closed), the scene's
	/// manager for a manager field, a new UI object for each UI field, blank assets, empty lists and strings.</summary>
	public static void fillSerializedFields(IEnumerable<GameObject> objects) {
		Queue<Component> queue = new Queue<Component>(objects.SelectMany(g => g.GetComponents<Component>()).Where(c => c.GetType().Assembly == game));
		while (queue.Count > 0) {
			Component c = queue.Dequeue();
			foreach (FieldInfo f in serializedFields(c.GetType())) {
				object v = f.GetValue(c);
				Type ft = f.FieldType;
				if (v is UnityEngine.Object o ? o != null : v != null) continue;
				if (ft == typeof(GameObject)) {
					GameObject go = placeholder(child(c, f.Name));
					if (f.Name.EndsWith("Pack") || f.Name.EndsWith("Parts")) go.SetActive(false);
					f.SetValue(c, go);
				} else if (typeof(Component).IsAssignableFrom(ft)) {
					Component found = ft.Assembly == game ? Engine.allObjects.Select(g => g.GetComponent(ft)).FirstOrDefault(x => x != null) : null;
					if (found == null) {
						found = ft == typeof(Transform) || ft == typeof(RectTransform) ? child(c, f.Name).transform : child(c, f.Name).AddComponent(ft);
						if (found.GetType().Assembly == game) queue.Enqueue(found);
					}
					f.SetValue(c, found);
				} else if (typeof(UnityEngine.Object).IsAssignableFrom(ft)) {
					f.SetValue(c, blank(ft, f.Name));
				} else if (ft == typeof(string)) f.SetValue(c, "");
				else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				else if (typeof(IList).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(ft));
				else if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(ft));
			}
		}
	}

	/// <summary>A blank asset named after its field; the assets it holds (an AudioMaterial's clip) bear the same name.</summary>
	static UnityEngine.Object blank(Type t, string name) {
		UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(t, true);
		asset.name = name;
		foreach (FieldInfo g in serializedFields(t).Where(g => typeof(UnityEngine.Object).IsAssignableFrom(g.FieldType) && g.FieldType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(g.FieldType)))
			g.SetValue(asset, blank(g.FieldType, name));
		return asset;
	}

	/// <summary>A UI object as the scene would have it: a Text where the name says so, else a blank Image.</summary>
	public static GameObject placeholder(GameObject go) {
		if (go.name.EndsWith("Text") || go.name.EndsWith("text")) go.AddComponent<UnityEngine.UI.Text>();
		else go.AddComponent<UnityEngine.UI.Image>();
		return go;
	}

	static GameObject child(Component owner, string name) {
		GameObject go = new GameObject(name);
		go.transform.SetParent(owner.transform, false);
		return go;
	}
}
