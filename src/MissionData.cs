using UnityEngine;

/// <summary>
/// One entry of the mission list; score and kill_percentage hold the best results per game mode.
/// </summary>
public class MissionData
{
	public string mission_name;
	public Texture mission_texture;
	public Texture mission_icon;
	public string object_name;
	public int level_ix;
	public int[] score = new int[2];
	public int[] kill_percentage = new int[2];
}
