/*
 * Stores dialogue text as a three-tier list of levels, events and dialogues, giving each entry an
 * ID that encodes its position. A level gets its index times 100000, an event adds its index times
 * 1000, and a dialogue adds its own index, so level 2, event 3, dialogue 4 has ID 203004. Every
 * add, delete and move renumbers the entries below it through ResetID. Dialogue picks its text,
 * voice, window position and actor by game language and by the current character.
 */
using UnityEngine;
using System.Collections.Generic;

public class StringTable : ScriptableObject 
{
    //存储StringTable.txt按json解析后的级联数据
    //转存dictionary方便游戏中调用
    public List<StringTableLevel> levelInfo;
    /// <summary>
    /// Lookup by dialogue ID, filled through InsertDialogue; Unity does not serialize a Dictionary,
    /// so it starts empty on each load.
    /// </summary>
    public Dictionary<int, Dialogue> table = new Dictionary<int, Dialogue>();
    public List<Dialogue> dialogueList = new List<Dialogue>();

    public StringTable()
    {
        levelInfo = new List<StringTableLevel>();
    }
	
    /// <summary>
    /// ResetID overwrites the ID set here at once; the new level still ends up with Count times
    /// 100000.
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
        // Removing a level shifts every later level down one place, so ResetID renumbers them
        // along with all their events and dialogues.
        levelInfo.RemoveAt(id);
        ResetID();
    }

    /// <summary>
    /// index must be at least 1, and MoveDown's index at most Count minus 2; otherwise the List
    /// indexer throws ArgumentOutOfRangeException.
    /// </summary>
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
    /// IDs stay unique only while a level has fewer than 100 events and an event fewer than 1000
    /// dialogues; beyond that an ID spills into the next event's or level's range.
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
    /// dialogueList takes the entry before table.Add, which throws ArgumentException on a duplicate
    /// id, leaving the entry in the list but not in the table.
    /// </summary>
    public void InsertDialogue(int id, Dialogue dialogue)
    {
        dialogueList.Add(dialogue);
        Debug.Log("id:" + id);
        Debug.Log("dialogue:" + dialogue);
        table.Add(id, dialogue);
    }
}

[System.Serializable]
public class StringTableLevel
{
    /// <summary>
    /// Set by StringTable.ResetID and read by this level's own ResetID, so the level must hold its
    /// final ID before its own renumbering runs.
    /// </summary>
    public int levelID;
    public string levelName;
    public bool fold;
    public List<StringTableEvent> stringTableEvent;

    public StringTableLevel()
    {
        levelID = -1;
        levelName = "nulllevel";
        fold = true;
        stringTableEvent = new List<StringTableEvent>();
    }

    /// <summary>
    /// The levelID argument only shapes eventName; ResetID then renumbers every event from the
    /// level's own levelID field.
    /// </summary>
    public void AddEvent(int levelID)
    {
        StringTableEvent newEvent = new StringTableEvent();
        newEvent.eventID = stringTableEvent.Count * 1000 + levelID;
        newEvent.eventName = "NewEvent" + newEvent.eventID.ToString();
        newEvent.fold = true;
        stringTableEvent.Add(newEvent);
        ResetID();
    }

    /// <summary>
    /// When pos falls in the middle, the name still uses Count times 1000, so it may not match the
    /// ID the event holds after ResetID.
    /// </summary>
    public void AddEvent(int levelID, int pos)
    {
        StringTableEvent newEvent = new StringTableEvent();
        newEvent.eventID = stringTableEvent.Count * 1000 + levelID;
        newEvent.eventName = "NewEvent" + newEvent.eventID.ToString();
        newEvent.fold = true;
        stringTableEvent.Insert(pos, newEvent);
        ResetID();
    }

    public void DeleteEvent(int levelID, int pos)
    {
        stringTableEvent.RemoveAt(pos);
        ResetID();
    }

