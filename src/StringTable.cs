using UnityEngine;
using System.Collections.Generic;

public class StringTable : ScriptableObject 
{
    //存储StringTable.txt按json解析后的级联数据
    //转存dictionary方便游戏中调用
    public List<StringTableLevel> levelInfo;
    public Dictionary<int, Dialogue> table = new Dictionary<int, Dialogue>();
    public List<Dialogue> dialogueList = new List<Dialogue>();

    public StringTable()
    {
        levelInfo = new List<StringTableLevel>();
    }
	
    /// <summary>
    /// IDs are spaced 100000 per level, 1000 per event and 1 per dialogue. Example: level 2, event
    /// 3, dialogue 4 gives 203004. This stays unique only while there are under 100 events and 1000
    /// dialogues.
    /// </summary>
    public void AddLevel()
    {
        StringTableLevel newLevel = new StringTableLevel();
        newLevel.levelID = levelInfo.Count * 100000;
        newLevel.levelName = "NewLevel" + newLevel.levelID;
        levelInfo.Add(newLevel);
        ResetID();
    }

    public void DeleteLevel(int id)
    {
        levelInfo.RemoveAt(id);
        ResetID();
    }

    public void MoveUp(int index)
    {
        StringTableLevel stringEvent = levelInfo[index];
        levelInfo[index] = levelInfo[index - 1];
        levelInfo[index - 1] = stringEvent;
        ResetID();
    }

    public void MoveDown(int index)
    {
        StringTableLevel stringEvent = levelInfo[index];
        levelInfo[index] = levelInfo[index + 1];
        levelInfo[index + 1] = stringEvent;
        ResetID();
    }

    /// <summary>
    /// Renumbers everything by position, so any stored ID changes after an add, delete or move.
    /// </summary>
    public void ResetID()
    {
        for (int i = 0; i < levelInfo.Count;i++ )
        {
            levelInfo[i].levelID = i * 100000;
            for (int j = 0; j < levelInfo[i].stringTableEvent.Count;j++ )
            {
                levelInfo[i].stringTableEvent[j].eventID = levelInfo[i].levelID + j * 1000;
                for (int h = 0; h < levelInfo[i].stringTableEvent[j].dialogue.Count;h++ )
                {
                    levelInfo[i].stringTableEvent[j].dialogue[h].dialogueID = levelInfo[i].levelID + j * 1000 + h;
                }
            }
        }
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate id, and in that case the dialogue has already been
    /// appended to dialogueList.
    /// </summary>
    public void InsertDialogue(int id, Dialogue dialogue)
    {
        dialogueList.Add(dialogue);
        Debug.Log("id:" + id);
        Debug.Log("dialogue:" + dialogue);
        table.Add(id, dialogue);
    }
}
