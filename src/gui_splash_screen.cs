/*
 * Shows a series of splash images and then loads the next scene. Before that it can show a
 * full-screen disclaimer that only has to be accepted once. Awake decides whether the disclaimer
 * is needed. OnGUI draws either the disclaimer with its two hidden buttons or the current splash
 * image. The ChangeTextureIxCR coroutine steps m_texture_ix through splash_textures and sets the
 * camera background colour for each one. The coroutine only starts once the disclaimer is
 * confirmed, either from Awake or from the accept button.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class gui_splash_screen : MonoBehaviour
{
	public GUISkin mySkin;

	public SplashTextureInfo[]  splash_textures;
	public Texture  diclaimer_en;
	public Texture  diclaimer_cn;
	
	private int  m_texture_ix;
	private bool  m_disclaimer_confirmed;
	private bool  m_chinese_version;
	
	public gui_splash_screen()
	{
		// Starts as confirmed, so the disclaimer is skipped entirely when no English disclaimer
		// texture is assigned.
		m_disclaimer_confirmed = true;
	}

	public virtual void Awake()
	{
		if (diclaimer_en)
		{
			// A stored nonzero value means the disclaimer was accepted in an earlier run.
			m_disclaimer_confirmed = (PlayerPrefs.GetInt("disclaimer_confirmo", 0) == 0) ? false : true;
			m_chinese_version = (Application.systemLanguage != SystemLanguage.Chinese) ? false : true;
		}
		if (m_disclaimer_confirmed)
		{
			StartCoroutine_Auto(ChangeTextureIxCR());
		}
	}

	public virtual IEnumerator ChangeTextureIxCR()
	{
		while (true)
		{
			Camera.main.backgroundColor = splash_textures[m_texture_ix].background_color;
			yield return new WaitForSeconds(splash_textures[m_texture_ix].show_time);
			// On the last entry the index stays where it is and the next scene in build order is
			// loaded; with three entries, that happens once index 2 has been shown.
			if (m_texture_ix < (checked(UnityScript.Lang.Extensions.get_length(splash_textures) - 1)))
			{
				m_texture_ix = checked(m_texture_ix + 1);
			}
			else
			{
				Application.LoadLevel(checked(Application.loadedLevel + 1));
			}
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.Label(PlatformUtils.GuiRect(160, 240, 20, 20), ".");
		
		if (!m_disclaimer_confirmed)
		{
			GUI.DrawTexture(PlatformUtils.GuiRectFull(), (!m_chinese_version) ? diclaimer_en : diclaimer_cn, ScaleMode.StretchToFill, false);
			
			if (GUI.Button(PlatformUtils.GuiRectFull(10, 440, 140, 40), string.Empty, new GUIStyle("button_hidden_icon")))
			{
				// Saving the flag lets later launches skip the disclaimer.
				PlayerPrefs.SetInt("disclaimer_confirmo", 1);
				m_disclaimer_confirmed = true;
				StartCoroutine_Auto(ChangeTextureIxCR());
			}
			
			if (GUI.Button(PlatformUtils.GuiRectFull(170, 440, 140, 40), string.Empty, new GUIStyle("button_hidden_icon")) || Input.GetKeyDown(KeyCode.Escape))
			{
				Process.GetCurrentProcess().Kill();
			}
		}
		else
		{
			if (PlatformUtils.IsLandscape())
			{
				// In landscape the 512-wide area starts at -96, so its centre (-96 + 256 = 160)
				// matches the centre of the 320-wide portrait layout.
				GUI.DrawTexture(PlatformUtils.GuiRect(-96, 0, 512, 480), splash_textures[m_texture_ix].splash_texture, ScaleMode.ScaleToFit, false);
			}
			else
			{
				GUI.DrawTexture(PlatformUtils.GuiRect(0, 0, 320, 480), splash_textures[m_texture_ix].splash_texture, ScaleMode.ScaleToFit, false);
			}
		}
	}
}

[Serializable]
public class SplashTextureInfo
{
	public Texture  splash_texture;
	
	public float  show_time;
	
	public Color  background_color;


	public SplashTextureInfo()
	{
		show_time = 5f;
		background_color = new Color(0, 0, 0, 1f);
	}
}
