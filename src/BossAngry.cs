/*
 * Keeps this object at its parent's position, offset by depth along z, and reads the parent again
 * on each enable.
 */
using UnityEngine;

public class BossAngry : MonoBehaviour {
	public float depth = -1f;
	[System.NonSerialized]
	public Transform father;
	
	void OnEnable(){
		father = gameObject.transform.parent;
	}
	
	void Update(){
		gameObject.transform.position = father.position + new Vector3(0, 0, depth);
	}
}
