/*
 * Runs a revive countdown for one character, showing from minus the elapsed whole seconds on a
 * label. If both characters are dead, it opens a result window through its PlayMaker FSM, sets the
 * game state to GameEvent and removes itself. Levels 90117–90126 open TowerRankWindow, and other
 * levels open BossRushDieWindow. When the label reads "0", the chosen character gets full HP and
 * Normal status and is sent "Respawn". Its collider is re-enabled, a get-up effect is spawned and
 * its killing force is set to 1000 before the timer destroys itself.
 */
using UnityEngine;

public class PlayerDieCountDown : MonoBehaviour 
{
	public UILabel number;//显示倒数的UI

	public int from;//从多少开始倒数
	
	public CurPlayer player;//从哪位角色开始倒数
	
	public float startTime;//开始倒数时间

	public GameObject hunGetUp;
	public GameObject shangGetUp;
	
	// Use this for initialization
	void Start () 
	{
		startTime = Time.time;
        // The follower tracks the same character: Hun uses player1, and any other value uses
        // player2.
        if(player == CurPlayer.Hun)
       GetComponent<MoveWithPlayer>().player = ThisPlayer.player1;
       else
       GetComponent<MoveWithPlayer>().player = ThisPlayer.player2;
    }
	
	// Update is called once per frame
	void Update () 
	{
		
		if (DataManager.Instance.player.hunData.playerdata.status == PlayerStatus.Die&&DataManager.Instance.player.shangData.playerdata.status == PlayerStatus.Die)
		{
			if (LevelManager.Instance.curLevelID >= 90117 && LevelManager.Instance.curLevelID <= 90126)
			{
                //结算
                GameObject rankWindow = GameObject.Find("TowerRankWindow");
                rankWindow.GetComponent<PlayMakerFSM>().SendEvent("ShowWindow");
                GameMain.Instance.gameState = GameState.GameEvent;
            }
			else
			{
				GameObject rankWindow = GameObject.Find("BossRushDieWindow");
				rankWindow.GetComponent<PlayMakerFSM>().SendEvent("ShowWindow");
				GameMain.Instance.gameState = GameState.GameEvent;
			}
			Destroy(gameObject);
        }
		else
			number.text = (from - (int)(Time.time - startTime)).ToString();

        // The revive is keyed on the label text; with from = 5, it fires once 5 whole seconds have
        // passed.
        if(number.text=="0")
		{
			if(player == CurPlayer.Hun)
            {
                DataManager.Instance.player.hunData.playerdata.cur_hp = DataManager.Instance.player.GetMAXHP(CurPlayer.Hun);
                DataManager.Instance.player.hunData.playerdata.cur_killingforce = 0;
                DataManager.Instance.player.hunData.playerdata.status = PlayerStatus.Normal;
                DataManager.Instance.player.playerObject.GetComponent<PlatformerController>().behaviorLogic.SendEvent("Respawn");
                DataManager.Instance.player.playerObject.GetComponent<PlatformerController>().hunStatus.GetComponent<BoxCollider>().enabled = true;

                // The get-up effect is placed 0.1 lower on z than the timer.
                Instantiate(hunGetUp, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), transform.rotation);
				DataManager.Instance.player.hunData.playerdata.cur_killingforce = 1000;
			}

			
			else if(player == CurPlayer.Shang)
			{
                DataManager.Instance.player.shangData.playerdata.cur_hp = DataManager.Instance.player.GetMAXHP(CurPlayer.Shang);
                DataManager.Instance.player.shangData.playerdata.cur_killingforce = 0;
                DataManager.Instance.player.shangData.playerdata.status = PlayerStatus.Normal;
                DataManager.Instance.player.player2Object.GetComponent<PlatformerController>().behaviorLogic.SendEvent("Respawn");
                DataManager.Instance.player.player2Object.GetComponent<PlatformerController>().shangStatus.GetComponent<BoxCollider>().enabled = true;

                Instantiate(shangGetUp, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), transform.rotation);
				DataManager.Instance.player.shangData.playerdata.cur_killingforce = 1000;
			}

			Destroy(gameObject);
		}
	}
}
