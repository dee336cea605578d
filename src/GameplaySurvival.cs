using System;
using UnityEngine;

/// <summary>
/// Present while a level is played in survival mode; player_controller adds it at level start.
/// </summary>
[Serializable]
public class GameplaySurvival : MonoBehaviour
{
	public static GameplaySurvival s_instance;

	public virtual void Awake()
	{
		s_instance = this;
	}
}
