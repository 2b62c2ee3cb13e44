// Stand-in for the UnityScript runtime's dynamic Array (UnityScript.Lang.dll).
using System.Collections;

namespace UnityScript.Lang
{
	/// <summary>
	/// This holds only a few of UnityScript's Array methods. Push, Pop and Sort, for example, are
	/// absent.
	/// </summary>
	public class Array : IEnumerable
	{
		readonly ArrayList items;
		public Array(params object[] values) { items = new ArrayList(values); }
		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } set { items[index] = value; } }
		public void Add(object value) { items.Add(value); }
		public void RemoveAt(int index) { items.RemoveAt(index); }
		public System.Array ToBuiltin(System.Type type) { return items.ToArray(type); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}
}
