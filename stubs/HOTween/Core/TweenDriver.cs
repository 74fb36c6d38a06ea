// Stand-in for HOTween's runtime object: a hidden MonoBehaviour that advances the tweens on the engine's frames.
using UnityEngine;

namespace Holoville.HOTween.Core
{
	public class TweenDriver : MonoBehaviour
	{
		void FixedUpdate() { HOTween.Step(UpdateType.FixedUpdate, Time.deltaTime); }

		void Update()
		{
			HOTween.Step(UpdateType.Update, Time.deltaTime);
			HOTween.Step(UpdateType.TimeScaleIndependentUpdate, Time.unscaledDeltaTime);
		}

		void LateUpdate() { HOTween.Step(UpdateType.LateUpdate, Time.deltaTime); }
	}
}
