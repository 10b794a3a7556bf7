// Stand-in for Unity's UnityEngine.Material, Shader, Mesh, MeshFilter, Renderer, MeshRenderer, QualitySettings, RenderSettings (engine not available here): plain state, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();

		// the project's shaders are not here: every named shader is there as a plain object
		public static Shader Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			Shader s;
			if (!_shaders.TryGetValue(name, out s) || s == null) _shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		// the shader properties set so far, by name
		readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			_properties = new Dictionary<string, object>(source._properties);
		}

		object _Get(string propertyName) { object v; _properties.TryGetValue(propertyName, out v); return v; }

		public Texture mainTexture { get { return _Get("_MainTex") as Texture; } set { _properties["_MainTex"] = value; } }
		public Vector2 mainTextureScale { get { object v = _Get("_MainTex_Scale"); return v != null ? (Vector2)v : Vector2.one; } set { _properties["_MainTex_Scale"] = value; } }
		public void SetColor(string propertyName, Color value) { _properties[propertyName] = value; }
		public void SetFloat(string propertyName, float value) { _properties[propertyName] = value; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];

		internal Mesh _Copy()
		{
			return new Mesh { name = name + " Instance", vertices = (Vector3[])vertices.Clone(), colors = (Color[])colors.Clone() };
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[System.NonSerialized] Mesh _instance;

		// as in Unity: the first access copies the shared mesh for this object alone (or makes an empty one)
		public Mesh mesh
		{
			get
			{
				if (_instance == null || !ReferenceEquals(_instance, sharedMesh))
					sharedMesh = _instance = sharedMesh != null ? sharedMesh._Copy() : new Mesh();
				return _instance;
			}
			set { sharedMesh = _instance = value; }
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		// the materials this renderer copied for itself
		[System.NonSerialized] List<Material> _own = new List<Material>();

		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
		}

		Material _Own(Material m)
		{
			if (_own.Contains(m)) return m;
			_own.RemoveAll(x => System.Array.IndexOf(sharedMaterials, x) < 0);
			Material copy = m != null ? new Material(m) { name = m.name + " (Instance)" } : new Material((Shader)null);
			_own.Add(copy);
			return copy;
		}

		// as in Unity: reading copies the shared material for this renderer alone (a renderer without one gets a blank material)
		public Material material
		{
			get { return sharedMaterial = _Own(sharedMaterial); }
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				if (sharedMaterials.Length == 0) return new[] { material };
				for (int i = 0; i < sharedMaterials.Length; i++) sharedMaterials[i] = _Own(sharedMaterials[i]);
				return (Material[])sharedMaterials.Clone();
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public static class QualitySettings
	{
		// Unity's six levels, Fastest (0) to Fantastic (5); Good (3) to begin with
		static int _level = 3;

		public static int GetQualityLevel() { return _level; }
		public static void SetQualityLevel(int index) { _level = Mathf.Clamp(index, 0, 5); }
		internal static void Reset() { _level = 3; }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);

		internal static void Reset() { fog = false; ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f); }
	}
}
