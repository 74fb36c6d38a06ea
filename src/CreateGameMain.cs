/*
 * Logs a message during Awake when no GameMain instance exists yet.
 */
using UnityEngine;

public class CreateGameMain : MonoBehaviour {

	void Awake () {
		if( GameMain.Instance == null ){
			Debug.Log("CreateGameMain!");
		}
	}
}
