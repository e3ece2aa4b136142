// Stand-in for UnityEngine.Transform (Unity 4): the hierarchy with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> _children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				if (_parent != null)
				{
					_parent._children.Remove(this);
				}
				_parent = value;
				if (_parent != null)
				{
					_parent._children.Add(this);
					Vector3 parentScale = _parent.lossyScale;
					localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
				}
				else
				{
					localScale = worldScale;
				}
				position = worldPosition;
				rotation = worldRotation;
				Lifecycle.Refresh(gameObject);
			}
		}

		public Transform root
		{
			get { return _parent == null ? this : _parent.root; }
		}

		public int childCount
		{
			get { return _children.Count; }
		}

		public Transform GetChild(int pIndex)
		{
			return _children[pIndex];
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(_children).GetEnumerator();
		}

		/// <summary>
		/// Uses the lossy scale, so under a non-uniformly scaled parent with a rotated child the
		/// result can differ from Unity, which applies the full chain of parent matrices.
		/// </summary>
		public Vector3 TransformPoint(Vector3 pPoint)
		{
			return position + rotation * Vector3.Scale(lossyScale, pPoint);
		}

		public Vector3 InverseTransformPoint(Vector3 pPoint)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (pPoint - position);
			Vector3 scale = lossyScale;
			return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
		}

		public void LookAt(Vector3 pWorldPosition)
		{
			if (pWorldPosition != position)
			{
				rotation = Quaternion.LookRotation(pWorldPosition - position, Vector3.up);
			}
		}

		public void Rotate(Vector3 pAxis, float pAngle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(pAngle, pAxis);
		}
	}
}
