using System;
using UnityEngine;

/// <summary>
/// Animates the shared mesh's vertex heights as a travelling sine wave.
/// </summary>
[Serializable]
public class mesh_waves : MonoBehaviour
{
	public float  waves_heightor;
	
	public float  waves_speedor;
	
	private float[]  sin_table;

	public mesh_waves()
	{
		waves_heightor = 0.25f;
		waves_speedor = 12f;
	}

	public virtual void Start()
	{
		sin_table = new float[360];
		
		for (int n = 0; n < 360; n = checked(n + 1))
		{
			// Table of whole-degree sines, so the lookup index must stay in 0..359.
			sin_table[n] = Mathf.Sin(0.017453292f * n);
		}
	}

	public virtual void Update()
	{
		Mesh mesh = ((MeshFilter)GetComponent(typeof(MeshFilter))).sharedMesh;
		Vector3[] vertices = mesh.vertices;
		Vector3[] normals = mesh.normals;

		for (int n = 0; n < UnityScript.Lang.Extensions.get_length(vertices); n = checked(n + 1))
		{
			// Repeat keeps the phase within 0..2π, and a phase that rounds to 360 degrees wraps to
			// index 0, so the index stays in 0..359. Each vertex is offset by 2 radians.
			vertices[n].y = sin_table[checked((int)Mathf.Floor(57.29578f * Mathf.Repeat(waves_speedor * Time.time + n * 2, 6.28318548f))) % 360] * waves_heightor;
		}
		
		// Writes to the shared mesh, so every object using that mesh moves with it.
		mesh.vertices = vertices;
		mesh.RecalculateNormals();
	}
}
