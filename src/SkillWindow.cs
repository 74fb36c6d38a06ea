/*
 * Skill screen whose per-frame work in Update depends on the PlayMaker FSM's active state name.
 * UpdateSkillList fills the list with the current character's visible skills and shows the first
 * one in detail. A scrolling window of totalLine rows, bounded by topLine and bottomLine, follows
 * selection changes and scroll callbacks, and the arrows and row colliders follow that window.
 * LearnSkill checks the selected skill stored in the FSM's "learnSkill" variable and asks the FSM
 * for confirmation. ConfirmLearn applies the skill, saves slot 0 and refreshes. SkillInfo is an
 * inspector-filled set of widgets that UpdateInfo fills for one UISkill.
 */
using UnityEngine;

public class SkillWindow : MonoBehaviour {
	
	private GameState tempGameState;
	public bool isWindowEnable = false;
	
	public ItemList skillList;
	public UIWindow skillListWindow;
	public SkillInfo skillInfo;
	public GameObject curSelectObject;
	
	public UILabel soulPoint;
	public UISprite icon;
	public UISprite iconName;
	
	private int curLine;
	/// <summary>
	/// topLine and bottomLine are inclusive indices of the first and last visible rows. Every move
	/// keeps them totalLine-1 apart.
	/// </summary>
	private int topLine;	
	private int bottomLine;
	
	/// <summary>
	/// The number of rows visible at once. For example, 5 gives an initial window of rows 0..4.
	/// </summary>
	public int totalLine;
	
	public GameObject arrowUp;
	public GameObject arrowDown;
	public AudioClip audioClipReject;
	public GameObject levelupPS;	
	public UIWindowItem learnButton;
	
	public PlayMakerFSM fsm;

	// Use this for initialization
	void Start () {
		skillInfo.DisableAllElements();
		// Scroll input from the list comes back here, so the row window and the list's drawn
		// position move together.
		skillList.ScrollDown = OnScrollDown;
		skillList.ScrollUp = OnScrollUp;
	}
	
	public void EnableUI(bool active) {
		isWindowEnable = active;
	}
	
	void Update () {
		
		soulPoint.text = DataManager.Instance.player.GetPoint().ToString();
		
		// The character portrait is chosen only while the FSM is in "ShowSkillWait".
		if (fsm.ActiveStateName == "ShowSkillWait") {
			if (DataManager.Instance.player.curPlayer == CurPlayer.Hun) {
				icon.spriteName = "head_hun";
			}
			
			else if (DataManager.Instance.player.curPlayer == CurPlayer.Shang) {
				icon.spriteName = "head_shang";
			}
		}
		
		if (fsm.ActiveStateName == "SkillShowOver") {
			// The cached object detects a selection change, so the detail panel, scroll position
			// and FSM variable are updated once per change rather than every frame. Selections
			// without a UISkill are cached but otherwise ignored.
			if (UICamera.selectedObject != curSelectObject) {
				curSelectObject = UICamera.selectedObject;
				if (curSelectObject != null) {
					UISkill skill = curSelectObject.GetComponent<UISkill>();
					if (skill != null) {
						UpdateSelectedInfo(skill);
						UpdateSkillListPos(skill);
						// LearnSkill and ConfirmLearn read the selected skill back from this FSM
						// variable.
						fsm.FsmVariables.GetFsmGameObject("learnSkill").Value = curSelectObject;
					}
				}
			}
			
			// Each arrow is shown only while rows exist beyond that edge of the window.
			if (topLine == 0) {
				arrowUp.SetActive(false);
			}
			else {
				arrowUp.SetActive(true);	
			}
			
			if (bottomLine == skillList.item.Count - 1) {
				arrowDown.SetActive(false);
			}
			else {
				arrowDown.SetActive(true);
			}
			
			// Colliders are recomputed every frame in this state, so they follow window moves from
			// both selection and scrolling.
			UpdateSkillListCollider();
		}
		
		// While the FSM stays in "HideMenu", the panel and list are cleared every frame.
		if (fsm.ActiveStateName == "HideMenu") {
			skillInfo.DisableAllElements();
			skillList.Clear();
		}
	}
	
