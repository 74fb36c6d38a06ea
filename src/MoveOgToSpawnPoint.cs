/*
 * Moves the og object to the x and y of a spawn point picked by index from the SpawnPoints
 * object's list, then finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory(ActionCategory.GameLogic)]
public class MoveOgToSpawnPoint : FsmStateAction{
	
	public GameObject og;
	public FsmInt SpawnPointID;
	
	public MoveOgToSpawnPoint()
	{
	}
	
	public override void OnEnter()
	{	
		DoAction();
		this.Finish();
	}

	private void DoAction()
	{
		GameObject obj = GameObject.Find("SpawnPoints").GetComponent<SpawnPoints>().spawnpoints[SpawnPointID.Value];
		// The z of og is kept, so only its x and y change.
		og.transform.position = new Vector3(obj.transform.position.x,obj.transform.position.y,og.transform.position.z);
	}
}
