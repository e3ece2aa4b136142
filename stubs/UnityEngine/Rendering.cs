// Stand-ins for Unity 4's rendering types: Renderer, LineRenderer and Material keep what they are given (a material
// stores its properties); nothing is drawn — GL and Gizmos draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Unity's getter hands back a new array of instanced copies of the renderer's materials;
		/// this stub returns the stored array and the same Material objects.
		/// </summary>
		public Material[] materials { get; set; } = new Material[0];
	}

	public sealed class LineRenderer : Renderer
	{
		private List<Vector3> _positions = new List<Vector3>();

		public void SetVertexCount(int pCount)
		{
			_positions = new List<Vector3>(new Vector3[pCount]);
		}

		public void SetPosition(int pIndex, Vector3 pPosition)
		{
			_positions[pIndex] = pPosition;
		}
	}

	public class Material : Object
	{
		private Dictionary<string, Color> _colors = new Dictionary<string, Color>();
		private Dictionary<string, float> _floats = new Dictionary<string, float>();
		private Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();
		private Dictionary<string, Vector2> _scales = new Dictionary<string, Vector2>();

		/// <summary>
		/// The contents are ignored here, while Unity 4 builds the material's shader from them;
		/// only properties later set through the setters exist.
		/// </summary>
		public Material(string pContents)
		{
		}

		private static T Get<T>(Dictionary<string, T> pValues, string pName, T pDefault)
		{
			T value;
			return pValues.TryGetValue(pName, out value) ? value : pDefault;
		}

		public Color GetColor(string pName)
		{
			return Get(_colors, pName, Color.clear);
		}

		public void SetColor(string pName, Color pValue)
		{
			_colors[pName] = pValue;
		}

		public float GetFloat(string pName)
		{
			return Get(_floats, pName, 0f);
		}

		public void SetFloat(string pName, float pValue)
		{
			_floats[pName] = pValue;
		}

		public Vector2 GetTextureOffset(string pName)
		{
			return Get(_offsets, pName, Vector2.zero);
		}

		public void SetTextureOffset(string pName, Vector2 pValue)
		{
			_offsets[pName] = pValue;
		}

		public Vector2 GetTextureScale(string pName)
		{
			return Get(_scales, pName, Vector2.one);
		}

		public void SetTextureScale(string pName, Vector2 pValue)
		{
			_scales[pName] = pValue;
		}

		// Interpolates the colours and floats of two materials into this one.
		public void Lerp(Material pStart, Material pEnd, float pTime)
		{
			foreach (string key in pStart._colors.Keys)
			{
				SetColor(key, Color.Lerp(pStart.GetColor(key), pEnd.GetColor(key), pTime));
			}
			foreach (string key in pStart._floats.Keys)
			{
				SetFloat(key, Mathf.Lerp(pStart.GetFloat(key), pEnd.GetFloat(key), pTime));
			}
		}

		/// <summary>
		/// Always true in this stub; Unity returns false when this pass should not be rendered.
		/// </summary>
		public bool SetPass(int pPass)
		{
			return true;
		}
	}

	public static class GL
	{
		public const int QUADS = 7;

		public static void PushMatrix()
		{
		}

		public static void PopMatrix()
		{
		}

		public static void LoadPixelMatrix()
		{
		}

		public static void Begin(int pMode)
		{
		}

		public static void End()
		{
		}

		public static void Color(Color pColor)
		{
		}

		public static void Vertex3(float pX, float pY, float pZ)
		{
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawSphere(Vector3 pCenter, float pRadius)
		{
		}

		public static void DrawWireSphere(Vector3 pCenter, float pRadius)
		{
		}

		public static void DrawLine(Vector3 pFrom, Vector3 pTo)
		{
		}

		public static void DrawCube(Vector3 pCenter, Vector3 pSize)
		{
		}
	}
}
