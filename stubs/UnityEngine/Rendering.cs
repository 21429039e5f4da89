// Stand-in for the Unity engine's rendering types: plain holders of what the game sets, nothing drawn; Camera does real projection math.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Shader : Object { }

	public partial class Texture : Object { }

	public partial class Texture2D : Texture { }

	public partial class Material : Object
	{
		readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();

		/// <summary>
		/// The shader is dropped here and no shader property exists, unlike Unity, where a material
		/// keeps its shader.
		/// </summary>
		public Material(Shader shader) { }
		public Material(Material source)
		{
			if (source == null) return;
			name = source.name;
			foreach (KeyValuePair<string, object> kv in source.m_Props) m_Props[kv.Key] = kv.Value;
		}

		T Get<T>(string prop, T fallback) { object v; return m_Props.TryGetValue(prop, out v) && v is T ? (T)v : fallback; }

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetColor(string prop, Color c) { m_Props[prop] = c; }
		public Color GetColor(string prop) { return Get(prop, Color.white); }
		public void SetFloat(string prop, float v) { m_Props[prop] = v; }
		public void SetTexture(string prop, Texture t) { m_Props[prop] = t; }
		public Texture GetTexture(string prop) { return Get<Texture>(prop, null); }
		public void SetTextureOffset(string prop, Vector2 v) { m_Props[prop + "_ST.offset"] = v; }
		public void SetTextureScale(string prop, Vector2 v) { m_Props[prop + "_ST.scale"] = v; }
	}

	public partial class Mesh : Object
	{
		/// <summary>
		/// These arrays are the mesh's own, so changing an element alters the mesh at once; Unity's
		/// vertices, colors, uv and triangles return copies that must be assigned back.
		/// </summary>
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public void Clear() { vertices = new Vector3[0]; colors = new Color[0]; uv = new Vector2[0]; triangles = new int[0]; }
	}

	public partial class MeshFilter : Component
	{
		Mesh m_Mesh;
		/// <summary>
		/// A first read gives a new empty mesh, unlike Unity, which copies the filter's shared
		/// mesh.
		/// </summary>
		public Mesh mesh { get { if (m_Mesh == null) m_Mesh = new Mesh(); return m_Mesh; } }
	}

	public partial class Renderer : Component
	{
		internal bool m_RendererEnabled = true;
		Material[] m_Materials = new Material[0];
		bool m_OwnMaterials;

		public bool enabled { get { return m_RendererEnabled; } set { m_RendererEnabled = value; } }

		// For the host: the materials the renderer shares with others.
		public Material[] sharedMaterials { set { m_Materials = value ?? new Material[0]; m_OwnMaterials = false; } }

		// As in Unity, reading material(s) gives this renderer its own copies.
		public Material material
		{
			get { OwnMaterials(); if (m_Materials.Length == 0) m_Materials = new Material[] { new Material((Shader)null) }; return m_Materials[0]; }
		}
		public Material[] materials { get { OwnMaterials(); return m_Materials; } }

		void OwnMaterials()
		{
			if (m_OwnMaterials) return;
			m_OwnMaterials = true;
			Material[] own = new Material[m_Materials.Length];
			for (int i = 0; i < own.Length; i++) own[i] = m_Materials[i] == null ? null : new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
			m_Materials = own;
		}
	}

	public partial class MeshRenderer : Renderer { }
	public partial class SkinnedMeshRenderer : Renderer { }

	public enum LightShadows { None, Hard }

	public partial class Light : Behaviour
	{
		public LightShadows shadows;
	}

	public partial class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public Rect rect = new Rect(0, 0, 1, 1);

		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public float aspect { get { return pixelHeight > 0f ? pixelWidth / pixelHeight : 1f; } }

		// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera c in (Camera[])FindObjectsOfType(typeof(Camera)))
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		// Half the view's height at a depth along the camera's forward axis.
		float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformPoint(position);
			float h = HalfHeight(p.z);
			if (h == 0f) return new Vector3(0.5f, 0.5f, p.z);
			return new Vector3(0.5f + p.x / (h * aspect) * 0.5f, 0.5f + p.y / h * 0.5f, p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			Vector3 p = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
			return transform.TransformPoint(p);
		}

		public Vector3 ViewportToScreenPoint(Vector3 v) { Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { Rect r = pixelRect; return new Vector3(r.width > 0 ? (s.x - r.x) / r.width : 0f, r.height > 0 ? (s.y - r.y) / r.height : 0f, s.z); }
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
	}

	public partial class ParticleSystem : Component
	{
		/// <summary>
		/// Does nothing here, unlike Unity, which starts or stops emission.
		/// </summary>
		public void Play() { }
		public void Stop() { }
	}

	public partial class GUIText : Behaviour { }

	public partial class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public sealed partial class RenderSettings
	{
		public static bool fog;
		public static Color fogColor = Color.gray;
		public static Material skybox;
	}

	public sealed partial class QualitySettings
	{
		/// <summary>
		/// Starts at a fixed level here; in Unity it comes from the project's quality settings.
		/// </summary>
		static int s_Level = 2;
		public static string[] names { get { return new string[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
		public static int GetQualityLevel() { return s_Level; }
		public static void SetQualityLevel(int index) { s_Level = Math.Clamp(index, 0, names.Length - 1); }
	}

	public sealed partial class Gizmos
	{
		public static Color color { get; set; }
		/// <summary>
		/// Draws nothing here; Unity draws the line in the editor's scene view.
		/// </summary>
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
