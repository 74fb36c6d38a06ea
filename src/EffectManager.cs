/*
 * Triggers short combat feedback effects: slowed time, camera shake, a radial blur on a target and
 * a camera zoom. Awake connects three of the effect objects to PlayMaker FSMs found on GameMain's
 * object. It stores all four in an array indexed by EnumGameEffect, and Update ticks the enabled
 * ones each frame. Time scaling is done in code, by writing GameMain.effectTimeScale until its
 * duration runs out; the other three start by writing FSM variables and sending a Start event. The
 * Common*Effect methods pass one AttackProperty block to all four starters, and each starter may
 * reject the request.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
	
	/// <summary>
	/// Set by the constructor rather than in Awake, so Instance returns whichever EffectManager was
	/// constructed last.
	/// </summary>
	static EffectManager s_Instance = null;
	
	public EffectManager()
	{
		s_Instance = this;
	}
	
	public static EffectManager Instance
	{
		get{return s_Instance;}
	}
	
	/// <summary>
	/// Indexed by EnumGameEffect and filled in Awake, so Update skips its loop while this is still
	/// null.
	/// </summary>
	GameEffect[] gameEffect;
	GameEffect_TimeScale timeScale = new GameEffect_TimeScale();
	GameEffect_CameraShake cameraShack = new GameEffect_CameraShake();
	GameEffect_PlayerRadialBlur playerRadialBlur = new GameEffect_PlayerRadialBlur();
	GameEffect_CameraSize cameraSize = new GameEffect_CameraSize();
	
	/// <summary>
	/// Finds the FSMs by FsmName; if no FSM carries one of the three names, that effect's fsm stays
	/// null and its Start method throws when called. The time-scale effect needs no FSM.
	/// </summary>
	void Awake()
	{
		foreach(PlayMakerFSM fsm in GameMain.Instance.gameObject.GetComponents<PlayMakerFSM>())
		{
			if( fsm.FsmName == "PlayerRadialBlur"){
				playerRadialBlur.fsm = fsm;
			}
			if( fsm.FsmName == "CameraShake"){
				cameraShack.fsm = fsm;
			}
			if( fsm.FsmName == "CameraSize"){
				cameraSize.fsm = fsm;
			}
		}
		
		// The four slots match the first four EnumGameEffect values, and each slot holds the same
		// instance as its named field.
		gameEffect = new GameEffect[4];
		gameEffect[(int)EnumGameEffect.TimeScale] = timeScale;
		gameEffect[(int)EnumGameEffect.CameraShake] = cameraShack;
		gameEffect[(int)EnumGameEffect.PlayerRadialBlur] = playerRadialBlur;
		gameEffect[(int)EnumGameEffect.CameraSize] = cameraSize;

	}
	
	public void Init(){
	}
	
	void Update ()
	{
		if( gameEffect!=null)
		for( int i = 0; i < gameEffect.Length; i ++ )
		{
			// Of the enabled effects only GameEffect_TimeScale does work per frame; the others
			// leave it to their FSMs.
			if( gameEffect[i].enable )	gameEffect[i].DoEffect();
		}
	}
	
	/// <summary>
	/// Accepts a request only if it slows time more than the current factor and lasts over 0.01.
	/// Example: with the factor at 1, (0.5, 0.3) starts; once 0.3 is applied, a request for 0.5 is
	/// ignored because 0.3 &gt; 0.5 fails, while 0.2 replaces it and restarts the timer. GameMain
	/// multiplies this factor into Time.timeScale, and the duration is measured in scaled
	/// Time.time, so 0.5 at 0.3 lasts about 1.67 real seconds with globalTimeScale at 1.
	/// </summary>
	public void StartTimeScale(float _time, float _timeScale)
	{
		if(GameMain.Instance.effectTimeScale > _timeScale ){
			if( _time <= 0.01f ) return;
			timeScale.enable = true;
			timeScale.time = _time;
			timeScale.startTime = Time.time;
			timeScale.timeScale = _timeScale;
			Debug.Log ("StartTimeScale:Time:"+_time+"TimeScale:"+_timeScale);
		}
		
	}
	
	/// <summary>
	/// Ends the time-scale effect at once and puts GameMain's effect factor back to 1.
	/// </summary>
	public void EndTimeScale()
	{
		timeScale.Reset ();
	}
	
	public void StartPlayerRadialBlur(GameObject _target, float _blurTime, float _amountTo)
	{
		// Too-short or zero-amount requests are dropped before any FSM variable is changed.
		if( _blurTime <= 0.01f || _amountTo == 0)  return;
		playerRadialBlur.fsm.FsmVariables.GetFsmGameObject("target").Value = _target;
		playerRadialBlur.fsm.FsmVariables.GetFsmFloat("Time").Value = _blurTime;
		playerRadialBlur.fsm.FsmVariables.GetFsmFloat("AmountTo").Value = _amountTo;
		playerRadialBlur.fsm.SendEvent("Start");
	}

	/// <summary>
	/// Sends exBlur without touching the FSM variables, so they keep the values from the last
	/// StartPlayerRadialBlur call.
	/// </summary>
	public void StartPlayerRadialBlurEx()
	{
		playerRadialBlur.fsm.SendEvent("exBlur");
	}

	public void StopPlayerRadialBlurEx()
	{
		playerRadialBlur.fsm.SendEvent("FINISHED");
	}

	public void StartCameraShake(float _time, Vector3 _pos)
	{
		// While a shake runs, only a request with a larger pos.x replaces it: with 0.2 running,
		// 0.1 is ignored and 0.4 restarts the shake. With no shake running, every request starts
		// one.
		if(cameraShack.fsm.ActiveStateName=="Shake"){
			if(_pos.x > cameraShack.fsm.FsmVariables.GetFsmVector3("pos").Value.x ){
				// Camera.mainCamera is read on each call, so the shake targets whichever camera is
				// main at that moment.
				cameraShack.fsm.FsmVariables.GetFsmGameObject("camera").Value = Camera.mainCamera.gameObject;
				cameraShack.fsm.FsmVariables.GetFsmFloat("time").Value =  _time;
				cameraShack.fsm.FsmVariables.GetFsmVector3("pos").Value =  _pos;
				cameraShack.fsm.SendEvent("Start");
			}
		}else{
			cameraShack.fsm.FsmVariables.GetFsmGameObject("camera").Value = Camera.mainCamera.gameObject;
			cameraShack.fsm.FsmVariables.GetFsmFloat("time").Value =  _time;
			cameraShack.fsm.FsmVariables.GetFsmVector3("pos").Value =  _pos;
			cameraShack.fsm.SendEvent("Start");
		}
	}
	
	public void StartCameraSize(float _time, float _plusSize)
	{
		// While a zoom runs, a request whose _plusSize is below the FSM's stored sizeTo is
		// dropped; any other request restarts the zoom from the level's base size.
		if(cameraSize.fsm.ActiveStateName=="Size"){
			
			if(_plusSize < cameraSize.fsm.FsmVariables.GetFsmFloat("sizeTo").Value ){
				return;
			}
			
			
		}
		
		// Both ends come from the current level's cameraSize: base 5 with _plusSize 1.5 animates
		// from 5 to 6.5 over _time, always starting from the base rather than the camera's present
		// size.
		cameraSize.fsm.FsmVariables.GetFsmFloat("size").Value = LevelManager.Instance.levelData.GetCurLevel().cameraSize;
		cameraSize.fsm.FsmVariables.GetFsmFloat("sizeTo").Value =  LevelManager.Instance.levelData.GetCurLevel().cameraSize + _plusSize;
		cameraSize.fsm.FsmVariables.GetFsmFloat("time").Value =  _time;
		cameraSize.fsm.FsmVariables.GetFsmGameObject("camera").Value = Camera.mainCamera.gameObject;
		// Needs a CameraFocus on the main camera with its enemy, player and front cameras
		// assigned.
		cameraSize.fsm.FsmVariables.GetFsmGameObject("cameraenemy").Value = Camera.mainCamera.gameObject.GetComponent<CameraFocus>().cameraEnemy.gameObject;
		cameraSize.fsm.FsmVariables.GetFsmGameObject("cameraplayer").Value = Camera.mainCamera.gameObject.GetComponent<CameraFocus>().cameraPlayer.gameObject;
		cameraSize.fsm.FsmVariables.GetFsmGameObject("camerafront").Value = Camera.mainCamera.gameObject.GetComponent<CameraFocus>().cameraFront.gameObject;
		cameraSize.fsm.SendEvent("Start");
	}
	
	/// <summary>
	/// Delay becomes the time-scale factor, Shake the shake vector and FocusPlus the zoom
	/// increment, all sharing one Time. The early return skips all four effects; past it, each
	/// starter still applies its own checks.
	/// </summary>
	public void CommonAttackEffect(AttackProperty attpropety)
	{
		if(attpropety.attackEffect.Time <= 0.01f) return;
		StartPlayerRadialBlur(attpropety.gameObject, attpropety.attackEffect.Time, attpropety.attackEffect.amountTo);
		StartTimeScale(attpropety.attackEffect.Time, attpropety.attackEffect.Delay);
		StartCameraShake(attpropety.attackEffect.Time, attpropety.attackEffect.Shake);
		StartCameraSize(attpropety.attackEffect.Time, attpropety.attackEffect.FocusPlus);
	}
	
	/// <summary>
	/// Same fan-out as CommonAttackEffect, fed from critHitEffect.
	/// </summary>
	public void CommonCritHitEffect(AttackProperty attpropety)
	{
		if(attpropety.critHitEffect.Time <= 0.01f) return;
		StartPlayerRadialBlur(attpropety.gameObject, attpropety.critHitEffect.Time, attpropety.critHitEffect.amountTo);
		StartTimeScale(attpropety.critHitEffect.Time, attpropety.critHitEffect.Delay);
		StartCameraShake(attpropety.critHitEffect.Time, attpropety.critHitEffect.Shake);
		StartCameraSize(attpropety.critHitEffect.Time, attpropety.critHitEffect.FocusPlus);
	}
	
	/// <summary>
	/// Same fan-out, fed from defenseEffect.
	/// </summary>
	public void CommonDefenseEffect(AttackProperty attpropety)
	{
		if(attpropety.defenseEffect.Time <= 0.01f) return;
		StartPlayerRadialBlur(attpropety.gameObject, attpropety.defenseEffect.Time, attpropety.defenseEffect.amountTo);
		StartTimeScale(attpropety.defenseEffect.Time, attpropety.defenseEffect.Delay);
		StartCameraShake(attpropety.defenseEffect.Time, attpropety.defenseEffect.Shake);
		StartCameraSize(attpropety.defenseEffect.Time, attpropety.defenseEffect.FocusPlus);
	}
	/// <summary>
	/// Same fan-out, fed from hitEffect.
	/// </summary>
	public void CommonHitEffect(AttackProperty attpropety)
	{
		if(attpropety.hitEffect.Time <= 0.01f) return;
		StartPlayerRadialBlur(attpropety.gameObject, attpropety.hitEffect.Time, attpropety.hitEffect.amountTo);
		StartTimeScale(attpropety.hitEffect.Time, attpropety.hitEffect.Delay);
		StartCameraShake(attpropety.hitEffect.Time, attpropety.hitEffect.Shake);
		StartCameraSize(attpropety.hitEffect.Time, attpropety.hitEffect.FocusPlus);
	}

}


/// <summary>
/// The first four values index EffectManager's four-slot array; FovScale (4) and Size (5) have no
/// slot there.
/// </summary>
public enum EnumGameEffect
{
	TimeScale = 0,
	CameraShake,
	PlayerRadialBlur,
	CameraSize,
	FovScale,
	
	Size,
}


/// <summary>
/// Base for the effects ticked by EffectManager.Update; DoEffect and Reset do nothing here.
/// </summary>
public class GameEffect
{
	public bool		enable;			//	if the effect is enable
	public float	time;			//	total time of this effect
	public float	startTime;		//	this effect start time
	
	public virtual void DoEffect()
	{
		
	}
	
	public virtual void Reset()
	{
		
	}
}

/// <summary>
/// Update writes the requested factor into GameMain.effectTimeScale each frame until time has
/// passed since startTime.
/// </summary>
public class GameEffect_TimeScale : GameEffect
{
	public float timeScale = 1f;
	
	public override void DoEffect()
	{
		base.DoEffect();

		// Elapsed time comes from Time.time, which itself slows under the scale being applied.
		if( Time.time - startTime < time )
		{
			GameMain.Instance.effectTimeScale = timeScale;
		}
		else
		{
			// On expiry the effect is disabled and the factor is restored to 1 in the same frame.
			Reset();
		}
	}
	
	public override void Reset()
	{
		base.Reset();
		enable = false;
		startTime = 0;
		GameMain.Instance.effectTimeScale = 1;
	}
}


/// <summary>
/// Holds the FSM that StartCameraShake drives; the overrides only call the empty base, so the shake
/// runs in the FSM.
/// </summary>
public class GameEffect_CameraShake : GameEffect
{
	public PlayMakerFSM fsm;
	public override void DoEffect()
	{
		base.DoEffect();
	}
	
	public override void Reset()
	{
		base.Reset();
	}
}

/// <summary>
/// Holds the blur FSM; the work happens there, not in these overrides.
/// </summary>
public class GameEffect_PlayerRadialBlur : GameEffect
{
	public PlayMakerFSM fsm;
	public override void DoEffect()
	{
		base.DoEffect();
	}
	
	public override void Reset()
	{
		base.Reset();
	}
}

/// <summary>
/// Holds the zoom FSM used by StartCameraSize; these overrides add nothing.
/// </summary>
public class GameEffect_CameraSize : GameEffect
{
	public PlayMakerFSM fsm;
	public override void DoEffect()
	{
		base.DoEffect();
	}
	
	public override void Reset()
	{
		base.Reset();
	}
}
