/*
 * Runs the in-game pause menu. Escape or joystick button 7 opens it only in the Play or SnakeHouse
 * game states. Opening turns on the front camera blur, sends ShowMenu to this object's FSM and
 * hides tutorial windows that are showing; closing reverses those steps. The skill and equipment
 * pages share one FSM event, with FSM variables telling which list is live, and anotherPlayer
 * switches both pages and the portrait to the other character. The skill list scrolls through a
 * window of totalLine rows tracked by topLine and bottomLine, which Update uses for the arrows and
 * row colliders.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindowEscBattle : MonoBehaviour 
{
	private GameState tempGameState;
	/// <summary>
	/// True from ShowWindow until HideWindow; it blocks a second opening and gates selection
	/// tracking in Update.
	/// </summary>
	public bool isWindowEnable;
	public int windowID;
	
	public GameObject equipmentList;
	public GameObject skillList;
	
	public GameObject equipmentBack;
	public GameObject skillBack;

	public GameObject equipmentInfoWindow;
	public GameObject skillInfoWindow;

	public UIWindow equipmentWindow;
	public UIWindow skillWindow;


	
	public UISprite icon;
	public UISprite name;
	
	
	public GameObject status;
	
	public GameObject defaultMenu;
	public GameObject curSelectObject;
	
	public ItemInfo itemInfo2;

	public SkillInfo skillInfo;
	
	public UILocalize diffculty;
	
	/// <summary>
	/// Number of skill rows visible at once; bottomLine is kept at topLine + totalLine - 1.
	/// </summary>
	public int totalLine = 4;
	
	private int curLine;
	/// <summary>
	/// Index of the first visible skill row. With totalLine 4 and topLine 2, rows 2 to 5 are
	/// visible.
	/// </summary>
	private int topLine;
	private int bottomLine;
	
	public GameObject arrowUp;
	public GameObject arrowDown;
	
	/// <summary>
	/// Tutorial FSMs hidden by the last ShowWindow, shown again by HideWindow.
	/// </summary>
	private List<PlayMakerFSM> disableFSMList = new List<PlayMakerFSM>();

	public ItemButton[] itemButton;

	public UISprite head;

	public PlayMakerFSM fsm;

	/// <summary>
	/// When true, the lists and portrait show the character other than DataManager's current
	/// player.
	/// </summary>
	public bool anotherPlayer = false;
	private int count;
	
	/// <summary>
	/// Set to 0 by SkillListButton and 1 by PackageButton.
	/// </summary>
	private int skill0Item1;
	void Awake()
	{
		fsm = GetComponent<PlayMakerFSM>();
		isWindowEnable = false;
	}
	
	void Start()
	{
		// Start sets the portrait and name once; Update keeps refreshing them while a page is
		// shown.
		if(DataManager.Instance.player.curPlayer == CurPlayer.Hun)
		{
			if(icon != null)
			{
				icon.spriteName = "head_hun";
				CheckNameSoul();
			}
		}
		else if(DataManager.Instance.player.curPlayer == CurPlayer.Shang)
		{		
			if(icon != null)
			{
				icon.spriteName = "head_shang";
				CheckNameShang();
			}
		}
		
		// The equipment list's scroll callbacks are wired to empty handlers, so it keeps no scroll
		// window here.
		if(equipmentList != null)
		{
			equipmentList.GetComponent<ItemList>().ScrollDown = OnScrollDownItem;
			equipmentList.GetComponent<ItemList>().ScrollUp = OnScrollUpItem;
		}
		
		
		
		if(skillList != null)
		{
			skillList.GetComponent<ItemList>().ScrollDown = OnScrollDown;
			skillList.GetComponent<ItemList>().ScrollUp = OnScrollUp;
		}
	
		if(diffculty != null)
		{
			
			// Shows the localization key for the current difficulty.
			diffculty.key = GlobalSystemData.GetKeyByDifficulty(GameMain.Instance.gameDifficult);
			diffculty.Localize();
		}
			
	}
	
	void Update()
	{
		// The portrait is refreshed every frame in these shown states, so it follows anotherPlayer
		// after ChangePlayer flips it while a page is open.
		if(fsm.ActiveStateName == "StateShowOver" || fsm.ActiveStateName == "EquipmentShowOver" || fsm.ActiveStateName == "SkillShowOver")
		{
		
			if(anotherPlayer == false)
			{
			

			if(DataManager.Instance.player.curPlayer == CurPlayer.Hun)
			{
				icon.spriteName = "head_hun";
				CheckNameSoul();
				
			}
			else if(DataManager.Instance.player.curPlayer == CurPlayer.Shang)
			{
				icon.spriteName = "head_shang";
				CheckNameShang();	
				
			}			
			}
			else
			{
				if(DataManager.Instance.player.curPlayer == CurPlayer.Hun)
				{
					icon.spriteName = "head_shang";
					CheckNameShang();
				}
				else if(DataManager.Instance.player.curPlayer == CurPlayer.Shang)
				{
					icon.spriteName = "head_hun";
					CheckNameSoul();	
				}					
			}
			// Arrows and colliders apply only when the FSM's enableList is the skill list;
			// otherwise both arrows are hidden.
			if(fsm.FsmVariables.GetFsmGameObject("enableList").Value == skillList)
			{
				if(topLine == 0)
				{
					arrowUp.SetActive(false);
				}
				else
				{
					arrowUp.SetActive(true);
				}
				
				// With 6 skills, bottomLine 5 hides the down arrow, while bottomLine 3 shows it.
				if(bottomLine == skillList.GetComponent<ItemList>().item.Count - 1)
				{
					arrowDown.SetActive(false);
				}
				else
				{
					arrowDown.SetActive(true);
				}
				
				
				UpdateSkillListCollider();
				
			}		
			else
			{
				arrowDown.SetActive(false);
				arrowUp.SetActive(false);
			}

		}
		
		// Opens only from gameplay states and only when not already open.
		if((Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.JoystickButton7)) && !isWindowEnable && (GameMain.Instance.gameState == GameState.Play || GameMain.Instance.gameState == GameState.SnakeHouse))
		{
			ShowWindow();
		}
		else if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.JoystickButton1) && isWindowEnable )
		{
			if(fsm.ActiveStateName == "MenuShowOver")
			{
				HideWindow();
			}
			else if(fsm.ActiveStateName == "SkillShowOver")
			{
				fsm.SendEvent("HideMenu");
			}
		}
		
		//key Q
		if(LevelManager.Instance.levelData.GetLevel(GameMain.Instance.nextSceneID).actPlayer == ActPlayer.Both)
		{
			if(Input.GetKeyDown(KeyCode.Q) || Input.GetKeyDown(KeyCode.JoystickButton3))
			{

				if(fsm.ActiveStateName == "SkillShowOver")
				{
					ChangePlayer();	
				}
		
			}
		}
		
		// Selection changes update the info panel only while the window is open.
		if(UICamera.selectedObject != curSelectObject && isWindowEnable)
		{
			curSelectObject = UICamera.selectedObject;
			UpdateSelectedInfo(curSelectObject);
		}
		
	}

	public void ChangePlayer()
	{
		// Counts switches since the window was last hidden; HideWindow resets it.
		count++;
		
		anotherPlayer = !anotherPlayer;

		// Each pair rebuilds only the list matching the new anotherPlayer value. Calling both
		// rebuilds skills and equipment for the chosen character, and each list is reset to its
		// first entry.
		UpdateSkillList();
		UpdateSkillListOp();		
		
	
		UpdatePackage();
		UpdatePackageOp();
		
		if(anotherPlayer == true)
		{
			if(DataManager.Instance.player.curPlayer == CurPlayer.Hun)
			{
				icon.spriteName = "head_shang";
				CheckNameShang();
			}
			else if(DataManager.Instance.player.curPlayer == CurPlayer.Shang)
			{
				icon.spriteName = "head_hun";
				CheckNameSoul();	
			}					
		}
		else
		{
			if(DataManager.Instance.player.curPlayer == CurPlayer.Hun)
			{
				icon.spriteName = "head_hun";
				CheckNameSoul();
			}
			else if(DataManager.Instance.player.curPlayer == CurPlayer.Shang)
			{
				icon.spriteName = "head_shang";
				CheckNameShang();	
			}			
		}
			
		// Resends ShowSkill so the FSM redisplays the page with the rebuilt lists.
		fsm.SendEvent("ShowSkill");
	}
	
	public void UpdateSelectedInfo(GameObject curSelectObject)
	{
		if(curSelectObject != null)
		{
			if(curSelectObject.GetComponent<UIItem>())
			{
				UIItem curSelectNoItem = curSelectObject.GetComponent<UIItem>();

				// itemID 0 is treated as an empty slot, so the info panel and its background are
				// hidden.
				if(curSelectObject.GetComponent<UIItem>().itemID == 0)
				{
					itemInfo2.DisableAllElements();
					itemInfo2.DisableBackground();
				}
				else
				{
					itemInfo2.EnableBackground();
					itemInfo2.UpdateInfo(curSelectObject.GetComponent<UIItem>(), true);
				}
			}
			else if(curSelectObject.GetComponent<UISkill>())
			{
				UISkill curSelectNoSkill = curSelectObject.GetComponent<UISkill>();
				itemInfo2.EnableBackground();
				skillInfo.UpdateInfo(curSelectObject.GetComponent<UISkill>(), true);
				
				// Keeps the selected skill inside the visible window when the selection moves past
				// an edge.
				UpdateSkillListPos(curSelectNoSkill);
			}
		}
		
	}
	
	public void UpdateSkillListCollider()
	{
		
		// Disables colliders on rows outside topLine to bottomLine, so rows scrolled out of view
		// cannot be hit. IndexOf gives each row's position.
		foreach(GameObject gameObj in skillList.GetComponent<ItemList>().item)
		{
			int num = skillList.GetComponent<ItemList>().item.IndexOf(gameObj.gameObject);
			if(num < topLine  || num > bottomLine)
			{
				gameObj.GetComponent<BoxCollider>().enabled = false;
			}
			else
			{
				gameObj.GetComponent<BoxCollider>().enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Scrolls the minimum needed to bring pos into view. With totalLine 4 and rows 0 to 3 visible,
	/// selecting row 5 scrolls down 2, giving rows 2 to 5. Selecting row 1 next scrolls up 1,
	/// giving rows 1 to 4.
	/// </summary>
	public void UpdateSkillListPos(UISkill selectItemButton)
	{
		int pos = skillList.GetComponent<ItemList>().item.IndexOf(selectItemButton.gameObject);
		if(pos < topLine)
		{
			skillList.GetComponent<ItemList>().UpdateSquarePosUp(topLine - pos);
			
			topLine = pos;
			bottomLine = topLine + (totalLine - 1);
		}
	
		if(pos > bottomLine)
		{
			skillList.GetComponent<ItemList>().UpdateSquarePosDown(pos - bottomLine);
			
			bottomLine = pos;
			topLine = bottomLine - (totalLine - 1);
		}
		
	}
	
	public void OnScrollUp()
	{
		// Scrolling stops at the first row; OnScrollDown likewise stops when bottomLine reaches
		// the last index.
		if(topLine > 0)
		{
			skillList.GetComponent<ItemList>().UpdateSquarePosUp(1);
			topLine -= 1;
			bottomLine -= 1;
		}
	}
	
	public void OnScrollDown()
	{
		if(bottomLine < skillList.GetComponent<ItemList>().item.Count - 1)
		{
			skillList.GetComponent<ItemList>().UpdateSquarePosDown(1);
			topLine += 1;
			bottomLine += 1;
		}
	}
	
	public void ClearList()
	{
		skillList.GetComponent<ItemList>().Clear();
		equipmentList.GetComponent<ItemList>().Clear();
	}
	
	public void OnScrollUpItem()
	{
		
	}
	
	public void OnScrollDownItem()
	{
		
	}
	
	public void CheckNameShang()
	{
		name.spriteName = GlobalSystemData.GetSpriteName("shangname");
		name.MakePixelPerfect();
	}
		
	public void CheckNameSoul()
	{
		name.spriteName = GlobalSystemData.GetSpriteName("soulname");
		name.MakePixelPerfect();
	}
	
	//Control show and hide, send event to playmaker call functions below
	public void ShowWindow()
	{
		if( Camera.mainCamera.gameObject == null)
			return;
		
		// The blur stays on until HideWindow turns it off.
		Camera.mainCamera.gameObject.GetComponent<CameraFocus>().cameraFront.GetComponent<BlurEffect>().enabled = true;
		
		fsm.SendEvent("ShowMenu");
		isWindowEnable = true;
		windowID = 1;
		// FindActiveTutorial must run before HideFSMList, because it rebuilds the list that
		// HideFSMList walks and HideWindow later restores.
		FindActiveTutorial();
		HideFSMList();
		
	}
	
	public void HideWindow()
	{
		// Closing always returns to the current player's view and portrait, so the next opening
		// starts from that character.
		anotherPlayer = false;
		
		count = 0;
		if(icon != null)
		{
			if(DataManager.Instance.player.curPlayer == CurPlayer.Hun)
			{
				icon.spriteName = "head_hun";
				CheckNameSoul();
			}
			else if(DataManager.Instance.player.curPlayer == CurPlayer.Shang)
			{
				icon.spriteName = "head_shang";
				CheckNameShang();	
		
			}		
		}	
		
		Camera.mainCamera.gameObject.GetComponent<CameraFocus>().cameraFront.GetComponent<BlurEffect>().enabled = false;
		fsm.SendEvent("HideMenu");
		isWindowEnable = false;
			
		ShowFSMList();
	}

	private void FindActiveTutorial()
	{
		GameObject go = GameObject.Find("TutorialWindow");
		
		disableFSMList.Clear();
		
		if(go != null)
		{
			PlayMakerFSM[] fsmList = go.GetComponentsInChildren<PlayMakerFSM>();
			
			foreach(PlayMakerFSM fsm in fsmList)
			{
				// Only tutorials that are active in the hierarchy and in the Show state are
				// recorded. The list is cleared first, so each opening records afresh.
				if(fsm.gameObject.activeInHierarchy && fsm.ActiveStateName == "Show")
				{
					disableFSMList.Add(fsm);
				}
			}
		}
	}
	
	private void  HideFSMList()
	{
		foreach(PlayMakerFSM fsm in disableFSMList)
		{
			fsm.SendEvent("Hide");
		}
	}

	private void ShowFSMList()
	{
		foreach(PlayMakerFSM fsm in disableFSMList)
		{
			// Reactivates each hidden tutorial object with its children before sending Show.
			GlobalSystemData.SetActiveRecursively(fsm.gameObject, true);
			fsm.SendEvent("Show");
		}
	}
	
	public void ShowAchievement()
	{
		fsm.SendEvent("ShowAchievement");
		GameMain.Instance.UI.AchievementWindow.SendEvent("ShowMenu");
	}
	
	public void ExitGame()
	{
		// Picks the scene to load after leaving, based on the current level ID. Three groups of
		// IDs map to three scenes, and any other level maps to 0. UpdateLoadLevelInfo then reads
		// nextSceneID.
		if(LevelManager.Instance.curLevelID == 90100 || LevelManager.Instance.curLevelID == 0 || LevelManager.Instance.curLevelID == 90105 || LevelManager.Instance.curLevelID == 90104 )
		{
			GameMain.Instance.nextSceneID = 90102;
		}
		else if(LevelManager.Instance.curLevelID == 10804 || LevelManager.Instance.curLevelID == 10805 || LevelManager.Instance.curLevelID == 10806 || LevelManager.Instance.curLevelID == 10807 || LevelManager.Instance.curLevelID == 10809)
		{
			GameMain.Instance.nextSceneID = 90104;
		}
		else if(LevelManager.Instance.curLevelID == 10800 || LevelManager.Instance.curLevelID == 10801 || LevelManager.Instance.curLevelID == 10802 || LevelManager.Instance.curLevelID == 10803 || LevelManager.Instance.curLevelID == 10808)
		{
			GameMain.Instance.nextSceneID = 90105;
		}
		else
			GameMain.Instance.nextSceneID = 0;
		
		GameMain.Instance.UpdateLoadLevelInfo();
	}
	
	public void SaveGame()
	{
		fsm.SendEvent("ShowSave");
	}
	
	public void MenuStatusButton()
	{
		UpdateStatus();
		fsm.SendEvent("ShowState");
	}
	
	public void RestartButton()
	{
		UpdateStatus();
		// Looks up the SpawnPoints object by name on each press and restarts from it.
		SpawnPoints restart = GameObject.Find("SpawnPoints").GetComponent<SpawnPoints>();
		
		restart.Restart();

	}
	
	public void SettingButton()
	{
		UpdateStatus();
		fsm.SendEvent("ShowSetting");
	}
	
	public void MallButton()
	{
		UpdateStatus();
		fsm.SendEvent("ShowMall");
	}
	
	public void ExitButton()
	{
		fsm.SendEvent("LoadLevel");
	}
	
	public void ExitButtonSnakeHouse()
	{
		// In Fight mode the difficulty is copied back from FightDieWindow before the mode is reset
		// to Single; GameObject.Find needs that window present.
		if(GameMain.Instance.gameMode == GameMode.Fight)
		{
			GameMain.Instance.gameDifficult = GameObject.Find("FightDieWindow").GetComponent<FightDieWindow>().difficult;
		}
			
		// Unlike ConfirmExit, this also sends LoadLevel before resetting the mode and closing.
		fsm.SendEvent("LoadLevel");
		GameMain.Instance.gameMode = GameMode.Single;
		SpawnPoints.ExitFromMenu();
		HideWindow();
	}
	
	public void ConfirmExit()
	{
		if(GameMain.Instance.gameMode == GameMode.Fight)
		{
			GameMain.Instance.gameDifficult = GameObject.Find("FightDieWindow").GetComponent<FightDieWindow>().difficult;
		}
	
		GameMain.Instance.gameMode = GameMode.Single;
	
		
		SpawnPoints.ExitFromMenu();
		HideWindow();
	}
	
	public void CancelExit()
	{
		
	}
	
	public void SkillListButton()
	{
		
		skill0Item1 = 0;
		UpdateStatus();
		UpdateSkillList();
		UpdateSkillListOp();
		// Tells the FSM which list, back panel and info windows belong to the skill page; Update
		// also reads enableList to decide the arrows. PackageButton sets the same four variables
		// to the equipment side.
		fsm.FsmVariables.GetFsmGameObject("enableList").Value = skillList;
		fsm.FsmVariables.GetFsmGameObject("backRight").Value = skillBack;
		fsm.FsmVariables.GetFsmGameObject("activeWindow").Value = skillInfoWindow;
		fsm.FsmVariables.GetFsmGameObject("deactiveWindow").Value = equipmentInfoWindow;
		
		fsm.SendEvent("ShowSkill");
	}
	
	public void PackageButton()
	{

		skill0Item1 = 1;
		UpdateStatus();
		UpdatePackage();
		UpdatePackageOp();
		fsm.FsmVariables.GetFsmGameObject("enableList").Value = equipmentList;
		fsm.FsmVariables.GetFsmGameObject("backRight").Value = equipmentBack;
		fsm.FsmVariables.GetFsmGameObject("activeWindow").Value = equipmentInfoWindow;
		fsm.FsmVariables.GetFsmGameObject("deactiveWindow").Value = skillInfoWindow;
		
		fsm.SendEvent("ShowSkill");
	}
	
	public void SetWindowID(int id)
	{
		windowID = id;
	}
	
	public void UpdateSkillList()
	{
		if(anotherPlayer == false)
		{
			skillList.GetComponent<ItemList>().Init();
			
			// Starts at index 1, so entry 0 of the skill table is never listed. Only skills of the
			// current character with showSkill set are added.
			for(int i = 1; i < SkillManager.Instance.skillData.skill.Count; i++)
			{
				if( SkillManager.Instance.skillData.skill[i].charactor == DataManager.Instance.player.curPlayer && SkillManager.Instance.skillData.skill[i].showSkill ) 
				{
					skillList.GetComponent<ItemList>().AddSkill(SkillManager.Instance.skillData.skill[i].ID);
				}
			}

			
			skillList.GetComponent<ItemList>().BuildList();
			skillList.GetComponent<ItemList>().SetOnSelectedItem(0);
			
			// Resets the scroll window to the top, matching the fresh list with its first row
			// selected.
			topLine = 0;
			bottomLine = totalLine - 1;
			
			UpdateSelectedInfo(skillList.GetComponent<ItemList>().item[0].gameObject);

		}
	}
	
	
	public void UpdateSkillListOp()
	{
		if(anotherPlayer == true)
		{
			skillList.GetComponent<ItemList>().Init();

			
			for(int i = 1; i < SkillManager.Instance.skillData.skill.Count; i++)
			{
				// Same as UpdateSkillList, but keeps skills whose character differs from the
				// current player.
				if(SkillManager.Instance.skillData.skill[i].charactor != DataManager.Instance.player.curPlayer  && SkillManager.Instance.skillData.skill[i].showSkill) 
				{
					
					skillList.GetComponent<ItemList>().AddSkill(SkillManager.Instance.skillData.skill[i].ID);
				}
			}

			skillList.GetComponent<ItemList>().BuildList();
			
			skillList.GetComponent<ItemList>().SetOnSelectedItem(0);
			
			topLine = 0;
			bottomLine = totalLine - 1;
			
			UpdateSelectedInfo(skillList.GetComponent<ItemList>().item[0].gameObject);
		}
	}
	
	public void UpdatePackage()
	{
		if(anotherPlayer == false)
		{
			equipmentList.GetComponent<ItemList>().Init();
			
			int count = 0;
			
			// Fills the list with the current character's equipment entries in order; the first
			// entry is then selected and shown.
			if(DataManager.Instance.player.curPlayer == CurPlayer.Hun)
			{
				for(int i = 0; i<DataManager.Instance.player.hunData.GetEquiptmentNum(); i++)
				{
					count += DataManager.Instance.player.hunData.playerdata.playerEquipment[i];
					equipmentList.GetComponent<ItemList>().AddPlayerItem(DataManager.Instance.player.hunData.playerdata.playerEquipment[i]);
				}
			}
			else if(DataManager.Instance.player.curPlayer == CurPlayer.Shang)
			{
				for(int i = 0; i<DataManager.Instance.player.shangData.GetEquiptmentNum(); i++)
				{
					count += DataManager.Instance.player.hunData.playerdata.playerEquipment[i];
					equipmentList.GetComponent<ItemList>().AddPlayerItem(DataManager.Instance.player.shangData.playerdata.playerEquipment[i]);
				}
			}
			
			equipmentList.GetComponent<ItemList>().BuildList();
			equipmentList.GetComponent<ItemList>().SetOnSelectedItem(0);
			UpdateSelectedInfo(equipmentList.GetComponent<ItemList>().item[0].gameObject);

		}
	}
	
	public void UpdatePackageOp()
	{
		if(anotherPlayer == true)
		{
			equipmentList.GetComponent<ItemList>().Init();
			
			int count = 0;
			
			// Mirror of UpdatePackage: a Shang player sees Hun's equipment and a Hun player sees
			// Shang's.
			if(DataManager.Instance.player.curPlayer == CurPlayer.Shang)
			{
				for(int i = 0; i<DataManager.Instance.player.hunData.GetEquiptmentNum(); i++)
				{
					count += DataManager.Instance.player.hunData.playerdata.playerEquipment[i];
					equipmentList.GetComponent<ItemList>().AddPlayerItem(DataManager.Instance.player.hunData.playerdata.playerEquipment[i]);
				}
			}
			else if(DataManager.Instance.player.curPlayer == CurPlayer.Hun)
			{
				for(int i = 0; i<DataManager.Instance.player.shangData.GetEquiptmentNum(); i++)
				{
					count += DataManager.Instance.player.hunData.playerdata.playerEquipment[i];
					equipmentList.GetComponent<ItemList>().AddPlayerItem(DataManager.Instance.player.shangData.playerdata.playerEquipment[i]);
				}
			}
			
			
			
			equipmentList.GetComponent<ItemList>().BuildList();
			equipmentList.GetComponent<ItemList>().SetOnSelectedItem(0);
			UpdateSelectedInfo(equipmentList.GetComponent<ItemList>().item[0].gameObject);
		}
	}
	
	public void UpdateStatus()
	{
		
	}
}
