using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Key and joypad navigation for a screen's buttons. The buttons drawn between BeginKeys and
/// EndKeys are numbered; the arrows move the focus over them, the focused one looks selected and
/// fires on the accept key. A key that one GUIMy used counts for no other read in that frame.
/// </summary>
[Serializable]
public class GUIMy : MonoBehaviour
{
	private static int s_used_keys_frame = -1;
	private static List<string> s_used_keys = new List<string>();

	private bool m_horizontal;
	private int m_focus;
	private int m_button_ix;
	private int m_button_cnt;
	private int m_keys_frame = -1;

	public virtual void SetHorizontal(bool _horizontal)
	{
		m_horizontal = _horizontal;
	}

	public virtual void InitFocus(int _ix)
	{
		m_focus = _ix;
	}

	public virtual void BeginKeys()
	{
		m_keys_frame = Time.frameCount;
		m_button_ix = 0;
		if (m_button_cnt == 0)
			return;
		if (GetKeyDown(m_horizontal ? KeyCode.RightArrow : KeyCode.DownArrow))
			m_focus = (m_focus + 1) % m_button_cnt;
		else if (GetKeyDown(m_horizontal ? KeyCode.LeftArrow : KeyCode.UpArrow))
			m_focus = (m_focus + m_button_cnt - 1) % m_button_cnt;
	}

	public virtual void EndKeys()
	{
		m_button_cnt = m_button_ix;
		m_keys_frame = -1;
	}

	public virtual bool Button(Rect _rect, string _text)
	{
		return Button(_rect, _text, "button");
	}

	public virtual bool Button(Rect _rect, string _text, GUIStyle _style)
	{
		if (m_keys_frame != Time.frameCount)
			return GUI.Button(_rect, _text, _style);
		bool focused = m_button_ix++ == m_focus;
		bool pressed = Button(_rect, _text, _style, focused);
		return pressed || (focused && GUI.enabled && GetAcceptKeyDown());
	}

	public virtual bool ButtonAccept(Rect _rect, string _text)
	{
		bool pressed = Button(_rect, _text);
		return GUI.enabled && (pressed || GetAcceptKeyDown());
	}

	public virtual bool ButtonCancel(Rect _rect, string _text)
	{
		return ButtonCancel(_rect, _text, "button");
	}

	public virtual bool ButtonCancel(Rect _rect, string _text, GUIStyle _style)
	{
		bool pressed = Button(_rect, _text, _style);
		return GUI.enabled && (pressed || GetCancelKeyDown());
	}

	public virtual bool GetKeyDown(KeyCode _key)
	{
		return UseKey(_key.ToString());
	}

	public virtual bool GetAcceptKeyDown()
	{
		return UseKey("Return") || UseKey("joystick button 0");
	}

	public virtual bool GetCancelKeyDown()
	{
		return UseKey("Escape") || UseKey("joystick button 1");
	}

	/// <summary>
	/// True once for a key that is down this frame; then it is used, for every GUIMy.
	/// </summary>
	private static bool UseKey(string _key)
	{
		if (s_used_keys_frame != Time.frameCount)
		{
			s_used_keys_frame = Time.frameCount;
			s_used_keys.Clear();
		}
		if (!Input.GetKeyDown(_key) || s_used_keys.Contains(_key))
			return false;
		s_used_keys.Add(_key);
		return true;
	}

	public static bool GetKeysLocked()
	{
		return s_used_keys_frame == Time.frameCount && s_used_keys.Count > 0;
	}

	public static void Label(Rect _rect, string _text)
	{
		GUI.Label(_rect, _text);
	}

	public static void Label(Rect _rect, string _text, GUIStyle _style)
	{
		GUI.Label(_rect, _text, _style);
	}

	public static void Box(Rect _rect, string _text, GUIStyle _style)
	{
		GUI.Box(_rect, _text, _style);
	}

	/// <summary>
	/// A selected button is drawn with the skin's "button_selected" style.
	/// </summary>
	public static bool Button(Rect _rect, string _text, GUIStyle _style, bool _selected)
	{
		return GUI.Button(_rect, _text, _selected ? "button_selected" : _style);
	}

	public static bool ButtonStatic(Rect _rect, string _text, GUIStyle _style)
	{
		return GUI.Button(_rect, globals.s_chinese_version ? TextsLibrary.LocalizeText(_text) : _text, _style);
	}

	/// <summary>
	/// The Chinese ("_cn") or landscape ("_landscape") variant of a texture, or null where there is
	/// none.
	/// </summary>
	public static Texture LoadGUITexture(string _name)
	{
		if (globals.s_chinese_version)
			return Resources.Load(_name + "_cn") as Texture;
		if (PlatformUtils.IsLandscape())
			return Resources.Load(_name + "_landscape") as Texture;
		return null;
	}
}
