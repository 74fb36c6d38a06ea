/*
 * Snapshots game progress into serializable records and moves it between the live managers and
 * per-slot XML files. SaveData mirrors each manager list with one record per entry, matched by
 * array index: Save pulls the managers' current state into the records, Load pushes it back, and
 * Copy duplicates another SaveData. Every record type follows the same Init, Save, Load and Copy
 * pattern and logs "Save Data Corrupted" when the ID at its index no longer matches.
 * SaveDataManager owns the slots, writes their files and tracks play time through the shared
 * lastTime field, which SaveData also reads and resets.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;

[System.Serializable]
public class SaveData
{
    public int saveID;//救命用
    public int startTowerTop;//从哪个其三层开始
    public int levelID = 1;
    public bool isSaved;//救命用
    /// <summary>
    /// Holds DateTime.ToBinary of the local time at the last Save; GetSaveTimeStamp hands the raw
    /// value out.
    /// </summary>
    public long timeStamp;
    public GameDifficult difficulty;
    /// <summary>
    /// Seconds of play in Time.realtimeSinceStartup units; only slot 0 accumulates it, and the
    /// other slots copy slot 0's value when saved.
    /// </summary>
    public float totalTime = 0;

    public PlayerSave player;
    public LevelSave[] levels;
    public ItemSave[] items;
    public SkillSave[] skills;

    public EnemySave[] enemys;
    public BookSave[] books;
    public string gameVer;
    /// <summary>
    /// Each manager's Init runs before its list is read, so every array gets one record per list
    /// entry in the same order, seeded from the manager's current values. Record i is later saved
    /// and loaded against entry i, so the arrays stay valid only while the managers' lists keep the
    /// same order and length.
    /// </summary>
    public SaveData()
    {
        totalTime = 0;
        player = new PlayerSave();
        DataManager.Instance.Init();
        LevelManager.Instance.Init();
        levels = new LevelSave[LevelManager.Instance.levelData.level.Count];
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i] = new LevelSave();
            levels[i].Init(LevelManager.Instance.levelData.level[i].levelID, i);
        }
        ItemManager.Instance.Init();
        items = new ItemSave[ItemManager.Instance.itemData.item.Count];
        for (int i=0;i<items.Length;i++)
        {
            items[i] = new ItemSave();
            items[i].Init(ItemManager.Instance.itemData.item[i].itemID, i);
        }
        SkillManager.Instance.Init();
        skills = new SkillSave[SkillManager.Instance.skillData.skill.Count];
        for (int i = 0; i < skills.Length; i++)
        {
            skills[i] = new SkillSave();
            skills[i].Init(SkillManager.Instance.skillData.skill[i].ID, i);//note itemID start with 1
        }

        EyeDataManager.Instance.Init();
        enemys = new EnemySave[EyeDataManager.Instance.enemyData.enemys.Count];
        for (int i = 0; i < enemys.Length; i++)
        {
            enemys[i] = new EnemySave();
            // Enemy and book records take only their index; EnemySave fetches its enemyID through
            // it.
            enemys[i].Init(i);
        }

        books = new BookSave[EyeDataManager.Instance.bookData.books.Count];
        for (int i = 0; i < books.Length; i++)
        {
            books[i] = new BookSave();
            books[i].Init(i);
        }
    }

    /// <summary>
    /// Called after construction or deserialization so the record knows its slot; saveID decides
    /// the play-time handling in Save and Load.
    /// </summary>
    public void SetID(int id)
    {
        saveID = id;
    }

    /// <summary>
    /// Pulls the current game state into this record and marks the slot as used; writing the file
    /// is left to SaveDataManager.Save.
    /// </summary>
    public void Save()
    {
        gameVer = GameMain.Instance.gameVer;//保存时拷贝当前的游戏版本号

        // Only these three current level IDs change startTowerTop; on any other level the stored
        // value is kept.
        if (LevelManager.Instance.curLevelID == 0)
        {
            startTowerTop = 0;
        }
        else if (LevelManager.Instance.curLevelID == 90105)
        {
            startTowerTop = 1;
        }
        else if (LevelManager.Instance.curLevelID == 90104)
        {
            startTowerTop = 2;
        }

        isSaved = true;
        // ToBinary keeps the DateTimeKind, so DateTime.FromBinary gives back the same local time.
        timeStamp = DateTime.Now.ToBinary();
        levelID = LevelManager.Instance.GetCurProgress();
        difficulty = GameMain.Instance.gameDifficult;

        // Slot 0 adds the real time elapsed since lastTime and then moves lastTime forward, so the
        // same seconds are not counted twice. Example: lastTime 100 and realtimeSinceStartup 160
        // add 60 seconds; a negative difference counts as 0.
        if (saveID == 0)
        {
            float delta = Time.realtimeSinceStartup - (float)SaveDataManager.Instance.lastTime;
            if (delta < 0)
            {
                delta = 0;
            }
            totalTime += delta;
            SaveDataManager.Instance.lastTime = Time.realtimeSinceStartup;
        }
        else
        {
            // Manual slots take slot 0's running total as it stands, without adding the time since
            // lastTime.
            totalTime = SaveDataManager.Instance.GetPlayTime(0);
        }
        
        // Each record gets its own index so it can check itself against the matching manager
        // entry.
        player.Save();
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].Save(i);
        }
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Save(i);
        }
        for (int i = 0; i < skills.Length; i++)
        {
            skills[i].Save(i);
        }
        for (int i = 0; i < enemys.Length; i++)
        {
            enemys[i].Save(i);
        }
        for (int i = 0; i < books.Length; i++)
        {
            books[i].Save(i);
        }
    }

    /// <summary>
    /// Pushes this record into the managers. Resetting lastTime here starts the play-time clock at
    /// the moment of loading, so time spent before it is not added to slot 0.
    /// </summary>
    public void Load()
    {
        GameMain.Instance.gameDifficult = difficulty;
        SaveDataManager.Instance.lastTime = Time.realtimeSinceStartup;
        // Loading a manual slot hands its total to slot 0 in memory, so the next autosave
        // continues counting from the loaded game's play time.
        if(saveID != 0)
        {
            SaveDataManager.Instance.gameDataSaves[0].savedata.totalTime = totalTime;
        }
        player.Load();
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].Load(i);
        }
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Load(i);
        }
        for (int i = 0; i < skills.Length; i++)
        {
            skills[i].Load(i);
        }
        for (int i = 0; i < enemys.Length; i++)
        {
            enemys[i].Load(i);
        }
        for (int i = 0; i < books.Length; i++)
        {
            books[i].Load(i);
        }
        Debug.Log("GameSaveVer:" + gameVer);
        
        // Each load of a save whose gameVer is 0.99.8888, while the running game reports another
        // version, calls PurchaseItem(27, 50); once that slot is saved again, gameVer is
        // overwritten and the call stops.
        if ("0.99.8888".Equals(gameVer) && !GameMain.Instance.gameVer.Equals("0.99.8888"))
        {
            ItemManager.Instance.itemData.PurchaseItem(27, 50);
        }
    }

    /// <summary>
    /// Copies values field by field into this record's existing arrays, so both SaveData objects
    /// must hold the same number of records in the same order. saveID and gameVer are not copied.
    /// </summary>
    public void Copy(SaveData _Data)
    {
        isSaved = _Data.isSaved;
        levelID = _Data.levelID;
        startTowerTop = _Data.startTowerTop;
        timeStamp = _Data.timeStamp;
        difficulty = _Data.difficulty;
        totalTime = _Data.totalTime;

        player.Copy(_Data.player);
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].Copy(_Data.levels[i]);
        }
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Copy(_Data.items[i]);
        }
        for (int i = 0; i < skills.Length; i++)
        {
            skills[i].Copy(_Data.skills[i]);
        }
        for (int i = 0; i < enemys.Length; i++)
        {
            enemys[i].Copy(_Data.enemys[i]);
        }
        for (int i = 0; i < books.Length; i++)
        {
            books[i].Copy(_Data.books[i]);
        }
    }

    /// <summary>
    /// 计算成就时
    /// </summary>
    /// <returns></returns>
    public int GetAcquiredScore()
    {
        // Items and skills count the upgrade tiers they have reached; enemies and books count 1
        // each while enabled. Levels and the player add nothing.
        int acquiredScore = 0;
        foreach (ItemSave itemSave in items)
        {
            acquiredScore += itemSave.AcquiredScore();
        }
        foreach (SkillSave skillSave in skills)
        {
            acquiredScore += skillSave.AcquiredScore();
        }
        foreach (EnemySave enemySave in enemys)
        {
            acquiredScore += enemySave.AcquiredScore();
        }
        foreach (BookSave bookSave in books)
        {
            acquiredScore += bookSave.AcquiredScore();
        }
        return acquiredScore;
    }

    /// <summary>
    /// The most GetAcquiredScore can reach: 1 per enemy and book, plus, for each item or skill, one
    /// point per upgrade tier whose cost is above zero. The loops go through the base type Save,
    /// and the virtual calls still reach the item and skill overrides.
    /// </summary>
    public int GetTotalScore()
    {
        int totalScore = 0;
        foreach (Save itemSave in items)
        {
            totalScore += itemSave.TotalScore();
        }
        foreach (Save skillSave in skills)
        {
            totalScore += skillSave.TotalScore();
        }
        foreach (Save enemySave in enemys)
        {
            totalScore += enemySave.TotalScore();
        }
        foreach (Save bookSave in books)
        {
            totalScore += bookSave.TotalScore();
        }
        return totalScore;
    }
}

/// <summary>
/// Money, gold, points and nine equipment slots for each of the two characters, Hun and Shang.
/// </summary>
[System.Serializable]
public class PlayerSave
{
    public int money;
    public int gold;
    public int hunPoint;
    public int shangPoint;
    public int[] hunItem;
    public int[] shangItem;

    public PlayerSave()
    {
        // A new game starts with 15000 money; gold and points start at zero.
        money = 15000;
        gold = 0;
        hunPoint = 0;
        shangPoint = 0;
        hunItem = new int[9];
        shangItem = new int[9];
    }

    public void Save()
    {
        money = DataManager.Instance.player.money;

        gold = DataManager.Instance.player.gold;
        hunPoint = DataManager.Instance.player.GetPoint(CurPlayer.Hun);
        shangPoint = DataManager.Instance.player.GetPoint(CurPlayer.Shang);
        // hunItem.Length bounds both arrays, so hunItem and shangItem must stay the same length
        // and no longer than the arrays GetEquipment returns.
        for (int i = 0; i < hunItem.Length; i++)
        {
            hunItem[i] = DataManager.Instance.player.GetEquipment(CurPlayer.Hun)[i];
            shangItem[i] = DataManager.Instance.player.GetEquipment(CurPlayer.Shang)[i];
        }
    }

    public void Load()
    {
        DataManager.Instance.player.money = money;
        DataManager.Instance.player.gold = gold;
        DataManager.Instance.player.SetPoint(hunPoint, CurPlayer.Hun);
        DataManager.Instance.player.SetPoint(shangPoint, CurPlayer.Shang);
        for (int i = 0; i < hunItem.Length; i++)
        {
            DataManager.Instance.player.GetEquipment(CurPlayer.Hun)[i] = hunItem[i];
            DataManager.Instance.player.GetEquipment(CurPlayer.Shang)[i] = shangItem[i];
        }
    }

    /// <summary>
    /// Loops over the source's length, so this object's arrays must be at least as long.
    /// </summary>
    public void Copy(PlayerSave _player)
    {
        money = _player.money;
        gold = _player.gold;
        hunPoint = _player.hunPoint;
        shangPoint = _player.shangPoint;
        for (int i = 0; i < _player.hunItem.Length; i++)
        {
            hunItem[i] = _player.hunItem[i];
            shangItem[i] = _player.shangItem[i];
        }
    }
}

/// <summary>
/// Per-level record: four grade slots, up to 128 event switches, the unlock flag in the inherited
/// enable, and enableAnim.
/// </summary>
[System.Serializable]
public class LevelSave : Save
{
    public int levelID;
    public LevelGrade[] levelGrade;
    public bool enableAnim;//双技动画开关
    public bool[] eventSwitch;

    public LevelSave()
    {

    }

    public void Init(int id, int index)
    {
        levelID = id;
        // The arrays have fixed lengths of 4 and 128, and the level's own arrays are copied into
        // them, so a level may have at most that many grades and switches.
        levelGrade = new LevelGrade[4];
        for (int i = 0; i < levelGrade.Length; i++)
        {
            levelGrade[i] = new LevelGrade();
        }
        eventSwitch = new bool[128];
        enable = LevelManager.Instance.levelData.level[index].enable;
        LevelGrade[] grade = LevelManager.Instance.levelData.level[index].levelGrade;
        for (int i = 0; i < grade.Length; i++)
        {
            levelGrade[i].Copy(grade[i]);
        }
        bool[] bools = LevelManager.Instance.levelData.level[index].eventSwitch;
        for (int i = 0; i < bools.Length; i++)
        {
            eventSwitch[i] = bools[i];
        }
        enableAnim = LevelManager.Instance.levelData.level[index].enableAnim;
    }

    public void Save(int index)
    {
        // A mismatch is only logged; the copy still goes ahead with the entry at this index.
        if (levelID != LevelManager.Instance.levelData.level[index].levelID)
        {
            Debug.LogError("Save Data Corrupted");
        }
        enable = LevelManager.Instance.levelData.level[index].enable;
        LevelGrade[] grade = LevelManager.Instance.levelData.level[index].levelGrade;
        for (int i = 0; i < grade.Length; i++)
        {
            levelGrade[i].Copy(grade[i]);
        }
        bool[] bools = LevelManager.Instance.levelData.level[index].eventSwitch;
        for (int i = 0; i < bools.Length; i++)
        {
            eventSwitch[i] = bools[i];
        }
        enableAnim = LevelManager.Instance.levelData.level[index].enableAnim;
    }

    public void Load(int index)
    {
        if (levelID != LevelManager.Instance.levelData.level[index].levelID)
        {
            Debug.LogError("Save Data Corrupted");
        }
        // Loops over the level's own array lengths, so the stored arrays must be at least that
        // long.
        for (int i = 0; i < LevelManager.Instance.levelData.level[index].levelGrade.Length; i++)
        {
            LevelManager.Instance.levelData.level[index].levelGrade[i].Copy(levelGrade[i]);
        }
        LevelManager.Instance.levelData.level[index].enable = enable;
        LevelManager.Instance.levelData.level[index].enableAnim = enableAnim;
        for (int i = 0; i < LevelManager.Instance.levelData.level[index].eventSwitch.Length; i++)
        {
            LevelManager.Instance.levelData.level[index].eventSwitch[i] = eventSwitch[i];
        }
    }

    public void Copy(LevelSave _levelSave)
    {
        if (levelID != _levelSave.levelID)
        {
            Debug.LogError("Save Data Corrupted");
        }
        for (int i = 0; i < _levelSave.levelGrade.Length; i++)
        {
            levelGrade[i].Copy(_levelSave.levelGrade[i]);
        }
        enable = _levelSave.enable;
        enableAnim = _levelSave.enableAnim;
        for (int i = 0; i < _levelSave.eventSwitch.Length; i++)
        {
            eventSwitch[i] = _levelSave.eventSwitch[i];
        }
    }
}

/// <summary>
/// Per-item record; the inherited enable stores the item's isLocked flag.
/// </summary>
[System.Serializable]
public class ItemSave : Save
{
    public int itemID;
    public int count;
    public int itemLevel;
    public Item.EquipmentState equipState;

    public ItemSave()
    {

    }

    public void Init(int _itemID, int index)
    {
        itemID = _itemID;
        // Seeds the record from ItemManager, looked up by item ID.
        count = ItemManager.Instance.GetItemInfo(itemID).count;
        enable = ItemManager.Instance.GetItemInfo(itemID).isLocked;
        itemLevel = ItemManager.Instance.GetItemInfo(itemID).itemLevel;
        equipState = ItemManager.Instance.GetItemInfo(itemID).equipState;
    }

    public void Save(int index)
    {
        if (itemID != ItemManager.Instance.itemData.item[index].itemID)
        {
            Debug.LogError("Save Data Corrupted");
        }
        // In demo mode any item off the whitelist is first locked and set to level 0 in the live
        // data, and the record then captures those values.
        if (GlobalSystemData.IsDemo() && !GlobalSystemData.IsWhiteListItem(itemID))
        {
            ItemManager.Instance.GetItemInfo(itemID).isLocked = true;
            ItemManager.Instance.GetItemInfo(itemID).itemLevel = 0;
        }
        count = ItemManager.Instance.GetItemInfo(itemID).count;
        enable = ItemManager.Instance.GetItemInfo(itemID).isLocked;
        itemLevel = ItemManager.Instance.GetItemInfo(itemID).itemLevel;
        equipState = ItemManager.Instance.GetItemInfo(itemID).equipState;
    }

    public void Load(int index)
    {
        if (itemID != ItemManager.Instance.itemData.item[index].itemID)
        {
            Debug.LogError("Save Data Corrupted");
        }

        // The same demo rule is applied to the stored values before they are pushed, so a save
        // loaded in the demo keeps those items locked at level 0.
        if (GlobalSystemData.IsDemo() && !GlobalSystemData.IsWhiteListItem(itemID))
        {
            enable = true;
            itemLevel = 0;
        }
        ItemManager.Instance.GetItemInfo(itemID).count = count;
        ItemManager.Instance.GetItemInfo(itemID).isLocked = enable;
        ItemManager.Instance.GetItemInfo(itemID).itemLevel = itemLevel;
        ItemManager.Instance.GetItemInfo(itemID).equipState = equipState;
    }

    public void Copy(ItemSave _item)
    {
        if (itemID != _item.itemID)
        {
            Debug.LogError("Save Data Corrupted");
        }
        count = _item.count;
        enable = _item.enable;
        itemLevel = _item.itemLevel;
        equipState = _item.equipState;

    }

    /// <summary>
    /// Item ID 0 scores nothing. Otherwise there is one point for each of the level-two and
    /// level-three costs above zero, so an item scores 0, 1 or 2.
    /// </summary>
    public override int TotalScore()
    {
        int totalScore = 0;
        if (itemID == 0)
        {
            return 0;
        }
        if (ItemManager.Instance.GetItemInfo(itemID).levelTwoPointTwo > 0)
        {
            totalScore += 1;
        }
        if (ItemManager.Instance.GetItemInfo(itemID).levelThreePointThree > 0)
        {
            totalScore += 1;
        }
        return totalScore;
    }

    /// <summary>
    /// Counts a tier only when it exists and itemLevel has reached it. Example: both costs above
    /// zero and itemLevel 2 give 1 of a possible 2.
    /// </summary>
    public override int AcquiredScore()
    {
        int acquiredScore = 0;
        if (itemID == 0)
        {
            return 0;
        }
        if (ItemManager.Instance.GetItemInfo(itemID).levelTwoPointTwo > 0 && itemLevel >= 2)
        {
            acquiredScore += 1;
        }
        if (ItemManager.Instance.GetItemInfo(itemID).levelThreePointThree > 0 && itemLevel >= 3)
        {
            acquiredScore += 1;
        }
        return acquiredScore;
    }

}

/// <summary>
/// Per-skill record holding the unlock flag and the skill level.
/// </summary>
[System.Serializable]
public class SkillSave : Save
{
    public int skillID;
    public int skillLevel;

    public SkillSave()
    {

    }

    public void Init(int _skillID, int index)
    {
        skillID = _skillID;
        enable = SkillManager.Instance.GetSkillInfo(skillID).enable;
        skillLevel = SkillManager.Instance.GetSkillInfo(skillID).skillLevel;
    }

    public void Save(int index)
    {
        if(SkillManager.Instance.skillData.skill[index].ID != skillID)
        {
            Debug.LogError("Save Data Corrupted");
        }
        // In demo mode, whitelisted skills are forced to enabled at level 1 and all others to
        // disabled at level 0 before capture, the same rule as SkillData.CheckIntegrity.
        if (GlobalSystemData.IsDemo())
        {
            if (!GlobalSystemData.IsWhiteListSkill(skillID))
            {
                SkillManager.Instance.GetSkillInfo(skillID).enable = false;
                SkillManager.Instance.GetSkillInfo(skillID).skillLevel = 0;
            }
            else
            {
                SkillManager.Instance.GetSkillInfo(skillID).enable = true;
                SkillManager.Instance.GetSkillInfo(skillID).skillLevel = 1;
            }
        }
        enable = SkillManager.Instance.GetSkillInfo(skillID).enable;

        skillLevel = SkillManager.Instance.GetSkillInfo(skillID).skillLevel;
    }

    public void Load(int index)
    {
        if (SkillManager.Instance.skillData.skill[index].ID != skillID)
        {
            Debug.LogError("Save Data Corrupted");
        }
        // The demo rule is applied to the stored values before they are pushed into SkillManager.
        if (GlobalSystemData.IsDemo())
        {
            if (!GlobalSystemData.IsWhiteListSkill(skillID))
            {
                enable = false;
                skillLevel = 0;
            }
            else
            {
                enable = true;
                skillLevel = 1;
            }
        }
        SkillManager.Instance.GetSkillInfo(skillID).enable = enable;
        SkillManager.Instance.GetSkillInfo(skillID).skillLevel = skillLevel;
    }
    
    public void Copy(SkillSave _skill)
    {
        if (_skill.skillID != skillID)
        {
            Debug.LogError("Save Data Corrupted");
        }
        enable = _skill.enable;

        skillLevel = _skill.skillLevel;
    }

    /// <summary>
    /// Same tier counting as ItemSave: 0, 1 or 2 points, depending on which upgrade costs are above
    /// zero.
    /// </summary>
    public override int TotalScore()
    {
        int totalScore = 0;
        if (skillID == 0)
        {
            return 0;
        }
        if (SkillManager.Instance.GetSkillInfo(skillID).levelTwoPointTwo > 0)
        {
            totalScore += 1;
        }
        if (SkillManager.Instance.GetSkillInfo(skillID).levelThreePointThree > 0)
        {
            totalScore += 1;
        }
        return totalScore;
    }

    /// <summary>
    /// Example: levelTwoPointTwo 3, levelThreePointThree 5 and skillLevel 2 give 1 point;
    /// skillLevel 3 gives 2.
    /// </summary>
    public override int AcquiredScore()
    {
        int acquiredScore = 0;

        if (skillID == 0)
        {
            return 0;
        }
        if (SkillManager.Instance.GetSkillInfo(skillID).levelTwoPointTwo > 0 && skillLevel >= 2)
        {
            acquiredScore += 1;
        }
        if (SkillManager.Instance.GetSkillInfo(skillID).levelThreePointThree > 0 && skillLevel >= 3)
        {
            acquiredScore += 1;
        }
        return acquiredScore;
    }
}

/// <summary>
/// Kill count and enable flag per enemy, keyed by its index in the enemy list; enemyID serves only
/// to detect a mismatch at that index.
/// </summary>
[System.Serializable]
public class EnemySave : Save
{
    public int enemyIndex;
    public int enemyID;
    public int totalkill;

    public EnemySave()
    {

    }

    public void Init(int _index)
    {
        enemyIndex = _index;
        enemyID = EyeDataManager.Instance.GetEnemyStat(_index).enemyID;
        enable = EyeDataManager.Instance.GetEnemyStat(_index).isEnable;

        totalkill = EyeDataManager.Instance.GetEnemyStat(_index).totalKillTimes;
    }

    public void Save(int index)
    {
        if (EyeDataManager.Instance.GetEnemyStat(enemyIndex).enemyID != enemyID)
        {
            Debug.LogError("Save Data Corrupted");
        }
        // The whitelist check runs whatever the demo state: any enemy it rejects is disabled in
        // the live data before capture, and Load applies the same rule to the stored flag.
        if (!GlobalSystemData.IsWhiteListEnemy(enemyIndex))
        {
            EyeDataManager.Instance.GetEnemyStat(enemyIndex).isEnable = false;
        }
        enable = EyeDataManager.Instance.GetEnemyStat(enemyIndex).isEnable;

        totalkill = EyeDataManager.Instance.GetEnemyStat(enemyIndex).totalKillTimes;
    }

    public void Load(int index)
    {
        if (EyeDataManager.Instance.GetEnemyStat(enemyIndex).enemyID != enemyID)
        {
            Debug.LogError("Save Data Corrupted");
        }
        if (!GlobalSystemData.IsWhiteListEnemy(enemyIndex))
        {
            enable = false;
        }
        EyeDataManager.Instance.GetEnemyStat(enemyIndex).isEnable = enable;

        EyeDataManager.Instance.GetEnemyStat(enemyIndex).totalKillTimes = totalkill;
    }

    public void Copy(EnemySave _enemy)
    {
        if (_enemy.enemyID != enemyID)
        {
            Debug.LogError("Save Data Corrupted");
        }
        enable = _enemy.enable;

        totalkill = _enemy.totalkill;
    }


}

/// <summary>
/// Enable flag per book, keyed by index; Save and Load compare the entry's bookID with bookIndex,
/// so the book IDs are expected to equal their positions.
/// </summary>
[System.Serializable]
public class BookSave : Save
{
    public int bookIndex;

    public BookSave()
    {

    }

    public void Init(int _index)
    {
        bookIndex = _index;
        enable = EyeDataManager.Instance.GetBookInfo(_index).isEnable;
    }

    public void Save(int index)
    {
        if (EyeDataManager.Instance.GetBookInfo(index).bookID != bookIndex)
        {
            Debug.LogError("Save Data Corrupted");
        }
        // Books the whitelist rejects are disabled in the live data before capture, whatever the
        // demo state.
        if (!GlobalSystemData.IsWhiteListBook(bookIndex))
        {
            EyeDataManager.Instance.GetBookInfo(bookIndex).isEnable = false;
        }
        enable = EyeDataManager.Instance.GetBookInfo(bookIndex).isEnable;
    }

    public void Load(int index)
    {
        if (EyeDataManager.Instance.GetBookInfo(index).bookID != bookIndex)
        {
            Debug.LogError("Save Data Corrupted");
        }
        if (!GlobalSystemData.IsWhiteListBook(bookIndex))
        {
            enable = false;
        }
        EyeDataManager.Instance.GetBookInfo(index).isEnable = enable;
    }

    public void Copy(BookSave _book)
    {
        if (_book.bookIndex != bookIndex)
        {
            Debug.LogError("Save Data Corrupted");
        }
        enable = _book.enable;
    }
}

/// <summary>
/// Same record pattern for tutorial entries, keyed by index, with no whitelist rule.
/// </summary>
[System.Serializable]
public class TutorSave : Save
{
    public int tutorIndex;

    public TutorSave()
    {

    }

    public void Init(int _index)
    {
        tutorIndex = _index;
        enable = EyeDataManager.Instance.GetTutorInfo(_index).isEnable;
    }

    public void Save(int index)
    {
        if (EyeDataManager.Instance.GetTutorInfo(index).tutorID != tutorIndex)
        {
            Debug.LogError("Save Data Corrupted");
        }
        enable = EyeDataManager.Instance.GetTutorInfo(tutorIndex).isEnable;
    }

    public void Load(int index)
    {
        if (EyeDataManager.Instance.GetTutorInfo(index).tutorID != tutorIndex)
        {
            Debug.LogError("Save Data Corrupted");
        }
        EyeDataManager.Instance.GetTutorInfo(index).isEnable = enable;
    }

    public void Copy(TutorSave _tutor)
    {
        if (_tutor.tutorIndex != tutorIndex)
        {
            Debug.LogError("Save Data Corrupted");
        }
        enable = _tutor.enable;
    }
}

/// <summary>
/// Base of the per-entry records: by default an entry adds 1 to the total score and 1 to the
/// acquired score while enable is true; ItemSave and SkillSave override both.
/// </summary>
[System.Serializable]
public class Save
{
    public bool enable;

    public virtual int AcquiredScore()
    {
        int acquiredScore = 0;
        if (enable)
        {
            acquiredScore = 1;
        }
        return acquiredScore;
    }

    public virtual int TotalScore()
    {
        return 1;
    }
}

/// <summary>
/// Keeps MAX_SAVE save slots of SaveData, each in its own file under persistentDataPath/Save. Slot 0
/// is the autosave. Every slot's SaveData is built and its file read at start, while the managers
/// it initialises still hold their defaults; afterwards the slots only pull from and push into the
/// managers.
/// </summary>
public class SaveDataManager : MonoBehaviour
{
    /// <summary>
    /// Also fixes the file names: SaveData0 through SaveData4 in the Save folder.
    /// </summary>
    public const int MAX_SAVE = 5;

    /// <summary>
    /// Pairs a slot's in-memory SaveData with the SaveLoadManager that reads and writes its file.
    /// </summary>
    public class GameDataSave
    {
        public SaveData savedata;
        public SaveLoadManager saveLoadManager;
    }

    public GameDataSave[] gameDataSaves;

    /// <summary>
    /// realtimeSinceStartup when slot 0's play time was last counted.
    /// </summary>
    public double lastTime;

    private static string xmlDIR = "Save";
    private static string xmlFile = "SaveData";

    static SaveDataManager s_Instance = null;
    /// <summary>
    /// Each construction overwrites s_Instance, so Instance returns the most recently constructed
    /// SaveDataManager.
    /// </summary>
    public SaveDataManager()
    {
        s_Instance = this;
    }

    public static SaveDataManager Instance
    {
        get { return s_Instance; }
    }

    /// <summary>
    /// The slots are built in Awake, so they exist only after this component has awakened.
    /// </summary>
    void Awake()
    {
        Init();
    }

    public void Init()
    {
        gameDataSaves = new GameDataSave[MAX_SAVE];
        for (int i = 0; i < MAX_SAVE; i++)
        {
            gameDataSaves[i] = new GameDataSave();
            gameDataSaves[i].saveLoadManager = new SaveLoadManager(xmlDIR, xmlFile + i, true);
            // A slot with a file is deserialized from it; one without gets a fresh SaveData whose
            // isSaved is false, so HasSave reports it as empty.
            if (gameDataSaves[i].saveLoadManager.isXMLExit())
            {
                Debug.Log("Save " + i + " Load from XML");
                gameDataSaves[i].saveLoadManager.LoadXML();
                gameDataSaves[i].savedata = (SaveData)gameDataSaves[i].saveLoadManager.DeserializeObject(typeof(SaveData));
            }
            else
            {
                gameDataSaves[i].savedata = new SaveData();
            }
            // saveID is set after loading as well, so the slot position always wins over any
            // stored value.
            gameDataSaves[i].savedata.SetID(i);
        }
        // Play-time counting for slot 0 starts from here.
        lastTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Starts a new game in the slot: the managers go back to their defaults and the slot stores
    /// that state.
    /// </summary>
    public void New(int id)
    {
        gameDataSaves[id].savedata = new SaveData();
        gameDataSaves[id].savedata.SetID(id);
        // lastTime is reset before Save, so a new game in slot 0 counts no time from before it
        // began.
        lastTime = Time.realtimeSinceStartup;
        Save(id);
    }

    /// <summary>
    /// Stores the managers' current state in the slot and writes its file.
    /// </summary>
    public void Save(int id)
    {
        Debug.Log("Save Game " + id);
        // Capture runs before serialization, so the file holds the state at this moment;
        // GameDataManager.Save follows every slot save.
        gameDataSaves[id].savedata.Save();
        gameDataSaves[id].saveLoadManager.SerializeObject(gameDataSaves[id].savedata, typeof(SaveData));
        gameDataSaves[id].saveLoadManager.CreateXML();
        GameDataManager.Instance.Save();
    }

    public void AutoSave()
    {
        Save(0);
    }

    /// <summary>
    /// Puts the slot's stored state back into the managers; false for an empty slot.
    /// </summary>
    public bool Load(int id)
    {
        if (!HasSave(id))
        {
            return false;
        }
        Debug.Log("Load Game " + id);
        gameDataSaves[id].savedata.Load();
        // The equipment just loaded gives the heroes their bonuses.
        DataManager.Instance.UpdateEquipment();
        return true;
    }

    /// <summary>
    /// isSaved is set only by SaveData.Save, so a slot is empty until it has been saved, or loaded
    /// from a file written after a save.
    /// </summary>
    public bool HasSave(int id)
    {
        return gameDataSaves[id].savedata.isSaved;
    }

    public bool HasAutoSave()
    {
        return HasSave(0);
    }

    public int GetLevelID(int id)
    {
        return gameDataSaves[id].savedata.levelID;
    }

    public long GetSaveTimeStamp(int id)
    {
        return gameDataSaves[id].savedata.timeStamp;
    }

    public GameDifficult GetSaveDifficulty(int id)
    {
        return gameDataSaves[id].savedata.difficulty;
    }

    /// <summary>
    /// For slot 0 this is the total at its last save; time since lastTime is not included.
    /// </summary>
    public float GetPlayTime(int id)
    {
        return gameDataSaves[id].savedata.totalTime;
    }

    public int GetAcquiredScore(int id)
    {
        return gameDataSaves[id].savedata.GetAcquiredScore();
    }

    public int GetTotalScore(int id)
    {
        return gameDataSaves[id].savedata.GetTotalScore();
    }

    /// <summary>
    /// Which tower floor the slot starts from: 0, 1 or 2.
    /// </summary>
    public int isStartTowerTop(int id)
    {
        return gameDataSaves[id].savedata.startTowerTop;
    }

    /// <summary>
    /// Changes only the in-memory slot; the file keeps the old value until that slot is saved, and
    /// SaveData.Save keeps the value unless the current level is one of the three it checks.
    /// </summary>
    public void SetStartTowerTop(int startTowerTop, int id)
    {
        gameDataSaves[id].savedata.startTowerTop = startTowerTop;
    }
}
