/*
 * Holds the clip that Effect plays when the player touches this surface.
 */
using UnityEngine;

public class CollisionSoundEffect : MonoBehaviour {

	//特殊表面特效；
	public AudioClip audioclip;
	public float volumeModifier=1f;
}
