/*
 * Holds four GameObject references set in the Unity inspector and has no behavior.
 */
using UnityEngine;

public class AttackPs : MonoBehaviour
{
	public GameObject dingshen;
	public GameObject jisi;
	public GameObject liuxue;
	public GameObject xuruo;
}
