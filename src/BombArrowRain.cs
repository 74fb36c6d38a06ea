/*
 * PlayMaker action that spawns a spread of bomb arrows around a point, aimed at a target, and
 * finishes at once. OnEnter works out the aim side and mirrored angle once. SetArrow then gives
 * each YinlingBombArrow its owner, fuse time and jittered angle.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.Effects)]
public class BombArrowRain : FsmStateAction {
    public FsmInt numberOfArrows = 3;	
	public FsmGameObject point;
	public FsmGameObject target;	
	public FsmGameObject father;	
	public FsmFloat distance = 1.5f;
	public FsmFloat angleRange = 5;
	public FsmFloat bombTime = 5;
	public GameObject bombArrow;
	private int arrowAttackDirection;
	private float arrowAttackAngle;
	private float xDistance;
	
	public override void OnEnter ()
	{
		arrowAttackAngle = AIUtil.CalAngle(point.Value, target.Value);
		// The side is +1 only when CalX is positive; zero counts as -1.
		arrowAttackDirection = AIUtil.CalX(target.Value, point.Value) > 0 ? 1 : -1;
		arrowAttackAngle *= arrowAttackDirection;

		xDistance = distance.Value;
		float da = 1;		
		for(int i = 0; i < numberOfArrows.Value ; i++)
		{
			GameObject shot = UnityEngine.Object.Instantiate(bombArrow, point.Value.transform.position + new Vector3( xDistance * da, 0, 0), new Quaternion()) as GameObject;
			float angle = UnityEngine.Random.Range(-angleRange.Value, angleRange.Value);
			SetArrow(shot, angle);				
			// Offsets alternate sides and widen after each pair: for distance 1.5 they are +1.5,
			// -1.5, +3, -3.
			xDistance += i%2 * distance.Value;
			da *= -1;
		}
		
		Finish();
	}
	
	private void SetArrow(GameObject arrow, float angleOffset)
	{
		arrow.GetComponent<YinlingBombArrow>().father = father.Value;
		arrow.GetComponent<YinlingBombArrow>().bombTime = bombTime.Value;
		arrow.GetComponent<YinlingBombArrow>().ArrowInit(arrowAttackDirection, arrowAttackAngle + angleOffset);
	}
}
