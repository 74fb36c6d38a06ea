// Stand-in for WeaponTrail (a sword trail): keeps the trail's length and fades it in on the times it is given, draws nothing.
using UnityEngine;

public class WeaponTrail : MonoBehaviour
{
	/// <summary>How many seconds of the weapon's path the trail currently covers.</summary>
	public float time;
	/// <summary>Whether the trail is being laid down.</summary>
	public bool emit;
	float targetTime;
	float fadeSpeed;

	/// <summary>Starts the trail: its length grows to timeToTweenTo over fadeInTime seconds of UpdateTrail calls.</summary>
	public void StartTrail(float timeToTweenTo, float fadeInTime)
	{
		emit = true;
		targetTime = timeToTweenTo;
		fadeSpeed = fadeInTime > 0f ? Mathf.Abs(timeToTweenTo - time) / fadeInTime : float.MaxValue;
	}

	/// <summary>Advances the trail by deltaTime (currentTime would only stamp the points drawn).</summary>
	public void UpdateTrail(float currentTime, float deltaTime)
	{
		if (emit) time = Mathf.MoveTowards(time, targetTime, fadeSpeed * deltaTime);
	}
}
