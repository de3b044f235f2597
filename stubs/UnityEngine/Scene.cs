// Stand-in for the Unity engine's scene: every GameObject, awaking, destroying and the frame's messages, for running Black Ice without Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	internal static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool loading;
		static readonly List<Component> pendingAwake = new List<Component>();
		static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();

		// Active GameObjects of the scene (not prefabs).
		internal static List<GameObject> Live()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject g in objects)
				if (g.inScene && g.activeInHierarchy)
					list.Add(g);
			return list;
		}

		internal static List<T> Live<T>(Type type) where T : Object
		{
			List<T> list = new List<T>();
			foreach (GameObject g in objects)
				if ((type.IsInstanceOfType(g) || g.components.Exists(type.IsInstanceOfType)) && g.inScene && g.activeInHierarchy)
				{
					if (type.IsInstanceOfType(g))
						list.Add((T)(Object)g);
					foreach (Component c in g.components)
						if (!c.destroyed && type.IsInstanceOfType(c))
							list.Add((T)(Object)c);
				}
			return list;
		}

		// Awoken behaviours of active scene objects (enabled ones only if asked), for the frame's messages.
		internal static MonoBehaviour[] Running(bool enabledOnly)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				if (g.components.Exists(c => c is MonoBehaviour) && g.inScene && g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is MonoBehaviour m && m.awoken && (m.enabled || !enabledOnly))
							list.Add(m);
			return list.ToArray();
		}

		internal static void Added(Component c)
		{
			if (loading)
				pendingAwake.Add(c);
			else
				Awake(c);
		}

		internal static void AwakeTree(GameObject g)
		{
			if (loading)
				return;
			foreach (GameObject o in g.Tree())
				foreach (Component c in o.components.ToArray())
					Awake(c);
		}

		static void Awake(Component c)
		{
			if (c is MonoBehaviour m && !m.awoken && !m.destroyed && m.owner.inScene && m.owner.activeInHierarchy)
			{
				m.awoken = true;
				// Unity has no Main message. After Awake it sends OnEnable, and it sends Start
				// before the first Update; this method sends neither.
				Messages.Call(m, "Awake", null);
				if (!m.destroyed)
					Messages.Call(m, "Main", null);
			}
		}

		// Runs the host's scene builder, then awakes what it made in creation order.
		internal static void Build(string name)
		{
			loading = true;
			try
			{
				Host.LoadScene?.Invoke(name);
			}
			finally
			{
				loading = false;
			}
			Component[] made = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (Component c in made)
				Awake(c);
		}

		internal static void DestroyLater(Object obj, float t)
		{
			if (!Object.IsNull(obj))
				doomed.Add((obj, Time.time + t));
		}

		internal static void DestroyDue()
		{
			foreach (var d in doomed.ToArray())
				if (d.at <= Time.time)
				{
					doomed.Remove(d);
					DestroyNow(d.obj);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj))
				return;
			if (obj is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in g.components.ToArray())
					c.destroyed = true;
				g.transform.parent?.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (obj is Transform t)
			{
				// Destroying a Transform here destroys its whole GameObject, whereas Unity refuses
				// to destroy a Transform component.
				DestroyNow(t.gameObject);
				return;
			}
			else if (obj is Component c)
			{
				c.owner.components.Remove(c);
			}
			if (obj is MonoBehaviour m)
				m.invokes.Clear();
			obj.destroyed = true;
		}

		internal static void Clear()
		{
			foreach (GameObject g in objects.ToArray())
				DestroyNow(g);
			objects.Clear();
			pendingAwake.Clear();
			doomed.Clear();
		}
	}
}
