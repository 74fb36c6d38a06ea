/*
 * Tracks trigger contact for an enemy: canMove is set while it touches a trigger tagged ground,
 * floor1 or floor2, and deadend while it is inside a LevelAttributes trigger. Both flags are
 * cleared on enable.
 */
using UnityEngine;

public class EnemyMoveHelper : MonoBehaviour {
	
	[System.NonSerialized]
	public bool canMove;
	[System.NonSerialized]
	public bool deadend;

	// Use this for initialization
	void Start () {
		canMove = false;
		deadend = false;
	}
	
	void OnEnable()
	{
		canMove = false;
		deadend = false;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "ground" || other.tag == "floor1" || other.tag == "floor2")
		{
			canMove = true;
		}
		if(other.tag == "LevelAttributes")
		{
			deadend = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		// Leaving any one tagged collider clears canMove, even if another one is still overlapped.
		if(other.tag == "ground" || other.tag == "floor1" || other.tag == "floor2")
		{
			canMove = false;
		}
		if(other.tag == "LevelAttributes")
		{
			deadend = false;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