    public void MoveUp(int levelID, int index)
    {
        StringTableEvent temp;

        temp = stringTableEvent[index];
        stringTableEvent[index] = stringTableEvent[index - 1];
        stringTableEvent[index - 1] = temp;
        ResetID();
    }

    public void MoveDown(int levelID, int index)
    {
        StringTableEvent temp;

        temp = stringTableEvent[index];
        stringTableEvent[index] = stringTableEvent[index + 1];
        stringTableEvent[index + 1] = temp;
        ResetID();
    }

    /// <summary>
    /// Renumbers events and their dialogues the same way as StringTable.ResetID, but for this level
    /// only.
    /// </summary>
    public void ResetID()
    {
        for (int num1 = 0; num1 < stringTableEvent.Count; num1++)
        {
            stringTableEvent[num1].eventID = levelID + num1 * 1000;
            for (int num2 = 0; num2 < stringTableEvent[num1].dialogue.Count; num2++)
            {
                stringTableEvent[num1].dialogue[num2].dialogueID = levelID + num1 * 1000 + num2;
            }
        }
    }
}
[System.Serializable]
public class StringTableEvent
{
    public int eventID;
    public string eventName;
    public bool fold;
    public List<Dialogue> dialogue;

    public StringTableEvent()
    {
        eventID = -1;
        eventName = "nullevent";
        fold = true;
        dialogue = new List<Dialogue>();
    }

    /// <summary>
    /// The dialogue's ID becomes eventID plus its position; the placeholder text goes into
    /// textChinese only.
    /// </summary>
    public void AddDialogue(int levelID, int eventID)
    {
        Dialogue newDialogue = new Dialogue();
        newDialogue.dialogueID = this.dialogue.Count + eventID;
        newDialogue.textChinese = "newDialogue" + newDialogue.dialogueID.ToString();
        newDialogue.fold = true;
        dialogue.Add(newDialogue);
        ResetID(levelID, eventID);
    }
    public void AddDialogue(int levelID, int eventID, int pos)
    {
        Dialogue newDialogue = new Dialogue();
        newDialogue.dialogueID = this.dialogue.Count + eventID;
        newDialogue.textChinese = "newDialogue" + newDialogue.dialogueID.ToString();
        newDialogue.fold = true;
        dialogue.Insert(pos, newDialogue);
        ResetID(levelID, eventID);
    }
    public void DeleteDialogue(int levelID, int eventID, int pos)
    {
        dialogue.RemoveAt(pos);
        ResetID(levelID, eventID);
    }

    public void MoveUp(int levelID, int eventID, int index)
    {
        Dialogue temp;

        temp = dialogue[index];
        dialogue[index] = dialogue[index - 1];
        dialogue[index - 1] = temp;
        ResetID(levelID, eventID);
    }

    public void MoveDown(int levelID, int eventID, int index)
    {
        Dialogue temp;

        temp = dialogue[index];
        dialogue[index] = dialogue[index + 1];
        dialogue[index + 1] = temp;
        ResetID(levelID, eventID);
    }

    /// <summary>
    /// Uses the eventID argument rather than this event's field, so callers must pass the event's
    /// current ID.
    /// </summary>
    public void ResetID(int levelID, int eventID)
    {
        for (int num = 0; num < this.dialogue.Count; num++)
        {
            this.dialogue[num].dialogueID = num + eventID;
        }
    }
}
/// <summary>
/// One dialogue line or bottom chat, with separate Hun and Shang variants of text, voice, window
/// position and actor.
/// </summary>
[System.Serializable]
public class Dialogue
{
    public bool fold;
    public int dialogueID;
    public ChatActor actor;
    public ChatActor shangActor;
    public bool isPlayer;

    
    public string bottomChatHunChinese;
    public AudioClip voiceBottomHun;
    public string bottomChatHunEnglish;
    public AudioClip voiceBottomHunEnglish;

    public string bottomChatShangChinese;
    public AudioClip voiceBottomShang;
    public string bottomChatShangEnglish;
    public AudioClip voiceBottomShangEnglish;


