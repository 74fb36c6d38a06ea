// Stand-in for ex2D's exSpriteAnimation and exSpriteAnimClip: plays named frame clips on the engine's
// frames, shows each frame on the exSprite, sends the clip's events and applies its stop action.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A clip asset: frames shown one after another, events at times, and what happens at its end.</summary>
public class exSpriteAnimClip : ScriptableObject
{
	public enum StopAction { Hide, Destroy }

	[Serializable]
	public class FrameInfo
	{
		public exAtlas atlas;
		public int index;
		public float length;
	}

	[Serializable]
	public class EventInfo
	{
		public float time;
		public string methodName;
		/// <summary>Sent with the message; null sends none.</summary>
		public object param;
	}

	public bool loop;
	public StopAction stopAction;
	public List<FrameInfo> frameInfos = new List<FrameInfo>();
	public List<EventInfo> eventInfos = new List<EventInfo>();

	public float length
	{
		get
		{
			float l = 0f;
			foreach (FrameInfo f in frameInfos) l += f.length;
			return l;
		}
	}

	/// <summary>The start time of frame i.</summary>
	public float FrameStart(int i)
	{
		float t = 0f;
		for (int k = 0; k < i && k < frameInfos.Count; k++) t += frameInfos[k].length;
		return t;
	}

	/// <summary>The frame shown at that time (the last one at or past the end), or null without frames.</summary>
	public FrameInfo FrameAt(float time)
	{
		float t = 0f;
		foreach (FrameInfo f in frameInfos)
		{
			t += f.length;
			if (time < t) return f;
		}
		return frameInfos.Count > 0 ? frameInfos[frameInfos.Count - 1] : null;
	}
}

[RequireComponent(typeof(exSprite))]
public class exSpriteAnimation : MonoBehaviour
{
	public List<exSpriteAnimClip> animations = new List<exSpriteAnimClip>();

	[NonSerialized] exSpriteAnimClip current;
	[NonSerialized] float clipTime;
	[NonSerialized] bool playing;
	[NonSerialized] bool fresh;
	[NonSerialized] int playCount;

	// ---- playing ----------------------------------------------------------------------------------
	public exSpriteAnimClip GetClip(string clipName)
	{
		foreach (exSpriteAnimClip c in animations)
			if (c != null && c.name == clipName) return c;
		return null;
	}

	public void Play(string clipName) { Play(clipName, 0); }

	/// <summary>Plays the clip from the start of that frame, rewinding it if it is already playing.</summary>
	public void Play(string clipName, int frame)
	{
		exSpriteAnimClip c = GetClip(clipName);
		if (c == null)
		{
			Debug.LogWarning("exSpriteAnimation: no clip named " + clipName + " (" + name + ")");
			return;
		}
		current = c;
		clipTime = c.FrameStart(frame);
		playing = true;
		fresh = true;
		playCount++;
		ShowFrame();
	}

	/// <summary>The current clip's frame at its time, or null.</summary>
	public exSpriteAnimClip.FrameInfo GetCurFrameInfo()
	{
		return current == null ? null : current.FrameAt(clipTime);
	}

	void Update()
	{
		if (!playing) return;
		exSpriteAnimClip c = current;
		int run = playCount;
		float length = c.length;
		float from = clipTime, to = clipTime + Time.deltaTime;
		bool withFrom = fresh;
		fresh = false;
		while (c.loop && length > 0f && to >= length)
		{
			if (!Fire(c, from, length, withFrom, run)) return;
			to -= length;
			from = 0f;
			withFrom = true;
		}
		float end = Math.Min(to, length);
		if (!Fire(c, from, end, withFrom, run)) return;
		clipTime = end;
		ShowFrame();
		if (c.loop || to < length) return;
		playing = false;
		if (c.stopAction == exSpriteAnimClip.StopAction.Hide) GetComponent<exSprite>().enabled = false;
		else if (c.stopAction == exSpriteAnimClip.StopAction.Destroy) Destroy(gameObject);
	}

	bool Fire(exSpriteAnimClip c, float from, float to, bool withFrom, int run)
	{
		foreach (exSpriteAnimClip.EventInfo e in c.eventInfos.ToArray())
		{
			if (e.time > to || e.time < from || (e.time == from && !withFrom)) continue;
			clipTime = e.time;
			if (e.param == null) gameObject.SendMessage(e.methodName, SendMessageOptions.DontRequireReceiver);
			else gameObject.SendMessage(e.methodName, e.param, SendMessageOptions.DontRequireReceiver);
			if (run != playCount || !isActiveAndEnabled) return false;
		}
		return true;
	}

	void ShowFrame()
	{
		exSpriteAnimClip.FrameInfo f = GetCurFrameInfo();
		exSprite sprite = GetComponent<exSprite>();
		if (f != null && sprite != null) sprite.SetSprite(f.atlas, f.index, true);
	}
}