	/// <summary>
	/// GetMouseButtonDown is true only in the frame of the press, so this reacts only if called
	/// that frame. Any mouse press that hits no UI sends "Reset".
	/// </summary>
	public void CancelOnNullPressed() {
		if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2)) {
			if (!UICamera.MouseRayCast()) {
				fsm.SendEvent("Reset");
			}
		}
	}
	
	
	/// <summary>
	/// Rows outside [topLine, bottomLine] lose their BoxCollider, so raycasts cannot hit or select
	/// rows that are scrolled out of view.
	/// </summary>
	public void UpdateSkillListCollider() {
		foreach (GameObject itemButton in skillList.item) {
			int index = skillList.item.IndexOf(itemButton.gameObject);
			if (index < topLine || index > bottomLine) {
				itemButton.GetComponent<BoxCollider>().enabled = false;
			}
			
			else {
				itemButton.GetComponent<BoxCollider>().enabled = true;
			}
		}
	}
	
	public void UpdateDefaultSelectedInfo() {
		// Requires a non-null selected object. A missing UISkill component is absorbed by
		// UpdateSelectedInfo's null check.
		UpdateSelectedInfo(UICamera.selectedObject.GetComponent<UISkill>());
	}
	
	/// <summary>
	/// Scrolls just enough to bring the selected row into the window. For example, with totalLine 5
	/// and window 3..7, selecting 9 calls UpdateSquarePosDown(2) and sets the window to 5..9.
	/// Selecting 1 calls UpdateSquarePosUp(2) and sets it to 1..5. Indices already inside the
	/// window change nothing.
	/// </summary>
	public void UpdateSkillListPos(UISkill selectItemButton) {
		int index = skillList.item.IndexOf(selectItemButton.gameObject);
		
		if (index < topLine) {
			skillList.UpdateSquarePosUp(topLine - index);
			topLine = index;
			bottomLine = topLine + totalLine-1;
		}
		
		if (index > bottomLine) {
			skillList.UpdateSquarePosDown(index - bottomLine);
			bottomLine = index;
			topLine = bottomLine - (totalLine - 1);
		}
	}
	
	/// <summary>
	/// Moves one row, stopping at the first row. OnScrollDown below stops at the last item.
	/// </summary>
	public void OnScrollUp() {
		if (topLine > 0) {
			skillList.UpdateSquarePosUp(1);
			topLine--;
			bottomLine--;
		}
	}
	
	public void OnScrollDown() {
		if (bottomLine < skillList.item.Count - 1) {
			skillList.UpdateSquarePosDown(1);
			topLine++;
			bottomLine++;
		}
	}	
	
	public void ShowMall() {
		fsm.SendEvent("ShowMall");
	}
	
	public void UpdateSelectedInfo(UISkill selectedSkillButton) {
		// Unity's object-to-bool conversion is false for null or destroyed objects, so those are
		// skipped.
		if (selectedSkillButton) {
			skillInfo.UpdateInfo(selectedSkillButton, false);
		}
	}
	
	public void UpdateSkillList() {
		skillList.Init();
		// Starts at 1, so entry 0 of the skill data is never listed. Only skills of the current
		// character with showSkill set are added.
		for (int i = 1; i < SkillManager.Instance.skillData.skill.Count; i++) {
			if (SkillManager.Instance.skillData.skill[i].charactor == DataManager.Instance.player.curPlayer 
				&& SkillManager.Instance.skillData.skill[i].showSkill) {
				skillList.AddSkillStore(SkillManager.Instance.skillData.skill[i].ID);
			}
		}
		GlobalSystemData.SetActive(skillList.gameObject, true);
		skillList.BuildList();
		skillList.SetOnSelectedItem(0);
		
		skillInfo.UpdateInfo(skillList.item[0].GetComponent<UISkill>(), false);
		
		// Every rebuild resets the window to the top rows.
		topLine = 0;
		bottomLine = totalLine - 1;
		
		skillListWindow.Init();
		// The window navigation is rebuilt with the learn button as an item.
		skillListWindow.AddItem(learnButton);
		
		GlobalSystemData.SetActive(skillList.gameObject, false);
	}
	
	public void SetUpWindow() {	
		skillListWindow.Init();	
	}
	
	public void ClearList() {
		skillList.Clear();
	}
	
	public void LearnSkill() {
		// Reads the skill stored by Update. It throws if "learnSkill" has no object yet.
		UISkill selectedSkillButton = fsm.FsmVariables.GetFsmGameObject("learnSkill").Value.GetComponent<UISkill>();
		
		// In demo mode every learn attempt is rejected with the sound before any checks.
		if (GlobalSystemData.IsDemo()) {
			AudioSource.PlayClipAtPoint(audioClipReject, transform.position, 1.0f);
			return;
		}
		
		
		// Confirmation opens in two cases: an unlearned skill that has enough points and is
		// Available, or a learned skill with enough points to upgrade. Anything else plays the
		// reject sound.
		if (!selectedSkillButton.IsEnable() && selectedSkillButton.IsPointEnoughToLearn() && selectedSkillButton.Available()) {
			fsm.SendEvent("ShowConfirm");
		}
		
		else if (selectedSkillButton.IsEnable() && selectedSkillButton.IsPointEnoughToUpgrade()){
			fsm.SendEvent("ShowConfirm");	
		}
		
		else {
			AudioSource.PlayClipAtPoint(audioClipReject, transform.position, 1.0f);
		}
	}
	
	public void CancelLearn() {
		// Clears the levelupSP variable that ConfirmLearn fills with levelupPS.
		fsm.FsmVariables.GetFsmGameObject("levelupSP").Value = null;
		fsm.SendEvent("CancelLearn");
	}
	
	public void ConfirmLearn() {	
		UISkill selectedSkillButton = fsm.FsmVariables.GetFsmGameObject("learnSkill").Value.GetComponent<UISkill>();
		
		// Set before the event fires, so the FSM state entered on "ConfirmLearn" can read it.
		fsm.FsmVariables.GetFsmGameObject("levelupSP").Value = levelupPS;
		
		selectedSkillButton.LearnSkill();
		// The skill is learned, the list marked dirty, slot 0 saved and the info and button
		// refreshed before the event, so FSM states after "ConfirmLearn" see the updated data.
		skillList.isDirty = true;
		SaveDataManager.Instance.Save(0);
		UpdateSelectedInfo(selectedSkillButton);
		selectedSkillButton.SetButtonInfo();
		
		fsm.SendEvent("ConfirmLearn");
	}
}


