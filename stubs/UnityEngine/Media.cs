// Stand-in for Unity's rendering, sound, animation and particle components and assets: they keep the values
// set on them and do nothing else (nothing is drawn or played).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{

	public class Texture : Object { }

	public class MovieTexture : Texture
	{
		public bool isPlaying { get; private set; }
		public bool loop;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Material : Object
	{
		public Material() { }
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class Light : Behaviour { public Color color = Color.white; }

	public class AudioClip : Object
	{
	}


	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Here isPlaying stays true after Play until Stop, since nothing ends playback. In Unity
		/// it turns false when the clip finishes.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
	}
	public enum PlayMode { StopSameLayer = 0}

	public class AnimationState
	{
		internal AnimationState(string name) { this.name = name; }
		public string name { get; private set; }
		public bool enabled;
		public float time;
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		public AnimationState this[string name]
		{
			get { AnimationState s; if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState(name); return s; }
		}
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		/// <summary>
		/// Unity returns false and plays nothing for a name with no clip. Here any name gets a
		/// state through the indexer, Play always returns true, and IsPlaying stays true for it
		/// until another Play.
		/// </summary>
		public bool Play(string name, PlayMode mode) { playing = name; AnimationState s = this[name]; s.enabled = true; s.time = 0; return true; }
		public bool IsPlaying(string name) { return playing == name; }
		public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEmission = 50f, maxEmission = 50f;
	}


	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float startSpeed = 5f;
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { isPlaying = true; isPaused = false; }
	}


	public class Camera : Behaviour
	{
		public bool orthographic;
		public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
		public float orthographicSize = 5f, fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);
		/// <summary>
		/// Unity derives aspect from the camera's own pixel rect, but here it always uses the whole
		/// screen. A half-width rect on an 800 by 600 screen still gives 1.33.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
		public static Camera[] allCameras { get { return Object.FindObjectsOfType<Camera>(); } }

		// Half extents of the view at distance d from the camera.
		Vector2 Half(float d)
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * d;
			return new Vector2(h * aspect, h);
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = transform.InverseTransformDirection(p - transform.position);
			Vector2 h = Half(local.z);
			return new Vector3(local.x / h.x * 0.5f + 0.5f, local.y / h.y * 0.5f + 0.5f, local.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector2 h = Half(v.z);
			Vector3 local = new Vector3((v.x - 0.5f) * 2f * h.x, (v.y - 0.5f) * 2f * h.y, v.z);
			return transform.position + transform.TransformDirection(local);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Rect r = pixelRect;
			return ViewportToWorldPoint(new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z));
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 a = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane)), b = ScreenToWorldPoint(new Vector3(s.x, s.y, farClipPlane));
			return new Ray(a, b - a);
		}
	}
}