    public string bottomChatChinese;
    public AudioClip voiceBottom;
    public string bottomChatEnglish;
    public AudioClip voiceBottomEnglish;
    /// <summary>
    /// Default display time of a bottom chat, set here and again in the constructor.
    /// </summary>
    public float bottomChatTime = 5.0f;
    public DialogueType type;

    public windowLocation position;
    public string textChinese;
    public AudioClip voiceChinese;

    public string textEnglish;
    public AudioClip voiceEnglish;

    public string textJapanese;
    public AudioClip voiceJapanese;


    public windowLocation shangPosition;
    public string shangTextChinese;
    public AudioClip shangVoiceChinese;
    public string shangTextEnglish;
    public AudioClip shangVoiceEnglish;
    public string shangTextJapanese;
    public AudioClip shangVoiceJapanese;
    /// <summary>
    /// When true, a Dialogue-type line shows the shang-prefixed text and voice.
    /// </summary>
    public bool isDifferentiate;
    /// <summary>
    /// Most text fields get a placeholder; the English bottom chat strings and every AudioClip keep
    /// their defaults.
    /// </summary>
    public Dialogue()
    {
        fold = true;
        dialogueID = -1;
        actor = ChatActor.hun;
        shangActor = ChatActor.hun;
        bottomChatTime = 5.0f;
        isPlayer = false;

        //For Bottom Chat
        bottomChatHunChinese = "null";
        bottomChatShangChinese = "null";
        bottomChatChinese = "null";


        //For Dialogue
        textChinese = "null";
        textEnglish = "null";
        textJapanese = "null";
        shangTextChinese = "null";
        shangTextEnglish = "null";
        shangTextJapanese = "null";
    }

    /// <summary>
    /// For the Dialogue type, the language is picked first, then the character if isDifferentiate
    /// is set. For the Bottom type, a player line picks the Hun or Shang variant and any other line
    /// takes the shared bottom text; Japanese bottom chats have no branch.
    /// </summary>
    public string GetText()
    {
        GameLanguage language = GameMain.Instance.gameLanguage;

        if (type == DialogueType.Dialogue)
        {
            if (language == GameLanguage.Chinese)
            {
                if (!isDifferentiate)
                {
                    return textChinese;
                }
                else
                {
                    if (DataManager.Instance.player.curPlayer == CurPlayer.Hun)
                    {
                        return textChinese;
                    }
                    else
                    {
                        return shangTextChinese;
                    }
                }
            }
            else if (language == GameLanguage.English)
            {
                if (!isDifferentiate)
                {
                    return textEnglish;
                }
                else
                {
                    if (DataManager.Instance.player.curPlayer == CurPlayer.Hun)
                    {
                        return textEnglish;
                    }
                    else
                    {
                        return shangTextEnglish;
                    }
                }
            }
            else if (language == GameLanguage.Japan)
            {
                if (!isDifferentiate)
                {
                    return textJapanese;
                }
                else
                {
                    if (DataManager.Instance.player.curPlayer == CurPlayer.Hun)
                    {
                        return textJapanese;
                    }
                    else
                    {
                        return shangTextJapanese;
                    }
                }
            }
        }
        else if (type == DialogueType.Bottom)
        {
            if (isPlayer == true)
            {
                if (language == GameLanguage.Chinese)
                {
                    if (DataManager.Instance.player.curPlayer == CurPlayer.Hun)
                    {
                        return bottomChatHunChinese;
                    }
                    else if (DataManager.Instance.player.curPlayer == CurPlayer.Shang)
                    {
                        return bottomChatShangChinese;
                    }

                }
                else if (language == GameLanguage.English)
                {
                    if (DataManager.Instance.player.curPlayer == CurPlayer.Hun)
                    {
                        return bottomChatHunEnglish;
                    }
                    else if (DataManager.Instance.player.curPlayer == CurPlayer.Shang)
                    {
                        return bottomChatShangEnglish;
                    }

                }
                else if (language == GameLanguage.Japan)
                {

                }
                
            }
            else
            {
                if (language == GameLanguage.Chinese)
                {
                    return bottomChatChinese;
                }
                else if (language == GameLanguage.English)
                {
                    return bottomChatEnglish;
                }
                else if (language == GameLanguage.Japan)
                {

                }
            }
        }


        // Reached by any case without a branch, such as a Japanese bottom chat or a type other
        // than Dialogue and Bottom.
        return "error";
    }

