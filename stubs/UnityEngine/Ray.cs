// Stand-in for UnityEngine.Ray (Unity 4): origin and normalized direction, GetPoint.
namespace UnityEngine
{
	public struct Ray
	{
		private Vector3 _origin;
		private Vector3 _direction;

		public Ray(Vector3 pOrigin, Vector3 pDirection)
		{
			_origin = pOrigin;
			_direction = pDirection.normalized;
		}

		/// <summary>
		/// These are read-only here; Unity's Ray can also set origin and direction.
		/// </summary>
		public Vector3 origin
		{
			get { return _origin; }
		}

		public Vector3 direction
		{
			get { return _direction; }
		}

		public Vector3 GetPoint(float pDistance)
		{
			return _origin + _direction * pDistance;
		}
	}
}
