// Stand-in for UnityScript's runtime library (UnityScript.Lang): the members that the scripts call.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items;

		public Array(params object[] items) { this.items = new List<object>(items); }

		public object this[int index] { get => items[index]; set => items[index] = value; }
		public int length => items.Count;
	}
}
