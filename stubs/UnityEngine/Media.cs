// Stand-in for Unity's rendering, sound, animation and particle components and assets: they keep the values
// set on them and do nothing else (nothing is drawn or played).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int w, int h) { width = w; height = h; }
	}

	public class MovieTexture : Texture
	{
		public bool isPlaying { get; private set; }
		public bool loop;
		public AudioClip audioClip { get { return null; } }
		public float duration { get { return 0f; } }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material() { }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; }
		public Material(Shader shader) { this.shader = shader; }
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public void SetFloat(string n, float f) { props[n] = f; }
		public float GetFloat(string n) { object v; return props.TryGetValue(n, out v) ? (float)v : 0f; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows;
		Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		public Material sharedMaterial { get { return material; } set { mat = value; } }
		public Material[] materials { get { return new[] { material }; } set { mat = value != null && value.Length > 0 ? value[0] : null; } }
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class MeshRenderer : Renderer { }
	public class Light : Behaviour { public Color color = Color.white; public float range = 10f; }

	public class AudioClip : Object
	{
		public float length { get { return 0f; } }
		public int samples, channels;
	}


	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f, panLevel, pan, time;
		public bool loop, mute, playOnAwake = true, ignoreListenerVolume, ignoreListenerPause, bypassEffects;
		public int priority = 128;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Play(ulong delay) { Play(); }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length = 1f, frameRate = 30f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		internal AnimationState(string name) { this.name = name; }
		public string name { get; private set; }
		public bool enabled;
		public float weight, time, normalizedTime, speed = 1f, normalizedSpeed = 1f, length = 1f;
		public int layer;
		public WrapMode wrapMode;
		public AnimationClip clip;
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public bool animatePhysics;
		public WrapMode wrapMode;
		string playing;
		public bool isPlaying { get { return playing != null; } }
		public AnimationState this[string name]
		{
			get { AnimationState s; if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState(name); return s; }
		}
		public bool Play() { return Play(clip != null ? clip.name : "", PlayMode.StopSameLayer); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode) { playing = name; AnimationState s = this[name]; s.enabled = true; s.time = 0; return true; }
		public bool Play(PlayMode mode) { return Play(); }
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fade) { Play(name); }
		public void CrossFade(string name, float fade, PlayMode mode) { Play(name); }
		public void Blend(string name) { Play(name); }
		public void Blend(string name, float weight) { Play(name); }
		public bool IsPlaying(string name) { return playing == name; }
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
		public void Rewind() { }
		public void Rewind(string name) { }
		public void Sample() { }
		public void AddClip(AnimationClip c, string name) { this[name].clip = c; }
		public AnimationClip GetClip(string name) { AnimationState s; return states.TryGetValue(name, out s) ? s.clip : null; }
		public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
	}

	public struct Particle
	{
		public Vector3 position, velocity;
		public float energy, startEnergy, size, rotation, angularVelocity;
		public Color color;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true, enabled = true, useWorldSpace = true;
		public float maxSize = 0.1f, minEnergy = 3f, maxEnergy = 3f, minEmission = 50f, maxEmission = 50f, emitterVelocityScale, angularVelocity, rndAngularVelocity;
		public Vector3 worldVelocity, localVelocity;
		public int particleCount { get { return particles.Length; } }
		public Particle[] particles = new Particle[0];
		public void Emit() { }
		public void Emit(int count) { }
		public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color) { }
		public void Simulate(float deltaTime) { }
	}


	public class ParticleSystem : Component
	{
		public bool loop = true, playOnAwake = true, enableEmission = true;
		public float duration = 5f, startDelay, startLifetime = 5f, startSpeed = 5f, startSize = 1f, startRotation, playbackSpeed = 1f, emissionRate = 10f, time, gravityModifier;
		public int particleCount { get { return 0; } }
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { isPlaying = true; isPaused = false; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { isPlaying = false; isPaused = false; }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { isPlaying = false; isPaused = true; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Emit(int count) { }
		public void Simulate(float t) { }
		public bool IsAlive() { return isPlaying; }
		public bool IsAlive(bool withChildren) { return isPlaying; }
	}


	public class Camera : Behaviour
	{
		public bool orthographic;
		public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
		public float orthographicSize = 5f, fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);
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
		public static Camera current { get { return main; } }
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
		public void Render() { }
	}

	public class Mesh : Object { public Color[] colors; public Bounds bounds; }
}
