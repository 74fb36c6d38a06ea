/*
 * Backs the fight death dialog. Reset puts both players back into play and hides the dialog, while
 * Exit restores the difficulty captured at Start, forces single mode and leaves the game.
 */
using UnityEngine;

public class FightDieWindow : MonoBehaviour {

    public GameDifficult difficult;
	// Use this for initialization
	void Start () {
        difficult = GameMain.Instance.gameDifficult;
	}
	
    public void OnButtonReset()
    {
        // The reset object is looked up by name, so it must exist in the scene under exactly
        // "ResetPlayer".
        GameObject.Find("ResetPlayer").GetComponent<PlayMakerFSM>().SendEvent("Reset");
        DataManager.Instance.ResetPlayer();

		// Both player objects get a Respawn event, so both must exist.
		DataManager.Instance.player.playerObject.GetComponent<PlatformerController>().behaviorLogic.SendEvent("Respawn");
		DataManager.Instance.player.player2Object.GetComponent<PlatformerController>().behaviorLogic.SendEvent("Respawn");

        this.GetComponent<PlayMakerFSM>().SendEvent("Hide");
    }

    public void OnButtonExit()
    {
        GameMain.Instance.gameDifficult = difficult;
        GameMain.Instance.gameMode = GameMode.Single;
        SpawnPoints.ExitGame();
    }

	// Update is called once per frame
	void Update () {
	
	}
}
