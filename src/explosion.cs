using System;
using UnityEngine;

/// <summary>
/// An explosion effect: its particle_emit plays it and switches it off again.
/// </summary>
[Serializable]
public class explosion : MonoBehaviour
{
	public virtual void OnExplosion(Vector3 _pos)
	{
		transform.position = _pos;
		gameObject.active = true;
	}
}
