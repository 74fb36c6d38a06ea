/*
 * Holds one achievement's editable definition and unlock flag, with a copy constructor and a Copy
 * method that duplicate it, and getters that choose the English or Chinese text by the game's
 * current language.
 */
using UnityEngine;

[System.Serializable]
public class Achievement{

	public int ID = 0;
	public bool enable= false;
	public string name = "newAchievement" ;
	public string englishName = "null" ;
    public string description ="null";
    public string englishDescription = "null";
	public string picName = "null";
	public int point = 0;
	public bool fold = true;
    public int rewardItemId = -1;
    public int rewardCoin = 0;
    public int rewardHunPoint = 0;
    public int rewardShangPoint = 0;

    public int number = 0;
    /// <summary>
    /// Leaves every field at its initializer, so a new entry starts disabled, with ID 0,
    /// rewardItemId -1 and placeholder text.
    /// </summary>
    public Achievement()
    {
        
    }
    /// <summary>
    /// Copies every field except number, which stays 0 in the new object.
    /// </summary>
    public Achievement(Achievement obj)
    {
        ID = obj.ID;
        enable = obj.enable;
        name = obj.name;
        englishName = obj.englishName;
        description =obj.description;
        englishDescription = obj.englishDescription;
        picName= obj.picName;
        point= obj.point;
        fold = obj.fold;
        rewardItemId = obj.rewardItemId;
        rewardCoin = obj.rewardCoin;
        rewardHunPoint = obj.rewardHunPoint;
        rewardShangPoint = obj.rewardShangPoint;
    }
    /// <summary>
    /// Overwrites the same fields as the copy constructor; number keeps its current value.
    /// </summary>
    public void Copy(Achievement obj)
    {
        ID = obj.ID;
        enable = obj.enable;
        name = obj.name;
        englishName = obj.englishName;
        description = obj.description;
        englishDescription = obj.englishDescription;
        picName = obj.picName;
        point = obj.point;
        fold = obj.fold;
        rewardItemId = obj.rewardItemId;
        rewardCoin = obj.rewardCoin;
        rewardHunPoint = obj.rewardHunPoint;
        rewardShangPoint = obj.rewardShangPoint;
    }
    /// <summary>
    /// Returns englishName for English, name for Chinese, and null for any other language.
    /// </summary>
    public string GetName()
    {
        if (GameMain.Instance.gameLanguage == GameLanguage.English)
        {
            return englishName;
        }
        else if(GameMain.Instance.gameLanguage == GameLanguage.Chinese)
        {
            return name;
        }

        return null;
    }
    /// <summary>
    /// Uses the same language choice as GetName, reading englishDescription or description.
    /// </summary>
    public string GetDescirption()
    {
        if (GameMain.Instance.gameLanguage == GameLanguage.English)
        {
            return englishDescription;
        }
        else if(GameMain.Instance.gameLanguage == GameLanguage.Chinese)
        {
            return description;
        }
        return null;
    }



}
