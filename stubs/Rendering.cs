// Stands in for the engine's cameras, renderers, meshes, materials, textures and lights (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Camera : Behaviour
	{
		/// <summary>
		/// Camera mappings here use the transform's position and rotation with a viewport sized
		/// from Screen, and isVisible is set by a pass over renderers after LateUpdate.
		/// </summary>
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public int cullingMask = -1;
		public float depth;

		public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

		public static Camera main {
			get {
				foreach (GameObject go in Engine.AllObjects) {
					if (go == null || !go.activeInHierarchy || go.tag != "MainCamera") continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public static Camera[] allCameras {
			get {
				List<Camera> list = new List<Camera>();
				foreach (GameObject go in Engine.AllObjects) {
					if (go == null || !go.activeInHierarchy) continue;
					foreach (Component c in go.GetComponents(typeof(Camera)))
						if (((Camera)c).enabled) list.Add((Camera)c);
				}
				list.Sort((a, b) => a.depth.CompareTo(b.depth));
				return list.ToArray();
			}
		}

		// Camera space: x right, y up, z along the view (the transform's forward); scale is ignored.
		Vector3 ToView(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }
		Vector3 FromView(Vector3 view) { return transform.position + transform.rotation * view; }

		float HalfHeightAt(float z) { return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		public Vector3 WorldToViewportPoint(Vector3 position) { return ViewToViewport(ToView(position)); }

		Vector3 ViewToViewport(Vector3 v)
		{
			float h = HalfHeightAt(v.z);
			if (h == 0f) h = 1e-6f;
			float w = h * aspect;
			return new Vector3((v.x / w + 1f) * 0.5f, (v.y / h + 1f) * 0.5f, v.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeightAt(position.z);
			return FromView(new Vector3((position.x * 2f - 1f) * h * aspect, (position.y * 2f - 1f) * h, position.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 start = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.forward : start - transform.position;
			return new Ray(start, dir);
		}

		// True when the unit box of t (its local -0.5..0.5 cube) reaches into the view.
		internal bool Sees(Transform t)
		{
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			float minZ = float.MaxValue, maxZ = float.MinValue;
			bool any = false;
			for (int i = 0; i < 9; i++) {
				Vector3 local = i == 8 ? Vector3.zero : new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
				Vector3 v = ToView(t.TransformPoint(local));
				minZ = Mathf.Min(minZ, v.z); maxZ = Mathf.Max(maxZ, v.z);
				if (!orthographic && v.z <= 1e-4f) continue;
				Vector3 p = ViewToViewport(v);
				minX = Mathf.Min(minX, p.x); maxX = Mathf.Max(maxX, p.x);
				minY = Mathf.Min(minY, p.y); maxY = Mathf.Max(maxY, p.y);
				any = true;
			}
			if (!any || maxZ < nearClipPlane || minZ > farClipPlane) return false;
			return maxX >= 0f && minX <= 1f && maxY >= 0f && minY <= 1f;
		}
	}

	public partial class Renderer : Component
	{
		public bool enabled = true;
		[SerializeField] Material m_Material;
		[NonSerialized] bool visible;

		public Material sharedMaterial { get { return m_Material; } set { m_Material = value; } }

		// The first access gives this renderer its own copy of the material (the copy remembers its owner).
		public Material material {
			get {
				if (m_Material == null) m_Material = new Material(Shader.Find("Standard")) { name = "Default-Material (Instance)", owner = this };
				else if (m_Material.owner != this) m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)", owner = this };
				return m_Material;
			}
			set { m_Material = value; }
		}

		public bool isVisible { get { return visible; } }

		// Called by the frame loop after LateUpdate: recomputes isVisible for every renderer of the
		// scene and tells the renderer's object when it changed.
		internal static void EngineVisibilityPass()
		{
			Camera[] cams = Camera.allCameras;
			List<GameObject> objects = new List<GameObject>(Engine.AllObjects);
			foreach (GameObject go in objects) {
				if (go == null) continue;
				foreach (Component c in go.GetComponents(typeof(Renderer))) {
					Renderer r = (Renderer)c;
					bool v = false;
					if (r.enabled && go.activeInHierarchy) {
						foreach (Camera cam in cams)
							if ((cam.cullingMask & (1 << go.layer)) != 0 && cam.Sees(go.transform)) { v = true; break; }
					}
					if (v == r.visible) continue;
					r.visible = v;
					EngineRest.Call(go, v ? "OnBecameVisible" : "OnBecameInvisible");
				}
			}
		}
	}

	public partial class MeshRenderer : Renderer
	{
	}

	public partial class SkinnedMeshRenderer : Renderer
	{
		[SerializeField] List<float> m_BlendShapeWeights = new List<float>();

		public void SetBlendShapeWeight(int index, float value)
		{
			while (m_BlendShapeWeights.Count <= index) m_BlendShapeWeights.Add(0f);
			m_BlendShapeWeights[index] = value;
		}

		public float GetBlendShapeWeight(int index) { return index < m_BlendShapeWeights.Count ? m_BlendShapeWeights[index] : 0f; }
	}

	public partial class MeshFilter : Component
	{
		[SerializeField] Mesh m_Mesh;

		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }

		public Mesh mesh {
			// The per-filter copy made here carries only the name and vertices, where Unity's
			// instance copies the whole mesh.
			get {
				if (m_Mesh == null) m_Mesh = new Mesh { owner = this };
				else if (m_Mesh.owner != this) m_Mesh = new Mesh { name = m_Mesh.name + " Instance", vertices = (Vector3[])m_Mesh.vertices.Clone(), owner = this };
				return m_Mesh;
			}
			set { m_Mesh = value; }
		}
	}

	public partial class Mesh : Object
	{
		internal MeshFilter owner;
		public Vector3[] vertices = new Vector3[0];
	}

	public partial class Shader : Object
	{
		static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();

		/// <summary>
		/// Any name gives a shader, made and remembered on first request, where Unity returns null
		/// for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!known.TryGetValue(name, out s)) { s = new Shader(); s.name = name; known[name] = s; }
			return s;
		}
	}

	public partial class Material : Object
	{
		public Shader shader;
		internal Renderer owner;
		int queue = -1;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(Shader shader) { this.shader = shader; name = ""; }

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			queue = source.queue;
			foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
			foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
			foreach (var kv in source.textures) textures[kv.Key] = kv.Value;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		/// <summary>
		/// With no queue set this gives a fixed 2000 whatever the shader, where Unity takes the
		/// queue from the material's shader.
		/// </summary>
		public int renderQueue { get { return queue < 0 ? 2000 : queue; } set { queue = value; } }

		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) { Color c; return colors.TryGetValue(name, out c) ? c : Color.white; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float f; return floats.TryGetValue(name, out f) ? f : 0f; }
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public Texture GetTexture(string name) { Texture t; return textures.TryGetValue(name, out t) ? t : null; }

		// The values set on the material, as the player's inspector lists them.
		public string EngineValues()
		{
			System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
			List<string> v = new List<string>();
			foreach (var kv in colors) v.Add(kv.Key + "=" + string.Format(inv, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", kv.Value.r, kv.Value.g, kv.Value.b, kv.Value.a));
			foreach (var kv in floats) v.Add(kv.Key + "=" + kv.Value.ToString("0.###", inv));
			foreach (var kv in textures) v.Add(kv.Key + "=" + (kv.Value != null ? kv.Value.name : "null"));
			return string.Join(", ", v);
		}
	}

	public partial class Texture : Object
	{
		public int width;
		public int height;
	}

	public partial class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }
	}

	public enum LightType { Spot, Directional, Point, Area }
	public enum LightShadows { None, Hard, Soft }

	public partial class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f;
		public LightShadows shadows = LightShadows.None;
		public float shadowBias = 0.05f;
	}
}
