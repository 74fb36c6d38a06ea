/*
 * Keeps the skill table as a Unity asset and answers skill queries for menus and upgrades. Most
 * lookups go through SkillManager.Instance.GetSkillInfo by skill ID, while CheckIntegrity and
 * LearnSkill work on this asset's own list by position. A skill's level runs from 0 to 3;
 * NextLevelPoint turns the level into the point cost of the next step, and the upgrade checks
 * weigh that against the player's points and an upgrade item count.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SkillData : ScriptableObject
{
    public List<Skill> skill;

    public void CheckIntegrity()
    {
        //limit certain skill is opened in demo
        if (GlobalSystemData.IsDemo())
        {
            // Only acts in demo mode; outside it the skill data is left as it is.
            foreach (Skill _skill in skill)
            {
                if (!GlobalSystemData.IsWhiteListSkill(_skill.ID))
                {
                    _skill.enable = false;
                    _skill.skillLevel = 0;
                }
                else
                {
                    _skill.enable = true;
                    //unlock the first level
                    _skill.skillLevel = 1;
                }
            }
        }
    }

    /// <summary>
    /// Takes a list position, not a skill ID. Returns the points the step costs, or -1 at level 3,
    /// and leaves the player's points untouched. Example: level 1 with levelTwoPointTwo 4 returns 4
    /// and moves to level 2; a disabled skill returns needPoint and becomes level 1.
    /// </summary>
    public int LearnSkill(int id)
    {
        int point = 0;
        if (skill[id].NextLevelPoint() == -1)
        {
            Debug.LogError("You already learn this skill to level 3");
            return -1;
        }
        if (skill[id].enable)
        {
            point = skill[id].NextLevelPoint();
            skill[id].skillLevel++;
            AchievementManager.Instance.Achievement_UpgradeSkill(id);
        }
        else
        {
            point = skill[id].needPoint;
            skill[id].enable = true;
            skill[id].skillLevel = 1;
            AchievementManager.Instance.Achievement_UnlockSkill(id);
        }
        return point;
    }


    public bool IsEnable(int skillID)
    {
        //if the skill is not available in demo
        if (!GlobalSystemData.IsWhiteListSkill(skillID))
        {
            return false;
        }
        // Reached only once the whitelist accepts the ID; the skill's own enable flag then
        // decides.
        return SkillManager.Instance.GetSkillInfo(skillID).enable;
    }

    public bool IsPointEnoughToUpgrade(int skillID)
    {
        bool result = true;
        int point = 0;
        int Item = 0;

        // A next cost of 0 means level 0 here, or a step configured with cost 0; either way
        // upgrading is refused.
        if (NextLevelPoint(skillID) == 0)
        {
            Debug.Log("You do no lean this skill yet");
            return false;
        }

        if (NextLevelPoint(skillID) == -1)
        {
            Debug.Log("You already reach level 3");
            return false;
        }

        int level = GetLevel(skillID);
        point = DataManager.Instance.player.GetPoint();
        // The item checked is 28 plus the current level. Example: at level 1, item 29's count must
        // reach silverAmount and the player's points must reach levelTwoPointTwo.
        Item = ItemManager.Instance.GetItemInfo(28 + level).count;
        if (point < NextLevelPoint(skillID) || Item < NextUpgradeItem(skillID))
        {
            result = false;
        }
        return result;
    }

    public string GetName(int skillID)
    {
        string Name = null;
        if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
        {
            Name = SkillManager.Instance.GetSkillInfo(skillID).chineseName;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.English)
        {
            Name = SkillManager.Instance.GetSkillInfo(skillID).Name;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
        {
            Name = SkillManager.Instance.GetSkillInfo(skillID).japName;
        }

        return Name;
    }

    public string GetInputImage(int skillID)
    {
        string inputImage = null;
        if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
        {
            inputImage = SkillManager.Instance.GetSkillInfo(skillID).chineseInput;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.English)
        {
            inputImage = SkillManager.Instance.GetSkillInfo(skillID).input;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
        {
            inputImage = SkillManager.Instance.GetSkillInfo(skillID).japInput;
        }
        return inputImage;
    }

    public Skill.SkillType GetSkillType(int skillID)
    {
        return SkillManager.Instance.GetSkillInfo(skillID).skillType;
    }

    public Skill.SkillSpace GetSkillSpace(int skillID)
    {
        return SkillManager.Instance.GetSkillInfo(skillID).skillSpace;
    }

    public string GetSkillIcon(int skillID)
    {
        
        return SkillManager.Instance.GetSkillInfo(skillID).skillIcon;
    }

    public int GetLevel(int skillID)
    {
        return SkillManager.Instance.GetSkillInfo(skillID).skillLevel;
    }

    public string GetVideo(int skillID)
    {
        return SkillManager.Instance.GetSkillInfo(skillID).videoID;
    }

    public int NextLevelPoint(int skillID)
    {
        return SkillManager.Instance.GetSkillInfo(skillID).NextLevelPoint();
    }

    /// <summary>
    /// Level 0 needs bronzeAmount, level 1 silverAmount and level 2 goldAmount; any other level
    /// gives -1, which every item count meets.
    /// </summary>
    public int NextUpgradeItem(int skillID)
    {
        int requireNum=-1;
        if (GetLevel(skillID) == 0)
        {
            requireNum = SkillManager.Instance.GetSkillInfo(skillID).bronzeAmount;
        }
        else if (GetLevel(skillID) == 1)
        {
            requireNum = SkillManager.Instance.GetSkillInfo(skillID).silverAmount;
        }
        else if (GetLevel(skillID) == 2)
        {
            requireNum = SkillManager.Instance.GetSkillInfo(skillID).goldAmount;
        }
        return requireNum;
    }

    public int RequirePoint(int skillID)
    {
        return SkillManager.Instance.GetSkillInfo(skillID).needPoint;
    }

    public string GetDescription(int skillID)
    {
        string description = null;
        if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
        {
            description = SkillManager.Instance.GetSkillInfo(skillID).chineseDesc;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.English)
        {
            description = SkillManager.Instance.GetSkillInfo(skillID).description;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
        {
            description = SkillManager.Instance.GetSkillInfo(skillID).japDesc;
        }

        return description;
    }

    /// <summary>
    /// Compares against the unlock cost needPoint instead of the next-level cost; at level 0 it
    /// checks item 28's count against bronzeAmount.
    /// </summary>
    public bool IsPointEnoughToLearn(int skillID)
    {
        bool result = true;
        int NeedLeveltem = 0;

        int point = DataManager.Instance.player.GetPoint();
        int level = GetLevel(skillID);
        NeedLeveltem = ItemManager.Instance.GetItemInfo(28 + level).count;
        if (point < RequirePoint(skillID) || NeedLeveltem < NextUpgradeItem(skillID))
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// True only at level 3, the one level for which NextLevelPoint gives -1.
    /// </summary>
    public bool ReachMaximunLevel(int skillID)
    {
        if (NextLevelPoint(skillID) == -1)
        {
            return true;
        }
        return false;
    }

    public bool Available(int skillID)
    {
        return SkillManager.Instance.GetSkillInfo(skillID).Available();
    }
}

[System.Serializable]
public class Skill
{
    public enum SkillSpace
    {
        Air,
        Ground,
        AirAndGround
    }

    public enum SkillType
    {
        Normal,
        Special,
        Unique,
        Ultimate
    }

    //Skill ID
    public int ID = 0;

    public CurPlayer charactor;
    public bool showSkill = false;

    public string Name;
    public string chineseName;
    public string japName;

    public string skillIcon;

    public string input;
    public string chineseInput;
    public string japInput;
    //Skill Desc
    public string description;
    public string chineseDesc;
    public string japDesc;
    //Skill Video Name
    public string videoID;
    //Skill Type
    public SkillType skillType = SkillType.Normal;

    //For Double Skill
    public SkillSpace skillSpace = SkillSpace.Air;

    //If the character has learn this skill, then it's enable
    public bool enable = false;

    //for upgrad the skill
    public int needPoint = 0;
    /// <summary>
    /// levelTwoPointTwo and levelThreePointThree are the point costs of reaching levels 2 and 3; a
    /// value of 0 also removes that tier from the save scores.
    /// </summary>
    public int skillLevel = 0;
    public int levelTwoPointTwo = 0;
    public int levelThreePointThree = 0;
    public int bronzeAmount = 1;
    public int silverAmount = 1;
    public int goldAmount = 1;

    /// <summary>
    /// Position in SkillData's skill list of a skill that must be enabled first; 0 means none.
    /// </summary>
    public int precondition = 0;

    public Skill()
    {

    }

    public Skill(int id, string name)
    {
        this.ID = id;
        this.Name = name;
        this.precondition = 0;
    }

    /// <summary>
    /// Returns string.Empty for a language without a branch, where SkillData.GetName returns null.
    /// </summary>
    public string GetName()
    {
        string skillName = string.Empty;
        if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
        {
            skillName = chineseName;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.English)
        {
            skillName = Name;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
        {
            skillName = japName;
        }
        return skillName;
    }

    /// <summary>
    /// Blocks the skill only when the prerequisite is disabled and has a different Name; a
    /// prerequisite with this skill's Name never blocks it.
    /// </summary>
    public bool Available()
    {
        if (precondition == 0)
        {
            return true;
        }
        if (Name != SkillManager.Instance.skillData.skill[precondition].Name && !SkillManager.Instance.skillData.skill[precondition].enable)
        {
            return false;
        }
        return true;

    }

    /// <summary>
    /// Return the point for next leval
    /// return -1 menas this skill already reach biggest level
    /// </summary>
    /// <returns></returns>
    public int NextLevelPoint()
    {
        // Level 0, and any value outside 1 to 3, gives 0.
        int point = 0;
        switch (skillLevel)
        {
            case 1:
                point = levelTwoPointTwo;
                break;
            case 2:
                point = levelThreePointThree;
                break;
            case 3:
                point = -1;
                break;
        }
        return point;
    }
}
