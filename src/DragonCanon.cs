/*
 * PlayMaker action that drops one cannon shot above the player. It spawns the cannon prefab at the
 * player's x, shifted by a random amount within plus or minus xOffset, at the y of the height
 * object. It then gives the shot the owner, a fixed direction of 1, an angle of -90 and the delay.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.Effects)]
public class DragonCanon : FsmStateAction {
	public float xOffset;
	public GameObject height;
	public GameObject cannon;
	public float delay;
	public FsmGameObject father;
	private Vector3 arrowAttackDirection;
	private float arrowAttackAngle;
	private float xDistance;
	
	public override void OnEnter ()
	{
		Vector3 point = new Vector3(DataManager.Instance.player.playerObject.transform.position.x, height.transform.position.y, 0);
		float x = UnityEngine.Random.Range(-xOffset, xOffset);
		
		GameObject shot = UnityEngine.Object.Instantiate(cannon, point + new Vector3(x, 0, 0), new Quaternion()) as GameObject;
		shot.GetComponent<DragonCannonBomb>().SetAttackFather(father.Value);
		shot.GetComponent<DragonCannonBomb>().Init(1, -90, delay);
		Finish();
	}
}
