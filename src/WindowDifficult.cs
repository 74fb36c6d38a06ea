/*
 * Handles the difficulty menu through three groups of buttons. The plain handlers write
 * gameDifficult and start a new game through StartLoad. The SP handlers write
 * specialGameDifficult, and the SH handlers write gameDifficult; both of those groups continue
 * through StartSPLevel instead. Each Extreme handler checks isAllLevelDefeated and otherwise only
 * plays the reject clip. Update watches the UI selection while the menu is fully shown and swaps
 * the localized description under the buttons.
 */
using UnityEngine;

public class WindowDifficult : MonoBehaviour 
{
	
	public GameObject menu;
	
	public GameObject level4;
	public UILabel level4Label;
	
	/// <summary>
	/// Cached in Awake; OnBackButton and Update rely on it already being set.
	/// </summary>
	PlayMakerFSM fsm;
	public UILocalize difficultIntro;
	
	public AudioClip audioClipReject;
	/// <summary>
	/// Last selection seen by Update; the description changes only when UICamera.selectedObject
	/// differs from it.
	/// </summary>
	public GameObject curSelectObject;
	public void OnNormalButton()
	{
		GameMain.Instance.gameDifficult = GameDifficult.Level2;
		StartLoad();
	}
	
	public void OnHardButton()
	{
		GameMain.Instance.gameDifficult = GameDifficult.Level3;
		StartLoad();
	}
	
	public void OnNoviceButton()
	{
		GameMain.Instance.gameDifficult = GameDifficult.Level1;
		StartLoad();
	}
	
	public void OnExtremeButton()
	{
		// Extreme stays locked until every level counts as defeated. A locked press plays
		// audioClipReject at this object's position and leaves the difficulty unchanged.
		if(AchievementManager.Instance.achievementData.isAllLevelDefeated())
		{
			GameMain.Instance.gameDifficult = GameDifficult.Level4;
			StartLoad();
		}
		else
		{
			AudioSource.PlayClipAtPoint(audioClipReject, transform.position, 1);
		}
		
	}
	
	
	/// <summary>
	/// Hover handlers only record specialGameDifficult; nothing starts until a matching press.
	/// </summary>
	public void HoverNormalButtonSP()
	{
		GameMain.Instance.specialGameDifficult = GameDifficult.Level2;
		
	}
	public void HoverHardButtonSP()
	{
		GameMain.Instance.specialGameDifficult = GameDifficult.Level3;
	}
	
	public void HoverNoviceButtonSP()
	{
		GameMain.Instance.specialGameDifficult = GameDifficult.Level1;
		
	}
	
	public void HoverExtremeButtonSP()
	{
		GameMain.Instance.specialGameDifficult = GameDifficult.Level4;
		
	}
	
	
	//Special
	public void OnNormalButtonSP()
	{
		GameMain.Instance.specialGameDifficult = GameDifficult.Level2;
		StartSPLevel();
	}
	
	public void OnHardButtonSP()
	{
		GameMain.Instance.specialGameDifficult = GameDifficult.Level3;
		StartSPLevel();
	}
	
	public void OnNoviceButtonSP()
	{
		GameMain.Instance.specialGameDifficult = GameDifficult.Level1;
		StartSPLevel();
	}
	
	public void OnExtremeButtonSP()
	{
		if(AchievementManager.Instance.achievementData.isAllLevelDefeated())
		{
			GameMain.Instance.specialGameDifficult = GameDifficult.Level4;
			StartSPLevel();
		}
		else
		{
			AudioSource.PlayClipAtPoint(audioClipReject, transform.position, 1);
		}
	}
	
	
	//Two player
	public void OnNormalButtonSH()
	{
		GameMain.Instance.gameDifficult = GameDifficult.Level2;
		StartSPLevel();
	}
	
	public void OnHardButtonSH()
	{
		GameMain.Instance.gameDifficult = GameDifficult.Level3;
		StartSPLevel();
	}
	
