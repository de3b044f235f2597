// Stand-in for Boo's RuntimeServices (Boo.Lang.Runtime, the runtime of UnityScript-converted code), for running Black Ice without Unity.
using System;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	// The dynamic operators that converted UnityScript calls when it cannot type an expression.
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
		public static string op_Addition(object lhs, string rhs) { return lhs + rhs; }

		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			if (operatorName == "op_Addition" && (lhs is string || rhs is string)) return string.Concat(lhs, rhs);
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				Type t = Wider(lhs.GetType(), rhs.GetType());
				double a = Convert.ToDouble(lhs), b = Convert.ToDouble(rhs), r;
				switch (operatorName)
				{
					case "op_Addition": r = a + b; break;
					case "op_Subtraction": r = a - b; break;
					case "op_Multiply": r = a * b; break;
					case "op_Division": r = t == typeof(int) || t == typeof(long) ? Math.Truncate(a / b) : a / b; break;
					case "op_Modulus": r = a % b; break;
					default: throw new MissingMethodException(operatorName);
				}
				return Convert.ChangeType(r, t);
			}
			foreach (object side in new[] { lhs, rhs })
			{
				if (side == null) continue;
				foreach (MethodInfo m in side.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static))
				{
					ParameterInfo[] p = m.GetParameters();
					if (m.Name == operatorName && p.Length == 2 && Fits(p[0].ParameterType, lhs) && Fits(p[1].ParameterType, rhs))
						return m.Invoke(null, new[] { lhs, rhs });
				}
			}
			throw new MissingMethodException(operatorName + " for " + lhs + " and " + rhs);
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs)) return true;
			if (lhs == null) return rhs.Equals(null);
			if (rhs == null) return lhs.Equals(null);
			if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}

		// Converts value to toType: as it is when it already is one, else by a conversion operator or as a number/string.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			foreach (Type owner in new[] { value.GetType(), toType })
			{
				foreach (MethodInfo m in owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
				{
					if ((m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == toType && Fits(m.GetParameters()[0].ParameterType, value))
						return m.Invoke(null, new[] { value });
				}
			}
			if (toType == typeof(string)) return value.ToString();
			if (toType.IsEnum) return Enum.ToObject(toType, value);
			if (value is IConvertible) return Convert.ChangeType(value, toType);
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
		}

		static bool Fits(Type parameter, object value) { return value == null ? !parameter.IsValueType : parameter.IsInstanceOfType(value); }

		static bool IsNumber(object o)
		{
			return o is int || o is float || o is double || o is long || o is short || o is byte || o is uint || o is ulong || o is ushort || o is sbyte || o is decimal;
		}

		static Type Wider(Type a, Type b)
		{
			foreach (Type t in new[] { typeof(decimal), typeof(double), typeof(float), typeof(ulong), typeof(long), typeof(uint) })
				if (a == t || b == t) return t;
			return typeof(int);
		}
	}
}
