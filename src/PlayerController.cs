using UnityEngine;
using System;

/// <summary>
/// What the player controllers of both level types share: the spawn point the player object
/// appears at, and the cool-down of the hero switch that BattleWindow shows.
/// </summary>
public class PlayerController : MonoBehaviour
{
	/// <summary>
	/// The spawn point of this scene the player appears at; SpawnPoint.ChangeScene sets the one of
	/// the next scene.
	/// </summary>
	[NonSerialized]
	public int spawnPointID;

	/// <summary>
	/// Seconds that must pass after a hero switch before the next one.
	/// </summary>
	[NonSerialized]
	public float changeCD;

	/// <summary>
	/// Time of the last hero switch; 0 while no switch has happened.
	/// </summary>
	[NonSerialized]
	public float changeStartTime = 0f;

	/// <summary>
	/// Places the player object at the spawn point spawnPointID of the scene's SpawnPoints, keeping
	/// its own z.
	/// </summary>
	protected void Spawn()
	{
		GameObject spawnPoint = GameObject.Find("SpawnPoints").GetComponent<SpawnPoints>().GetSpawnPoint(spawnPointID);
		transform.position = new Vector3(spawnPoint.transform.position.x, spawnPoint.transform.position.y, transform.position.z);
	}
}
