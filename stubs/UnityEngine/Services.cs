// Stand-in for Unity's engine services: the simulated clock (Time), touches and mouse set by the
// host (Input), cameras and ray picking against BoxColliders (Camera, Physics), the save data
// (PlayerPrefs, kept in a file of the host's data folder), Resources (blank placeholders, or what
// the host registers), scene loading through the host's loader, Application settings, Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		internal static void advance(float dt) { deltaTime = dt; time += dt; }
		internal static void reset() { deltaTime = 0; time = 0; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		static Touch[] touches_ = new Touch[0], next = new Touch[0];
		static bool mouseHeld, mouseDown, mouseUp;
		static Vector3 mousePosition_;
		/// <summary>
		/// This flag is never read. The first touch always drives the mouse state in beginFrame,
		/// whereas Unity stops doing so when the flag is false.
		/// </summary>
		public static bool simulateMouseWithTouches { get; set; } = true;
		public static int touchCount { get { return touches_.Length; } }
		public static Touch GetTouch(int i) { return touches_[i]; }
		public static Vector3 mousePosition { get { return mousePosition_; } }
		/// <summary>
		/// Only button 0 ever reports a press here. Buttons 1 and 2 are always false, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int b) { return b == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && mouseUp; }

		/// <summary>The host: the touches of the next frame (the first one also moves the mouse).</summary>
		public static void SetTouches(params Touch[] t) { next = t; }
		internal static void beginFrame() {
			touches_ = next; next = new Touch[0];
			mouseDown = mouseUp = false;
			if (touches_.Length > 0) {
				Touch t = touches_[0];
				mousePosition_ = new Vector3(t.position.x, t.position.y, 0);
				mouseDown = t.phase == TouchPhase.Began;
				mouseUp = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
				mouseHeld = !mouseUp;
			} else mouseHeld = false;
		}
		internal static void endFrame() { }
		internal static void clear() { touches_ = new Touch[0]; next = new Touch[0]; mouseHeld = mouseDown = mouseUp = false; }
	}

	public static class Screen {
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
	}

	public static class SystemInfo {
		/// <summary>
		/// This is a fixed value here, not the real device model.
		/// </summary>
		public static string deviceModel { get { return "Host"; } }
	}

	public struct Ray {
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) { return origin + direction * d; }
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider {
		public Vector3 center { get; set; } = new Vector3(0, 0, 0);
		public Vector3 size { get; set; } = new Vector3(1, 1, 1);
	}

	public class Camera : Behaviour {
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (GameObject go in Engine.liveObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy) { Camera c = go.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
				return null;
			}
		}

		// screen point -> the camera's local frame, at depth z
		Vector3 toLocal(Vector3 p, float z) {
			float nx = 2f * p.x / Screen.width - 1f, ny = 2f * p.y / Screen.height - 1f;
			if (orthographic) return new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, z);
			float tan = (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(nx * tan * aspect * z, ny * tan * z, z);
		}
		public Ray ScreenPointToRay(Vector3 p) {
			if (orthographic) return new Ray(transform.position + transform.rotation * toLocal(p, 0), transform.forward);
			// Unity starts a perspective ray on the near clip plane. Here it starts at the
			// camera's position.
			return new Ray(transform.position, transform.rotation * toLocal(p, 1));
		}
		internal bool sees(Vector3 w) { Vector3 p = WorldToScreenPoint(w); return p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height; }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.position + transform.rotation * toLocal(p, p.z); }
		public Vector3 WorldToScreenPoint(Vector3 w) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float hx, hy;
			if (orthographic) { hx = orthographicSize * aspect; hy = orthographicSize; }
			else { float tan = (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); hx = tan * aspect * l.z; hy = tan * l.z; }
			return new Vector3((l.x / hx + 1f) * 0.5f * Screen.width, (l.y / hy + 1f) * 0.5f * Screen.height, l.z);
		}
	}

	public static class Physics {
		/// <summary>
		/// Only BoxColliders are tested here. Unity also hits every other collider type.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) {
			hit = default(RaycastHit);
			float best = maxDistance;
			bool found = false;
			foreach (GameObject go in Engine.liveObjects()) {
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (BoxCollider box in go.GetComponents<BoxCollider>()) {
					if (!box.enabled) continue;
					// the ray in the box's own frame, where the box is axis-aligned
					Transform t = box.transform;
					Quaternion inv = Quaternion.Inverse(t.rotation);
					Vector3 s = t.lossyScale;
					Vector3 o = inv * (ray.origin - t.position), d = inv * ray.direction;
					Vector3 half = new Vector3(Mathf.Abs(box.size.x * s.x) / 2, Mathf.Abs(box.size.y * s.y) / 2, Mathf.Abs(box.size.z * s.z) / 2);
					Vector3 c = new Vector3(box.center.x * s.x, box.center.y * s.y, box.center.z * s.z);
					// Because tmin starts at 0, a ray whose origin lies inside a box hits it at
					// distance 0. Unity's Raycast does not report colliders that contain the ray's
					// origin.
					float tmin = 0, tmax = best;
					bool miss = false;
					for (int i = 0; i < 3 && !miss; i++) {
						float oi = i == 0 ? o.x - c.x : i == 1 ? o.y - c.y : o.z - c.z;
						float di = i == 0 ? d.x : i == 1 ? d.y : d.z;
						float hi = i == 0 ? half.x : i == 1 ? half.y : half.z;
						if (Mathf.Abs(di) < 1e-8f) { if (oi < -hi || oi > hi) miss = true; continue; }
						float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
						if (t1 > t2) { float k = t1; t1 = t2; t2 = k; }
						tmin = Mathf.Max(tmin, t1); tmax = Mathf.Min(tmax, t2);
						if (tmin > tmax) miss = true;
					}
					if (miss || tmin >= best) continue;
					best = tmin; found = true;
					hit = new RaycastHit { collider = box, point = ray.GetPoint(tmin), distance = tmin };
				}
			}
			return found;
		}
	}

	/// <summary>Unity's save data: in memory, or in "playerprefs.json" of the host's data folder.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
		static string file;

		/// <summary>The host: keep the data in this folder (null: in memory only) and load what it holds.</summary>
		public static void UseFolder(string folder) {
			file = folder == null ? null : Path.Combine(folder, "playerprefs.json");
			values = file != null && File.Exists(file)
				? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))
				: new Dictionary<string, JsonElement>();
		}
		/// <summary>Every saved key and its value, for the host's `prefs`.</summary>
		public static IEnumerable<KeyValuePair<string, string>> entries { get { return values.OrderBy(v => v.Key).Select(v => new KeyValuePair<string, string>(v.Key, v.Value.ToString())); } }

		/// <summary>
		/// Each Set and DeleteKey writes the whole file at once. Unity keeps the changes in memory
		/// until Save is called or the application quits.
		/// </summary>
		static void set(string key, object v) { values[key] = JsonSerializer.SerializeToElement(v); Save(); }
		public static void SetInt(string key, int v) { set(key, v); }
		public static void SetFloat(string key, float v) { set(key, v); }
		public static void SetString(string key, string v) { set(key, v); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int d) { return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int i) ? i : d; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float d) { return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : d; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string d) { return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : d; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); Save(); }
		public static void Save() {
			if (file == null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
		}
	}

	/// <summary>Unity's Resources: a blank placeholder named after its path, or what the host registered.</summary>
	public static class Resources {
		static readonly Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();
		static readonly Dictionary<string, Type> folderTypes = new Dictionary<string, Type>();
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>The host: what the prefab at this path holds (its components, children).</summary>
		public static void RegisterPrefab(string path, Action<GameObject> build) { prefabs[path] = build; loaded.Remove("GameObject:" + path); }
		/// <summary>The host: the kind of asset that a folder holds, for the untyped Load.</summary>
		public static void RegisterFolder(string folder, Type type) { folderTypes[folder] = type; }

		public static Object Load(string path) {
			if (prefabs.ContainsKey(path)) return Load(path, typeof(GameObject));
			string folder = path.Split('/')[0];
			return Load(path, folderTypes.TryGetValue(folder, out Type t) ? t : typeof(GameObject));
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type) {
			string key = type.Name + ":" + path;
			if (loaded.TryGetValue(key, out Object o) && o) return o;
			// Unity returns null for a path with no asset. This stub never does: it makes a blank
			// object named after the last path segment and caches it under type and path.
			string name = path.Split('/').Last();
			if (type == typeof(GameObject)) {
				GameObject go = new GameObject(name, true);
				if (prefabs.TryGetValue(path, out Action<GameObject> build)) {
					bool was = Engine.buildingAsset; Engine.buildingAsset = true;
					build(go);
					Engine.buildingAsset = was;
				}
				o = go;
			} else {
				o = (Object)Activator.CreateInstance(type, true);
				o.name = name;
			}
			return loaded[key] = o;
		}
		/// <summary>
		/// This does nothing and returns nothing. Unity's version frees unused assets and returns
		/// an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }
	public enum SystemLanguage { ChineseSimplified, ChineseTraditional, English, Japanese, Korean, French, German, Spanish, Unknown }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		/// <summary>Host settings.</summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.IPhonePlayer;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>Every address opened, in order.</summary>
		public static readonly List<string> openedURLs = new List<string>();
		/// <summary>
		/// The address is only recorded and logged here; nothing is opened.
		/// </summary>
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL: " + url); }
	}

	public static class Debug {
		/// <summary>Where logs go (the host's console by default).</summary>
		public static Action<string> output = s => Console.WriteLine(s);
		public static void Log(object message) { output?.Invoke(message == null ? "Null" : message.ToString()); }
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name { get; internal set; }
	}

	public static class SceneManager {
		static string active = "", pending;
		/// <summary>The host's loader: builds the named scene's objects.</summary>
		public static Action<string> loader;
		public static Scene GetActiveScene() { return new Scene { name = active }; }
		/// <summary>As Unity: the load happens at the end of the frame.</summary>
		public static void LoadScene(string name) { pending = name; }
		/// <summary>The host: unload the current scene and build this one now.</summary>
		public static void LoadSceneNow(string name) {
			pending = null;
			Engine.unloadScene();
			active = name;
			loader?.Invoke(name);
		}
		internal static void loadPending() { if (pending != null) LoadSceneNow(pending); }
		internal static void reset() { active = ""; pending = null; }
	}
}
