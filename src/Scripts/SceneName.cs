/*
 * Gives each scene name as a static read-only string, so callers write SceneName.title and similar
 * instead of repeating literals. The class derives from MonoBehaviour, but every member is static,
 * so no instance or attached component is needed to read them.
 */
using UnityEngine;

public class SceneName : MonoBehaviour {

	public static string title {
		get {
			return "Title";
		}
	}

	public static string mainMenu {
		get {
			return "MainMenu";
		}
	}
	public static string openUp {
		get {
			return "OpenUp";
		}
	}

	public static string shopping {
		get {
			return "Shopping";
		}
	}

	public static string fishing {
		get {
			return "Fishing";
		}
	}

	public static string norvanix {
		get {
			return "Norvanix";
		}
	}

	public static string goingOut {
		get {
			return "GoingOut";
		}
	}




	public static string sales {
		get {
			return "Sales";
		}
	}

	public static string specialGame {
		get {
			return "SpecialGame";
		}
	}

	public static string storeEditor {
		get {
			return "StoreEditor";
		}
	}

	public static string otherShop {
		get {
			return "OtherShop";
		}
	}

	public static string purchase {
		get {
			return "Purchase";
		}
	}
}
