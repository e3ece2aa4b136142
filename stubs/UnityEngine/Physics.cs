// Stand-in for Unity 4's physics queries: Physics.Raycast against Box and Sphere colliders with layer masks
// (a ray that starts inside a collider does not hit it), LayerMask, the collider and rigidbody components.
// There is no simulation: a Rigidbody keeps the velocity it is given.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Collider collider { get; internal set; }
	}

	public static class LayerMask
	{
		private static List<string> _names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		// Unity's built-in layers; a project's own layer name takes the next free user layer from 8 on.
		public static int NameToLayer(string pName)
		{
			// Unity returns -1 for a layer name the project does not define; this stub never does,
			// because any unknown name is added to the list.
			if (!_names.Contains(pName))
			{
				_names.Add(pName);
			}
			return _names.IndexOf(pName);
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Vector3 pOrigin, Vector3 pDirection, float pDistance)
		{
			RaycastHit hit;
			return Raycast(new Ray(pOrigin, pDirection), out hit, pDistance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 pOrigin, Vector3 pDirection, out RaycastHit pHit)
		{
			return Raycast(new Ray(pOrigin, pDirection), out pHit, Mathf.Infinity, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray pRay, out RaycastHit pHit, float pDistance, int pLayerMask)
		{
			pHit = new RaycastHit();
			float nearest = pDistance;
			foreach (Collider collider in Object.FindObjectsOfType<Collider>())
			{
				float distance;
				if ((pLayerMask & (1 << collider.gameObject.layer)) != 0 && collider.Intersect(pRay, out distance) && distance <= nearest)
				{
					nearest = distance;
					pHit = new RaycastHit { point = pRay.GetPoint(distance), collider = collider };
				}
			}
			return pHit.collider != null;
		}
	}

	public abstract class Collider : Component
	{
		public bool isTrigger { get; set; }

		internal abstract bool Intersect(Ray pRay, out float pDistance);
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		// Slab test in the box's own space, where the ray keeps its world parameter.
		internal override bool Intersect(Ray pRay, out float pDistance)
		{
			Vector3 origin = transform.InverseTransformPoint(pRay.origin) - center;
			Vector3 direction = transform.InverseTransformPoint(pRay.origin + pRay.direction) - center - origin;
			float near = float.NegativeInfinity;
			float far = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
				float d = axis == 0 ? direction.x : axis == 1 ? direction.y : direction.z;
				float half = (axis == 0 ? size.x : axis == 1 ? size.y : size.z) * 0.5f;
				if (Mathf.Abs(d) < 1e-8f)
				{
					if (o < -half || o > half)
					{
						near = float.PositiveInfinity;
					}
					continue;
				}
				float t1 = (-half - o) / d;
				float t2 = (half - o) / d;
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			pDistance = near;
			return near <= far && near >= 0;
		}
	}

	public sealed class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;

		internal override bool Intersect(Ray pRay, out float pDistance)
		{
			Vector3 scale = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z));
			Vector3 offset = pRay.origin - transform.position;
			float b = Vector3.Dot(offset, pRay.direction);
			float c = offset.sqrMagnitude - r * r;
			pDistance = -b - Mathf.Sqrt(Mathf.Max(0, b * b - c));
			return c > 0 && b * b - c >= 0 && pDistance >= 0;
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public sealed class BoxCollider2D : Collider2D
	{
	}

	public sealed class Rigidbody : Component
	{
		public bool useGravity { get; set; } = true;
		public Vector3 velocity { get; set; }

		/// <summary>
		/// Empty in this stub: Unity applies the torque to the body's rotation during the physics
		/// step, while here nothing changes.
		/// </summary>
		public void AddTorque(Vector3 pTorque)
		{
		}
	}

	public class Collision
	{
		/// <summary>
		/// Always the zero vector here, since nothing sets it; Unity fills in the relative velocity
		/// of the two colliding bodies.
		/// </summary>
		public Vector3 relativeVelocity { get; }
	}
}
