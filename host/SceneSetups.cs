using System.Reflection;
using UnityEngine;

/// <summary>Per-scene setup of the host: one method a scene, named after it, in a file of its own
/// (host/Setup_SCENE.cs), taking the scene's GetHierarchyObject; and what those methods share.</summary>
public static partial class SceneSetups {
	/// <summary>A new object under parent, shown or closed.</summary>
	static GameObject child(GameObject parent, string name, bool active = true) {
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>A UI object under parent, shown or closed: a Text where the name says so, else a blank Image.</summary>
	static GameObject ui(GameObject parent, string name, bool active) {
		return SceneBuilder.placeholder(child(parent, name, active));
	}

	/// <summary>The message windows' manager; its black back panel closed until a window opens.</summary>
	static TextWindowManager textWindowManager(GameObject parent, string name) {
		TextWindowManager tw = child(parent, name).AddComponent<TextWindowManager>();
		tw.blackBackPanel = ui(tw.gameObject, "blackBackPanel", false);
		return tw;
	}

	/// <summary>The objects moved under parent, as the scene file nests them.</summary>
	static GameObject under(GameObject parent, params GameObject[] children) {
		foreach (GameObject c in children) c.transform.SetParent(parent.transform, false);
		return children.Length == 1 ? children[0] : parent;
	}

	/// <summary>One of the four camera-edge checkers that FieldDragPlayer reads.</summary>
	static GameObject checker(GameObject parent, string name) {
		GameObject go = child(parent, name);
		go.AddComponent<ReflectedCameraChecker>();
		return go;
	}

	/// <summary>A serialized field, public or private, as the scene file fills it.</summary>
	static void setField(object target, string field, object value) {
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}
}
