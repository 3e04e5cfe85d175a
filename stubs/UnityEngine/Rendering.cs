// Stand-in for the Unity engine's cameras (projections are real), and for rendering, light, sound
// and particle types, which only keep their state: nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Screen {
		/// <summary>
		/// Fixed at 1024 by 768 and assignable here; in Unity these are read-only and give the real
		/// screen size.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		private float _aspect = -1f;

		public float aspect {
			get { return _aspect > 0f ? _aspect : pixelRect.width / Math.Max(1f, pixelRect.height); }
		}
		public Rect pixelRect {
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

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
	}

	public class Shader : Object {
		/// <summary>
		/// Always returns a new Shader under the given name; Unity's Shader.Find returns null for a
		/// name it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	/// <summary>Keeps the numbers set on it.</summary>
	public class Material : Object {
		private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

		/// <summary>
		/// The shader is ignored here; in Unity the new material uses it as its shader.
		/// </summary>
		public Material(Shader shader) { }
		public void SetFloat(string propertyName, float value) { _floats[propertyName] = value; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
		public Material material {
			set { sharedMaterial = value; }
		}
	}

	/// <summary>Keeps its points, colours and widths; draws nothing.</summary>
	public class LineRenderer : Renderer {
		public Vector3[] positions = new Vector3[0];
		public Color startColor = Color.white, endColor = Color.white;
		public float startWidth = 1f, endWidth = 1f;

		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class Light : Behaviour {
		public Color color = Color.white;
		public float intensity = 1f;
	}

	public static class RenderSettings {
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static Color fogColor = Color.gray;
		public static Material skybox;
	}

	/// <summary>The legacy particle emitter: only the type, which the game requires and looks up.</summary>
	public class ParticleEmitter : Component { }

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class AudioClip : Object {
		public float length;
	}

	/// <summary>Keeps what it would play and whether it is playing; makes no sound.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public AudioClip lastOneShot;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, even for a non-looping clip; in Unity it turns false
		/// once the clip has finished.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip shot) { lastOneShot = shot; }
	}

	public class AudioListener : Behaviour { }

	/// <summary>The legacy on-screen text: keeps its text.</summary>
	public class GUIText : Behaviour {
		public string text = "";
	}

	public class TextAsset : Object {
		private readonly string _text;
		public TextAsset(string text) { _text = text; }
		public string text { get { return _text; } }
	}
}
