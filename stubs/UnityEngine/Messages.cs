// Stand-in for UnityEngine's message calls (Unity engine): methods found by name on components, for running Black Ice without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), List<MethodInfo>> cache = new Dictionary<(Type, string), List<MethodInfo>>();

		// Methods of that name with at most one parameter, the most derived first.
		static List<MethodInfo> Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out List<MethodInfo> found))
				return found;
			found = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
						found.Add(m);
			cache[(type, name)] = found;
			return found;
		}

		internal static bool Has(Component c, string name) { return Find(c.GetType(), name).Count > 0; }

		// Calls the method on the component (a coroutine if it yields); false if it has none that takes the value.
		internal static bool Call(Component c, string name, object value)
		{
			MethodInfo chosen = null;
			foreach (MethodInfo m in Find(c.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && value != null && Accepts(ps[0].ParameterType, value))
				{
					chosen = m;
					break;
				}
				if (chosen == null && (ps.Length == 0 || (value == null && !ps[0].ParameterType.IsValueType)))
					chosen = m;
			}
			if (chosen == null)
				return false;
			object[] args = chosen.GetParameters().Length == 0 ? null : new[] { value };
			if (args != null && value != null && !chosen.GetParameters()[0].ParameterType.IsInstanceOfType(value))
				args[0] = Convert.ChangeType(value, chosen.GetParameters()[0].ParameterType);
			try
			{
				object result = chosen.Invoke(c, args);
				if (result is IEnumerator routine && c is MonoBehaviour mb)
					mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
			}
			return true;
		}

		static bool Accepts(Type t, object value)
		{
			return t.IsInstanceOfType(value) || (t.IsPrimitive && value is IConvertible && value.GetType().IsPrimitive);
		}

		// SendMessage: every MonoBehaviour on the object.
		internal static bool Send(GameObject g, string name, object value)
		{
			bool received = false;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					received |= Call(c, name, value);
			return received;
		}
	}
}
