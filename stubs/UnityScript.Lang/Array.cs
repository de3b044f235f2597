// Stand-in for UnityScript's Array (UnityScript.Lang runtime), for running Black Ice without Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	// A growable list of objects, as UnityScript's Array is.
	public class Array : CollectionBase
	{
		public Array() { }

		public Array(params object[] items)
		{
			InnerList.AddRange(items);
		}

		public Array(IEnumerable items)
		{
			foreach (object item in items) InnerList.Add(item);
		}

		public static implicit operator Array(System.Array items) { return new Array((IEnumerable)items); }

		public int length { get { return InnerList.Count; } }

		public object this[int index]
		{
			get { return InnerList[index]; }
			set { InnerList[index] = value; }
		}

		public void Add(object value) { InnerList.Add(value); }

		public int push(object value) { InnerList.Add(value); return InnerList.Count; }

		// Removes and returns the first element; null when empty.
		public object Shift()
		{
			if (InnerList.Count == 0) return null;
			object first = InnerList[0];
			InnerList.RemoveAt(0);
			return first;
		}

		public void Remove(object value) { InnerList.Remove(value); }

		// A new Array holding this one's elements followed by value's.
		public Array Concat(ICollection value)
		{
			Array result = new Array((IEnumerable)InnerList);
			result.InnerList.AddRange(value);
			return result;
		}

		public void Sort(Comparison<object> comparison) { InnerList.Sort(Comparer<object>.Create(comparison)); }
	}
}
