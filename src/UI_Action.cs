/*
 * PlayMaker actions for the game's NGUI screens: bottom chat lines and dialogues on ChatWindow,
 * boss HP bars, default UI selection, tutorials and HOTween clip-range tweens on a UIPanel.
 * BottomChat, EndDialogue, ShowDialogue and ShowTutorial look up their window with GameObject.Find
 * on entry, so the named object must exist and be active then. Most actions here finish in
 * OnEnter. ShowDialogue instead stays running and polls input, finishing only when the player
 * advances past a fully typed line.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("BottomChat")]
[ActionCategory("UI")]
public class BottomChat : FsmStateAction
{
	public FsmString textHun;
	public AudioClip voiceHun;
	public FsmString textShang;
	public AudioClip voiceShang;
	/// <summary>
	/// The default of 3 seconds is also restored by Reset and ends up in the bottom chat FSM's
	/// ShowTime variable.
	/// </summary>
	public FsmFloat showTime = 3;
	private WindowDialogue chatWindow;

	public override void Reset()
	{
		showTime.Value = 3;
	}


	public override void OnEnter()
	{
		chatWindow=GameObject.Find("ChatWindow").GetComponent<WindowDialogue>();
		// Text and voice follow the current character: Hun gets textHun and voiceHun, Shang gets
		// textShang and voiceShang. Any other value leaves the label and the voice unchanged, but
		// the chat is still shown. A null clip shows text without sound.
		if(DataManager.Instance.player.curPlayer==CurPlayer.Hun)
		{
			chatWindow.bottomChatLabel.GetComponent<UILabel>().text=textHun.Value;
			//播放声音
			if(voiceHun!=null)
			{
			 GameHandler.Instance.chatVoice.clip=voiceHun;
			 GameHandler.Instance.chatVoice.Play();
			}
		}
		else if(DataManager.Instance.player.curPlayer==CurPlayer.Shang)
		{
			chatWindow.bottomChatLabel.GetComponent<UILabel>().text=textShang.Value;
			if(voiceShang!=null)
			{
			    GameHandler.Instance.chatVoice.clip=voiceShang;
			    GameHandler.Instance.chatVoice.Play();
			}
		}	
		// ShowTime is set before Show is sent, so the bottom chat FSM gets this action's duration.
		chatWindow.bottomChat.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmFloat("ShowTime").Value=showTime.Value;
		chatWindow.bottomChat.GetComponent<PlayMakerFSM>().SendEvent("Show");
		this.Finish();
	}
}

[Tooltip("for NGUI clip animation")]
[ActionCategory("UI")]
public class ClipAnim : FsmStateAction
{
	public FsmGameObject panel;
	/// <summary>
	/// endVector is a plain Vector4, so it is fixed in the inspector and cannot be bound to an FSM
	/// variable.
	/// </summary>
	public Vector4 endVector;
	public FsmFloat duration;
	public FsmBool onExit;
	public Holoville.HOTween.UpdateType updateType;
	
	public ClipAnim()
	{
	}

	public override void OnEnter()
	{
		// onExit picks when the single clip tween runs, either on entering or on leaving the
		// state. Either way it tweens the panel's clipRange to endVector over duration.
		if(!onExit.Value)
		{
			
			if(updateType == Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate)
			{
				Holoville.HOTween.HOTween.To(panel.Value.GetComponent<UIPanel>(), duration.Value, new Holoville.HOTween.TweenParms()
					.Prop("clipRange", endVector)
					.UpdateType(Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate) );
			}
			else
			{
				Holoville.HOTween.HOTween.To (panel.Value.GetComponent<UIPanel>(), duration.Value, "clipRange", endVector);
			}
		}
		this.Finish ();
	}
	public override void OnExit()
	{
		if(onExit.Value)
		{
			if(updateType == Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate)
			{
				Holoville.HOTween.HOTween.To(panel.Value.GetComponent<UIPanel>(), duration.Value, new Holoville.HOTween.TweenParms()
					.Prop("clipRange", endVector)
					.UpdateType(Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate) );
			}
			else
			{
				Holoville.HOTween.HOTween.To (panel.Value.GetComponent<UIPanel>(), duration.Value, "clipRange", endVector);
			}
		}
	}

}

[Tooltip("EndDialogue")]
[ActionCategory("UI")]
public class EndDialogue : FsmStateAction
{


	public EndDialogue()
	{
	}
	
	
	public override void OnEnter()
	{

	    GameObject.Find("ChatWindow").GetComponent<WindowDialogue>().EndDialogue();
		this.Finish();
	}
}

[Tooltip("HideBossHp")]
[ActionCategory("UI")]
public class HideBossHp : FsmStateAction
{
	
	public HideBossHp()
	{
	}

	public override void OnEnter()
	{
	    GameMain.Instance.UI.bossHp.HideAllHP();
		this.Finish();
	}
}

[Tooltip("UI")]
[ActionCategory("UI")]
public class SelectDefaultObject : FsmStateAction
{
	public FsmGameObject target;
	public FsmInt activeWindowID;
	public SelectDefaultObject()
	{
	}
	
	public override void OnEnter()
	{
	    // The default UI target and the current window ID are set together, in one step.
	    GameMain.Instance.UI.SetDefaultTarget(target.Value);
		GameMain.Instance.UI.curWindowID=activeWindowID.Value;
	    this.Finish();
	}
}

[ActionCategory("UI")]
public class ShowBossHP : FsmStateAction
{
	public FsmGameObject target1;
	public FsmGameObject target2;
	public ShowBossHP()
	{
	}
	
	public override void OnEnter()
	{

		// Each target is optional and a null one is skipped, so one or two boss bars can be shown.
		if(target1.Value!=null)
		{
		    GameMain.Instance.UI.bossHp.ShowTargetHP(target1.Value);
		}
        if(target2.Value!=null)
		{
			GameMain.Instance.UI.bossHp.ShowTargetHP(target2.Value);
		}
	}
}

[ActionCategory("UI")]
public class ShowBossHPEX : FsmStateAction
{
	public FsmGameObject target;
	
	public string headimage;
	public ShowBossHPEX()
	{
	}
	
	public override void OnEnter()
	{
		if(target.Value!=null)
		{
		    GameMain.Instance.UI.bossHp.ShowTargetHPEX(target.Value,headimage);
		}
		
	}
}

[Tooltip("ShowDialogue")]
[ActionCategory("UI")]
public class ShowDialogue : FsmStateAction
{
	private WindowDialogue chatWindow;
	public FsmString text;
	public AudioClip voice;
	public windowLocation  location;
	public string avatarName;
	
	public FsmEvent finishEvent;


	
	public ShowDialogue()
	{
	}
	
	/// <summary>
	/// OnEnter does not finish the action; OnUpdate ends it once the player advances.
	/// </summary>
	public override void OnEnter()
	{
		chatWindow=GameObject.Find("ChatWindow").GetComponent<WindowDialogue>();
		chatWindow.ShowDialogue(text.Value,location,avatarName,true);
		chatWindow.voice=voice;
		
		
	}

	public override void OnUpdate()
	{

		//点击2d后可以跳过去
		if(InputManager.Instance.NextStep||Input.GetMouseButtonDown(0)||Input.GetKeyDown(KeyCode.Return)||Input.GetKeyDown(KeyCode.JoystickButton0))
		{
		   // While the typewriter is still running, an advance input only skips the visible
		   // label's typing and returns. This way one press cannot both complete the text and
		   // close the dialogue. The left label is checked before the right.
		   if(!chatWindow.typeOver)
		   {
				if(chatWindow.leftLabel.activeInHierarchy==true)
				{
					chatWindow.leftLabel.GetComponent<UITypeWriter>().Skip();
				}
				else if(chatWindow.rightLabel.activeInHierarchy==true)
				{
					chatWindow.rightLabel.GetComponent<UITypeWriter>().Skip();
				}
			
				return;
		   }
		}

		//判断下一条命令
		if(InputManager.Instance.NextStep||Input.GetMouseButtonDown(0)||Input.GetKeyDown(KeyCode.Return)||Input.GetKeyDown(KeyCode.JoystickButton0))
		{
		  // Clearing typeOver before finishing makes the next dialogue wait for its own typing to
		  // end.
		  if(chatWindow.typeOver)
		  {
			GameHandler.Instance.chatVoice.Stop();

			chatWindow.typeOver=false;
			this.Finish();
			if(finishEvent!=null)
			{
                Fsm.Event(finishEvent);
            }

		  }
		}
	}
	
	public override void OnExit()
	{
	}

}

[ActionCategory("UI")]
[Tooltip("ShowTutorial")]
public class ShowTutorial : FsmStateAction
{
	public FsmInt tutorialNum;
	public FsmString videoName;
	public FsmFloat videoTime;
	
	
	public ShowTutorial()
	{
	}
	
	public override void OnEnter()
	{
		// Shows the tutorial page by number, then its video for videoTime.
		WindowTutorial window=GameObject.Find("TutorialWindow").GetComponent<WindowTutorial>();
		window.ShowTutorial(tutorialNum.Value);
		window.ShowVideo(videoName.Value,videoTime.Value);
		
		this.Finish();
	}
}
