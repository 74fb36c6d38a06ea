/*
 * Turns text typed into a UI input field into debug commands. Update selects the field when Return
 * is released, unless that release belongs to a submit just handled. OnSubmit trims the text and
 * splits it on '-'. If there are at least two parts, ProcessCommand matches the first against
 * fixed command words. It converts the remaining parts to integers and changes player, item,
 * skill, achievement, book or enemy data through singleton managers. Non-empty text is then echoed
 * to the text list and the field is cleared.
 */
using UnityEngine;


public class ConsoleInput : MonoBehaviour {

    public UITextList textList;
    public bool fillWithDummyData = false;

    UIInput mInput;
    /// <summary>
    /// Set by OnSubmit so the Return release that ended a submit does not reselect the field at
    /// once; cleared on the next Return release.
    /// </summary>
    bool mIgnoreNextEnter = false;

    void Start () 
    {
        mInput = GetComponent<UIInput>();
    }

    void Update () 
    {
        if (Input.GetKeyUp(KeyCode.Return))
        {
            if (!mIgnoreNextEnter && !mInput.selected) 
                mInput.selected = true;
            mIgnoreNextEnter = false;
        }
    }

    void OnSubmit() 
    {
        // Without a text list nothing is parsed or cleared, but the next Return release is still
        // ignored.
        if (textList != null)
        {
            string text = mInput.text.Trim();

            if (!string.IsNullOrEmpty(text)) 
            {
                // Example: "getitem-5-3" gives {"getitem","5","3"}; a word with no dash gives one
                // part and is only echoed.
                string[] combinedCommand = text.Split('-');
                if (combinedCommand.Length >= 2)
                {
                    ProcessCommand(combinedCommand);
                }
                textList.Add(text);
                mInput.text = string.Empty;
                mInput.selected = false;
            }
        }
        mIgnoreNextEnter = true;
    }

    /// <summary>
    /// Equals is case-sensitive, and an unknown first word does nothing. Convert.ToInt32 throws
    /// FormatException on non-numeric parts. OnSubmit only guarantees two parts, so getitem,
    /// equipitem, setitem and setskill rely on the user typing their extra arguments.
    /// </summary>
    private void ProcessCommand(string[] command)
    {
        if(command[0].Equals("nextlevel"))
        {
            // Prefers the player object held in DataManager and falls back to GameMain's player
            // when it is null.
            GameObject player = DataManager.Instance.player.playerObject;
            if(player == null)
                player = GameMain.Instance.player;

            // Spawn point and facing direction are stored before the target scene is set.
            // UpdateLoadLevelInfo then runs, and the "ChangeScene" event on the main camera's FSM
            // starts the load. Example: "nextlevel-3" sets nextSceneID to 3.
            player.GetComponent<PlatformerController>().spawnPointID = 0;
            DataManager.Instance.player.direction = player.GetComponent<PlatformerController>().movement.direction;
            DataManager.Instance.player.spawnpointid = 0;
            GameMain.Instance.nextSceneID = System.Convert.ToInt32(command[1]);
            GameMain.Instance.UpdateLoadLevelInfo();
            Camera.mainCamera.GetComponent<PlayMakerFSM>().SendEvent("ChangeScene");
        }
        else if(command[0].Equals("unlockitem"))
        {
            int itemID = System.Convert.ToInt32(command[1]);
            ItemManager.Instance.itemData.AcquireItem(itemID);
        }
        else if (command[0].Equals("upgradeitem"))
        {
            int itemID = System.Convert.ToInt32(command[1]);
            ItemManager.Instance.itemData.UpgradeItem(itemID);
        }
        else if (command[0].Equals("getitem"))
        {
            int itemID = System.Convert.ToInt32(command[1]);
            int amount = System.Convert.ToInt32(command[2]);
            ItemManager.Instance.itemData.AcquireItem(itemID, amount);
        }
        else if (command[0].Equals("equipitem"))
        {
            int itemID = System.Convert.ToInt32(command[1]);
            int posID = System.Convert.ToInt32(command[2]);
            int curPlayer = System.Convert.ToInt32(command[3]);

            // 0 selects Hun and any other number selects Shang.
            CurPlayer cur = curPlayer == 0 ? CurPlayer.Hun : CurPlayer.Shang;


            // The item currently in slot posID is taken off before the new one is put on. Example:
            // "equipitem-12-2-1" swaps the slot-2 item for item 12 on Shang.
            int takeOff = DataManager.Instance.player.GetEquipment()[posID];
            ItemManager.Instance.itemData.TakeOf(takeOff,posID,cur);
            ItemManager.Instance.itemData.PutOn(itemID,posID,cur);
        }
        else if (command[0].Equals("unlockskill"))
        {
            int skillID = System.Convert.ToInt32(command[1]);
            SkillManager.Instance.skillData.LearnSkill(skillID);
        }
        else if (command[0].Equals("unlockachiv"))
        {
            int achivID = System.Convert.ToInt32(command[1]);
            AchievementManager.Instance.achievementData.GetAchievement(achivID);
        }
        else if (command[0].Equals("unlockbook"))
        {
            int bookID = System.Convert.ToInt32(command[1]);
            EyeDataManager.Instance.bookData.AcquireBook(bookID);
        }
        else if (command[0].Equals("unlockenemy"))
        {
            int enemyID = System.Convert.ToInt32(command[1]);
            EyeDataManager.Instance.enemyData.UnlockEnemy(enemyID);
        }
        else if (command[0].Equals("addgold"))
        {
            int gold = System.Convert.ToInt32(command[1]);
            DataManager.Instance.player.AddGold(gold);
        }
        else if (command[0].Equals("setitem"))
        {
            int itemID = System.Convert.ToInt32(command[1]);
            int isLockedInt = System.Convert.ToInt32(command[2]);
            // Here 0 means locked and any other number means unlocked. Example: "setitem-4-1-2"
            // unlocks item 4 at level 2.
            bool isLocked = isLockedInt == 0 ? true : false;
            int level = System.Convert.ToInt32(command[3]);

            // itemID is used directly as the key into the item collection.
            Item item = ItemManager.Instance.itemData.item[itemID];
            item.isLocked = isLocked;
            item.itemLevel = level;
        }

        else if (command[0].Equals("setskill"))
        {
            int skillID = System.Convert.ToInt32(command[1]);
            int enableInt = System.Convert.ToInt32(command[2]);
            // The opposite mapping from setitem: 0 disables and any other number enables.
            bool enable = enableInt == 0 ? false : true;
            int level = System.Convert.ToInt32(command[3]);

            Skill skill = SkillManager.Instance.skillData.skill[skillID];
            skill.enable = enable;
            skill.skillLevel = level;
        }
        else if (command[0].Equals("setachiv"))
        {
            int achivID = System.Convert.ToInt32(command[1]);
            int enableInt = System.Convert.ToInt32(command[2]);
            bool enable = enableInt == 0 ? false : true;
            

            Achievement achiv = AchievementManager.Instance.achievementData.GetAchievementInfo(achivID);
            achiv.enable = enable;
        }
        else if (command[0].Equals("setbook"))
        {
            int bookID = System.Convert.ToInt32(command[1]);
            int enableInt = System.Convert.ToInt32(command[2]);
            bool enable = enableInt == 0 ? false : true;
            // bookID indexes the books collection directly.
            Book book = EyeDataManager.Instance.bookData.books[bookID];
            book.isEnable = enable;
        }

        
    
    }
}
