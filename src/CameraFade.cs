/*
 * Draws a full-screen quad in `color` with alpha blending and no depth writes just before this
 * camera renders, so changing `color` fades the view.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraFade : MonoBehaviour
{
	private Color lastColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
	private Material material;
	public Color color;

	void Awake()
	{
		material = new Material("Shader \"Lines/Colored Blended\" { SubShader { Pass { Blend SrcAlpha OneMinusSrcAlpha ZWrite Off Cull Off Fog { Mode Off } BindChannels { Bind \"vertex\", vertex Bind \"color\", color } } } }");
	}

	void OnPreRender()
	{
		// Skips only when the color is unchanged and fully transparent, so a switch to transparent
		// is still drawn once before drawing stops.
		if (lastColor == color && color.a == 0)
		{
			return;
		}

		material.SetPass(0);
		float w = Screen.width;
		float h = Screen.height;

		GL.PushMatrix();
		GL.LoadPixelMatrix();
		GL.Begin(GL.QUADS);

		GL.Color(color);
		GL.Vertex3(0, 0, 0);
		GL.Vertex3(w, 0, 0);
		GL.Vertex3(w, h, 0);
		GL.Vertex3(0, h, 0);

		GL.End();
		GL.PopMatrix();
		lastColor = color;
	}
}
