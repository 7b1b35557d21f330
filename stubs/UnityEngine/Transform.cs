// Stand-in for Unity's Transform and RectTransform: position, rotation and scale through the parent chain.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parent_; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parent_ != null)
				parent_.children.Remove(this);
			parent_ = p;
			if (p != null)
				p.children.Add(this);
			// With worldPositionStays only position and rotation are put back; localScale stays as
			// it was, unlike Unity, which also adjusts the local scale to keep the world scale.
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
			Host.Refresh(gameObject);
		}

		// Hands this transform's place over to a Transform of another kind (RectTransform).
		internal void ReplaceWith(Transform t)
		{
			t.localPosition = localPosition;
			t.localRotation = localRotation;
			t.localScale = localScale;
			t.parent_ = parent_;
			if (parent_ != null)
				parent_.children[parent_.children.IndexOf(this)] = t;
			foreach (Transform c in children) {
				c.parent_ = t;
				t.children.Add(c);
			}
			t.gameObject_ = gameObject_;
			gameObject_.components[0] = t;
			destroyed = true;
		}

		public Transform root { get { return parent_ == null ? this : parent_.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public Vector3 position
		{
			get { return parent_ == null ? localPosition : parent_.TransformPoint(localPosition); }
			set { localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parent_ == null ? local : parent_.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parent_ != null)
				p = parent_.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public Vector3 lossyScale
		{
			get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); }
		}

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public sealed class RectTransform : Transform
	{
		/// <summary>
		/// Here anchoredPosition is simply localPosition's x and y, with no anchors or pivot,
		/// unlike Unity, where it is measured from the anchor reference point.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}
