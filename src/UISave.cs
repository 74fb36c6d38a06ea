/*
 * Shows one save slot and forwards load, save and new-game requests for it to
 * SaveDataManager.Instance. SetButtonInfo fills the labels from the stored save or greys the slot
 * out when none exists; Start calls it first, and Save and New call it again after writing. Slot 0
 * is the auto-save: it shows the auto sprite instead of a number and refuses Save and New.
 */
using UnityEngine;
using System;

public class UISave : MonoBehaviour
{
    public int saveId;
    public UIFont comboNumberRed;
    public UIFont comboNumberGray;
    public UILabel label_diff;
    public UILabel label_completion;
    public UILabel label_time;
    public UILabel name;
    public UILabel timeData;
    public UILabel time;
    public UILabel diff;
    public UILabel completion;
    public UISprite level_name_pic;
    public UISprite level_pic;
    public UISprite back_Ring;
    public UISprite auto;
    public UISprite back;

    void Awake()
    {
    }

    public void SetButtonInfo()
    {
        name.text = saveId.ToString();

        if (saveId == 0)
        {
            auto.enabled = true;
            name.enabled = false;
        }
        else
        {
            auto.enabled = false;
            name.enabled = true;
        }


        // With a save, every detail label is shown and the ring and number switch to red; without
        // one they are hidden and the slot uses grey.
        if (SaveDataManager.Instance.HasSave(saveId))
        {
            label_diff.enabled = true;
            label_completion.enabled = true;
            label_time.enabled = true;

            timeData.enabled = true;
            time.enabled = true;
            completion.enabled = true;
            level_pic.enabled = true;
            level_name_pic.enabled = true;
            back_Ring.spriteName = "ring_red";
            name.font = comboNumberRed;

            level_name_pic.spriteName = GlobalSystemData.GetPicTextByLevelID(SaveDataManager.Instance.GetLevelID(saveId));
            level_name_pic.MakePixelPerfect();

            // The timestamp is stored as a DateTime binary value and shown as year/month/day
            // hour:minute.
            timeData.text = DateTime.FromBinary(SaveDataManager.Instance.GetSaveTimeStamp(saveId)).ToString("yyyy/MM/dd HH:mm");

            diff.enabled = true;
            diff.GetComponent<UILocalize>().key = GlobalSystemData.GetKeyByDifficulty(SaveDataManager.Instance.GetSaveDifficulty(saveId));
            diff.GetComponent<UILocalize>().Localize();


            level_pic.spriteName = GlobalSystemData.GetPicByLevelID(SaveDataManager.Instance.GetLevelID(saveId));
            // A level picture of "00" or an empty name falls back to "01".
            if (level_pic.spriteName == "00" || string.IsNullOrEmpty(level_pic.spriteName))
            {
                level_pic.spriteName = "01";
            }
            level_pic.MakePixelPerfect();

            float acquiredTime = SaveDataManager.Instance.GetPlayTime(saveId);
            // Play time in seconds becomes HH:MM:SS from whole hours, then minutes of the
            // remainder, then seconds; e.g. 3725 gives 01:02:05, and more than 99 hours prints
            // extra hour digits.
            time.text = string.Format("{0:00}", (int)(acquiredTime / 3600));
            time.text += ":";
            acquiredTime = acquiredTime%3600;
            time.text += string.Format("{0:00}", (int)(acquiredTime / 60));
            time.text += ":";
            acquiredTime = acquiredTime % 60;
            time.text += string.Format("{0:00}", (int)(acquiredTime));

            int mScore = SaveDataManager.Instance.GetAcquiredScore(saveId);
            int mTotalScore = SaveDataManager.Instance.GetTotalScore(saveId);
            // Completion is acquired over total score as a percentage with two decimals, e.g. 45
            // of 60 gives "75.00%".
            completion.text = ((float)mScore / (float)mTotalScore * 100).ToString("0.00") + "%";
        }
        else
        {
            label_diff.enabled = false;
            label_completion.enabled = false;
            label_time.enabled = false;

            timeData.enabled = false;
            time.enabled = false;
            completion.enabled = false;
            diff.enabled = false;
            level_pic.enabled = false;
            level_name_pic.enabled = false;
            back_Ring.spriteName = "ring_grey_big";
            name.font = comboNumberGray;
        }
    }

    void OnEnable()
    {
        // Each enable starts unhovered, with the ring still and the background dimmed to 0.7.
        back_Ring.GetComponent<AutoRotation>().enabled = false;
        back.alpha = 0.7f;
    }

    void OnHover(bool isOver)
    {
        UpdateBackGround(isOver);
    }

    public void UpdateBackGround(bool isOver)
    {
        if (isOver)
        {
            back_Ring.GetComponent<AutoRotation>().enabled = true;
            back.alpha = 1;
        }
        else
        {
            back_Ring.GetComponent<AutoRotation>().enabled = false;
            // Resets the ring angle so it stops upright.
            back_Ring.gameObject.transform.localEulerAngles = Vector3.zero;
            back.alpha = 0.7f;
        }
    }
    // Use this for initialization
    void Start()
    {
        SetButtonInfo();
    }

    public bool Load()
    {
        // The result comes straight from SaveDataManager for this slot.
        return SaveDataManager.Instance.Load(saveId);
    }

    public bool Save()
    {
        // The auto-save slot cannot be written from this button; the call logs and returns false
        // without touching the display.
        if (saveId == 0)
        {
            Debug.Log("Cannot save to Auto-Save");
            return false;
        }

        SaveDataManager.Instance.Save(saveId);
        SetButtonInfo();

        return true;
    }

    public bool New()
    {
        if (saveId == 0)
        {
            Debug.Log("Cannot New to Auto-Save");
            return false;
        }

        SaveDataManager.Instance.New(saveId);
        SetButtonInfo();

        return true;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
