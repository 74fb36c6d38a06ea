/*
 * Opens the quit menu through the PlayMaker state machine on Escape or joystick button 7, but only
 * while no map level is selected. Confirm and Cancel send the quit and hide events.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class QuiteMap : MonoBehaviour {
	public bool isWindowEnable;
	
	public PlayMakerFSM fsm;
	
	public WindowMainMap mainMap;
	
	// Use this for initialization
	void Awake () {
		fsm = GetComponent<PlayMakerFSM>();
	}
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
		if (mainMap.selectedLevel == -1) {
			if (Input.GetKeyDown(KeyCode.Escape)
				 || Input.GetKeyDown(KeyCode.JoystickButton7)
				) {
				fsm.SendEvent("ShowMenu");
			}
		}
	}
	
	public void Confirm() {
		fsm.SendEvent("Quite");
	}
	
	public void Cancel() {
		fsm.SendEvent("HideMenu");
	}
}
