// Stand-in for Unity's Transform and RectTransform: parenting, sibling order, local and world
// position/rotation/scale, Find by name or path. Every object carries a RectTransform, so that UI
// code and 3D code both find what they ask for. Angles are kept as set (0..360), as Unity shows them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Transform : Component, IEnumerable {
		internal Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();
		/// <summary>
		/// Scaling by lossyScale along the object's own axes matches Unity only while no rotation
		/// lies below a non-uniform scale; there Unity's matrices skew the space, and this code
		/// does not.
		/// </summary>
		Vector3 localPosition_ = new Vector3(0, 0, 0), localEuler_ = new Vector3(0, 0, 0), localScale_ = new Vector3(1, 1, 1);

		internal void copyFrom(Transform t) { localPosition_ = t.localPosition_; localEuler_ = t.localEuler_; localScale_ = t.localScale_; if (this is RectTransform r && t is RectTransform s) r.copyRect(s); }

		internal IEnumerable<Transform> selfAndDescendants() {
			yield return this;
			foreach (Transform c in children.ToList()) foreach (Transform d in c.selfAndDescendants()) yield return d;
		}

		public Transform parent { get { return parent_; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.parent_ != null) t = t.parent_; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		/// <summary>
		/// A transform with no parent gives 0 here, while Unity gives its place among the scene's
		/// root objects.
		/// </summary>
		public int GetSiblingIndex() { return parent_ == null ? 0 : parent_.children.IndexOf(this); }
		public void SetSiblingIndex(int i) {
			// Without a parent nothing moves here, while Unity reorders the scene's root objects.
			if (parent_ == null) return;
			parent_.children.Remove(this);
			parent_.children.Insert(Mathf.Clamp(i, 0, parent_.children.Count), this);
		}

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays) {
			if (p == parent_) return;
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 pos = position, euler = eulerAngles, scale = lossyScale;
			if (parent_ != null) parent_.children.Remove(this);
			parent_ = p;
			if (p != null) { p.children.Add(this); gameObject.dontDestroyOnLoad = false; }
			if (worldPositionStays) {
				position = pos; eulerAngles = euler;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale_ = new Vector3(div(scale.x, ps.x), div(scale.y, ps.y), div(scale.z, ps.z));
			}
			if (wasActive != gameObject.activeInHierarchy) Engine.activeChanged(gameObject, !wasActive);
		}

		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		static float div(float a, float b) { return b == 0 ? 0 : a / b; }
		static float snap(float v) { float r = (float)System.Math.Round(v); return Mathf.Abs(v - r) < 1e-3f ? r : v; }
		static float norm(float a) { a %= 360f; if (a < 0) a += 360f; return snap(a) == 360f ? 0 : snap(a); }
		static Vector3 norm(Vector3 e) { return new Vector3(norm(e.x), norm(e.y), norm(e.z)); }
		bool parentRotated { get { for (Transform p = parent_; p != null; p = p.parent_) if (p.localEuler_ != Vector3.zero) return true; return false; } }

		public Vector3 localPosition { get { return localPosition_; } set { localPosition_ = value; } }
		public Vector3 localScale { get { return localScale_; } set { localScale_ = value; } }
		public Vector3 localEulerAngles { get { return localEuler_; } set { localEuler_ = norm(value); } }
		public Quaternion localRotation { get { return Quaternion.Euler(localEuler_); } set { localEuler_ = norm(value.eulerAngles); } }
		public Quaternion rotation {
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}
		public Vector3 eulerAngles {
			get {
				if (!parentRotated) return localEuler_;
				return norm(rotation.eulerAngles);
			}
			set {
				if (parent_ == null || !parentRotated) localEuler_ = norm(value);
				else rotation = Quaternion.Euler(value);
			}
		}
		public Vector3 lossyScale {
			get {
				if (parent_ == null) return localScale_;
				Vector3 p = parent_.lossyScale;
				return new Vector3(p.x * localScale_.x, p.y * localScale_.y, p.z * localScale_.z);
			}
		}
		public Vector3 position {
			get { return parent_ == null ? localPosition_ : parent_.TransformPoint(localPosition_); }
			set { localPosition_ = parent_ == null ? value : parent_.InverseTransformPoint(value); }
		}
		public Vector3 TransformPoint(Vector3 local) {
			Vector3 s = lossyScale;
			Vector3 scaled = new Vector3(local.x * s.x, local.y * s.y, local.z * s.z);
			return position + (parentRotated || localEuler_ != Vector3.zero ? rotation * scaled : scaled);
		}
		public Vector3 InverseTransformPoint(Vector3 world) {
			Vector3 d = world - position;
			if (parentRotated || localEuler_ != Vector3.zero) d = Quaternion.Inverse(rotation) * d;
			Vector3 s = lossyScale;
			return new Vector3(div(d.x, s.x), div(d.y, s.y), div(d.z, s.z));
		}
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		public void LookAt(Vector3 target) {
			Vector3 d = target - position;
			if (d == Vector3.zero) return;
			float yaw = (float)System.Math.Atan2(d.x, d.z) * Mathf.Rad2Deg;
			float pitch = -(float)System.Math.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
			eulerAngles = new Vector3(pitch, yaw, 0);
		}
		public void LookAt(Transform target) { LookAt(target.position); }
	}

	public class RectTransform : Transform {
		Vector2 sizeDelta_ = new Vector2(100, 100);
		Vector2 offsetMax_;
		internal void copyRect(RectTransform r) { sizeDelta_ = r.sizeDelta_; offsetMax_ = r.offsetMax_; }
		public Vector2 sizeDelta { get { return sizeDelta_; } set { sizeDelta_ = value; } }
		public Vector2 offsetMax { get { return offsetMax_; } set { offsetMax_ = value; } }
	}
}
