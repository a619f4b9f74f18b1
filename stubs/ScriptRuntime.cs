// Stands in for the script runtime the files were compiled against: Boo.Lang.Runtime.RuntimeServices, UnityScript.Lang.Array and UnityRuntimeServices.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	/// <summary>
	/// These helpers cover only the cases coded here: coercion tries conversion operators, then
	/// numeric and enum conversion, and equality compares numbers as doubles and counts a destroyed
	/// engine object as equal to null.
	/// </summary>
	public static class RuntimeServices
	{
		static bool IsNumeric(object o)
		{
			switch (Convert.GetTypeCode(o)) {
				case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16: case TypeCode.Int32: case TypeCode.UInt32:
				case TypeCode.Int64: case TypeCode.UInt64: case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal: case TypeCode.Char: case TypeCode.Boolean:
					return true;
			}
			return false;
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			foreach (Type t in new[] { value.GetType(), toType })
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Public | BindingFlags.Static))
					if ((mi.Name == "op_Implicit" || mi.Name == "op_Explicit") && mi.ReturnType == toType && mi.GetParameters()[0].ParameterType.IsInstanceOfType(value))
						return mi.Invoke(null, new[] { value });
			if (IsNumeric(value) && (toType.IsPrimitive || toType == typeof(decimal))) return Convert.ChangeType(value, toType);
			if (toType.IsEnum && IsNumeric(value)) return Enum.ToObject(toType, value);
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs)) return true;
			if (lhs == null) return rhs is UnityEngine.Object ro && ro == null;
			if (rhs == null) return lhs is UnityEngine.Object lo && lo == null;
			if (IsNumeric(lhs) && IsNumeric(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}

		public static int UnboxInt32(object value)
		{
			if (value is int i) return i;
			return Convert.ToInt32(value);
		}

	}
}

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public Array() { }

		public Array(IEnumerable values) { if (values != null) foreach (object o in values) items.Add(o); }

		public static implicit operator Array(System.Array values) { return new Array(values); }

		public int length { get { return items.Count; } }

		public object this[int index] { get { return items[index]; } set { items[index] = value; } }

		public void Add(object value) { items.Add(value); }

		public void Clear() { items.Clear(); }

		public System.Array ToBuiltin(Type type)
		{
			System.Array result = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) result.SetValue(Boo.Lang.Runtime.RuntimeServices.Coerce(items[i], type), i);
			return result;
		}

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public static class UnityRuntimeServices
	{
		// Walks a list by index, so the loop body may change the list; Update writes the loop variable back.
		class ListUpdateableEnumerator : IEnumerator
		{
			readonly IList list;
			int current = -1;

			public ListUpdateableEnumerator(IList list) { this.list = list; }

			public object Current { get { return list[current]; } }

			public bool MoveNext() { return ++current < list.Count; }

			public void Reset() { current = -1; }

			public void Update(object value) { if (current >= 0 && current < list.Count) list[current] = value; }
		}

		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null) return new object[0].GetEnumerator();
			if (obj is IEnumerator e) return e;
			if (obj is IList list) return new ListUpdateableEnumerator(list);
			if (obj is IEnumerable en) return en.GetEnumerator();
			throw new ArgumentException("Cannot enumerate " + obj.GetType());
		}

		public static void Update(IEnumerator enumerator, object newValue)
		{
			if (enumerator is ListUpdateableEnumerator le) le.Update(newValue);
		}
	}
}
