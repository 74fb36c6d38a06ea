/*
 * Drives the in-battle HUD. On start it picks the player's controller by level type and lays out
 * the player panels for the game mode. Each frame it pushes changed point, money and gold values
 * to their labels, shows or hides the whole window through its own PlayMaker FSM according to game
 * state, and fills the character-switch cooldown slider. Cached values start at -1 so a label and
 * its "Show" event fire only on change, and ChangePlayerUI can be called again when the mode or
 * current character changes.
 */
using UnityEngine;

public class BattleWindow : MonoBehaviour {
	
	public UISlider changeTime;
	public GameObject changeBright;
	
	public GameObject playerState;
	public GameObject playerState_single_hun;
	public GameObject playerState_single_shang;
	public GameObject playerState_double;
	public GameObject playerState_fight_hun;
	public GameObject playerState_fight_shang;
	public GameObject label_vs;
	public UIItem[] playerEqupmentSlot;
	
	public GameObject bossHP1;
	public GameObject bossHP2;
	public GameObject combo;
	public GameObject combogewei;
	public GameObject comboshiwei;
	public GameObject combobaiwei;
	
	public GameObject Money;
    public GameObject SoulPoint;
    public GameObject Gold;
	
	public GameObject HunPoint_UI;
	public GameObject ShangPoint_UI;
	
	public GameObject leftMenu;
	
	public PlayMakerFSM hurtFSM;
	
	/// <summary>
	/// PlayMaker FSM on this same object; its "Show" and "Hide" states control the whole HUD's
	/// visibility in Update.
	/// </summary>
	private PlayMakerFSM logicFSM;
	
	private PlayerController controller;
	
	/// <summary>
	/// Each cached field holds the last value written to a label. The -1 start makes the first
	/// Update refresh every label unless the player value is itself -1.
	/// </summary>
	[System.NonSerialized]
	public int point = -1;
	[System.NonSerialized]
	public int money = -1;
	[System.NonSerialized]
	public int gold = -1;
	[System.NonSerialized]
	public int comboNum = -1;
	
	public UILabel label_Kf;
	
	void Awake(){
		logicFSM = GetComponent<PlayMakerFSM>();
	}
	
	// Use this for initialization
	void Start () {
		// Normal levels use PlatformerController and all other level types ScrollingController.
		// Update reads changeStartTime and changeCD from whichever one is chosen here.
		if(LevelManager.Instance.levelData.GetCurLevel().levelType == LevelType.Normal)
			controller = DataManager.Instance.player.playerObject.GetComponent<PlatformerController>();
		else
			controller = DataManager.Instance.player.playerObject.GetComponent<ScrollingController>();
		
		ChangePlayerUI();
	}
	
