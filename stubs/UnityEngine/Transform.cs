// Stand-in for the Unity engine: Transform. A child's world position and rotation follow its
// parent's (the parent's scale is not applied); setting the parent keeps the world position.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		/// <summary>
		/// This getter has no setter in this stub, while Unity's Transform.eulerAngles can also be
		/// set.
		/// </summary>
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		/// <summary>Turns the forward axis toward the point, keeping the world up (no roll).</summary>
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 f = (worldPosition - position).normalized;
			if (f.magnitude > 0)
				rotation = Quaternion.Euler(-Mathf.Asin(f.y) * Mathf.Rad2Deg, Mathf.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public Vector3 InverseTransformDirection(Vector3 direction)
		{
			return Quaternion.Inverse(rotation) * direction;
		}
	}
}
