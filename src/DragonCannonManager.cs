/*
 * Copies the inverse of the inherited enable flag into the FSM's "Stop" bool every frame.
 */
using UnityEngine;

public class DragonCannonManager : InteractObject {

	private PlayMakerFSM fsm;
	void OnEnable () {
		fsm = GetComponent<PlayMakerFSM>();
	}
	
	// Update is called once per frame
	void Update () {
		if(enable)
		{
			fsm.FsmVariables.GetFsmBool("Stop").Value = false;
		}
		else
		{
			fsm.FsmVariables.GetFsmBool("Stop").Value = true;
		}
	}
}