	public void OnNoviceButtonSH()
	{
		GameMain.Instance.gameDifficult = GameDifficult.Level1;
		StartSPLevel();
	}
	
	public void OnExtremeButtonSH()
	{
		if(AchievementManager.Instance.achievementData.isAllLevelDefeated())
		{
			GameMain.Instance.gameDifficult = GameDifficult.Level4;
			StartSPLevel();
		}
		else
		{
			AudioSource.PlayClipAtPoint(audioClipReject, transform.position, 1);
		}
	}
	
	
	void StartLoad()
	{
		// Calls New(0) first, then sets the tip index and next scene before UpdateLoadLevelInfo.
		// It sends NextStep to the menu FSM last, so the menu moves on with the new values already
		// in place.
		SaveDataManager.Instance.New(0);
		GameMain.Instance.nextTipsIndex = 28;
		GameMain.Instance.nextSceneID = 90100;
		GameMain.Instance.UpdateLoadLevelInfo();
		menu.GetComponent<PlayMakerFSM>().SendEvent("NextStep");
	}
	
	void StartSPLevel()
	{
		// Hides this menu through its own FSM and asks the main camera's FSM to change scene; no
		// scene ID is set here.
		transform.GetComponent<PlayMakerFSM>().SendEvent("HideMenu");
		Camera.mainCamera.GetComponent<PlayMakerFSM>().SendEvent("ChangeScene");
		
	}
	
	public void OnBackButton()
	{
		fsm.SendEvent("HideMenu");
		menu.GetComponent<PlayMakerFSM>().SendEvent("Restart");
	}
	
	void Awake()
	{
		fsm = GetComponent<PlayMakerFSM>();
	}
	
	void Start()
	{
		// Grays the Extreme label when it is locked, matching the check in the Extreme handlers.
		if(!AchievementManager.Instance.achievementData.isAllLevelDefeated())
			level4Label.color = GlobalSystemData.GRAY_COLOR;
		difficultIntro.gameObject.SetActive(false);
	}
	
	void Update()
	{
		// Description tracking runs only in MenuShowOver. Because curSelectObject is not updated
		// outside that state, a selection made during the show animation is still picked up once
		// the state is reached.
		if(fsm.ActiveStateName == "MenuShowOver" )
		{
			if(UICamera.selectedObject != curSelectObject)
			{
				curSelectObject = UICamera.selectedObject;
				if(curSelectObject != null)
				{
					if(curSelectObject.GetComponent<UIButtonColor>() && curSelectObject.GetComponent<UIButtonColor>().tweenTarget != null )
					{
						// Buttons are told apart by the name of their UIButtonColor tween target.
						// Any other name, a selection without that target, or no selection at all
						// gets the UI_empty key.
						string curSelectObjectName = curSelectObject.GetComponent<UIButtonColor>().tweenTarget.name;
						if(curSelectObjectName == "Label_NORMAL")
						{
							difficultIntro.key = "UI_Label_NORMAL_Note";
							difficultIntro.Localize();
						}
						else if(curSelectObjectName == "Label_HARD")
						{
							difficultIntro.key = "UI_Label_HARD_Note";
							difficultIntro.Localize();
						}
						else if(curSelectObjectName == "Label_NOVICE")
						{
							difficultIntro.key = "UI_Label_NOVICE_Note";
							difficultIntro.Localize();
						}
						else if(curSelectObjectName == "Label_EXTREME")
						{
							difficultIntro.key = "UI_Label_EXTREME_Note";
							difficultIntro.Localize();
						}
						else
						{
							difficultIntro.key = "UI_empty";
							difficultIntro.Localize();
						}
								
					}
					else
					{
						difficultIntro.key = "UI_empty";
						difficultIntro.Localize();
					}		
				}
				else
				{
					difficultIntro.key = "UI_empty";
					difficultIntro.Localize();
				}		
			}
		}
			
	}
}
