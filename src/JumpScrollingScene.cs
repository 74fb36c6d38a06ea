/*
 * ScrollingScene subclass whose own Start and Update do nothing.
 */
using UnityEngine;

public class JumpScrollingScene : ScrollingScene {
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
