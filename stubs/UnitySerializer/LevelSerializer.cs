// Stand-in for Unity Serializer's LevelSerializer (Unity Serializer), for running Black Ice without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

// Saves the [SerializeAll] components of a GameObject tree as bytes and puts them back on the scene's objects.
// Every field is written with its value's real type, so Items of any kind, Hashtables and arrays come back as they were.
// References to objects and components inside the tree are kept by path and point at the loaded tree's ones;
// other references to engine objects, and delegates, are left out and keep their values in the scene.
public static class LevelSerializer
{
	const string Magic = "BlackIce.LevelSerializer.1";

	public static byte[] SaveObjectTree(GameObject rootOfTree)
	{
		List<KeyValuePair<string, Component>> saved = new List<KeyValuePair<string, Component>>();
		Collect(rootOfTree.transform, "", saved);
		MemoryStream stream = new MemoryStream();
		using (BinaryWriter w = new BinaryWriter(stream))
		{
			Writer writer = new Writer { w = w, root = rootOfTree.transform };
			w.Write(Magic);
			w.Write(rootOfTree.name);
			w.Write(saved.Count);
			foreach (KeyValuePair<string, Component> entry in saved)
			{
				w.Write(entry.Key);
				w.Write(entry.Value.GetType().AssemblyQualifiedName);
				writer.WriteFields(entry.Value);
			}
		}
		return stream.ToArray();
	}

