// Stand-in for the NIFCLOUD mobile backend Unity SDK (namespace NCMB): users, objects per class and their queries.
// The store is one JSON file in NCMBSettings.ServerFolder (in memory when null), read and written at each call,
// so that two players on one machine meet through it. The answer (the callback, and the current user it sets) comes
// later, as the SDK's does: on the main thread at the next frame's start (Engine.Step).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace NCMB {

	public delegate void NCMBCallback (NCMBException error);
	public delegate void NCMBQueryCallback<T> (List<T> objects, NCMBException error);
	public delegate void NCMBCountCallback (int count, NCMBException error);

	public static class NCMBSettings {
		//set by the host and tests: folder of the shared store (null = memory only)
		public static string ServerFolder;
	}

	/// <summary>
	/// The SDK's NCMBException also carries an error code; this one keeps only the message, which
	/// ErrorMessage returns.
	/// </summary>
	public class NCMBException : Exception {
		public NCMBException (string message) : base (message) {
		}
		public string ErrorMessage {
			get {
				return Message;
			}
		}
	}

	class NCMBStore {
		public Dictionary<string, string> users { get; set; } = new Dictionary<string, string> ();
		public Dictionary<string, Dictionary<string, Dictionary<string, object>>> classes { get; set; } = new Dictionary<string, Dictionary<string, Dictionary<string, object>>> ();

		static string memory;
		static string path {
			get {
				return Path.Combine (NCMBSettings.ServerFolder, "ncmb.json");
			}
		}

		public static NCMBStore load () {
			string json = memory;
			if (NCMBSettings.ServerFolder != null) {
				json = File.Exists (path) ? File.ReadAllText (path) : null;
			}
			if (json == null) {
				return new NCMBStore ();
			}
			NCMBStore store = JsonSerializer.Deserialize<NCMBStore> (json);
			foreach (Dictionary<string, Dictionary<string, object>> objects in store.classes.Values) {
				foreach (Dictionary<string, object> fields in objects.Values) {
					foreach (string key in fields.Keys.ToList ()) {
						fields [key] = value ((JsonElement)fields [key]);
					}
				}
			}
			return store;
		}

		public void save () {
			string json = JsonSerializer.Serialize (this);
			if (NCMBSettings.ServerFolder == null) {
				memory = json;
				return;
			}
			Directory.CreateDirectory (NCMBSettings.ServerFolder);
			string temp = path + "." + Environment.ProcessId + ".tmp";
			File.WriteAllText (temp, json);
			File.Move (temp, path, true);
		}

		public Dictionary<string, Dictionary<string, object>> objectsOf (string className) {
			if (!classes.ContainsKey (className)) {
				classes [className] = new Dictionary<string, Dictionary<string, object>> ();
			}
			return classes [className];
		}

		//numbers come back as long or double, as from the real backend
		static object value (JsonElement element) {
			if (element.ValueKind == JsonValueKind.String) {
				return element.GetString ();
			}
			long number;
			if (element.TryGetInt64 (out number)) {
				return number;
			}
			return element.GetDouble ();
		}
	}

	public class NCMBObject {
		string className;
		string objectId;
		Dictionary<string, object> fields;
		HashSet<string> changedKeys = new HashSet<string> ();

		public NCMBObject (string className) : this (className, null, new Dictionary<string, object> ()) {
		}
		internal NCMBObject (string className, string objectId, Dictionary<string, object> fields) {
			this.className = className;
			this.objectId = objectId;
			this.fields = fields;
		}

		public object this [string key] {
			get {
				return fields [key];
			}
			set {
				fields [key] = value;
				changedKeys.Add (key);
			}
		}

		public void Add (string key, object value) {
			this [key] = value;
		}

		//only the changed fields are written, as the SDK sends only those
		public void SaveAsync () {
			// Unlike the SDK, whose SaveAsync sends the fields to the server in the background and
			// has callback overloads, this version writes the store before returning and reports
			// nothing.
			NCMBStore store = NCMBStore.load ();
			Dictionary<string, Dictionary<string, object>> objects = store.objectsOf (className);
			if (objectId == null) {
				objectId = Guid.NewGuid ().ToString ("N").Substring (0, 16);
				objects [objectId] = new Dictionary<string, object> ();
			}
			foreach (string key in changedKeys) {
				objects [objectId] [key] = fields [key];
			}
			changedKeys.Clear ();
			store.save ();
		}
	}

	public class NCMBQuery<T> where T : NCMBObject {
		string className;
		List<Func<Dictionary<string, object>, bool>> conditions = new List<Func<Dictionary<string, object>, bool>> ();
		string descendingKey;

		public int Skip { get; set; }
		public int Limit { get; set; } = 100;

		public NCMBQuery (string className) {
			this.className = className;
		}

		public NCMBQuery<T> WhereEqualTo (string key, object value) {
			conditions.Add (fields => fields.ContainsKey (key) && compare (fields [key], value) == 0);
			return this;
		}
		public NCMBQuery<T> WhereGreaterThan (string key, object value) {
			conditions.Add (fields => fields.ContainsKey (key) && compare (fields [key], value) > 0);
			return this;
		}
		public NCMBQuery<T> OrderByDescending (string key) {
			descendingKey = key;
			return this;
		}

		public void FindAsync (NCMBQueryCallback<T> callback) {
			List<T> objList = new List<T> ();
			foreach (KeyValuePair<string, Dictionary<string, object>> entry in matches ().Skip (Skip).Take (Limit)) {
				objList.Add ((T)new NCMBObject (className, entry.Key, entry.Value));
			}
			Engine.answerLater (() => callback (objList, null));
		}
		public void CountAsync (NCMBCountCallback callback) {
			int count = matches ().Count ();
			Engine.answerLater (() => callback (count, null));
		}

		IEnumerable<KeyValuePair<string, Dictionary<string, object>>> matches () {
			IEnumerable<KeyValuePair<string, Dictionary<string, object>>> found =
				NCMBStore.load ().objectsOf (className).Where (entry => conditions.All (check => check (entry.Value)));
			if (descendingKey != null) {
				found = found.OrderByDescending (entry => entry.Value.GetValueOrDefault (descendingKey), Comparer<object>.Create (compare));
			}
			return found;
		}

		static int compare (object a, object b) {
			if (a is string || b is string) {
				return string.CompareOrdinal (Convert.ToString (a), Convert.ToString (b));
			}
			return Convert.ToDouble (a).CompareTo (Convert.ToDouble (b));
		}
	}

	public class NCMBUser {
		public string UserName { get; set; }
		public string Password { get; set; }

		public static NCMBUser CurrentUser { get; private set; }

		//a new user is logged in at once, as with the SDK
		public void SignUpAsync (NCMBCallback callback) {
			NCMBStore store = NCMBStore.load ();
			if (store.users.ContainsKey (UserName)) {
				Engine.answerLater (() => callback (new NCMBException ("userName is duplication.")));
				return;
			}
			store.users [UserName] = Password;
			store.save ();
			Engine.answerLater (() => {
				CurrentUser = this;
				callback (null);
			});
		}

		public static void LogInAsync (string name, string password, NCMBCallback callback) {
			string savedPassword;
			if (!NCMBStore.load ().users.TryGetValue (name ?? "", out savedPassword) || savedPassword != password) {
				Engine.answerLater (() => callback (new NCMBException ("Authentication error with ID/PASS incorrect.")));
				return;
			}
			Engine.answerLater (() => {
				CurrentUser = new NCMBUser ();
				CurrentUser.UserName = name;
				callback (null);
			});
		}

		public static void LogOutAsync (NCMBCallback callback) {
			Engine.answerLater (() => {
				CurrentUser = null;
				callback (null);
			});
		}
	}
}
