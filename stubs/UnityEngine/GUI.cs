// Stand-in for Unity's immediate-mode GUI: nothing is drawn; every call adds a line to the frame's
// screen list (kind, text or texture, style, rect in screen pixels, and what matters to read it),
// and the controls answer the frame's mouse and keys. Not the real engine.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture background;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public Vector2 contentOffset;
		public Font font;
		public TextAnchor alignment;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			normal = new GUIStyleState { background = other.normal.background };
			contentOffset = other.contentOffset;
			font = other.font;
			alignment = other.alignment;
		}

		/// <summary>The current skin's custom style of that name, or a new empty one.</summary>
		public static implicit operator GUIStyle(string name)
		{
			if (GUI.skin)
				foreach (GUIStyle style in GUI.skin.customStyles)
					if (style.name == name)
						return style;
			return new GUIStyle { name = name };
		}
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static Color contentColor = Color.white;
		public static bool enabled = true;
		public static GUISkin skin;
		/// <summary>The screen list of the last frame played.</summary>
		public static List<string> screen = new List<string>();
		private static List<string> s_lines = new List<string>();
		private static bool s_in_scroll_view;
		private static Rect s_clip;
		private static Vector2 s_offset;
		private static int s_text_field_ix;
		private static int s_focused_text_field = -1;

		internal static void Clear()
		{
			screen = new List<string>();
			s_focused_text_field = -1;
		}

		internal static void BeginFrame()
		{
			s_lines = new List<string>();
			s_text_field_ix = 0;
		}

		internal static void ResetState()
		{
			color = Color.white;
			contentColor = Color.white;
			enabled = true;
			skin = null;
			s_in_scroll_view = false;
		}

		internal static void EndFrame()
		{
			foreach (GameObject o in Engine.s_objects)
			{
				GUITexture element = o.active ? o.GetComponent<GUITexture>() : null;
				if (element && element.enabled)
				{
					Rect r = element.pixelInset;
					// The rect comes from pixelInset alone, unlike Unity, which also adds the
					// object's transform position, in viewport units, to place a GUITexture.
					s_lines.Add("GUITexture " + (element.texture ? element.texture.name : "null") + " " + new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height));
				}
			}
			Camera camera = Camera.main;
			if (camera)
				s_lines.Add("Camera background " + camera.backgroundColor);
			screen = s_lines;
		}

		private static Vector2 Mouse(Vector3 position)
		{
			return new Vector2(position.x, Screen.height - position.y);
		}

		private static string Number(float value)
		{
			return value.ToString("0.##", CultureInfo.InvariantCulture);
		}

		/// <summary>Adds the line and turns rect into screen pixels; false where a scroll view leaves it out.</summary>
		private static bool Add(string kind, string content, GUIStyle style, string defaultStyle, ref Rect rect, string extra)
		{
			if (s_in_scroll_view)
			{
				rect = new Rect(rect.x + s_offset.x, rect.y + s_offset.y, rect.width, rect.height);
				float top = Math.Min(rect.y, rect.y + rect.height), bottom = Math.Max(rect.y, rect.y + rect.height);
				if (rect.x >= s_clip.x + s_clip.width || rect.x + rect.width <= s_clip.x || top >= s_clip.y + s_clip.height || bottom <= s_clip.y)
					return false;
			}
			string line = kind + " " + content + " (" + (style != null ? style.name : defaultStyle) + ") " + rect;
			if (color.a < 1)
				line += " alpha=" + Number(color.a);
			if (!enabled)
				line += " disabled";
			s_lines.Add(line + extra);
			return true;
		}

		private static string Quote(string text)
		{
			return "\"" + (text ?? "").Replace("\n", "\\n") + "\"";
		}

		private static string Name(Texture texture)
		{
			return texture ? texture.name : "null";
		}

		/// <summary>
		/// Only the release point is checked, unlike Unity, where a button fires only if the press
		/// also began on it; a press made elsewhere, dragged onto a control and released there
		/// clicks it here.
		/// </summary>
		private static bool Released(Rect rect)
		{
			return enabled && Input.GetMouseButtonUp(0) && rect.Contains(Mouse(Input.mousePosition));
		}

		public static void Label(Rect position, string text) { Label(position, text, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Add("Label", Quote(text), style, "label", ref position, ""); }
		public static void Box(Rect position, string text) { Box(position, text, null); }
		public static void Box(Rect position, string text, GUIStyle style) { Add("Box", Quote(text), style, "box", ref position, ""); }
		public static void Box(Rect position, Texture image, GUIStyle style) { Add("Box", Name(image), style, "box", ref position, ""); }
		public static bool Button(Rect position, string text) { return Button(position, text, null); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Add("Button", Quote(text), style, "button", ref position, "") && Released(position); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Add("Button", Name(image), style, "button", ref position, "") && Released(position); }

		public static bool Toggle(Rect position, bool value, string text)
		{
			if (Add("Toggle", Quote(text), null, "toggle", ref position, value ? " on" : " off") && Released(position))
				return !value;
			return value;
		}

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill, true, 0); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image, scaleMode, true, 0); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image, scaleMode, alphaBlend, 0); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			Add("DrawTexture", Name(image), null, scaleMode.ToString(), ref position, "");
		}

		/// <summary>Cells in rows of xCount; returns the cell released over, else the selected one.</summary>
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style)
		{
			if (!Add("SelectionGrid", Quote(string.Join("|", texts)), style, "button", ref position, " selected=" + selected) || !Released(position))
				return selected;
			int rows = (texts.Length + xCount - 1) / xCount;
			Vector2 mouse = Mouse(Input.mousePosition);
			int column = (int)((mouse.x - position.x) / (position.width / xCount));
			int row = (int)((mouse.y - position.y) / (position.height / rows));
			int cell = row * xCount + column;
			return cell < texts.Length ? cell : selected;
		}

		/// <summary>While the button, pressed inside the slider, is held, the value follows the pointer.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			bool visible = Add("HorizontalSlider", "", null, "horizontalslider", ref position, " value=" + Number(value));
			bool pressed = Input.GetMouseButton(0) || Input.GetMouseButtonUp(0);
			if (!visible || !enabled || !pressed || !position.Contains(Mouse(Input.s_press_position)))
				return value;
			float t = Mathf.Clamp01((Mouse(Input.mousePosition).x - position.x) / position.width);
			return leftValue + (rightValue - leftValue) * t;
		}

		/// <summary>The field clicked last takes the typed characters; Backspace deletes the last one.</summary>
		public static string TextField(Rect position, string text, int maxLength)
		{
			int ix = s_text_field_ix++;
			bool focused = ix == s_focused_text_field;
			if (focused)
			{
				text += Input.inputString;
				if (Input.GetKeyDown(KeyCode.Backspace) && text.Length > 0)
					text = text.Substring(0, text.Length - 1);
				if (text.Length > maxLength)
					text = text.Substring(0, maxLength);
			}
			if (Add("TextField", Quote(text), null, "textfield", ref position, focused ? " focused" : "") && enabled && Input.GetMouseButtonUp(0))
			{
				if (position.Contains(Mouse(Input.mousePosition)))
					s_focused_text_field = ix;
				else if (focused)
					s_focused_text_field = -1;
			}
			return text;
		}

		/// <summary>
		/// Shows the content at the scroll position held within the content's range, as the
		/// engine's scroll bars do, and returns that position.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			// The position is only clamped and handed back, never moved by the wheel or a drag,
			// unlike Unity's scroll view, which scrolls on mouse input.
			scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, Math.Max(0, viewRect.width - position.width));
			scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, Math.Max(0, viewRect.height - position.height));
			Add("ScrollView", "", null, "scrollview", ref position, " scroll=" + Number(scrollPosition.y));
			s_in_scroll_view = true;
			s_clip = position;
			s_offset = new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y);
			return scrollPosition;
		}

		public static void EndScrollView()
		{
			s_in_scroll_view = false;
		}
	}
}