	// Puts the saved fields back on the objects of the current scene with the same names, then calls onComplete.
	public static void LoadObjectTree(byte[] data, Action onComplete = null)
	{
		using (BinaryReader r = new BinaryReader(new MemoryStream(data)))
		{
			if (r.ReadString() != Magic) throw new InvalidDataException("Not a saved object tree");
			string rootName = r.ReadString();
			GameObject root = GameObject.Find(rootName);
			if (root == null) throw new InvalidOperationException("No object named " + rootName + " to load into");
			Reader reader = new Reader { r = r, root = root.transform };
			int count = r.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				string path = r.ReadString();
				Type type = Type.GetType(r.ReadString(), true);
				Transform node = path.Length == 0 ? root.transform : root.transform.Find(path);
				Component target = null;
				if (node != null)
				{
					target = node.gameObject.GetComponent(type);
					if (target == null) target = node.gameObject.AddComponent(type);
				}
				reader.ReadFields(target, type);
			}
		}
		if (onComplete != null) onComplete();
	}

	static void Collect(Transform node, string path, List<KeyValuePair<string, Component>> saved)
	{
		foreach (Component c in node.gameObject.GetComponents(typeof(Component)))
			if (c != null && c.GetType().IsDefined(typeof(SerializeAll), true)) saved.Add(new KeyValuePair<string, Component>(path, c));
		for (int i = 0; i < node.childCount; i++)
		{
			Transform child = node.GetChild(i);
			Collect(child, path.Length == 0 ? child.name : path + "/" + child.name, saved);
		}
	}

	// The fields a save holds: instance fields of the type and its bases up to the engine's classes.
	static List<FieldInfo> Fields(Type t)
	{
		List<FieldInfo> fields = new List<FieldInfo>();
		for (; t != null && t != typeof(object) && t != typeof(ValueType) && !(typeof(UnityEngine.Object).IsAssignableFrom(t) && t.Namespace == "UnityEngine"); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsNotSerialized && !f.IsDefined(typeof(DoNotSerialize), true) && !Skipped(f.FieldType)) fields.Add(f);
		return fields;
	}

	static string Key(FieldInfo f) { return f.DeclaringType.FullName + ":" + f.Name; }

	// Fields never saved: delegates, pointers and arrays of engine objects (the scene's own lists of prefabs and the like).
	static bool Skipped(Type t)
	{
		if (t.IsArray) return Engine(t.GetElementType()) || Skipped(t.GetElementType());
		return typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t == typeof(IntPtr);
	}

	static bool Engine(Type t) { return typeof(UnityEngine.Object).IsAssignableFrom(t); }

	// The path from root to an object or component inside its tree ("" for root itself); null when outside or destroyed.
	static string PathInTree(object o, Transform root)
	{
		Transform t = o is Component && (Component)o != null ? ((Component)o).transform : o is GameObject && (GameObject)o != null ? ((GameObject)o).transform : null;
		if (t == null || !t.IsChildOf(root)) return null;
		string path = "";
		for (; t != root; t = t.parent) path = path.Length == 0 ? t.name : t.name + "/" + path;
		return path;
	}

	enum Tag : byte { Null, Ref, Enum, Primitive, Array, Dictionary, List, Object, Link }

	class Writer
	{
		public BinaryWriter w;
		public Transform root;
		Dictionary<object, int> ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);

		public void WriteFields(object o)
		{
			List<FieldInfo> fields = Fields(o.GetType());
			List<KeyValuePair<FieldInfo, object>> kept = new List<KeyValuePair<FieldInfo, object>>();
			foreach (FieldInfo f in fields)
			{
				object v = f.GetValue(o);
				if (v is Delegate || (v is UnityEngine.Object || Engine(f.FieldType)) && PathInTree(v, root) == null) continue;
				kept.Add(new KeyValuePair<FieldInfo, object>(f, v));
			}
			w.Write(kept.Count);
			foreach (KeyValuePair<FieldInfo, object> f in kept)
			{
				w.Write(Key(f.Key));
				Write(f.Value);
			}
		}

		void Write(object v)
		{
			if (v is UnityEngine.Object && PathInTree(v, root) != null)
			{
				w.Write((byte)Tag.Link); w.Write(PathInTree(v, root)); w.Write(v.GetType().AssemblyQualifiedName);
				return;
			}
			if (v == null || v is UnityEngine.Object || v is Delegate) { w.Write((byte)Tag.Null); return; }
			Type t = v.GetType();
			int id;
			if (!t.IsValueType && ids.TryGetValue(v, out id)) { w.Write((byte)Tag.Ref); w.Write(id); return; }
			if (t.IsEnum)
			{
				w.Write((byte)Tag.Enum); w.Write(t.AssemblyQualifiedName); w.Write(Convert.ToInt64(v));
				return;
			}
			if (t.IsPrimitive || v is string || v is decimal)
			{
				w.Write((byte)Tag.Primitive); w.Write((byte)Type.GetTypeCode(t)); w.Write(Convert.ToString(v, CultureInfo.InvariantCulture));
				return;
			}
			if (!t.IsValueType) ids[v] = ids.Count;
			if (t.IsArray)
			{
				System.Array a = (System.Array)v;
				w.Write((byte)Tag.Array); w.Write(t.GetElementType().AssemblyQualifiedName); w.Write(a.Length);
				foreach (object e in a) Write(e);
			}
			else if (v is IDictionary)
			{
				IDictionary d = (IDictionary)v;
				w.Write((byte)Tag.Dictionary); w.Write(t.AssemblyQualifiedName); w.Write(d.Count);
				foreach (DictionaryEntry e in d) { Write(e.Key); Write(e.Value); }
			}
			else if (v is IList)
			{
				IList l = (IList)v;
				w.Write((byte)Tag.List); w.Write(t.AssemblyQualifiedName); w.Write(l.Count);
				foreach (object e in l) Write(e);
			}
			else
			{
				w.Write((byte)Tag.Object); w.Write(t.AssemblyQualifiedName);
				WriteFields(v);
			}
		}
	}

	class Reader
	{
		public BinaryReader r;
		public Transform root;
		List<object> objects = new List<object>();

		// Sets the saved fields on o (when o is null the values are read and dropped).
		public void ReadFields(object o, Type type)
		{
			Dictionary<string, FieldInfo> fields = new Dictionary<string, FieldInfo>();
			foreach (FieldInfo f in Fields(type)) fields[Key(f)] = f;
			int count = r.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				string key = r.ReadString();
				object v = Read();
				FieldInfo f;
				if (o != null && fields.TryGetValue(key, out f) && (v != null || !Engine(f.FieldType))) f.SetValue(o, v);
			}
		}

		object Read()
		{
			switch ((Tag)r.ReadByte())
			{
				case Tag.Null: return null;
				case Tag.Ref: return objects[r.ReadInt32()];
				case Tag.Enum: return Enum.ToObject(Type.GetType(r.ReadString(), true), r.ReadInt64());
				case Tag.Link:
					{
						string path = r.ReadString();
						Transform t = path.Length == 0 ? root : root.Find(path);
						Type type = Type.GetType(r.ReadString(), true);
						if (t == null) return null;
						return type == typeof(GameObject) ? (object)t.gameObject : t.gameObject.GetComponent(type);
					}
				case Tag.Primitive:
					TypeCode code = (TypeCode)r.ReadByte();
					return Convert.ChangeType(r.ReadString(), code, CultureInfo.InvariantCulture);
				case Tag.Array:
					{
						Type element = Type.GetType(r.ReadString(), true);
						System.Array a = System.Array.CreateInstance(element, r.ReadInt32());
						objects.Add(a);
						for (int i = 0; i < a.Length; i++) a.SetValue(Read(), i);
						return a;
					}
				case Tag.Dictionary:
					{
						IDictionary d = (IDictionary)Create(Type.GetType(r.ReadString(), true));
						objects.Add(d);
						int n = r.ReadInt32();
						for (int i = 0; i < n; i++) { object key = Read(); d[key] = Read(); }
						return d;
					}
				case Tag.List:
					{
						IList l = (IList)Create(Type.GetType(r.ReadString(), true));
						objects.Add(l);
						int n = r.ReadInt32();
						for (int i = 0; i < n; i++) l.Add(Read());
						return l;
					}
				default:
					{
						Type type = Type.GetType(r.ReadString(), true);
						object o = Create(type);
						if (!type.IsValueType) objects.Add(o);
						ReadFields(o, type);
						return o;
					}
			}
		}

		// A new instance made by its parameterless constructor as Unity Serializer does, or bare when it has none that works.
		static object Create(Type type)
		{
			try { return Activator.CreateInstance(type, true); }
			catch (Exception) { return RuntimeHelpers.GetUninitializedObject(type); }
		}
	}
}
