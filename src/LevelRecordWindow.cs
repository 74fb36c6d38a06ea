/*
 * Fills a level's record panel with a score and a rank sprite for each of four difficulties, then
 * opens it through its state machine.
 */
using UnityEngine;

public class LevelRecordWindow : MonoBehaviour {
    public UILabel easyScore;
    public UILabel normalScore;
    public UILabel hardScore;
    public UILabel extremeScore;
    public UISprite easyPic;
    public UISprite normalPic;
    public UISprite hardPic;
    public UISprite extremePic;
    public PlayMakerFSM fsm;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void ShowLevelRecord(int levelID)
    {
        // Scores use literal indices 0 to 3, while each rank comes from ShowRankPic's cast of the
        // difficulty enum, so these slots must line up.
        easyScore.text = LevelManager.Instance.levelData.GetLevel(levelID).levelGrade[0].scores.ToString();
        ShowRankPic(levelID, easyPic, GameDifficult.Level1);
        normalScore.text = LevelManager.Instance.levelData.GetLevel(levelID).levelGrade[1].scores.ToString();
        ShowRankPic(levelID,normalPic,GameDifficult.Level2);
        hardScore.text = LevelManager.Instance.levelData.GetLevel(levelID).levelGrade[2].scores.ToString();
        ShowRankPic(levelID, hardPic, GameDifficult.Level3);
        extremeScore.text = LevelManager.Instance.levelData.GetLevel(levelID).levelGrade[3].scores.ToString();
        ShowRankPic(levelID, extremePic, GameDifficult.Level4);
        fsm.SendEvent("ShowMenu");
    }

    /// <summary>
    /// Maps ranks S through D to their sprites; any other rank shows rankE.
    /// </summary>
    private void ShowRankPic(int levelID,UISprite pic,GameDifficult diff)
    {
        if (LevelManager.Instance.levelData.GetLevel(levelID).levelGrade[(int)diff].rank == LevelRank.S)
        {
            pic.spriteName = "rankS";
        }
        else if (LevelManager.Instance.levelData.GetLevel(levelID).levelGrade[(int)diff].rank == LevelRank.A)
        {
            pic.spriteName = "rankA";
        }
        else if (LevelManager.Instance.levelData.GetLevel(levelID).levelGrade[(int)diff].rank == LevelRank.B)
        {
            pic.spriteName = "rankB";
        }
        else if (LevelManager.Instance.levelData.GetLevel(levelID).levelGrade[(int)diff].rank == LevelRank.C)
        {
            pic.spriteName = "rankC";
        }
        else if (LevelManager.Instance.levelData.GetLevel(levelID).levelGrade[(int)diff].rank == LevelRank.D)
        {
            pic.spriteName = "rankD";
        }
        else
        {
            pic.spriteName = "rankE";
        }
    }

    public void HideLevelRecord()
    {
        fsm.SendEvent("HideMenu");
    }
}
