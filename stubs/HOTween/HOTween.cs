// Stand-in for HOTween (Holoville): the static entry point that starts tweens and the hidden driver that advances them each frame.
using System.Collections.Generic;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	/// <summary>Which of the driver's frame calls advances a tween (and with which clock).</summary>
	public enum UpdateType { Update, LateUpdate, FixedUpdate, TimeScaleIndependentUpdate }

	public static class HOTween
	{
		static readonly List<Tweener> tweens = new List<Tweener>();
		static TweenDriver driver;

		/// <summary>Tweens one field or property of the target from its current value to endValue.</summary>
		public static Tweener To(object target, float duration, string propName, object endValue)
		{
			return To(target, duration, new TweenParms().Prop(propName, endValue));
		}

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			EnsureDriver();
			Tweener t = new Tweener(target, duration, parms);
			tweens.Add(t);
			return t;
		}

		/// <summary>Resumes the paused tweens with this id; answers how many there were.</summary>
		public static int Play(string id)
		{
			int count = 0;
			foreach (Tweener t in tweens)
				if (t.id == id && t.isPaused) { t.isPaused = false; count++; }
			return count;
		}

		/// <summary>Advances the live tweens of this update type; finished ones and ones whose target was destroyed are dropped.</summary>
		internal static void Step(UpdateType type, float deltaTime)
		{
			foreach (Tweener t in tweens.ToArray())
			{
				if (t.updateType != type || t.isPaused) continue;
				if (t.TargetDestroyed() || t.Advance(deltaTime)) tweens.Remove(t);
			}
		}

		static void EnsureDriver()
		{
			if (driver != null) return;
			// A driver that existed but is gone means the player was restarted (Engine.Reset): its tweens went with it.
			if (!ReferenceEquals(driver, null)) tweens.Clear();
			GameObject go = new GameObject("HOTween");
			go.hideFlags = HideFlags.HideAndDontSave;
			Object.DontDestroyOnLoad(go);
			driver = go.AddComponent<TweenDriver>();
		}
	}
}
