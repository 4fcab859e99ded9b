// Stand-in for Unity's rendering types (Renderer, MeshRenderer, MeshFilter, TextMesh, Material, Shader,
// Texture, Texture2D, RenderTexture, Camera, Light, LensFlare, Flare, Gizmos, GL): the engine is not
// available here. They hold what is set and draw nothing. A renderer's mesh counts as a unit cube, so
// its bounds follow the transform's position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] shared = new Material[0];

		public bool enabled { get; set; } = true;

		public Bounds bounds { get { return Bounds.OfBox(transform, Vector3.zero, Vector3.one); } }

		// As in Unity, reading material or materials gives this renderer its own copies of its
		// materials, so changing them leaves other renderers alone.
		public Material material
		{
			get
			{
				if (shared.Length == 0) shared = new Material[] { new Material((Shader)null) { name = "Default-Material" } };
				return Own(0);
			}
			set
			{
				Material[] m = shared.Length == 0 ? new Material[1] : (Material[])shared.Clone();
				m[0] = value;
				shared = m;
			}
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < shared.Length; i++) Own(i);
				return (Material[])shared.Clone();
			}
			set { shared = (Material[])value.Clone(); }
		}

		Material Own(int i)
		{
			if (shared[i] == null || shared[i].owner == this) return shared[i];
			Material[] m = (Material[])shared.Clone();
			m[i] = new Material(shared[i]) { name = shared[i].name + " (Instance)", owner = this };
			shared = m;
			return m[i];
		}
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component { }

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors;
		readonly Dictionary<string, float> floats;
		internal Renderer owner;

		public Material(Shader shader)
		{
			this.shader = shader;
			name = "";
			colors = new Dictionary<string, Color>();
			floats = new Dictionary<string, float>();
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
		}

		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
	}

	// Every shader name is found; the same name gives the same shader.
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			Shader s;
			if (!found.TryGetValue(name, out s)) found[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public enum RenderTextureFormat { ARGB32 }

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { }

		public bool useMipMap { get; set; }
	}

	public enum RenderingPath { UsePlayerSettings, VertexLit }

	public class Camera : Behaviour
	{
		// The first enabled camera tagged "MainCamera" on an active object.
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		public float fieldOfView { get; set; } = 60f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public float aspect { get; set; } = (float)Screen.width / Screen.height;
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; }
		public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
		public RenderTexture targetTexture { get; set; }

		// Nothing is rendered, so the matrices are plain: a reset gives the identity.
		public Matrix4x4 projectionMatrix { get; set; } = Matrix4x4.identity;
		public void ResetProjectionMatrix() { projectionMatrix = Matrix4x4.identity; }
		public void ResetWorldToCameraMatrix() { }

		// The viewport in parts of the screen; pixelRect is the same in pixels.
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
			set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}
	}

	public enum LightType { Spot, Directional, Point }

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public float intensity { get; set; } = 1f;
		public Color color { get; set; } = Color.white;
		public float range { get; set; } = 10f;
		public float spotAngle { get; set; } = 30f;
		public LightShadows shadows { get; set; }
	}

	public class LensFlare : Behaviour
	{
		public float brightness { get; set; } = 1f;
	}

	public class Flare : Object { }

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public static class GL
	{
		public static void SetRevertBackfacing(bool revertBackFaces) { }
	}
}
