// Stand-in for the Unity engine's cameras (projections are real), and for rendering, light, sound
// and particle types, which only keep their state: nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
		public static bool sleepTimeout;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		private float _aspect = -1f;

		public float aspect {
			get { return _aspect > 0f ? _aspect : pixelRect.width / Math.Max(1f, pixelRect.height); }
			set { _aspect = value; }
		}
		public Rect pixelRect {
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }

		/// <summary>The first enabled camera tagged MainCamera in the active scene.</summary>
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public static Camera[] allCameras {
			get {
				List<Camera> list = new List<Camera>();
				foreach (Object o in FindObjectsOfType(typeof(Camera))) if (((Camera)o).enabled) list.Add((Camera)o);
				return list.ToArray();
			}
		}

		private Vector2 HalfExtent(float z) {
			float h = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}

		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 local = transform.InverseTransformDirection(p - transform.position);
			Vector2 half = HalfExtent(local.z);
			if (half.y == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(0.5f + 0.5f * local.x / half.x, 0.5f + 0.5f * local.y / half.y, local.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v) {
			Vector2 half = HalfExtent(v.z);
			Vector3 local = new Vector3((v.x - 0.5f) * 2f * half.x, (v.y - 0.5f) * 2f * half.y, v.z);
			return transform.position + transform.TransformDirection(local);
		}
		public Vector3 ViewportToScreenPoint(Vector3 v) {
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 s) {
			Rect r = pixelRect;
			return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
		public Ray ViewportPointToRay(Vector3 v) {
			if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, 0f)), transform.forward);
			return new Ray(transform.position, ViewportToWorldPoint(new Vector3(v.x, v.y, 1f)) - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Shader : Object {
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	/// <summary>Keeps the colours, textures and numbers set on it.</summary>
	public class Material : Object {
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
		private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) {
			shader = source.shader;
			mainTexture = source.mainTexture;
			color = source.color;
			foreach (var f in source._floats) _floats[f.Key] = f.Value;
			foreach (var c in source._colors) _colors[c.Key] = c.Value;
		}
		public void SetFloat(string propertyName, float value) { _floats[propertyName] = value; }
		public float GetFloat(string propertyName) { return _floats.TryGetValue(propertyName, out float v) ? v : 0f; }
		public void SetColor(string propertyName, Color value) { if (propertyName == "_Color") color = value; else _colors[propertyName] = value; }
		public Color GetColor(string propertyName) { return propertyName == "_Color" ? color : _colors.TryGetValue(propertyName, out Color c) ? c : Color.clear; }
		public bool HasProperty(string propertyName) { return _floats.ContainsKey(propertyName) || _colors.ContainsKey(propertyName); }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;
		public Material sharedMaterial;
		public Material material {
			get { return sharedMaterial ?? (sharedMaterial = new Material((Shader)null)); }
			set { sharedMaterial = value; }
		}
		public Material[] materials { get { return new Material[] { material }; } set { sharedMaterial = value.Length > 0 ? value[0] : null; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		public bool isVisible { get { return enabled; } }
	}

	public class MeshRenderer : Renderer { }

	/// <summary>Keeps its points, colours and widths; draws nothing.</summary>
	public class LineRenderer : Renderer {
		public bool useWorldSpace = true;
		public Vector3[] positions = new Vector3[0];
		public Color startColor = Color.white, endColor = Color.white;
		public float startWidth = 1f, endWidth = 1f;

		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public enum LightType { Spot, Directional, Point, Area }

	public class Light : Behaviour {
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
		public float spotAngle = 30f;
	}

	public static class RenderSettings {
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static bool fog;
		public static Color fogColor = Color.gray;
		public static float fogDensity = 0.01f;
		public static Material skybox;
	}

	/// <summary>The legacy particle emitter: keeps whether and how much it emits.</summary>
	public class ParticleEmitter : Component {
		public bool enabled = true;
		public bool emit = true;
		public float minEmission = 50f, maxEmission = 50f;
		public float minSize = 1f, maxSize = 1f;
		public Vector3 worldVelocity, localVelocity;
		public int particleCount { get; private set; }
		public void Emit() { particleCount++; }
		public void Emit(int count) { particleCount += count; }
		public void ClearParticles() { particleCount = 0; }
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
		public float emissionRate = 10f;
		public bool loop = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void Clear() { }
		public void Emit(int count) { }
	}

	public class AudioClip : Object {
		public float length;
	}

	/// <summary>Keeps what it would play and whether it is playing; makes no sound.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public AudioClip lastOneShot;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip shot) { lastOneShot = shot; }
		public void PlayOneShot(AudioClip shot, float volumeScale) { lastOneShot = shot; }
	}

	public class AudioListener : Behaviour {
		public static float volume = 1f;
		public static bool pause;
	}

	/// <summary>The legacy on-screen text: keeps its text.</summary>
	public class GUIText : Behaviour {
		public string text = "";
	}

	public class TextAsset : Object {
		private readonly string _text;
		public TextAsset(string text) { _text = text; }
		public string text { get { return _text; } }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(_text); } }
	}
}
