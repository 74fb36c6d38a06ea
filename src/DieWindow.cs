/*
 * Death window that pauses play while it is open. ShowWindow saves the current game state,
 * switches to Pause and shows how many of item 27 are left; HideWindow puts the saved state back.
 * The buttons either spend one item 27 and post UseNirvana, or pass the choice to the object named
 * SpawnPoints.
 */
using UnityEngine;

public class DieWindow : MonoBehaviour {

	private GameState tempGameState;
	
	public bool isWindowEnable  = false;	
	public UILabel itemLeft;
	
	void Awake () {		
		isWindowEnable = false;
	}
	
	void Start () {
	}
	
	void Update () {
	}
	
	public void ShowWindow() {
		GetComponent<PlayMakerFSM>().SendEvent("ShowMenu");
		isWindowEnable = true;
		
		itemLeft.text = ItemManager.Instance.GetItemInfo(27).count.ToString();
		
		// The state is saved before it is overwritten, so HideWindow only restores a real value if
		// ShowWindow ran first.
		tempGameState = GameMain.Instance.gameState;
		GameMain.Instance.gameState = GameState.Pause;
	}
	
	public void HideWindow() {
		GetComponent<PlayMakerFSM>().SendEvent("HideMenu");
		isWindowEnable = false;
		GameMain.Instance.gameState = tempGameState;
	}
	
	public void Continue() {
		SpawnPoints spawnPoints = GameObject.Find("SpawnPoints").GetComponent<SpawnPoints>() as SpawnPoints;
		spawnPoints.RespawnPlayer();
	}
	
	public void Nirvana() {
		// With none left nothing happens and the window stays open.
		if (ItemManager.Instance.GetItemInfo(27).count > 0) {
			ItemManager.Instance.itemData.AcquireItem(27, -1);
			EventManager.Instance.PostEvent(EventDefine.UseNirvana, this);
			HideWindow();
		}
	}
	
	public void RestartGame() {
		SpawnPoints spawnPoints = GameObject.Find("SpawnPoints").GetComponent<SpawnPoints>() as SpawnPoints;
		spawnPoints.Restart();
	}
	
	public void ExitGame() {
		SpawnPoints spawnPoints = GameObject.Find("SpawnPoints").GetComponent<SpawnPoints>() as SpawnPoints;
		SpawnPoints.ExitGame();
	}
}
