// Stand-in for the Unity engine's objects, components and coroutines: plain C# classes with the
// members that the scripts call and the life cycle that the frame loop (Engine.cs) drives. Not the
// real engine: no rendering, physics or audio output.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		internal bool m_destroyed;

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.m_destroyed;
		}

		public static void Destroy(Object o)
		{
			Engine.DestroyObject(o);
		}

		public override string ToString()
		{
			return name;
		}
	}

	public class Texture : Object { }
	public class Font : Object { }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_active = true;
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			Engine.s_objects.Add(this);
		}

		public Transform transform { get { return (Transform)m_components[0]; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public bool active
		{
			get { return m_active && !m_destroyed; }
			set { Engine.SetActive(this, value); }
		}

		public void SetActiveRecursively(bool state)
		{
			// With no hierarchy, this sets only this object, unlike Unity, which also sets every
			// child.
			active = state;
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.m_game_object = this;
			// The name is copied once here, unlike Unity, where a component's name is always its
			// GameObject's; renaming the object later leaves its components with the old name.
			component.name = name;
			m_components.Add(component);
			Engine.OnComponentAdded(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return m_components.Find(c => type.IsInstanceOfType(c) && !c.m_destroyed);
		}

		public Component GetComponent(string type)
		{
			return m_components.Find(c => c.GetType().Name == type && !c.m_destroyed);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		/// <summary>Calls the method on every behaviour of the object, disabled ones too, as Unity does.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component component in m_components.ToArray())
				if (component is MonoBehaviour behaviour && !behaviour.m_destroyed)
					received |= Engine.Call(behaviour, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			return Engine.s_objects.Find(o => o.name == name && o.active);
		}
	}

	public class Component : Object
	{
		internal GameObject m_game_object;

		public GameObject gameObject { get { return m_game_object; } }
		public Transform transform { get { return m_game_object.transform; } }

		public Component GetComponent(Type type) { return m_game_object.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return m_game_object.GetComponent<T>(); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			m_game_object.SendMessage(methodName, value, options);
		}
	}

	/// <summary>Position only; there is no hierarchy, so localPosition is the position.</summary>
	public class Transform : Component
	{
		public Vector3 position;

		public Vector3 localPosition
		{
			get { return position; }
			set { position = value; }
		}
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set { Engine.SetEnabled(this, value); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_enable_called;
		internal bool m_started;
		internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();
		public bool useGUILayout = true;

		/// <summary>
		/// The coroutine starts even on an inactive object, unlike Unity, which logs an error and
		/// does not start it.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			m_coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine)
		{
			return StartCoroutine(routine);
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine coroutine in m_coroutines)
				coroutine.m_done = true;
			m_coroutines.Clear();
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}

	/// <summary>A running iterator: resumed by the frame loop once its wait is over.</summary>
	public class Coroutine : YieldInstruction
	{
		private readonly MonoBehaviour m_owner;
		private readonly IEnumerator m_routine;
		private double m_resume_time;
		internal int m_stepped_frame;
		internal bool m_done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_routine = routine;
		}

		internal bool Ready { get { return !m_done && m_stepped_frame < Time.frameCount && Time.s_time + 1e-6 >= m_resume_time; } }

		internal void Step()
		{
			m_stepped_frame = Time.frameCount;
			bool more;
			try
			{
				more = m_routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
				more = false;
			}
			if (!more)
			{
				m_done = true;
				m_owner.m_coroutines.Remove(this);
				return;
			}
			WaitForSeconds wait = m_routine.Current as WaitForSeconds;
			m_resume_time = wait != null ? Time.s_time + wait.m_seconds : 0;
		}
	}

	public class Collider : Component { }

	public class Camera : Behaviour
	{
		public Color backgroundColor;

		public static Camera main
		{
			get
			{
				// This takes the first active object with any Camera, ignoring enabled and tags,
				// unlike Unity, where main is the first enabled camera tagged MainCamera.
				GameObject found = Engine.s_objects.Find(o => o.active && o.GetComponent<Camera>());
				return found ? found.GetComponent<Camera>() : null;
			}
		}
	}

	/// <summary>Keeps its state; plays nothing.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool ignoreListenerVolume;
		public float minDistance = 1;
		public float maxDistance = 500;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class GUIElement : Behaviour
	{
		/// <summary>The element's rect in screen pixels, origin bottom left, as Input.mousePosition.</summary>
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition)
		{
			// Only pixelInset is tested, unlike Unity, which adds the transform position, in
			// viewport units, to the element's screen rect.
			return pixelInset.Contains(screenPosition);
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
	}

	public class Mesh : Object
	{
		private Vector3[] m_vertices = new Vector3[0];
		private Vector3[] m_normals = new Vector3[0];
		public int[] triangles = new int[0];

		public Vector3[] vertices
		{
			get { return (Vector3[])m_vertices.Clone(); }
			set { m_vertices = (Vector3[])value.Clone(); }
		}

		public Vector3[] normals
		{
			get { return (Vector3[])m_normals.Clone(); }
			set { m_normals = (Vector3[])value.Clone(); }
		}

		/// <summary>Each vertex gets the normalized sum of the face normals of its triangles.</summary>
		public void RecalculateNormals()
		{
			Vector3[] sums = new Vector3[m_vertices.Length];
			for (int n = 0; n + 2 < triangles.Length; n += 3)
			{
				int a = triangles[n], b = triangles[n + 1], c = triangles[n + 2];
				Vector3 face = Vector3.Cross(m_vertices[b] - m_vertices[a], m_vertices[c] - m_vertices[a]);
				sums[a] += face;
				sums[b] += face;
				sums[c] += face;
			}
			for (int n = 0; n < sums.Length; n++)
				sums[n] = sums[n].normalized;
			m_normals = sums;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public struct Particle
	{
		public Vector3 position;
		/// <summary>Remaining life in seconds; the particle dies at 0.</summary>
		public float energy;
	}

	/// <summary>Emits particles at its object's position while emit is on, at the mean of minEmission and
	/// maxEmission a second, each living the mean of minEnergy and maxEnergy seconds.</summary>
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEmission = 10;
		public float maxEmission = 10;
		public float minEnergy = 3;
		public float maxEnergy = 3;
		private List<Particle> m_particles = new List<Particle>();
		private float m_to_emit;

		public Particle[] particles
		{
			get { return m_particles.ToArray(); }
			set { m_particles = new List<Particle>(value); m_particles.RemoveAll(p => p.energy <= 0); }
		}

		public void Simulate(float seconds)
		{
			m_particles = m_particles.ConvertAll(p => { p.energy -= seconds; return p; });
			m_particles.RemoveAll(p => p.energy <= 0);
			if (!emit)
				return;
			m_to_emit += (minEmission + maxEmission) * 0.5f * seconds;
			for (; m_to_emit >= 1; m_to_emit -= 1)
				m_particles.Add(new Particle { position = transform.position, energy = (minEnergy + maxEnergy) * 0.5f });
		}
	}
}
