/*
 * General actions. One solves the leading coefficient of a parabola from a point and its vertex,
 * one takes HP from the player's data, and one switches 3D colliders on objects with a tag. These
 * three act in OnEnter; the fourth checks each update how far the owner is from a point, and
 * raises an event once it is close enough.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory(ActionCategory.Logic)]
[HutongGames.PlayMaker.Tooltip("Caculate jump function from start and end point. Asuming the Axis of symmetry is in the center between two points")]
public class CaculateJumpFunction : FsmStateAction
{
    [RequiredField]
    public FsmVector3 pointOne;
    [RequiredField]
    public FsmVector3 pointTwo;
    [RequiredField]
    public FsmVector3 vertex;
    public bool everyFrame;
    [UIHint(UIHint.Variable)]
    public FsmFloat storeA;

    public override void OnEnter()
    {
        // This solves a in y = a(x - vx)^2 + vy from pointOne and vertex: pointOne (2, 0) with
        // vertex (0, 4) gives a = (0 - 4) / 4 = -1. Equal x values divide by zero and give an
        // infinite or NaN float.
        storeA.Value = (pointOne.Value.y - vertex.Value.y) / ((pointOne.Value.x - vertex.Value.x) * (pointOne.Value.x - vertex.Value.x));
        if (!everyFrame)
            Finish();
    }
}

[ActionCategory(ActionCategory.Character)]
public class DecreaseHP : FsmStateAction
{
    [RequiredField]
    public FsmOwnerDefault gameObject;
    public FsmInt damage;

    public override void OnEnter()
    {
        if (DataManager.Instance != null)
        {
            // damage is negated, so a damage of 3 passes -3 to ChangeHp; without a DataManager,
            // the action just finishes.
            DataManager.Instance.player.ChangeHp(-damage.Value);
        }
        Finish();
    }

    
}

[ActionCategory(ActionCategory.Gen)]
[HutongGames.PlayMaker.Tooltip("Disable collision base on tag")]
public class DisableCollision : FsmStateAction
{
    public FsmString disableTag =  "ground";
    public FsmBool disable = true;

    public override void OnEnter()
    {
        // FindGameObjectsWithTag returns only active objects, so inactive ones keep their collider
        // state.
        GameObject[] objs = GameObject.FindGameObjectsWithTag(disableTag.Value);
        foreach (var obj in objs)
        {
            if (obj.GetComponent<Collider>())
            {
                // Setting disable to false re-enables the colliders, so one action works both
                // ways.
                obj.GetComponent<Collider>().enabled = !disable.Value;
            }
        }
        Finish();
    }
}


[ActionCategory(ActionCategory.Logic)]
[HutongGames.PlayMaker.Tooltip("Check distance to vertex")]
public class DistanceToVertex : FsmStateAction
{
    [RequiredField]
    public FsmOwnerDefault gameObject = null;
    [RequiredField]
    public FsmVector3 target;
    public FsmString sentEvent;
    [RequiredField]
    public FsmFloat minDistance = 1f;
    public FsmBool verticalOnly = false;
    public override void Reset()
    {
        minDistance = 1f;
        target = Vector3.zero;
    }

    public override void OnUpdate()
    {
        float distance;
        var go = Fsm.GetOwnerDefaultTarget(gameObject);
        if (!verticalOnly.Value)
        {
            // Only x and y count: an owner at (3, 4) and a target at (0, 0) are 5 apart, so with
            // the default minDistance of 1 the check keeps running.
            distance = Vector2.Distance(new Vector2(go.transform.position.x, go.transform.position.y), new Vector2(target.Value.x, target.Value.y));
            if (distance <= minDistance.Value)
            {
                // The event is sent by name before Finish, so the FSM can change state on this
                // same update.
                if (sentEvent != null) Fsm.Event(sentEvent.Value);
                Finish();
            }
        }
        else
        {
            // In vertical mode only the y gap counts: y 2.5 against 2 gives 0.5, which passes a
            // minDistance of 1.
            distance = Mathf.Abs(go.transform.position.y - target.Value.y);
            if (distance <= minDistance.Value)
            {
                if (sentEvent != null) Fsm.Event(sentEvent.Value);
                Finish();
            }
        }
    }
}
