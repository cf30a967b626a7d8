// Stand-in for Unity's assets and the components that show or play them: AudioClip, Sprite,
// Texture, Material, Renderer, AudioSource, Animator, ScriptableObject, GUI, WWW.EscapeURL and
// the Android Java bridge. No drawing, no sound: they keep state only. AudioSource.onPlay tells
// the host what was played. The Java bridge is reached on Android only and answers as a phone's display does.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine {

	public class AudioClip : Object {
	}

	public class Sprite : Object {
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
		public static Texture2D whiteTexture { get; } = new Texture2D();
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		internal Renderer owner;
	}

	public class ScriptableObject : Object {
	}

	public class Renderer : Component {
		Material mat;

		public bool enabled = true;
		// in some camera's view (set by the frame loop, which sends OnBecameVisible / OnBecameInvisible)
		public bool isVisible { get; internal set; }
		// as Unity's: a renderer makes its own copy of the material on first use (a clone makes another)
		public Material material {
			get {
				if (mat == null || mat.owner != this) mat = new Material { color = mat == null ? Color.white : mat.color, mainTexture = mat?.mainTexture, owner = this };
				return mat;
			}
		}
	}

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour {
		public static Action<AudioSource, AudioClip> onPlay;

		public AudioClip clip;
		public bool loop;
		public float pitch = 1, volume = 1, spatialBlend;
		// the placeholder clips have no length: only a looping one goes on playing
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = loop; if (onPlay != null) onPlay(this, clip); }
		/// <summary>
		/// The delay is ignored and play starts at once, where Unity waits that many seconds.
		/// </summary>
		public void PlayDelayed (float delay) { Play(); }
		public void PlayOneShot (AudioClip clip, float volumeScale) { if (onPlay != null) onPlay(this, clip); }
		public void Stop () { isPlaying = false; }
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool (string name, bool value) { bools[name] = value; }
	}

	public static class GUI {
		public static Color color = Color.white;

		public static void DrawTexture (Rect position, Texture image) { }
	}

	public class WWW {
		public static string EscapeURL (string s) { return Uri.EscapeDataString(s); }
		// Uri.EscapeDataString encodes UTF-8, the only encoding the game passes
		public static string EscapeURL (string s, Encoding e) { return Uri.EscapeDataString(s); }
	}

	// a phone of the Android Java bridge, for the calls the game makes: the activity gives its window manager,
	// that its display, and the display fills the DisplayMetrics it is passed with the phone's density
	public class AndroidJavaObject : IDisposable {
		// an xhdpi phone: two pixels a point (a test may take another phone)
		public static float density = 2f;
		static readonly string[] objectAnswers = { "currentActivity", "getWindowManager", "getDefaultDisplay" };
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public AndroidJavaObject (string className, params object[] args) { }

		public void Call (string methodName, params object[] args) {
			if (methodName == "getMetrics") ((AndroidJavaObject)args[0]).fields["density"] = density;
		}
		/// <summary>
		/// Names outside objectAnswers give default(T) here instead of calling into Java as Unity
		/// does.
		/// </summary>
		public T Call<T> (string methodName, params object[] args) { return answer<T>(methodName); }
		public T Get<T> (string fieldName) { return fields.TryGetValue(fieldName, out object v) ? (T)v : default(T); }
		public T GetStatic<T> (string fieldName) { return answer<T>(fieldName); }
		public void Dispose () { }

		static T answer<T> (string name) { return Array.IndexOf(objectAnswers, name) >= 0 ? (T)(object)new AndroidJavaObject(name) : default(T); }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base(className) { }
	}
}