    /// <summary>
    /// Follows GetText, but a differentiated line checks for Shang explicitly, so a character that
    /// is neither Hun nor Shang gets null here where GetText gives the shang text.
    /// </summary>
    public AudioClip GetVoice()
    {
        GameLanguage language = GameMain.Instance.gameLanguage;

        if (type == DialogueType.Dialogue)
        {
            if (language == GameLanguage.Chinese)
            {
                if (!isDifferentiate)
                {
                    return voiceChinese;
                }
                else
                {
                    if (DataManager.Instance.player.curPlayer == CurPlayer.Hun)
                    {
                        return voiceChinese;
                    }
                    else if (DataManager.Instance.player.curPlayer == CurPlayer.Shang)
                    {
                        return shangVoiceChinese;
                    }
                }
            }
            else if (language == GameLanguage.English)
            {
                if (!isDifferentiate)
                {
                    return voiceEnglish;
                }
                else
                {
                    if (DataManager.Instance.player.curPlayer == CurPlayer.Hun)
                    {
                        return voiceEnglish;
                    }
                    else if (DataManager.Instance.player.curPlayer == CurPlayer.Shang)
                    {
                        return shangVoiceEnglish;
                    }
                }
            }
            else if (language == GameLanguage.Japan)
            {
                if (!isDifferentiate)
                {
                    return voiceJapanese;
                }
                else
                {
                    if (DataManager.Instance.player.curPlayer == CurPlayer.Hun)
                    {
                        return voiceJapanese;
                    }
                    else if (DataManager.Instance.player.curPlayer == CurPlayer.Shang)
                    {
                        return shangVoiceJapanese;
                    }
                }
            }
        }
        else if (type == DialogueType.Bottom)
        {
            if (isPlayer == true)
            {
                if (language == GameLanguage.Chinese)
                {
                    if (DataManager.Instance.player.curPlayer == CurPlayer.Hun)
                    {
                        return voiceBottomHun;
                    }
                    else if (DataManager.Instance.player.curPlayer == CurPlayer.Shang)
                    {
                        return voiceBottomShang;
                    }
                }
                else if (language == GameLanguage.English)
                {
                    if (DataManager.Instance.player.curPlayer == CurPlayer.Hun)
                    {
                        return voiceBottomHunEnglish;
                    }
                    else if (DataManager.Instance.player.curPlayer == CurPlayer.Shang)
                    {
                        return voiceBottomShangEnglish;
                    }
                }
                else if (language == GameLanguage.Japan)
                {

                }
            }
            else
            {
                if (language == GameLanguage.Chinese)
                {
                    return voiceBottom;
                }
                else if (language == GameLanguage.English)
                {
                    return voiceBottomEnglish;
                }
                else if (language == GameLanguage.Japan)
                {

                }
            }
        }
       


        return null;
    }

    /// <summary>
    /// Hun gets position, and every other character gets shangPosition; GetActor splits the same
    /// way.
    /// </summary>
    public windowLocation GetPostion()
    {
        if (DataManager.Instance.player.curPlayer == CurPlayer.Hun)
        {
            return position;
        }
        else
        {
            return shangPosition;
        }
    }

    public ChatActor GetActor()
    {
        if (DataManager.Instance.player.curPlayer == CurPlayer.Hun)
        {
            return actor;
        }
        else
        {
            return shangActor;
        }
    }
}
