/*
 * Timed status value; DisableStatus resets every field to zero or false.
 */
using UnityEngine;

public struct p_Status{
	public bool active;
	public bool forever;
	public float startTime;
	public float lastTime;
	public int power;

	public void DisableStatus(){
		active = false;
		forever = false;
		lastTime = 0.0f;
		power = 0;
		startTime = 0.0f;
	}
}
