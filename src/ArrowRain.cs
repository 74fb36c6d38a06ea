/*
 * PlayMaker action that spawns a spread of ArrowShot copies from a point toward a target, then
 * finishes in the same frame. OnEnter computes the aim angle and side once. It then places each
 * copy on alternating sides of the point along x. SetArrow hands each copy the owner and the
 * mirrored aim angle plus a random jitter.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.Effects)]
public class ArrowRain : FsmStateAction {
    public FsmInt numberOfArrows = 3;
	public FsmGameObject point;	
	public FsmGameObject target;
	public FsmGameObject father;
	public FsmFloat distance = 1.5f;
	public FsmFloat angleRange = 5;
    public GameObject ArrowShot;
    private Vector3 arrowAttackDirection;
	private float arrowAttackAngle;
	private float xDistance;
	
	public override void OnEnter ()
	{
		arrowAttackAngle = AIUtil.CalAngle(point.Value, target.Value);	
		arrowAttackDirection = Vector3.zero;
		// Only the x sign of this unit vector is used later.
		arrowAttackDirection = Vector3.Normalize(target.Value.transform.position - point.Value.transform.position );
		
		xDistance = distance.Value;
		float da = 1;
		for(int i = 0; i < numberOfArrows.Value ; i++)
		{
			GameObject shot = UnityEngine.Object.Instantiate(ArrowShot, point.Value.transform.position + new Vector3( xDistance * da, 0, 0), new Quaternion()) as GameObject;
			// Each arrow draws its own jitter within plus or minus angleRange.
			float angle = UnityEngine.Random.Range(-angleRange.Value, angleRange.Value);
			SetArrow(shot, angle);	
			// The gap only grows after odd indices, so arrows come in mirrored pairs and none sits
			// on the point itself. For distance 1.5 the x offsets are +1.5, -1.5, +3, -3, +4.5.
			xDistance += i%2 * distance.Value;
			da *= -1;
		}
		
		Finish();
	}
	
	private void SetArrow(GameObject arrow, float angleOffset)
	{
		arrow.GetComponent<YinlingArrow>().SetAttackFather(father.Value);
		// The casting direction is the side of x, ±1, and the angle is mirrored by it, as in
		// BombArrowRain.
		int direction = arrowAttackDirection.x > 0 ? 1 : -1;
		arrow.GetComponent<YinlingArrow>().ArrowInit(direction, direction * arrowAttackAngle + angleOffset);
	}
}
