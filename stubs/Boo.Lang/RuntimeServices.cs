// Stand-in for Boo's RuntimeServices (Boo.Lang.Runtime, the runtime of UnityScript-converted code), for running Black Ice without Unity.
using System;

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
			throw new MissingMethodException(operatorName + " for " + lhs + " and " + rhs);
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs)) return true;
			if (lhs == null) return rhs.Equals(null);
			if (rhs == null) return lhs.Equals(null);
			return lhs.Equals(rhs);
		}

		// Gives back value when it already is a toType.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
		}
	}
}
