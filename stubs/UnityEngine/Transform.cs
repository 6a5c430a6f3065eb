// Stands in for UnityEngine.Transform: position, rotation and scale, local and in the world, in a hierarchy of
// parents and children (Find by name or path, enumeration of the children).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting it keeps the world position, rotation and scale, as in Unity.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				Attach(value);
				position = pos;
				rotation = rot;
				Vector3 parentScale = value is null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(scale.x / parentScale.x, scale.y / parentScale.y, scale.z / parentScale.z);
			}
		}

		// Moves this transform under another, keeping its local values; a child of an asset becomes an asset.
		internal void Attach(Transform value)
		{
			if (parentTransform is not null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value is null)
				return;
			value.children.Add(this);
			if (value.gameObject.isAsset && !gameObject.isAsset)
				foreach (GameObject go in gameObject.Tree())
				{
					go.isAsset = true;
					UnityHost.objects.Remove(go);
				}
		}

		public Vector3 position
		{
			get { return parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parentTransform is null ? p : parentTransform.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(localRotation) * ((parentTransform is null ? point : parentTransform.InverseTransformPoint(point)) - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		/// <summary>Turns the transform by `angle` degrees about the world axis through the world point.</summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>The child of that name (inactive ones too), or a path of names separated by '/'.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t is null)
					return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
