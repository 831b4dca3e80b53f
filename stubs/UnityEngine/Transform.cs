// Stand-in for the Unity engine (UnityEngine.Transform): the hierarchy, local and world placement.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == parentTransform) return;
			Vector3 worldPosition = position;
			Vector3 worldScale = lossyScale;
			Host.ChangeHierarchy(go, () =>
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = newParent;
				if (newParent != null) newParent.children.Add(this);
			});
			if (worldPositionStays)
			{
				position = worldPosition;
				Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
				localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
		}

		static float Divide(float a, float b) { return b == 0f ? a : a / b; }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }

		public Transform GetChild(int index) { return children[index]; }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				current = current.children.FirstOrDefault(c => c.name == part);
				if (current == null) return null;
			}
			return current;
		}

		public Transform FindChild(string name) { return Find(name); }

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 inParent = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
			Vector3 d = Quaternion.Inverse(localRotation) * (inParent - localPosition);
			return new Vector3(Divide(d.x, localScale.x), Divide(d.y, localScale.y), Divide(d.z, localScale.z));
		}
	}
}
