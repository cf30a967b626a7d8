// Stand-in for Unity's UI components (UnityEngine.UI, Canvas), the event data type and UnityEvent.
// They hold state only: nothing is drawn and no input is routed to them; Slider clamps its value.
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

	public class ScrollRect : UIBehaviour {
		public bool inertia = true;
		public float decelerationRate = 0.135f;
	}
}
