// Stand-in for EasyMotion2D's SpriteAnimation: plays named clips on the engine's frames, moves the
// renderer's sprite transforms along the clip's keys and sends the clip's events to the GameObject.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
	public enum SpriteAnimationComponentUpdateType { UpdatePosition }

	public delegate void SpriteAnimationComponentUpdateDelegate(SpriteAnimation animation);

	/// <summary>A clip: its length, whether it loops, its keyframe events and the position keys of named transforms.</summary>
	[Serializable]
	public class SpriteAnimationClip
	{
		[Serializable]
		public class EventKey
		{
			public float time;
			public string functionName;
			public int intParameter;
			public float floatParameter;
			public string stringParameter;
		}

		[Serializable]
		public class PositionKey
		{
			public string transformName;
			public float time;
			public Vector2 position;
		}

		public string name;
		public float length;
		public bool loop;
		public List<EventKey> events = new List<EventKey>();
		public List<PositionKey> positionKeys = new List<PositionKey>();

		/// <summary>The named transform's position at that time, linear between keys; false if it has no keys.</summary>
		public bool Evaluate(string transformName, float time, out Vector2 position)
		{
			PositionKey before = null, after = null;
			foreach (PositionKey k in positionKeys)
			{
				if (k.transformName != transformName) continue;
				if (k.time <= time && (before == null || k.time >= before.time)) before = k;
				if (k.time >= time && (after == null || k.time < after.time)) after = k;
			}
			if (before == null && after == null) { position = Vector2.zero; return false; }
			if (before == null) { position = after.position; return true; }
			if (after == null || after.time <= before.time) { position = before.position; return true; }
			position = Vector2.Lerp(before.position, after.position, (time - before.time) / (after.time - before.time));
			return true;
		}
	}

	[RequireComponent(typeof(SpriteRenderer))]
	public class SpriteAnimation : MonoBehaviour
	{
		public List<SpriteAnimationClip> clips = new List<SpriteAnimationClip>();
		/// <summary>Multiplies Time.deltaTime when the clip advances.</summary>
		public float speed = 1f;
		public bool correctTransform;

		[NonSerialized] SpriteAnimationClip current;
		[NonSerialized] float clipTime;
		[NonSerialized] bool playing;
		// Events at the start time are still due (set by Play).
		[NonSerialized] bool fresh;
		// Counts Play/Stop calls, so an event handler that switches clips ends the current sweep.
		[NonSerialized] int playCount;
		readonly List<KeyValuePair<SpriteAnimationComponentUpdateType, SpriteAnimationComponentUpdateDelegate>> handlers =
			new List<KeyValuePair<SpriteAnimationComponentUpdateType, SpriteAnimationComponentUpdateDelegate>>();

		// ---- driving API (host and tests) -----------------------------------------------------------
		public SpriteAnimationClip AddClip(string clipName, float length, bool loop)
		{
			SpriteAnimationClip c = GetClip(clipName);
			if (c == null)
			{
				c = new SpriteAnimationClip { name = clipName };
				clips.Add(c);
			}
			c.length = length;
			c.loop = loop;
			return c;
		}

		/// <summary>Adds a keyframe event: when the clip's time passes it, functionName gets a SpriteAnimationEvent.</summary>
		public void AddEvent(string clipName, float time, string functionName, int intParameter = 0, float floatParameter = 0f, string stringParameter = null)
		{
			SpriteAnimationClip c = GetClip(clipName);
			if (c == null) throw new ArgumentException("SpriteAnimation has no clip " + clipName);
			int i = 0;
			while (i < c.events.Count && c.events[i].time <= time) i++;
			c.events.Insert(i, new SpriteAnimationClip.EventKey { time = time, functionName = functionName, intParameter = intParameter, floatParameter = floatParameter, stringParameter = stringParameter });
		}

		/// <summary>Adds a position key for the renderer's named transform (added to the renderer if missing).</summary>
		public void AddPositionKey(string clipName, string transformName, float time, Vector2 position)
		{
			SpriteAnimationClip c = GetClip(clipName);
			if (c == null) throw new ArgumentException("SpriteAnimation has no clip " + clipName);
			c.positionKeys.Add(new SpriteAnimationClip.PositionKey { transformName = transformName, time = time, position = position });
			SpriteRenderer r = GetComponent<SpriteRenderer>();
			if (r != null) r.AddSpriteTransform(transformName);
		}

		/// <summary>Sends one event to the GameObject at once, as a keyframe event would.</summary>
		public void FireEvent(string functionName, int intParameter = 0, float floatParameter = 0f, string stringParameter = null)
		{
			SpriteAnimationEvent e = new SpriteAnimationEvent { intParameter = intParameter, floatParameter = floatParameter, stringParameter = stringParameter };
			gameObject.SendMessage(functionName, e, SendMessageOptions.DontRequireReceiver);
		}

		// ---- playing ----------------------------------------------------------------------------------
		public SpriteAnimationClip GetClip(string clipName)
		{
			foreach (SpriteAnimationClip c in clips)
				if (c.name == clipName) return c;
			return null;
		}

		/// <summary>Plays the clip from its start; a clip already playing goes on without rewinding.</summary>
		public bool Play(string clipName)
		{
			SpriteAnimationClip c = GetClip(clipName);
			if (c == null)
			{
				Debug.LogWarning("SpriteAnimation: no clip named " + clipName + " (" + name + ")");
				return false;
			}
			if (playing && current == c) return true;
			current = c;
			clipTime = 0f;
			playing = true;
			fresh = true;
			playCount++;
			return true;
		}

		public void StopAll()
		{
			playing = false;
			clipTime = 0f;
			playCount++;
		}

		public void AddComponentUpdateHandler(SpriteAnimationComponentUpdateType type, SpriteAnimationComponentUpdateDelegate handler)
		{
			handlers.Add(new KeyValuePair<SpriteAnimationComponentUpdateType, SpriteAnimationComponentUpdateDelegate>(type, handler));
		}

		void Update()
		{
			if (!playing) return;
			UpdateInternal(Time.deltaTime * speed);
			CalculateData();
		}

		/// <summary>Advances the playing clip by deltaTime, sending the events passed; a clip that does not loop
		/// stops at its end.</summary>
		public void UpdateInternal(float deltaTime)
		{
			if (!playing) return;
			SpriteAnimationClip c = current;
			int run = playCount;
			float from = clipTime, to = clipTime + deltaTime;
			bool withFrom = fresh;
			fresh = false;
			while (c.loop && c.length > 0f && to >= c.length)
			{
				if (!Fire(c, from, c.length, withFrom, run)) return;
				to -= c.length;
				from = 0f;
				withFrom = true;
			}
			float end = Math.Min(to, c.length);
			if (!Fire(c, from, end, withFrom, run)) return;
			clipTime = end;
			if (!c.loop && to >= c.length) playing = false;
		}

		bool Fire(SpriteAnimationClip c, float from, float to, bool withFrom, int run)
		{
			foreach (SpriteAnimationClip.EventKey k in c.events.ToArray())
			{
				if (k.time > to || k.time < from || (k.time == from && !withFrom)) continue;
				clipTime = k.time;
				FireEvent(k.functionName, k.intParameter, k.floatParameter, k.stringParameter);
				if (run != playCount || !isActiveAndEnabled) return false;
			}
			return true;
		}

		/// <summary>Moves the renderer's transforms to the current clip's pose, then calls the update handlers.</summary>
		public void CalculateData()
		{
			SpriteRenderer r = GetComponent<SpriteRenderer>();
			if (current != null && r != null)
				foreach (SpriteTransform t in r.spriteTransforms)
				{
					Vector2 p;
					if (current.Evaluate(t.name, clipTime, out p)) t.position = p;
				}
			foreach (KeyValuePair<SpriteAnimationComponentUpdateType, SpriteAnimationComponentUpdateDelegate> h in handlers.ToArray())
				h.Value(this);
		}
	}
}
