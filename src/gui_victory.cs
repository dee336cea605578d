/*
 * Registers itself as the shared instance and hides its object; once shown, OnGUI restores normal
 * time and loads the victory level.
 */
using System;
using UnityEngine;

[Serializable]
public class gui_victory : MonoBehaviour
{
	public GUISkin  mySkin;
	
	public static gui_victory  s_instance = null;

	public virtual void Awake()
	{
		s_instance = this;
		gameObject.active = false;
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		Time.timeScale = 1;
		globals.LoadLevelMy(globals.s_victory_level_ix, false);
	}
}
