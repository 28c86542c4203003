// Stand-in for the engine's immediate-mode GUI. Not the engine: nothing is rendered; each pass
// keeps what it drew, so that the host can print the screen, and a button reports a click.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, MiddleLeft, MiddleCenter }

	public enum ScaleMode { ScaleAndCrop }

	public class Font { }

	public class Texture2D
	{
		public string name = "";
		public readonly int width, height;
		readonly Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>Coordinates outside the texture wrap around, as with a repeating texture.</summary>
		public void SetPixel(int x, int y, Color color) => pixels[(y % height) * width + x % width] = color;

		public void Apply() { }
	}

	public class GUIContent
	{
		public string text = "";

		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public Font font;
		public TextAnchor alignment;
		public Vector2 contentOffset;
		public RectOffset padding = new RectOffset();

		/// <summary>Each character is 0.6 of the font size wide and each line 1.2 high, plus the padding.</summary>
		public Vector2 CalcSize(GUIContent content)
		{
			string[] lines = content.text.Split('\n');
			return new Vector2(0.6f * fontSize * lines.Max(l => l.Length) + padding.left + padding.right, 1.2f * fontSize * lines.Length + padding.top + padding.bottom);
		}
	}

	/// <summary>One control that a GUI pass drew, in screen pixels from the top left.</summary>
	public class DrawnControl
	{
		public string kind, text, background;
		public Rect rect;
		public bool enabled, clicked;
		public Color color;
	}

	public static class GUI
	{
		public static bool enabled = true;
		public static Color color = new Color(1f, 1f, 1f);
		/// <summary>For the host: what the pass drew; the host empties it before each pass.</summary>
		public static readonly List<DrawnControl> drawn = new List<DrawnControl>();

		public static bool Button(Rect position, string text, GUIStyle style) => Button(position, new GUIContent(text), style);

		/// <summary>
		/// True in the frame in which a left press is released inside the button, unless a button
		/// drawn before it in the pass took that release.
		/// </summary>
		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			bool taken = drawn.Any(c => c.clicked);
			Rect at = Draw("Button", position, content.text, style.normal.background);
			Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			return drawn[drawn.Count - 1].clicked = enabled && !taken && Input.GetMouseButtonUp(0) && at.Contains(mouse);
		}

		public static void Box(Rect position, string text, GUIStyle style) => Box(position, new GUIContent(text), style);

		public static void Box(Rect position, GUIContent content, GUIStyle style) => Draw("Box", position, content.text, style.normal.background);

		public static void Box(Rect position, Texture2D image, GUIStyle style) => Draw("Box", position, "", style.normal.background);

		public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode, bool alphaBlend) => Draw("Texture", position, "", image);

		internal static Rect Draw(string kind, Rect position, string text, Texture2D background)
		{
			Rect at = new Rect(position.x + GUILayout.area.x, position.y + GUILayout.area.y, position.width, position.height);
			drawn.Add(new DrawnControl { kind = kind, rect = at, text = text, background = background?.name, enabled = enabled, color = color });
			return at;
		}
	}

	public static class GUILayout
	{
		internal static Rect area;

		/// <summary>Controls drawn until EndArea are placed relative to the area.</summary>
		public static void BeginArea(Rect screenRect, Texture2D image, GUIStyle style)
		{
			GUI.Draw("Area", screenRect, "", style.normal.background);
			area = screenRect;
		}

		public static void EndArea() => area = default(Rect);
	}
}
