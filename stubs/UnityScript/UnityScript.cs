// Stand-in for the UnityScript/Boo runtime (Boo.Lang.Runtime.RuntimeServices, UnityScript.Lang.Array,
// UnityScript.Lang.Extensions): only the members that the decompiled scripts call. Not the real runtime.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			return Equals(lhs, rhs);
		}

		public static bool op_Equality(Array lhs, Array rhs)
		{
			// Only the same array instance counts as equal in this stub; Boo's runtime compares
			// two arrays element by element.
			return ReferenceEquals(lhs, rhs);
		}

		public static int UnboxInt32(object value)
		{
			return Convert.ToInt32(value);
		}
	}
}

namespace UnityScript.Lang
{
	/// <summary>The dynamic array of UnityScript: a list of objects.</summary>
	public class Array : IEnumerable
	{
		private readonly ArrayList m_items;

		public Array()
		{
			m_items = new ArrayList();
		}

		public Array(IEnumerable items)
		{
			m_items = new ArrayList();
			foreach (object item in items)
				m_items.Add(item);
		}

		public int length { get { return m_items.Count; } }

		public object this[int index]
		{
			get { return m_items[index]; }
			set { m_items[index] = value; }
		}

		public void Add(object item)
		{
			m_items.Add(item);
		}

		public object Pop()
		{
			object last = m_items[m_items.Count - 1];
			m_items.RemoveAt(m_items.Count - 1);
			return last;
		}

		public System.Array ToBuiltin(Type type)
		{
			return m_items.ToArray(type);
		}

		public IEnumerator GetEnumerator()
		{
			return m_items.GetEnumerator();
		}
	}

	public static class Extensions
	{
		public static int get_length(System.Array array)
		{
			return array.Length;
		}
	}
}