	public void ChangePlayerUI(){
		// For each of the three modes the branch sets every player panel explicitly, so a repeat
		// call from any earlier layout leaves only that mode's panels on.
		if(GameMain.Instance.gameMode == GameMode.Single)
		{
			GlobalSystemData.SetActiveRecursively(playerState_double,false);
			GlobalSystemData.SetActiveRecursively(playerState_fight_hun,false);
			GlobalSystemData.SetActiveRecursively(playerState_fight_shang,false);
			label_vs.SetActive(false);
			
			// If the upcoming level (nextSceneID, not the current one) lets both characters act,
			// the shared panel is used and its animation and slot types follow the current
			// character. Otherwise only that character's single panel is shown.
			if(LevelManager.Instance.levelData.GetLevel(GameMain.Instance.nextSceneID).actPlayer == ActPlayer.Both)
			{
				GlobalSystemData.SetActiveRecursively(playerState,true);
				GlobalSystemData.SetActiveRecursively(playerState_single_hun,false);
				GlobalSystemData.SetActiveRecursively(playerState_single_shang,false);
				if(DataManager.Instance.player.curPlayer == CurPlayer.Hun)
				{
					playerState.GetComponent<Animation>().Play("HpChange_Hun");
					foreach(UIItem uiItem in playerEqupmentSlot)
					{
						// The slot type is set before SetButtonInfo so each slot redraws for the
						// new button type.
						uiItem.buttonType = UIItem.ItemButtonType.InBattleIconHun;
						uiItem.SetButtonInfo();
					}
				}
				else
				{
					playerState.GetComponent<Animation>().Play("HpChange_Shang");
					foreach(UIItem uiItem in playerEqupmentSlot)
					{
						uiItem.buttonType = UIItem.ItemButtonType.InBattleIconShang;
						uiItem.SetButtonInfo();
					}
				}
			}
			else
			{
				GlobalSystemData.SetActiveRecursively(playerState,false);
				if(DataManager.Instance.player.curPlayer == CurPlayer.Hun)
				{
					GlobalSystemData.SetActiveRecursively(playerState_single_hun,true);
					GlobalSystemData.SetActiveRecursively(playerState_single_shang,false);
				}
				else
				{
					GlobalSystemData.SetActiveRecursively(playerState_single_hun,false);
					GlobalSystemData.SetActiveRecursively(playerState_single_shang,true);
				}
			}
		}
		else if(GameMain.Instance.gameMode == GameMode.Double)
		{
			GlobalSystemData.SetActiveRecursively(playerState,false);
			GlobalSystemData.SetActiveRecursively(playerState_single_hun,false);
			GlobalSystemData.SetActiveRecursively(playerState_single_shang,false);
			GlobalSystemData.SetActiveRecursively(playerState_double,true);
			GlobalSystemData.SetActiveRecursively(playerState_fight_hun,false);
			GlobalSystemData.SetActiveRecursively(playerState_fight_shang,false);
			label_vs.SetActive(false);
		}
		else if(GameMain.Instance.gameMode == GameMode.Fight)
		{
			GlobalSystemData.SetActiveRecursively(playerState,false);
			GlobalSystemData.SetActiveRecursively(playerState_single_hun,false);
			GlobalSystemData.SetActiveRecursively(playerState_single_shang,false);
			GlobalSystemData.SetActiveRecursively(playerState_double,false);
			GlobalSystemData.SetActiveRecursively(playerState_fight_hun,true);
			GlobalSystemData.SetActiveRecursively(playerState_fight_shang,true);
			label_vs.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Soul points are tracked only in Single mode; other modes refresh money and gold alone.
		if(GameMain.Instance.gameMode == GameMode.Single)
		{
			if(point != DataManager.Instance.player.GetPoint())
			{
				point = DataManager.Instance.player.GetPoint();
				SoulPoint.GetComponent<UILabel>().text = point.ToString();
				// The label's own FSM gets "Show" on each change, and the current character's
				// point widget plays its animation.
				SoulPoint.GetComponent<PlayMakerFSM>().SendEvent("Show");
				
				if(DataManager.Instance.player.curPlayer == CurPlayer.Hun)
				{
					HunPoint_UI.GetComponent<Animation>().Play("HunPoint_UI");
				}
				else
				{
					ShangPoint_UI.GetComponent<Animation>().Play("ShangPoint_UI");
				}
			}
			
			if(money != DataManager.Instance.player.GetMoney())
			{
				money = DataManager.Instance.player.GetMoney();
				Money.GetComponent<UILabel>().text = money.ToString();
				Money.GetComponent<PlayMakerFSM>().SendEvent("Show");
			}
			
			if(gold != DataManager.Instance.player.GetGold())
			{
				gold = DataManager.Instance.player.GetGold();
	            Gold.GetComponent<UILabel>().text = gold.ToString();
				Gold.GetComponent<PlayMakerFSM>().SendEvent("Show");
			}
			
		}
		else
		{
			if(money != DataManager.Instance.player.GetMoney())
			{
				money = DataManager.Instance.player.GetMoney();
				Money.GetComponent<UILabel>().text = money.ToString();
				Money.GetComponent<PlayMakerFSM>().SendEvent("Show");
			}
			
			if(gold != DataManager.Instance.player.GetGold())
			{
				gold = DataManager.Instance.player.GetGold();
	            Gold.GetComponent<UILabel>().text = gold.ToString();
				Gold.GetComponent<PlayMakerFSM>().SendEvent("Show");
			}
		}
		
		// Play, QTE and PlayNoAttack keep the HUD shown and any other state hides it. Checking
		// ActiveStateName first sends each event once per transition instead of every frame.
		if(GameMain.Instance.gameState != GameState.Play && GameMain.Instance.gameState != GameState.QTE 
			&& GameMain.Instance.gameState != GameState.PlayNoAttack)
		{
			if(logicFSM.ActiveStateName != "Hide")
			{
				logicFSM.SendEvent("Hide");
				// Boss bars are hidden along with the HUD, but only bars active in the hierarchy
				// get the event.
				if(bossHP1.activeInHierarchy)
					bossHP1.GetComponent<PlayMakerFSM>().SendEvent("Hide");
				if(bossHP2.activeInHierarchy)
					bossHP2.GetComponent<PlayMakerFSM>().SendEvent("Hide");
			}
		}
		else
		{
			if(logicFSM.ActiveStateName != "Show")
				logicFSM.SendEvent("Show");
		}
		
		// The switch-cooldown slider applies only in Single mode on levels where both characters
		// act; elsewhere the ready highlight stays off.
		if(LevelManager.Instance.levelData.GetLevel(GameMain.Instance.nextSceneID).actPlayer == ActPlayer.Both 
			&& GameMain.Instance.gameMode == GameMode.Single)
		{
			// A changeStartTime of 0 counts as never switched, so the switch is ready at once.
			// 0.52 is both the ready value and the top of the fill range.
			if(Time.time - controller.changeStartTime > controller.changeCD 
				|| controller.changeStartTime == 0)
			{
				changeTime.sliderValue = 0.52F; 
				GlobalSystemData.SetActive(changeBright,true);
			}
			else
			{
				GlobalSystemData.SetActive(changeBright,false);
				// The fill grows linearly toward 0.52: with changeCD 10 and 4 seconds since the
				// switch, the value is 4 / 10 * 0.52 = 0.208.
				changeTime.sliderValue = 
					(Time.time - controller.changeStartTime)/ controller.changeCD * 0.52F;
			}	
		}
		else
		{
			GlobalSystemData.SetActive(changeBright,false);
		}
	}
	
	public void ShowKf()
	{
		// Plays the KFfadeout clip on label_Kf through its legacy animation component, and logs
		// each call.
		Debug.Log("ShowKf");
		label_Kf.animation.Play("KFfadeout");
	}
}
