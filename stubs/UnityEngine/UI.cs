// Stand-in for Unity's UI components (UnityEngine.UI, Canvas), the event data type and UnityEvent.
// They hold state only and nothing is drawn; Slider clamps its value. The one that takes input is ScrollRect:
// a finger that goes down inside its rect drags its content (below).
using UnityEngine.EventSystems;

namespace UnityEngine {

	public class Canvas : Behaviour {
	}
}

namespace UnityEngine.EventSystems {

	public class UIBehaviour : MonoBehaviour {
	}

	public class BaseEventData {
	}
}

namespace UnityEngine.Events {

	public delegate void UnityAction<T0> (T0 arg0);

	public abstract class UnityEvent<T0> {
		UnityAction<T0> calls;

		public void AddListener (UnityAction<T0> call) { calls += call; }
		public void Invoke (T0 arg0) { if (calls != null) calls(arg0); }
	}
}

namespace UnityEngine.UI {

	public class Graphic : UIBehaviour {
		public Color color = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class MaskableGraphic : Graphic {
	}

	public class Text : MaskableGraphic {
		public string text = "";
	}

	public class Image : MaskableGraphic {
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class RawImage : MaskableGraphic {
		public Texture texture;
	}

	public class Selectable : UIBehaviour {
		public bool interactable = true;
	}

	public class Button : Selectable {
	}

	public class InputField : Selectable {
		public string text = "";
	}

	public class Scrollbar : Selectable {
	}

	public class Slider : Selectable {
		float min = 0, max = 1, val;

		public float minValue { get { return min; } set { min = value; this.value = val; } }
		public float maxValue { get { return max; } set { max = value; this.value = val; } }
		public float value { get { return val; } set { val = Mathf.Clamp(value, min, max); } }
	}

	/// <summary>While enabled, the first finger that goes down inside its rect (its position the centre, its
	/// sizeDelta times lossyScale the size, in screen pixels, as UI objects stand on the screen here) over its
	/// shown content drags the content along the axes set, by as much as the finger has moved since it went
	/// down, until it lifts or the ScrollRect is turned off. The content moves in LateUpdate, after the frame's
	/// coroutines: a list that the game turns off a frame after an item's pointer-down stays put, as in Unity,
	/// where the item's EventTrigger takes that drag. The content stays between its ends (Unity's Clamped
	/// movement); no inertia, no elastic ends (inertia and decelerationRate are state only).</summary>
	public class ScrollRect : UIBehaviour {
		public bool inertia = true;
		public float decelerationRate = 0.135f;
		public RectTransform content;
		public bool horizontal = true;
		public bool vertical = true;
		bool dragging;
		Vector2 fingerStart;
		Vector3 contentStart, rest;

		void Start () { if (content != null) rest = content.localPosition; }

		void LateUpdate () {
			if (content == null || Input.touchCount == 0) { dragging = false; return; }
			Touch t = Input.GetTouch(0);
			if (t.phase == TouchPhase.Began) {
				dragging = content.gameObject.activeInHierarchy && inside(t.position);
				fingerStart = t.position;
				contentStart = content.position;
			} else if (dragging) {
				Vector2 d = t.position - fingerStart;
				content.position = contentStart + new Vector3(horizontal ? d.x : 0, vertical ? d.y : 0, 0);
				// movement clamped, as the lists' paging expects: from where it started (its first items in view),
				// left or up by as much as the content outgrows the rect, no further
				Vector3 l = content.localPosition;
				Vector2 over = content.sizeDelta - ((RectTransform)transform).sizeDelta;
				if (horizontal) l.x = Mathf.Clamp(l.x, rest.x - Mathf.Max(0, over.x), rest.x);
				if (vertical) l.y = Mathf.Clamp(l.y, rest.y, rest.y + Mathf.Max(0, over.y));
				content.localPosition = l;
			}
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) dragging = false;
		}

		// as Unity's: turned off, it lets the finger go
		void OnDisable () { dragging = false; }

		bool inside (Vector2 p) {
			Vector3 c = transform.position, s = transform.lossyScale;
			Vector2 half = ((RectTransform)transform).sizeDelta / 2;
			return Mathf.Abs(p.x - c.x) <= half.x * s.x && Mathf.Abs(p.y - c.y) <= half.y * s.y;
		}
	}
}
