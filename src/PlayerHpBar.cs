/*
 * Drives one player's HUD: a health bar with a back bar that closes 10% of its gap to the front
 * bar each frame, and a killing-force gauge with particle effects, a level label and a burst
 * effect. Update polls DataManager every frame for the player chosen by curPlayer. It redraws only
 * when current or max HP, or current killing force, differ from the cached copies. A killing-force
 * change runs UpdateKillingforce and then UpdateBurst. While the component is enabled, the
 * ChangePlayer event also refreshes the gauge.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerHpBar : MonoBehaviour {

	public CurPlayer curPlayer;
	
	[NonSerialized]
	public int hp = -1;
	[NonSerialized]
	public int cur_hp;
	
	//Limit Related
	[NonSerialized]
	public int killingforce = -1;
	[NonSerialized]
	public int cur_killingforce = -1;

	public UISlider LifeBar;
	public UISlider LifeBarBack;

	public UISlicedSprite hpBack;
	public UISlicedSprite hpFront;
	public UISlicedSprite hpBarBack;
	public UISlicedSprite hpBarFront;

	public UIFilledSprite killingSprite;
	
	public UISprite head;
	
	public GameObject kfBurn;
	public GameObject kfBurst;
	public GameObject kfAise;
	public GameObject kfAiseDown;
	
	public UILabel winNum;
	
	public UILocalize kfLevel;

	/// <summary>
	/// Number of whole thousands of killing force seen at the last UpdateBurst, used to detect a
	/// new crossing.
	/// </summary>
	private int burstTimes;

	void Start () {
		ChangeMaxHpBar();
		UpdateKillingforce();
		
	}

	void OnEnable() 
	{
		EventManager.Instance.RegisterEvent(EventDefine.ChangePlayer, new EventManager.EventHandler(ChangePlayer));
	}
	
	public void ChangePlayer(EventDefine eventName, System.Object sender, System.EventArgs arg)
	  {
			UpdateKillingforce();
	  }

	void OnDisable() 
	{
		EventManager.Instance.UnregisterEvent(EventDefine.ChangePlayer, new EventManager.EventHandler(ChangePlayer));
	}
	

	/// <summary>
	/// Outside Fight mode this widens the bar sprites and slider lengths by the equipment HP bonus.
	/// The bonus is added to the current scale, so each call grows the bar again; here only Start
	/// calls it.
	/// </summary>
	public void ChangeMaxHpBar(){
		int a = DataManager.Instance.player.GetEquipmentHP(curPlayer);

		if (GameMain.Instance.gameMode != GameMode.Fight) {
				hpBack.transform.localScale += new Vector3 (a, 0, 0);
				hpFront.transform.localScale += new Vector3 (a, 0, 0);
				hpBarBack.transform.localScale += new Vector3 (a, 0, 0);
				hpBarFront.transform.localScale += new Vector3 (a, 0, 0);
		
				LifeBar.fullSize.x += a;
				LifeBarBack.fullSize.x += a;
			}
	}
	
	void Update () {
		
		// The slider value is current over max HP, e.g. 30 of 120 HP gives 0.25.
		if (cur_hp != DataManager.Instance.player.GetCurHP(curPlayer) || hp != DataManager.Instance.player.GetMAXHP(curPlayer)) {
			hp = DataManager.Instance.player.GetMAXHP(curPlayer);
			cur_hp = DataManager.Instance.player.GetCurHP(curPlayer);
			LifeBar.sliderValue = (float)cur_hp/(float)hp;
		}
		
		// In Single mode only the active player's gauge is shown; in other modes every bar shows
		// its gauge.
		if (GameMain.Instance.gameMode == GameMode.Single) {
			if(DataManager.Instance.player.curPlayer != curPlayer) {
				GlobalSystemData.SetActiveRecursively(killingSprite.gameObject, false);
			}
			else {
				GlobalSystemData.SetActiveRecursively(killingSprite.gameObject, true);
			}
		}
		else {
			GlobalSystemData.SetActiveRecursively(killingSprite.gameObject, true);
		}
		
		// Order matters: UpdateKillingforce stores the new value that UpdateBurst then reads.
		if (cur_killingforce != DataManager.Instance.player.GetCurKillingforce(curPlayer)) {
			UpdateKillingforce();
			UpdateBurst();
		}
		
		
		// Update the Animation

		LifeBarBack.sliderValue = Mathf.Lerp(LifeBarBack.sliderValue, LifeBar.sliderValue, 0.1f);
		
		// Win counts are shown only in Fight mode, where there are the two sides Hun and the
		// other one.
		if (GameMain.Instance.gameMode == GameMode.Fight) {
			if (curPlayer == CurPlayer.Hun) {
				winNum.text = DataManager.Instance.player.hunWin.ToString();
			}
			else {
				winNum.text = DataManager.Instance.player.shangWin.ToString();
			}
		}
		
	}
	
	/// <summary>
	/// Reads current and max killing force, then sets the fill ratio, the label and the particle
	/// emission. The rising kfAise effect is off when the gauge is empty or full. Otherwise it sits
	/// at y = -0.45 + 0.9 × ratio, so it runs from -0.45 when empty to 0.45 when full.
	/// </summary>
	void UpdateKillingforce() {
		cur_killingforce = DataManager.Instance.player.GetCurKillingforce(curPlayer);
		killingforce = DataManager.Instance.player.GetKillingforce(curPlayer);
		
		UpdateKillingforceLabel(cur_killingforce);
		
		killingSprite.fillAmount = (float)cur_killingforce/(float)killingforce;
		
		if (cur_killingforce == 0 || cur_killingforce == killingforce) {
			foreach (ParticleSystem a in kfAise.GetComponentsInChildren<ParticleSystem>())
			{
				a.enableEmission = false;
			}	
		}
		else {
			if (GameMain.Instance.gameMode == GameMode.Single || GameMain.Instance.gameMode == GameMode.Double) {
				kfAise.transform.localPosition = new Vector3(0, -0.45f + 0.9f * ((float)cur_killingforce/(float)killingforce), -200);
			}
			else {
				if (curPlayer == CurPlayer.Hun) {
					kfAise.transform.localPosition = new Vector3(0, -0.45f + 0.9f * ((float)cur_killingforce/(float)killingforce), -200);
				}
				else {
					// Outside Single and Double mode, the non-Hun bar puts the effect at z 200
					// instead of -200.
					kfAise.transform.localPosition = new Vector3(0, -0.45f + 0.9f * ((float)cur_killingforce/(float)killingforce), 200);
				}

				
			}
			
			// Start speed peaks at 0.1 at 500 and falls off on both sides: 250 and 750 both give
			// 0.05, and 1000 gives 0.
			if (cur_killingforce >= 500) {
				kfAise.GetComponent<ParticleSystem>().startSpeed = 0.1f - 0.1f * ((float)(cur_killingforce - 500)/500);
			}
			else {
				kfAise.GetComponent<ParticleSystem>().startSpeed = 0.1f * ((float)cur_killingforce/500);
			}
				
			foreach (ParticleSystem a in kfAise.GetComponentsInChildren<ParticleSystem>())
			{
				a.enableEmission = true;
			}
			
			foreach (ParticleSystem a in kfBurn.GetComponentsInChildren<ParticleSystem>())
			{
				a.enableEmission = false;
			}
			foreach (ParticleSystem a in kfBurst.GetComponentsInChildren<ParticleSystem>())
			{
				a.enableEmission = false;
			}
		}
		
		// This last check decides kfBurn and overrides the disable just above: the burn effect
		// runs from 1000 up.
		if (cur_killingforce < 1000) {
			foreach (ParticleSystem a in kfBurn.GetComponentsInChildren<ParticleSystem>())
			{
				a.enableEmission = false;
			}
		}
		else if (cur_killingforce >= 1000) {
			foreach (ParticleSystem a in kfBurn.GetComponentsInChildren<ParticleSystem>())
			{
				a.enableEmission = true;
			}
		}
	}
	
	
	/// <summary>
	/// The label level is the hundreds digit of killing force, e.g. 347 gives UI_KF_Level3. Values
	/// of 1100 and up, or below 0, match no case and leave the previous key shown. In Single mode a
	/// bar that is not the active player shows UI_empty.
	/// </summary>
	void UpdateKillingforceLabel(int _curKf) {
		if (GameMain.Instance.gameMode == GameMode.Single) {
			if (DataManager.Instance.player.curPlayer == curPlayer) {
				switch(_curKf/100) {
				case 0:
					kfLevel.key = "UI_KF_Level0";
					kfLevel.Localize();
					break;
				case 1:
					kfLevel.key = "UI_KF_Level1";
					kfLevel.Localize();
					break;		
				case 2:
					kfLevel.key = "UI_KF_Level2";
					kfLevel.Localize();
					break;	
				case 3:
					kfLevel.key = "UI_KF_Level3";
					kfLevel.Localize();
					break;	
				case 4:
					kfLevel.key = "UI_KF_Level4";
					kfLevel.Localize();
					break;	
				case 5:
					kfLevel.key = "UI_KF_Level5";
					kfLevel.Localize();
					break;	
				case 6:
					kfLevel.key = "UI_KF_Level6";
					kfLevel.Localize();
					break;	
				case 7:
					kfLevel.key = "UI_KF_Level7";
					kfLevel.Localize();
					break;	
				case 8:
					kfLevel.key = "UI_KF_Level8";
					kfLevel.Localize();
					break;	
				case 9:
					kfLevel.key = "UI_KF_Level9";
					kfLevel.Localize();
					break;	
				case 10:
					kfLevel.key = "UI_KF_Level10";
					kfLevel.Localize();
					break;	
				}
			}
			else {
				kfLevel.key = "UI_empty";
				kfLevel.Localize();
			}
		}
		else {
			switch(_curKf/100) {
				case 0:
					kfLevel.key = "UI_KF_Level0";
					kfLevel.Localize();
					break;
				case 1:
					kfLevel.key = "UI_KF_Level1";
					kfLevel.Localize();
					break;		
				case 2:
					kfLevel.key = "UI_KF_Level2";
					kfLevel.Localize();
					break;	
				case 3:
					kfLevel.key = "UI_KF_Level3";
					kfLevel.Localize();
					break;	
				case 4:
					kfLevel.key = "UI_KF_Level4";
					kfLevel.Localize();
					break;	
				case 5:
					kfLevel.key = "UI_KF_Level5";
					kfLevel.Localize();
					break;	
				case 6:
					kfLevel.key = "UI_KF_Level6";
					kfLevel.Localize();
					break;	
				case 7:
					kfLevel.key = "UI_KF_Level7";
					kfLevel.Localize();
					break;	
				case 8:
					kfLevel.key = "UI_KF_Level8";
					kfLevel.Localize();
					break;	
				case 9:
					kfLevel.key = "UI_KF_Level9";
					kfLevel.Localize();
					break;	
				case 10:
					kfLevel.key = "UI_KF_Level10";
					kfLevel.Localize();
					break;	
				}
		}
	}
	
	/// <summary>
	/// Fires the burst effect and sound when the thousands count rises, e.g. going from 980 to 1020
	/// moves it from 0 to 1. The count is stored afterwards even when it falls, so a later climb
	/// past 1000 fires again.
	/// </summary>
	public void UpdateBurst() {
		if (burstTimes < cur_killingforce/1000) {
			foreach (ParticleSystem a in kfBurst.GetComponentsInChildren<ParticleSystem>())
				{
					a.Play();
					a.enableEmission = true;
				}
			kfBurst.GetComponent<AudioSource>().Play();
		}
		burstTimes = cur_killingforce/1000;
	}
}