[System.Serializable]
public class SkillInfo {
	public UILabel skillName;
	public UILabel skillDesc;
	public UILabel skillDesc_nextLevel;
	public UILabel skillDesc_nextLevel_Value;
	public UILabel skillDesc_nextLevel_CantLevelUp;
	
	public UISprite skillLevel;
	public UISprite skillType;
	public UISprite skillSpace;
	public UISprite skillUsage;
	public UISprite skillLearnt;
	
	public GameObject video;
	public GameObject soulPoint;
	public UISprite upgradePic;
	public UILabel skillUpgradePoint;
	
	public UILabel mask;
	public UILabel full;
	public UILabel cantUpgrade;
	  
	public UISprite mask_icon;
	public UISprite skill_lock;
	public UILabel needSkill;
	
	public void SetSkillName(UISkill selectedSkillButton) {
		if (!skillName.enabled) {
			skillName.enabled = true;	
		}
		skillName.text = selectedSkillButton.GetName();
	}
	
	public void SetSkillDesc(UISkill selectedSkillButton) {
		if (!skillDesc.enabled) {
			skillDesc.enabled = true;		
		}
		skillDesc.text =  selectedSkillButton.GetDescription();

	}
	
	public void SetSkillDesc_NextLevel(UISkill selectedItemButton) {
		// Level above 0 is a learned skill. A NextLevelPoint of -1 is handled as "no further
		// level".
		if (selectedItemButton.GetLevel() > 0) {
			if (selectedItemButton.NextLevelPoint() == -1) {
				skillDesc_nextLevel.enabled = false;
				skillDesc_nextLevel_Value.enabled = false;
				// At that limit the can't-level-up label shows only for levels 1 and 2. Level 3
				// hides it.
				if (selectedItemButton.GetLevel() == 1 || selectedItemButton.GetLevel() == 2) {
					skillDesc_nextLevel_CantLevelUp.enabled = true;
				}
				else {
					skillDesc_nextLevel_CantLevelUp.enabled = false;	
				}
			}
			else {
				skillDesc_nextLevel_CantLevelUp.enabled = false;
				
				if (!skillDesc_nextLevel.enabled) {
					skillDesc_nextLevel.enabled = true;
				}
			
				// Outside demo mode, level 1 shows "1.5" and level 2 shows "2". Other levels leave
				// the value label as it was.
				if (!GlobalSystemData.IsDemo()) {
					if (selectedItemButton.GetLevel() == 1) {
						skillDesc_nextLevel_Value.text = "1.5";
						skillDesc_nextLevel_Value.enabled = true;
					}
				
					else if (selectedItemButton.GetLevel() == 2) {
						skillDesc_nextLevel_Value.text = "2";
						skillDesc_nextLevel_Value.enabled = true;
					}
				}
				else {
					skillDesc_nextLevel_Value.enabled = false;	
				}
			}
		}
		
		else if (GlobalSystemData.IsDemo()) {
			skillDesc_nextLevel_CantLevelUp.enabled = false;
			skillDesc_nextLevel_Value.enabled = false;	
			skillDesc_nextLevel.enabled = true;
		}
	
	}
	
