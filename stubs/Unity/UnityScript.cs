// Stand-in for Unity's UnityScript/Boo runtime: Boo.Lang.Hash, Boo.Lang.Runtime.RuntimeServices and UnityScript.Lang.Array.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	public class Hash : Hashtable { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static bool IsNumber(object o)
		{
			return o is int || o is long || o is float || o is double || o is short || o is byte || o is decimal;
		}

		/// <summary>Numbers are equal by value whatever their boxed types; anything else by Equals.</summary>
		public static bool EqualityOperator(object left, object right)
		{
			if (IsNumber(left) && IsNumber(right))
				return Convert.ToDouble(left) == Convert.ToDouble(right);
			return Equals(left, right);
		}

		public static bool UnboxBoolean(object value) { return Convert.ToBoolean(value); }
		public static double UnboxDouble(object value) { return Convert.ToDouble(value); }
		public static float UnboxSingle(object value) { return Convert.ToSingle(value); }
		public static int UnboxInt32(object value) { return Convert.ToInt32(value); }
	}
}

namespace UnityScript.Lang
{
	/// <summary>UnityScript's growable array of any values.</summary>
	public class Array
	{
		readonly List<object> items = new List<object>();

		public Array(params object[] items) { this.items.AddRange(items); }

		public int length { get { return items.Count; } }

		/// <summary>Setting past the end grows the array.</summary>
		public object this[int index]
		{
			get { return items[index]; }
			set
			{
				while (items.Count <= index)
					items.Add(null);
				items[index] = value;
			}
		}

		public void Push(object value) { items.Add(value); }
		public void push(object value) { items.Add(value); }

		public override string ToString() { return string.Join(",", items); }
	}
}
