// Stand-in for UnityEngine's textures, materials, renderers, cameras and terrains (Unity engine): they keep their values, nothing is drawn, for running Black Ice without Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Vector2 mainTextureScale = new Vector2(1, 1);
		public int renderQueue;

		public Material() { color = Color.white; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : new Color(0, 0, 0, 0); }
		public void SetColor(string property, Color value) { colors[property] = value; }
		public void SetTexture(string property, Texture value) { textures[property] = value; }

		internal override Object Copy()
		{
			Material m = (Material)base.Copy();
			m.colors = new Dictionary<string, Color>(colors);
			m.textures = new Dictionary<string, Texture>(textures);
			return m;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		[System.NonSerialized] bool own;

		// Like Unity, the first use of material gives this renderer its own copy (of the default one if none).
		public Material material
		{
			get
			{
				if (!own)
					shared = shared == null ? new Material() : (Material)Instantiate(shared);
				own = true;
				return shared;
			}
			set { shared = value; own = true; }
		}

		// The box of the transform: unit cube scaled, like a default cube mesh.
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }

	// A text on the screen at the transform's viewport position; the host can list them.
	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		[System.NonSerialized] Material own;

		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];

		public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position;
			public Color color;
			public float size, lifetime;
		}

		public Particle[] particles = new Particle[0];

		public void SetParticles(Particle[] particles, int size) { this.particles = particles.Take(size).ToArray(); }
	}

	// A pinhole camera at the transform, looking down its forward with the vertical fieldOfView over the Screen.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;

		public static Camera main
		{
			get
			{
				foreach (GameObject g in Scene.objects)
					if (g.tag == "MainCamera" && g.inScene && g.activeInHierarchy && g.GetComponent(typeof(Camera)) is Camera c && c.enabled)
						return c;
				return null;
			}
		}

		float TanHalf { get { return Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ViewportPointToRay(Vector3 p)
		{
			Vector3 d = new Vector3((p.x * 2 - 1) * TanHalf * Aspect, (p.y * 2 - 1) * TanHalf, 1);
			return new Ray(transform.position + transform.rotation * (d * nearClipPlane), transform.rotation * d);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((local.x / (local.z * TanHalf * Aspect) + 1) / 2, (local.y / (local.z * TanHalf) + 1) / 2, local.z);
		}
	}

	public class TerrainData : Object
	{
		public Vector3 size;
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;
	}

	// Editor drawing: nothing to draw here.
	public static class Gizmos
	{
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
