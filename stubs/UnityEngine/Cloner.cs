// Stand-in for UnityEngine's Instantiate (Unity engine): copies a GameObject tree's serialized fields and points references inside the tree at the copies, for running Black Ice without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Copies a tree in two passes: CopyTree builds each object and records original-to-copy pairs,
	/// then CopyFields fills fields so references into the tree point at the copies and all others
	/// keep the original. A private field of a type outside the assembly of Object is skipped even
	/// when marked SerializeField, unlike Unity, which copies it.
	/// </summary>
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject root = original as GameObject ?? (original as Component)?.gameObject;
			if (root == null)
				return original.Copy();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			GameObject copy = CopyTree(root, null, map, made);
			copy.name = root.name + "(Clone)";
			copy.transform.localPosition = position ?? root.transform.position;
			copy.transform.localRotation = rotation ?? root.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform))
					CopyFields(c.GetType(), c, pair.Value, map, 0);
			foreach (Component c in made)
				Scene.Added(c);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject g = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			g.activeSelfFlag = source.activeSelf;
			map[source] = g;
			map[source.transform] = g.transform;
			if (parent != null)
				g.transform.Adopt(parent);
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					g.Attach(n);
					map[c] = n;
					made.Add(n);
				}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, g.transform, map, made);
			return g;
		}

		// Unity's serializer copies public fields of serializable types (the stand-in's own fields too).
		static void CopyFields(Type type, object source, object target, Dictionary<Object, Object> map, int depth)
		{
			if (source is Behaviour b)
				((Behaviour)target).enabled = b.enabled;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					bool own = t.Assembly == typeof(Object).Assembly;
					if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || own) || !Serializable(f.FieldType))
						continue;
					f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
				}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array a)
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++)
					n.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return n;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					n.Add(CopyValue(item, map, depth));
				return n;
			}
			if (value == null || value is string || value.GetType().IsValueType || depth >= 7)
				return value;
			Type type = value.GetType();
			object copy = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(type, value, copy, map, depth + 1);
			return copy;
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray)
				return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType)
				return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Namespace == "UnityEngine")
				|| (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(IEnumerable).IsAssignableFrom(t));
		}
	}
}
