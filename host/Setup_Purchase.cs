using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneSetups {
	/// <summary>Purchase: the text window manager and each window of the ads bonus (a TextWindowParts of its own,
	/// named after its field); the menu open; the offline window prefab.</summary>
	public static void Purchase(GameObject root) {
		textWindowManager(root, "textWindowManager_");
		purchase.AdsBonusManager ads = child(root, "adsBonusManager_").AddComponent<purchase.AdsBonusManager>();
		foreach (FieldInfo f in SceneBuilder.serializedFields(typeof(purchase.AdsBonusManager)))
			if (f.FieldType == typeof(TextWindowParts)) f.SetValue(ads, child(ads.gameObject, f.Name).AddComponent<TextWindowParts>());
		purchase.MainMenuManager menu = child(root, "mainMenuManager_").AddComponent<purchase.MainMenuManager>();
		typeof(purchase.MainMenuManager).GetField("mainMenuPack", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(menu, child(menu.gameObject, "mainMenuPack"));
	}
}
