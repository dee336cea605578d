using System;
using UnityEngine;

/// <summary>
/// One of the player's planes: its thumbnail on the selection screen and its model.
/// </summary>
[Serializable]
public class PlaneModelInfo
{
	public Texture selection_texture;
	public GameObject model;
}
