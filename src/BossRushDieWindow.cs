/*
 * Exit handler for the boss-rush death screen: it restores the saved difficulty, returns to Single
 * mode and leaves the game.
 */
using UnityEngine;

public class BossRushDieWindow : MonoBehaviour {
	
	void Start () {
	
	}

	public void OnButtonExit()
	{
		GameMain.Instance.gameDifficult = GameMain.Instance.specialGameDifficult;

		GameMain.Instance.gameMode = GameMode.Single;
		
		SpawnPoints.ExitGame();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
