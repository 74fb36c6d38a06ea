/*
 * Skill button that reads everything about skillID from SkillManager. Awake calls SetButtonInfo to
 * fill the label, description, character frame and level badge. The remaining accessors pass
 * straight through to skillData. LearnSkill spends the upgrade item and the points for the next
 * level.
 */
using UnityEngine;

public class UISkill : MonoBehaviour {

	public enum SkillButtonType {None, InStore, InBattle};
	
	public SkillButtonType buttonType;
	[System.NonSerialized]
	public int number;
	public int skillID;
	public string description;
	public  UISprite item;
	public  UISprite back;
	public UISprite lv;
	public GameObject buttonLabel;
	
	void Awake () {
		SetButtonInfo();
		
	}
	
	void Start () {
	}
	
	public void SetButtonInfo() 
	{
		//Look for skill info here
		if (GlobalSystemData.IsDemo()) {
			if (!GlobalSystemData.IsWhiteListSkill(skillID)) {
				SkillManager.Instance.GetSkillInfo(skillID).enable = false;
				SkillManager.Instance.GetSkillInfo(skillID).skillLevel = 0;
			}
			else {
				SkillManager.Instance.GetSkillInfo(skillID).enable = true;
				SkillManager.Instance.GetSkillInfo(skillID).skillLevel = 1;
			}
		}
		buttonLabel.GetComponent<UILabel>().text = SkillManager.Instance.GetSkillInfo(skillID).GetName();
		description = SkillManager.Instance.GetSkillInfo(skillID).description;
		item.enabled = false;
		
		if (SkillManager.Instance.GetSkillInfo(skillID).charactor == CurPlayer.Hun) {
			back.spriteName = "hunonly";
			this.GetComponent<UIImageButton>().normalSprite = "hunonly";
			this.GetComponent<UIImageButton>().hoverSprite = "hunonly2";
			this.GetComponent<UIImageButton>().pressedSprite = "hunonly2";
		}
		else if (SkillManager.Instance.GetSkillInfo(skillID).charactor == CurPlayer.Shang) {
			back.spriteName = "shangonly";
			this.GetComponent<UIImageButton>().normalSprite = "shangonly";
			this.GetComponent<UIImageButton>().hoverSprite = "shangonly2";
			this.GetComponent<UIImageButton>().pressedSprite = "shangonly2";
		}
		else {
			Debug.Log("Error");
		}
		
		
		// Levels above 3 leave the sprite the badge already had.
		if (SkillManager.Instance.GetSkillInfo(skillID).skillLevel == 0) {
			lv.spriteName = "lv0";
		}
		else if (SkillManager.Instance.GetSkillInfo(skillID).skillLevel == 1) {
			lv.spriteName = "lv1";
		}
		else if (SkillManager.Instance.GetSkillInfo(skillID).skillLevel == 2) {
			lv.spriteName = "lv2";
		}
		else if (SkillManager.Instance.GetSkillInfo(skillID).skillLevel == 3) {
			lv.spriteName = "lv3";
		}
		
		// Overrides the lv1 badge when levelTwoPointTwo is -1.
		if (SkillManager.Instance.GetSkillInfo(skillID).skillLevel == 1 && SkillManager.Instance.GetSkillInfo(skillID).levelTwoPointTwo == -1) {
			lv.spriteName = "lvnone";
		}
		
		
		// Resizes the badge to the new sprite's pixel size.
		lv.MakePixelPerfect();
	}
	
	void OnHover(bool isOver)
	{
		UpdateBackGround(isOver);
	}
	
	public void UpdateBackGround(bool isOver) {
		if (buttonType == SkillButtonType.InStore) {
			if (isOver) {
			}
			else {
			}
		}
		
		else if (buttonType == SkillButtonType.InBattle) {
			if (isOver) {
			}
			else {
				
			}
		}
	}
	
	void Update () {
	}
	
	/// <summary>
	/// Each accessor below passes skillID to skillData and returns its result unchanged.
	/// </summary>
	public bool IsEnable() {
		return SkillManager.Instance.skillData.IsEnable(skillID);
	}
	
	public bool IsPointEnoughToUpgrade() {
		return SkillManager.Instance.skillData.IsPointEnoughToUpgrade(skillID);
	}
	
	public string GetName() {
		return SkillManager.Instance.skillData.GetName(skillID);
	}
	
	public string GetInputImage() {
		return SkillManager.Instance.skillData.GetInputImage(skillID);
	}
	
	public Skill.SkillType GetSkillType() {
		return SkillManager.Instance.skillData.GetSkillType(skillID);
	}
	
	public Skill.SkillSpace GetSkillSpace() {
		return SkillManager.Instance.skillData.GetSkillSpace(skillID);
	}
	
	public string GetSkillIcon() {
		return SkillManager.Instance.skillData.GetSkillIcon(skillID);
	}
	
	public int GetLevel() {
		return SkillManager.Instance.skillData.GetLevel(skillID);
	}
	
	public int NextLevelPoint() {
		return SkillManager.Instance.skillData.NextLevelPoint(skillID);
	}
	
	public int NextUpgradeItem() {
		return SkillManager.Instance.skillData.NextUpgradeItem(skillID);
	}	
	
	public int RequirePoint() {
		return SkillManager.Instance.skillData.RequirePoint(skillID);
	}
	
	public string GetDescription() {
		return SkillManager.Instance.skillData.GetDescription(skillID);
	}
	
	public bool IsPointEnoughToLearn() {
		return SkillManager.Instance.skillData.IsPointEnoughToLearn(skillID);
	}
	
	public bool Available() {
		return SkillManager.Instance.skillData.Available(skillID);
	}
	
	public void LearnSkill() {
		int pointCost = 0;
		
		// Refuses when the skill is enabled but its next level costs 0 points.
		if (IsEnable() && SkillManager.Instance.GetSkillInfo(skillID).NextLevelPoint() == 0) {
			Debug.LogError("You do not learn this skill yet");
			return;
		}
		
		int usedItem = 0;
		// Item cost depends on the level before learning: 0 uses bronzeAmount, 1 silverAmount, 2
		// goldAmount. Any other level costs no item.
		if (GetLevel() == 0) {
			usedItem =  SkillManager.Instance.GetSkillInfo(skillID).bronzeAmount;
		}
		else if (GetLevel() == 1) {
			usedItem =  SkillManager.Instance.GetSkillInfo(skillID).silverAmount;
		}
		else if (GetLevel() == 2) {
			usedItem =  SkillManager.Instance.GetSkillInfo(skillID).goldAmount;
		}
		
		// The item ID rises with the level, so 28 at level 0 and 30 at level 2. The count is
		// reduced without a lower bound.
		ItemManager.Instance.GetItemInfo(28 + GetLevel()).count -= usedItem;
		
		// The point cost is whatever skillData.LearnSkill returns. It is taken from the player by
		// adding its negative.
		pointCost = SkillManager.Instance.skillData.LearnSkill(skillID);
		DataManager.Instance.player.AddPoint(-pointCost);
		
	}
}
