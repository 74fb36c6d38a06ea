/*
 * PlayMaker actions that start HOTween tweens on a game object's local position, its local scale
 * or an existing tween ID. Each tween action starts its tween in OnEnter and finishes at once, so
 * the tween keeps running after the action is done. OnExit still runs when the state is left,
 * which is where the optional return tween toward the out value starts. The update type is passed
 * to HOTween only when it is TimeScaleIndependentUpdate; any other choice uses the plain overload
 * and HOTween's default update.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using HutongGames.PlayMaker;

[Tooltip("HOTweenTo")]
[ActionCategory(ActionCategory.Animation)]
public class HOTweenPositionTo : FsmStateAction
{
	public FsmGameObject go;
	public FsmVector3 positionIn;
	public FsmBool needBack;
	public FsmVector3 positionOut;
    public FsmFloat duration;
	public UpdateType updateType;
	
	public HOTweenPositionTo()
	{
	}
	
	public override void OnEnter()
	{
		if(updateType == UpdateType.TimeScaleIndependentUpdate)
		{
			HOTween.To(go.Value.transform, duration.Value, new TweenParms()
				.Prop("localPosition", positionIn.Value)
				.UpdateType(UpdateType.TimeScaleIndependentUpdate) );
		}
		else
		{
			HOTween.To (go.Value.transform, duration.Value, "localPosition", positionIn.Value);
		}
		this.Finish ();
	}
 
	/// <summary>
	/// With needBack set, leaving the state tweens localPosition back to positionOut over the same
	/// duration as the way in.
	/// </summary>
	public override void OnExit ()
	{
		if(needBack.Value)
		{
			if(updateType == UpdateType.TimeScaleIndependentUpdate)
			{
				HOTween.To(go.Value.transform, duration.Value, new TweenParms()
					.Prop("localPosition", positionOut.Value)
					.UpdateType(UpdateType.TimeScaleIndependentUpdate) );
			}
			else
			{
				HOTween.To (go.Value.transform, duration.Value, "localPosition", positionOut.Value);
			}
		}
		base.OnExit();
	}
}

[ActionCategory(ActionCategory.Animation)]
[Tooltip("HOTweenTo")]
public class HOTweenWorldScaleTo : FsmStateAction
{
	public FsmGameObject go;
	public FsmVector3 scaleIn;
	public FsmBool needBack;
	public FsmBool isOnExit;
	public FsmVector3 scaleOut;
    public FsmFloat duration;
	public UpdateType updateType;
	
	public HOTweenWorldScaleTo()
	{
	}
	
	public override void OnEnter()
	{
		// isOnExit moves the whole effect to exit: OnEnter skips the scaleIn tween, and OnExit
		// tweens to scaleOut even when needBack is false.
		if(!isOnExit.Value)
		{
			if(updateType == UpdateType.TimeScaleIndependentUpdate)
			{
				HOTween.To(go.Value.transform, duration.Value, new TweenParms()
					.Prop("localScale", scaleIn.Value)
					.UpdateType(UpdateType.TimeScaleIndependentUpdate) );
			}
			else
			{
				HOTween.To (go.Value.transform, duration.Value, "localScale", scaleIn.Value);
			}
		}
		this.Finish ();
	}
 
	public override void OnExit ()
	{
		if(needBack.Value || isOnExit.Value)
		{
			if(updateType == UpdateType.TimeScaleIndependentUpdate)
			{
				HOTween.To(go.Value.transform, duration.Value, new TweenParms()
					.Prop("localScale", scaleOut.Value)
					.UpdateType(UpdateType.TimeScaleIndependentUpdate) );
			}
			else
			{
				HOTween.To (go.Value.transform, duration.Value, "localScale", scaleOut.Value);
			}
		}
		base.OnExit();
	}
}

[Tooltip("PlayHOTween by ID")]
[ActionCategory(ActionCategory.Animation)]
public class PlayHOTweenID : FsmStateAction
{
	public FsmString TweenID;

	public PlayHOTweenID()
	{
	}
	
	public override void OnEnter()
	{
		// Plays tweens that were already created elsewhere under this ID string.
		HOTween.Play( TweenID.Value );
		this.Finish ();
	}
}
