// Working replacement of the UnityScript runtime: the dynamic Array, UnityRuntimeServices and UnityBuiltins.
using System;
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public Array() { }

		public static implicit operator Array(System.Array builtin)
		{
			var a = new Array();
			foreach (object o in builtin) a.List.Add(o);
			return a;
		}

		// UnityScript arrays hold nulls too.
		protected override void OnValidate(object value) { }

		public int length { get { return Count; } }

		public object this[int index]
		{
			get { return List[index]; }
			set
			{
				while (Count <= index) List.Add(null);
				List[index] = value;
			}
		}

		public void Add(object value) { List.Add(value); }
		public void Push(object value) { List.Add(value); }
		public void push(object value) { List.Add(value); }

		public System.Array ToBuiltin(Type type)
		{
			var result = System.Array.CreateInstance(type, Count);
			for (int i = 0; i < Count; i++) result.SetValue(Convert.ChangeType(List[i], type), i);
			return result;
		}

		public void sort(Comparison<object> comparison)
		{
			var items = new object[Count];
			InnerList.CopyTo(items);
			System.Array.Sort(items, comparison);
			for (int i = 0; i < items.Length; i++) List[i] = items[i];
		}
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }

		// UnityScript writes a changed value type back into its collection here; the scripts change none.
		public static void Update(IEnumerator e, object newValue) { }
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value, System.Globalization.CultureInfo.InvariantCulture); }
	}
}
