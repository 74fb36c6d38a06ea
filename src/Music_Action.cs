/*
 * PlayMaker actions that drive background music through the PlayMakerFSM on GameHandler's
 * backGroundMusic object, which receives the PlayIn, FadeOut and FadeIn events. Playing assigns
 * the intro and loop clips and the volume before sending PlayIn. Pausing sets the FSM's volume and
 * fadeTime before sending FadeOut. Pause and resume do not call Finish, so their state action
 * stays active until the FSM leaves the state by other means.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("EndBattleMusic")]
[ActionCategory("Music")]
public class EndBattleMusic : FsmStateAction
{
	public FsmFloat time;

	public EndBattleMusic()
	{
	}
	
	public override void OnEnter()
	{
	}
}

[Tooltip("PauseBackGroundMusic")]
[ActionCategory("Music")]
public class PauseBackGroundMusic : FsmStateAction
{
	public FsmFloat time;

	public PauseBackGroundMusic()
	{
	}
	
	public override void OnEnter()
	{
		// The volume starts from the loop source's current volume, and both variables are written
		// before FadeOut is sent so they are in place when the event is handled.
		GameHandler.Instance.backGroundMusic.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmFloat("volume").Value = GameHandler.Instance.backGroundMusicLoop.volume;
		GameHandler.Instance.backGroundMusic.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmFloat("fadeTime").Value = time.Value;
		GameHandler.Instance.backGroundMusic.GetComponent<PlayMakerFSM>().SendEvent("FadeOut");
	}
}

[Tooltip("PlayBackGroundMusic")]
[ActionCategory("Music")]
public class PlayBackGroundMusic : FsmStateAction
{
	public FsmFloat volume;
	public AudioClip clip_in;
	public AudioClip clip_loop;
	public PlayBackGroundMusic()
	{
	}
	
	public override void Reset()
	{
		// Reset runs when the action is added or reset in the editor, giving a default volume of
		// 1.
		volume = 1f;
	}

	public override void OnEnter()
	{
		// Clips and volume are set before PlayIn is sent so the event starts with this action's
		// intro and loop clips; the volume goes to GameHandler's bgMusicAudio, not to an
		// AudioSource.
		GameHandler.Instance.backGroundMusicIn.clip=clip_in;
		GameHandler.Instance.backGroundMusicLoop.clip=clip_loop;
		GameHandler.Instance.bgMusicAudio=volume.Value;
		GameHandler.Instance.backGroundMusic.GetComponent<PlayMakerFSM>().SendEvent("PlayIn");
		this.Finish();
	}
}


[Tooltip("PlayBattleMusic")]
[ActionCategory("Music")]
public class PlayBattleMusic : FsmStateAction
{
	public FsmFloat volume;
	public AudioClip clip_in;
	public AudioClip clip_loop;
	public PlayBattleMusic()
	{
	}
	
	public override void Reset()
	{
		volume = 1f;
	}
	
	public override void OnEnter()
	{
	}
}

[ActionCategory("Music")]
[Tooltip("ResumeBackGroundMusic")]
public class ResumeBackGroundMusic : FsmStateAction
{

	public ResumeBackGroundMusic()
	{
	}
	
	public override void OnEnter()
	{
		GameHandler.Instance.backGroundMusic.GetComponent<PlayMakerFSM>().SendEvent("FadeIn");
	}
}
