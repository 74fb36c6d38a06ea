/*
 * Quick-time-event action that slows the game through EffectManager, shows the QTE button from
 * QTEWindow2 with a sprite matching the button name, and stores the chosen reaction as an int.
 * Every late update it advances a wait timer, finishing and sending finishEvent when the timer
 * reaches time. On each pass it also polls cInput by QTE type and sends success or failure events.
 * OnExit clears the player's isGod flag, sets effectTimeScale back to 1 and hides the button.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("wait for certain  button to be pressed")]
[ActionCategory(ActionCategory.GUI)]
public class QTEAction : FsmStateAction
{					     
	public enum PlayerReaction
	{
		Evade,
		Attack,
		HeavyAttack,
		Jump
	}

	public enum QTEType
	{
		SingleButton,
		DoubleButton,
		StrikeButton,
		HoldButton
	}
	
	[RequiredField]
	public QTEType type ;

	[RequiredField]
	public PlayerReaction playerReaction;

	//单键和快速按键使用这个
	[Tooltip("string value, please input cInput name")]
	[RequiredField]
	public FsmString buttonName1;

	//双击使用
	[Tooltip("string value, please input cInput name")]
	public FsmString buttonName2 ;
	
	[Tooltip("if input right,will send this event")]
	public FsmEvent successEvent ;
	
	[Tooltip("if input wrong,will send this event")]
	public FsmEvent failedEvent ;
	
	[UIHint(UIHint.Variable)]
	[Tooltip("store the button that player pressed")]
	public FsmInt storeResult ;

	private bool buttonDown1=false;
	private bool buttonDown2=false;
	private int count=0;
	
	public FsmInt MaxHit = 0;
	public FsmFloat timeSpan = 0.5f;

	private float startTime;
	private float timer;
	
	public FsmFloat timeScale=1f;
	public GameObject QTEButton;
	private string buttonPic1;
	[RequiredField]
	public FsmFloat time;

	public FsmEvent finishEvent;
	public bool realTime;

	private float waitStartTime;
	private float waitTimer;
	private GameState tempState;

	public override void OnEnter()
	{
		// A zero or negative time or timeSpan ends the action before any slowdown or UI is set up.
		if(time.Value<=0f)
		{
			this.Finish ();
			return;
		}
		
		
		
		waitStartTime = FsmTime.RealtimeSinceStartup;
		waitTimer=0f;
		if(timeSpan.Value<=0f)
		{
			this.Finish ();
			return;
		}
		
		EffectManager.Instance.StartTimeScale(time.Value,timeScale.Value);
		
		// The enum's index is stored; for example, HeavyAttack stores 2.
		storeResult.Value = (int)playerReaction;
		startTime = FsmTime.RealtimeSinceStartup;
		timer=0f;
		buttonDown1=false;
		buttonDown2=false;
		count=0;

		// Only SingleButton fetches QTEButton here. For other types, the field keeps whatever
		// object it already held, such as one assigned in the inspector.
		if(type==QTEType.SingleButton)
		{
			QTEButton=GameObject.Find("QTEWindow2").GetComponent<QTEButtonWindow>().singleButton;
			buttonPic1=GetButtonPic(buttonName1.Value);
			QTEButton.GetComponent<QTEButton>().buttonOnePic.GetComponent<UISprite>().spriteName=buttonPic1;
		}
		else if(type==QTEType.DoubleButton)
		{
			buttonPic1=GetButtonPic(buttonName1.Value);
		}
		GlobalSystemData.SetActiveRecursively(QTEButton,true);
	}
	/// <summary>
	/// Maps a cInput button name to a sprite name; any other name returns null.
	/// </summary>
	public string GetButtonPic(string button)
	{
		string image = null;
		if(button=="Attack")
		{
			image="keys_j";
		}
		else if(button=="Attack2")
		{
			image="keys_k";
		}
		else if(button=="Attack3")
		{
			image="keys_l";
		}
		else if(button=="Jump")
		{
			image="keys_i";
		}
		return image;
	}

	public string GetButtonText(string button)
	{
		string image = null;
		if(button=="Attack")
		{
			image="keys_j";
		}
		else if(button=="Attack2")
		{
			image="keys_k";
		}
		else if(button=="Attack3")
		{
			image="keys_l";
		}
		else if(button=="Jump")
		{
			image="keys_i";
		}
		return image;
	}

	public override void Reset()
	{
		buttonName1 = string.Empty;
		buttonName2 = string.Empty;
		successEvent = null;
		failedEvent = null;
		storeResult = null;
		timeSpan = 0.5f;
		MaxHit = 0;

		time = 1f;
		finishEvent = null;
		realTime = false;
	}
	
	
	/// <summary>
	/// In real time the timer is measured from entry and ignores the slowdown. Otherwise it sums
	/// Time.deltaTime, which follows Time.timeScale.
	/// </summary>
	public override void OnLateUpdate ()
	{
		
		if(realTime)
		{
			waitTimer =FsmTime.RealtimeSinceStartup-waitStartTime;
		}
		else
		{
			waitTimer += Time.deltaTime;
		}
		if(waitTimer >= time.Value)
		{
			this.Finish();
			if(finishEvent!=null)
			{
				Fsm.Event(finishEvent);
			}
		}
		
		// Each button latches once held, so the two may go down on different frames. For example,
		// with a timeSpan of 0.5, holding only the first button past 0.5 real seconds after entry
		// sends failure, and holding any other key sends failure.
		if(type==QTEType.DoubleButton)
		{
			if(Input.anyKey)
			{
				if(!buttonDown1)
				{
					buttonDown1=cInput.GetKey(buttonName1.Value);
				}
				if(!buttonDown2)
				{
					buttonDown2=cInput.GetKey(buttonName2.Value);
				}
				if(buttonDown1==true&&buttonDown2==true)
				{
					Fsm.Event(successEvent);
					return;
				}
				else if(buttonDown1==false&&buttonDown2==false)
				{
					//开始按键但没有成功
					Fsm.Event(failedEvent);
				}
				else
				{
					timer=FsmTime.RealtimeSinceStartup-startTime;
					if(timer>timeSpan.Value)
					{
						Fsm.Event(failedEvent);
					}
				}
			}
			
		}
		else if(type==QTEType.SingleButton)
		{
			if(Input.anyKeyDown)
			{
				buttonDown1=cInput.GetKeyDown(buttonName1.Value);
				if(buttonDown1==true)
				{
					Fsm.Event(successEvent);
				}
			}
		}
		else if(type==QTEType.StrikeButton)
		{
			
			// Success is sent from the MaxHit-th press on; with MaxHit 3 it is sent on the third
			// and every later press. Any other key sends failure.
			if(Input.anyKeyDown)
			{
				buttonDown1=cInput.GetKeyDown(buttonName1.Value);
				if(buttonDown1==true)
				{
					count++;
					if(count>=MaxHit.Value)
					{
						Fsm.Event(successEvent);
					}
					buttonDown1=false;
				}
				else
				{
					Fsm.Event(failedEvent);
				}
				
			}
		}
	}
	
	public override void OnExit()
	{
		DataManager.Instance.player.playerObject.GetComponentInChildren<HunStatus>().isGod=false;
		GameMain.Instance.effectTimeScale = 1;
		GlobalSystemData.SetActiveRecursively(QTEButton,false);
	}
	/// <summary>
	/// Editor check that returns the first problem found as a message, or null; HoldButton gets
	/// only the event checks.
	/// </summary>
	public override string ErrorCheck ()
	{
		if(type==QTEType.SingleButton)
		{	
			if(buttonName1.Value == string.Empty)
			{
				return "buttonName1 shouldn't be empty";
			}
		}
		else if(type==QTEType.DoubleButton)
		{
			if(buttonName1.Value == string.Empty||buttonName2.Value==string.Empty)
			{
				return "buttonName1 and buttonName2 shouldn't be empty";
			}
		}
		else if(type==QTEType.StrikeButton)
		{
			if(buttonName1.Value == string.Empty)
			{
				return "buttonName1 shouldn't be empty";
			}
			
			if(MaxHit.Value<=0)
			{
				return "MaxHit should be more than 0";
			}
		}
		if(successEvent==null)
		{
			return "successEvent shouldn't be more than null";
		}
		if(failedEvent==null)
		{
			return "failedEvent shouldn't be more than null";
		}
		return null;
	}
}
