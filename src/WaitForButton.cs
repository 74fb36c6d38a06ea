/*
 * Quick-time-event action with no wait timer of its own. It sets Time.timeScale directly, saves
 * GameMain's gameState and replaces it with QTE, shows the single QTE button, and polls cInput
 * buttons every update until the FSM leaves the state. Success and failure only send events.
 * OnExit restores the time scale and game state saved in OnEnter and hides the button.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("wait for certain  button to be pressed")]
[ActionCategory(ActionCategory.GUI)]
public class WaitForButton : FsmStateAction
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
	/// <summary>
	/// Private holder that carries the time scale seen on entry over to OnExit.
	/// </summary>
	private FsmFloat resetTimeScale=1f;

	private GameObject QTEButton;
	private string buttonPic1;
	
	private GameState tempState;

	public override void OnEnter()
	{
		//按下可选按键 应该评估时长 打开TimeScale，更改游戏状态
		
		if(timeSpan.Value<=0f)
		{
			this.Finish ();
			return;
		}

		// The old scale is saved before being overridden. For example, entering at 1 with a
		// timeScale of 0.2 runs the game at a fifth of normal speed until OnExit puts 1 back.
		resetTimeScale.Value=Time.timeScale;
		Time.timeScale=timeScale.Value;
		
		storeResult.Value = (int)playerReaction;
		startTime = FsmTime.RealtimeSinceStartup;
		timer=0f;
		buttonDown1=false;
		buttonDown2=false;
		count=0;

		tempState=GameMain.Instance.gameState;
		GameMain.Instance.gameState=GameState.QTE;

		// QTEButton is always the single button, whatever the type, so OnExit hides the same
		// object that was shown.
		QTEButton=GameObject.Find("QTEWindow2").GetComponent<QTEButtonWindow>().singleButton;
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
	/// Same mapping as in QTEAction plus SpecialMode; unknown names give null.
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
		else if(button=="SpecialMode")
		{
			
			image="keys_space";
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

	}
	
	
	public override void OnUpdate ()
	{
		
		// Same latching and timeSpan rule as QTEAction's DoubleButton, but using cInput.GetButton
		// for held state.
		if(type==QTEType.DoubleButton)
		{
			if(Input.anyKey)
			{
				if(!buttonDown1)
				{
					buttonDown1=cInput.GetButton(buttonName1.Value);
				}
				if(!buttonDown2)
				{
					buttonDown2=cInput.GetButton(buttonName2.Value);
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
			// Here a press of any other key sends failure at once.
			if(Input.anyKeyDown)
			{
				buttonDown1=cInput.GetButtonDown(buttonName1.Value);
				if(buttonDown1==true)
				{
					Fsm.Event(successEvent);
				}
				else
				{
					//开始按键但没有成功
					Fsm.Event(failedEvent);
				}
			}
		}
		else if(type==QTEType.StrikeButton)
		{
			
			// Success is sent from the MaxHit-th press of buttonName1 on; pressing any other key
			// sends failure.
			if(Input.anyKeyDown)
			{
				buttonDown1=cInput.GetButtonDown(buttonName1.Value);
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
	
	/// <summary>
	/// Undoes OnEnter's changes, restoring the saved time scale and game state before hiding the
	/// button.
	/// </summary>
	public override void OnExit()
	{
	    Time.timeScale = resetTimeScale.Value;
		GameMain.Instance.gameState=tempState;
		
		GlobalSystemData.SetActiveRecursively(QTEButton,false);
	}
	/// <summary>
	/// Same editor checks as QTEAction: the first problem found is returned, otherwise null.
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