	public void SetLevel(UISkill selectedSkillButton) {
		if (!skillLevel.enabled) {
				skillLevel.enabled = true;
		}
		
		// Levels 0 to 3 map to lv0..lv3. Other levels keep the previous sprite.
		if (selectedSkillButton.GetLevel() == 0) {
			skillLevel.spriteName = "lv0";
		}
		
		else if (selectedSkillButton.GetLevel() == 1) {
			skillLevel.spriteName = "lv1";
		}
		
		else if (selectedSkillButton.GetLevel() == 2) {
			skillLevel.spriteName = "lv2";
		}
		
		else if (selectedSkillButton.GetLevel() == 3) {
			skillLevel.spriteName = "lv3";
		}
		
		// Overrides the level 1 sprite when no next level exists. MakePixelPerfect then resizes
		// the widget to the chosen sprite.
		if (selectedSkillButton.GetLevel() == 1 && selectedSkillButton.NextLevelPoint() == -1) {
			skillLevel.spriteName = "lvnone";
		}
		
		skillLevel.MakePixelPerfect();
	}
	
	public void SetSkillType(UISkill selectedSkillButton) {
		if (!skillType.enabled) {
			skillType.enabled = true;	
		}
		// Sprite names come from GlobalSystemData.GetSpriteName. An unmatched type keeps the
		// previous sprite.
		if (selectedSkillButton.GetSkillType() == Skill.SkillType.Normal) {
			skillType.spriteName = GlobalSystemData.GetSpriteName("normal");
		}
		else if (selectedSkillButton.GetSkillType() == Skill.SkillType.Special) {
			skillType.spriteName = GlobalSystemData.GetSpriteName("special");
		}
		else if (selectedSkillButton.GetSkillType() == Skill.SkillType.Ultimate) {
			skillType.spriteName = GlobalSystemData.GetSpriteName("ultra");
		}
		else if (selectedSkillButton.GetSkillType() == Skill.SkillType.Unique) {
			skillType.spriteName = GlobalSystemData.GetSpriteName("unique");
		}
	}
	
