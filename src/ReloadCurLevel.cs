/*
 * On entering the state, asks the SpawnPoints object found by name to reload the current level,
 * then finishes.
 */
using UnityEngine;

[HutongGames.PlayMaker.ActionCategory(HutongGames.PlayMaker.ActionCategory.Playback)]
public class ReloadCurLevel : HutongGames.PlayMaker.FsmStateAction
{
	public ReloadCurLevel()
	{
		
	}
	
	// Code that runs on entering the state.
	public override void OnEnter()
	{
		GameObject.Find ("SpawnPoints").GetComponent<SpawnPoints> ().ReloadCurLevel ();
        Finish();
	}
}
