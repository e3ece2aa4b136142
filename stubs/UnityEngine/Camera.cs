// Stand-in for UnityEngine.Camera (Unity 4): a perspective camera on its transform; Camera.main is the first one found.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;

		public static Camera main
		{
			get { return Object.FindObjectOfType<Camera>(); }
		}

		private float aspect
		{
			get { return Screen.width / (float)Screen.height; }
		}

		private float tangent
		{
			get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		}

		public Vector3 WorldToViewportPoint(Vector3 pPosition)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (pPosition - transform.position);
			return new Vector3(0.5f + local.x / (local.z * tangent * aspect) * 0.5f, 0.5f + local.y / (local.z * tangent) * 0.5f, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 pPosition)
		{
			Vector3 viewport = WorldToViewportPoint(pPosition);
			return new Vector3(viewport.x * Screen.width, viewport.y * Screen.height, viewport.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 pPosition)
		{
			return transform.position + transform.rotation * ViewDirection(pPosition) * pPosition.z;
		}

		public Ray ScreenPointToRay(Vector3 pPosition)
		{
			Vector3 direction = transform.rotation * ViewDirection(pPosition);
			return new Ray(transform.position + direction * nearClipPlane, direction);
		}

		// The direction through a screen point in camera space, scaled to a depth of one.
		private Vector3 ViewDirection(Vector3 pPosition)
		{
			float x = (pPosition.x / Screen.width * 2f - 1f) * tangent * aspect;
			float y = (pPosition.y / Screen.height * 2f - 1f) * tangent;
			return new Vector3(x, y, 1f);
		}
	}
}
