// Stand-in for HOTween's Tweener: one running tween of a target's members, eased with HOTween's default EaseOutQuad.
using System.Collections.Generic;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween
{
	public class Tweener
	{
		readonly object target;
		readonly float duration;
		readonly List<PropertyTween> props = new List<PropertyTween>();
		internal readonly UpdateType updateType;
		float elapsed;
		bool started;

		public string id { get; set; }
		internal bool isPaused;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			updateType = parms.updateType;
			foreach (KeyValuePair<string, object> p in parms.props)
			{
				PropertyTween pt = PropertyTween.Create(target, p.Key, p.Value);
				if (pt != null) props.Add(pt);
			}
		}

		internal bool TargetDestroyed()
		{
			return target == null || (target is Object && (Object)target == null);
		}

		/// <summary>Moves the members by deltaTime; the start values are read on the first step. Answers whether the tween is over.</summary>
		internal bool Advance(float deltaTime)
		{
			if (!started)
			{
				started = true;
				foreach (PropertyTween p in props) p.Begin();
			}
			elapsed += deltaTime;
			float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
			float eased = t * (2f - t);
			foreach (PropertyTween p in props) p.Apply(t >= 1f ? 1f : eased);
			return t >= 1f;
		}
	}
}
