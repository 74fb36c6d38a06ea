/*
 * Turns this object's UIButtonKeys off during GameState.GameEvent and back on otherwise, checked
 * every frame.
 */
using UnityEngine;

public class SheWuButton : MonoBehaviour {
	void Awake () {
	}
	
	void Update () {
		if (GameMain.Instance.gameState == GameState.GameEvent) {
			this.GetComponent<UIButtonKeys>().enabled = false;	
		}
		else {
			this.GetComponent<UIButtonKeys>().enabled = true;
		}
	}
}