	public void SetSkillSpace(UISkill selectedSkillButton) {
		if (!skillSpace.enabled) {
			skillSpace.enabled = true;	
		}
		
		if (selectedSkillButton.GetSkillSpace() == Skill.SkillSpace.Air) {
			skillSpace.spriteName = GlobalSystemData.GetSpriteName("aironly");
		}
		else if (selectedSkillButton.GetSkillSpace() == Skill.SkillSpace.Ground) {
			skillSpace.spriteName = GlobalSystemData.GetSpriteName("groundonly");
		}
		else if (selectedSkillButton.GetSkillSpace() == Skill.SkillSpace.AirAndGround) {
			skillSpace.spriteName = GlobalSystemData.GetSpriteName("air_ground");
		}
	}
	
	public void SetSkillUsage(UISkill selectedSkillButton) {
		if (!skillUsage.enabled) {
			skillUsage.enabled = true;
		}
		skillUsage.spriteName = selectedSkillButton.GetInputImage();
		skillUsage.MakePixelPerfect();
	}
	
	public void SetSkillLearnt(UISkill selectedSkillButton) {
		// The Japan branch sets nothing, so the sprite keeps its previous name.
		if (GameMain.Instance.gameLanguage == GameLanguage.Chinese) {
			skillLearnt.spriteName = "bigstroke_unlearnt_cn";
		}
		
		else if (GameMain.Instance.gameLanguage == GameLanguage.English) {
			skillLearnt.spriteName = "bigstroke_unlearnt_en";
		}
		
		else if (GameMain.Instance.gameLanguage == GameLanguage.Japan) {
			
		}
		
		if (!skillLearnt.enabled) {
			skillLearnt.enabled = true;
		}
		
		// The unlearnt stroke shows only for skills that are not enabled.
		if (selectedSkillButton.IsEnable()) {
			skillLearnt.enabled = false;
		}
		
		else {
			skillLearnt.enabled = true;
		}
		
		// needSkill is optional. It shows only when the skill has a nonzero precondition that is
		// not yet Available.
		if (needSkill != null) {
			if (SkillManager.Instance.GetSkillInfo(selectedSkillButton.skillID).precondition != 0) {
				if (SkillManager.Instance.skillData.Available(selectedSkillButton.skillID)) {
					needSkill.enabled = false;
				}
				
				else {
					needSkill.enabled = true;
					// Keeps the label's first 4 characters and replaces the rest with the
					// prerequisite's name, so repeated calls do not stack names. The text must be
					// at least 4 characters long, or Substring throws.
					needSkill.text = needSkill.text.Substring(0, 4);
					needSkill.text += SkillManager.Instance.GetSkillInfo(SkillManager.Instance.GetSkillInfo(selectedSkillButton.skillID).precondition).chineseName;
				}
			}
			
			else {
				needSkill.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Covers three cases. An unlearned skill shows the learn cost. A learned skill with
	/// NextLevelPoint -1 hides the costs and shows full at level 3 or cantUpgrade otherwise. A
	/// learned skill with a further level shows the upgrade cost, and the item shown depends on the
	/// level.
	/// </summary>
	public void SetUpgradePic(UISkill selectedSkillButton) {
		int curPoint = 0;
		
		curPoint = DataManager.Instance.player.GetPoint();
	
		if (!selectedSkillButton.IsEnable()) {
			mask_icon.enabled = true;
			mask_icon.spriteName = "ITEM_028";
			mask.enabled = true;
			// Shows owned/needed. For example, 2 owned and 3 needed gives "2/3", coloured red
			// because 2 < 3.
			mask.text = ItemManager.Instance.GetItemInfo(28).count+"/"+selectedSkillButton.NextUpgradeItem();
			
			if (ItemManager.Instance.GetItemInfo(28).count < selectedSkillButton.NextUpgradeItem()) {
				mask.color = GlobalSystemData.RED_COLOR;
			}
			else {
				mask.color = GlobalSystemData.WHITE_COLOR;	
			}
			
			if (curPoint < selectedSkillButton.RequirePoint()) {
				skillUpgradePoint.color = GlobalSystemData.RED_COLOR;
			}
			else {
				skillUpgradePoint.color = GlobalSystemData.WHITE_COLOR;
			}
				
			upgradePic.enabled = true;
			GlobalSystemData.SetActive(soulPoint, true);
			upgradePic.spriteName = GlobalSystemData.GetSpriteName("learn");
			full.enabled = false;
			cantUpgrade.enabled = false;
			
			// This block runs after the RequirePoint comparison above and sets skillUpgradePoint's
			// final colour.
			if (selectedSkillButton.IsPointEnoughToLearn()) {
				upgradePic.color = GlobalSystemData.WHITE_COLOR;
				skillUpgradePoint.color = GlobalSystemData.WHITE_COLOR;
			}
			else {
				upgradePic.color = GlobalSystemData.RED_COLOR;
				skillUpgradePoint.color = GlobalSystemData.RED_COLOR;
			}
		}
		
		else {
			upgradePic.spriteName = GlobalSystemData.GetSpriteName("upgrade");
			if (selectedSkillButton.NextLevelPoint() == -1) {
				mask_icon.enabled = false;
				mask.enabled = false;
				GlobalSystemData.SetActiveRecursively(soulPoint, false);
				upgradePic.enabled = false;
				
				if (selectedSkillButton.GetLevel() == 3) {
					full.enabled = true;
					cantUpgrade.enabled = false;
				}
				
				else {
					full.enabled = false;
					cantUpgrade.enabled = true;
				}				
			}
			
			else {
				mask.enabled = true;
				mask_icon.enabled = true;
				mask.text = "";
				
				// Level 1 uses item 29 and level 2 uses item 30. Any other level gets only "/n"
				// and keeps the previous icon and colour.
				if (selectedSkillButton.GetLevel() == 1) {
					mask_icon.spriteName = "ITEM_029";
					mask.text += ItemManager.Instance.GetItemInfo(29).count;
					if (ItemManager.Instance.GetItemInfo(29).count < selectedSkillButton.NextUpgradeItem()) {
						mask.color = GlobalSystemData.RED_COLOR;
					}	
					else {
						mask.color = GlobalSystemData.WHITE_COLOR;	
					}
				}	
				
				else if (selectedSkillButton.GetLevel() == 2) {
					mask_icon.spriteName = "ITEM_030";
					mask.text += ItemManager.Instance.GetItemInfo(30).count;
					if (ItemManager.Instance.GetItemInfo(30).count < selectedSkillButton.NextUpgradeItem()) {
						mask.color = GlobalSystemData.RED_COLOR;
					}
					else {
						mask.color = GlobalSystemData.WHITE_COLOR;	
					}
				}
				
				mask.text += "/"+selectedSkillButton.NextUpgradeItem(); 
				
				GlobalSystemData.SetActive(soulPoint, true);
				upgradePic.enabled = true;
				full.enabled = false;
				cantUpgrade.enabled = false;
				
				if (curPoint < selectedSkillButton.NextLevelPoint()) {
					skillUpgradePoint.color = GlobalSystemData.RED_COLOR;
				}
				
				else {
					skillUpgradePoint.color = GlobalSystemData.WHITE_COLOR;	
				}
				
				if (selectedSkillButton.IsPointEnoughToUpgrade()) {
					upgradePic.color = GlobalSystemData.WHITE_COLOR;
				}
				
				else {
					upgradePic.color = GlobalSystemData.RED_COLOR;
				}
			}
		}
	}
	
	public void SetSkillUpgradePoint(UISkill selectedSkillButton) {
		// Learned skills with a further level show NextLevelPoint. All others show RequirePoint.
		if (selectedSkillButton.IsEnable() && selectedSkillButton.NextLevelPoint() != -1) {
			skillUpgradePoint.text = selectedSkillButton.NextLevelPoint().ToString();
		}
		
		else {
			skillUpgradePoint.text = selectedSkillButton.RequirePoint().ToString();	
		}
		
		// The cost is hidden at level 3 or whenever NextLevelPoint is -1.
		if (selectedSkillButton.GetLevel() == 3 || selectedSkillButton.NextLevelPoint() == -1) {
			skillUpgradePoint.enabled = false;
		}
		else {
			skillUpgradePoint.enabled = true;	
		}
	}
	
	public void SetSkillVideo(UISkill selectedSkillButton) {
		string path = string.Empty;
		if (DataManager.Instance.player.curPlayer == CurPlayer.Hun) {
			path = "hun/";
		}
		else if (DataManager.Instance.player.curPlayer == CurPlayer.Shang) {
			path = "shang/";
		}
		
		// The path is "Video/Skill/" + "hun/" or "shang/" + the skill's video name. The asset must
		// exist, because a failed load returns null and the next lines throw.
		MovieTexture movieTexture = Resources.Load("Video/Skill/"+path+SkillManager.Instance.skillData.GetVideo(selectedSkillButton.skillID), typeof(MovieTexture)) as MovieTexture;
		video.renderer.material.mainTexture = movieTexture;
		movieTexture.loop = true;
		movieTexture.Play();
		
		// The lock overlay shows for skills that are not enabled.
		if (SkillManager.Instance.skillData.IsEnable(selectedSkillButton.skillID)) {
			skill_lock.enabled = false;
		}
		else {
			skill_lock.enabled = true;
		}
	}
	
	public void UpdateInfo(UISkill selectedSkillButton, bool inBattle) {
		// In demo mode this rewrites the shared SkillManager data before display. Whitelisted
		// skills become enabled at level 1 and all others disabled at level 0. Later checks such
		// as IsEnable see these values.
		if (GlobalSystemData.IsDemo()) {
			if (!GlobalSystemData.IsWhiteListSkill(selectedSkillButton.skillID)) {
				SkillManager.Instance.GetSkillInfo(selectedSkillButton.skillID).enable = false;	
				SkillManager.Instance.GetSkillInfo(selectedSkillButton.skillID).skillLevel = 0;
			}
			
			else {
				SkillManager.Instance.GetSkillInfo(selectedSkillButton.skillID).enable = true;	
				SkillManager.Instance.GetSkillInfo(selectedSkillButton.skillID).skillLevel = 1;
			}
		}
		
		SetSkillName(selectedSkillButton);
		SetSkillDesc(selectedSkillButton);
		SetLevel(selectedSkillButton);
		SetSkillType(selectedSkillButton);
		SetSkillSpace(selectedSkillButton);
		SetSkillUsage(selectedSkillButton);
		SetSkillLearnt(selectedSkillButton);
		// With inBattle set, the video, next-level text and cost widgets are skipped.
		if (!inBattle) {
			SetSkillVideo(selectedSkillButton);
			SetSkillDesc_NextLevel(selectedSkillButton);
			SetUpgradePic(selectedSkillButton);
			SetSkillUpgradePoint(selectedSkillButton);
		}	
	}
	
	/// <summary>
	/// Hides the detail widgets and the soulPoint group. cantUpgrade, skill_lock, needSkill and the
	/// video are not changed here.
	/// </summary>
	public void DisableAllElements() {
		skillName.enabled = false;
		skillDesc.enabled = false;
		skillDesc_nextLevel.enabled = false;
		skillDesc_nextLevel_Value.enabled = false;
		skillDesc_nextLevel_CantLevelUp.enabled = false;
		skillLevel.enabled = false;
		skillType.enabled = false;
		skillSpace.enabled = false;
		skillUsage.enabled = false;
		skillLearnt.enabled = false;
		full.enabled = false;
		mask.enabled = false;
		mask_icon.enabled = false;
		GlobalSystemData.SetActiveRecursively(soulPoint, false);
		upgradePic.enabled = false;
		skillUpgradePoint.enabled = false;
	}
}
