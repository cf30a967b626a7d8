using System;
using UnityEngine;

/// <summary>What the component tests share: objects made as a scene file would hold them, in the host's Title scene.</summary>
static class ComponentScene {
	public static GameObject make(string name, params Type[] components) {
		GameObject go = new GameObject(name);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>A fresh start in Title, and the component on an object "Panel" holding the others first.</summary>
	public static T open<T>(params Type[] before) where T : Component {
		Host.Start(null, "Title");
		GameObject go = make("Panel", before);
		// T is added last, so the components given in before are already on Panel when it is
		// added.
		return go.AddComponent<T>();
	}
}
