/*
 * Shows up to two boss health bars. ShowTargetHP and ShowTargetHPEX bind a target to the first
 * free bar, or refresh the bar it already holds, recording its Enemy, head sprite and name. Update
 * then redraws each bound bar every frame from Enemy.curHp, split into 500-HP layers coloured from
 * HPColor. HideAllHP frees both bars and drops the targets; Awake calls it only after caching the
 * two bar FSMs it uses.
 */
using UnityEngine;

public class BossHP : MonoBehaviour {
	/// <summary>
	/// One colour per 500-HP layer, lowest layer first; the last colour is reused for any HP beyond
	/// the array.
	/// </summary>
	public Color[] HPColor = new Color[12];
	
	public GameObject boss1GameObject;
	public GameObject boss1HP;
	public UISprite headSprite1;
    public UISlider HpBar1;
	public UISlider HpBarBack1;
	public UISlicedSprite HpBarNextHp1;
	public UILabel bossName1;
	
	public GameObject boss2GameObject;
	public GameObject boss2HP;
	public UISprite headSprite2;
	public UISlider HpBar2;
	public UISlider HpBarBack2;
	public UISlicedSprite HpBarNextHp2;
	public UILabel bossName2;
	
	/// <summary>
	/// Slot flags are set on binding and cleared only by HideAllHP; while both are set, new targets
	/// are ignored.
	/// </summary>
	private bool bar1used = false;
	private bool bar2used = false;

	private PlayMakerFSM boss1Fsm;
	private PlayMakerFSM boss2Fsm;

	private Enemy boss1Enemy;
	private Enemy boss2Enemy;

	void Awake()
	{
		boss1Fsm = boss1HP.GetComponent<PlayMakerFSM>();
		boss2Fsm = boss2HP.GetComponent<PlayMakerFSM>();
		
		HideAllHP();
	}
	
	void Update()
	{
		if(GameMain.Instance.gameState == GameState.Play || GameMain.Instance.gameState == GameState.QTE)
		{
			// During Play or QTE a bar is re-shown only when its FSM is in neither "Show" nor
			// "Hide", so a bar that was hidden stays hidden.
			if(boss1GameObject != null && 
				boss1Fsm.ActiveStateName != "Show"
					&&boss1Fsm.ActiveStateName != "Hide")
				boss1Fsm.SendEvent("Show");
			if(boss2GameObject != null && 
				boss2Fsm.ActiveStateName != "Show"
					&&boss2Fsm.ActiveStateName != "Hide")
				boss2Fsm.SendEvent("Show");

		}

		//BossHPBAR1
		if(boss1GameObject != null)
		{
			//BOSS1
			int curHp = boss1Enemy.curHp;
			
			// Negative HP is drawn as 0. Unity's null check on boss1GameObject also stops drawing
			// once the target is destroyed.
			if(boss1Enemy.curHp < 0)
				curHp = 0;
			
			// The fill shows HP within the current 500 layer: 1234 HP gives 234 / 500 = 0.468.
			HpBar1.sliderValue = (curHp % 500) * 1F / 500;
			
			// The back bar closes 10% of its gap each frame, so it trails the front bar after
			// damage.
			HpBarBack1.sliderValue = Mathf.Lerp(HpBarBack1.sliderValue, HpBar1.sliderValue, 0.1f);

			// The layer index curHp / 500 picks the front colour, capped at the last entry: 1234
			// HP uses HPColor[2], and 7000 HP with 12 colours uses HPColor[11].
			if(curHp/500 >= HPColor.Length)
				HpBar1.foreground.gameObject.GetComponent<UISlicedSprite>().color = HPColor[HPColor.Length - 1];
			else
				HpBar1.foreground.gameObject.GetComponent<UISlicedSprite>().color = 
					HPColor[curHp/500];
			
			// The bar beneath takes the next lower layer's colour (HPColor[1] at 1234 HP), or
			// index Length - 2 once the layer exceeds the array. In the bottom layer it is fully
			// transparent.
			if(curHp/500 >= 1)
			{
				if(curHp/500 > HPColor.Length)
					HpBarNextHp1.color = HPColor[HPColor.Length - 2];
				else
					HpBarNextHp1.color = HPColor[curHp/500 - 1];
			}
			else
			{
				HpBarNextHp1.color = new Color(0,0,0,0);
			}
		}
		
		if(boss2GameObject != null)
		{
			//BOSS2
			int curHp = boss2Enemy.curHp;
			
			if(boss2Enemy.curHp < 0)
				curHp = 0;
			
			// Same layering as bar 1, read from boss2Enemy.
			HpBar2.sliderValue = (curHp % 500) * 1F / 500;
			
			HpBarBack2.sliderValue = Mathf.Lerp(HpBarBack2.sliderValue, HpBar2.sliderValue, 0.1f);

			if(curHp/500 >= HPColor.Length)
				HpBar2.foreground.gameObject.GetComponent<UISlicedSprite>().color = HPColor[HPColor.Length - 1];
			else
				HpBar2.foreground.gameObject.GetComponent<UISlicedSprite>().color = 
					HPColor[curHp/500];
			
			if(curHp/500 >= 1)
			{
				if(curHp/500 > HPColor.Length)
					HpBarNextHp2.color = HPColor[HPColor.Length - 2];
				else
					HpBarNextHp2.color = HPColor[curHp/500 - 1];
			}
			else
			{
				HpBarNextHp2.color = new Color(0,0,0,0);
			}
		}
	}

	public void ShowTargetHP(GameObject target)
	{
		// A target already on a bar is left alone. Otherwise bar 1 is tried before bar 2, and when
		// both are taken nothing happens.
		if(target == boss1GameObject 
			|| target == boss2GameObject)
			return;
		if(bar1used == false)
		{
			ShowTargetHP(target,1);
		}
		else if(bar2used == false)
		{
			ShowTargetHP(target,2);
		}
	}

	public void HideAllHP()
	{
		bar1used = false;
		bar2used = false;
		boss1Fsm.SendEvent("Hide");
		boss2Fsm.SendEvent("Hide");

		boss1GameObject = null;
		boss2GameObject = null;
	}
	
	public void ShowTargetHPEX(GameObject target, string head)
	{
		// Unlike ShowTargetHP, a target already bound is rebound to its own bar, so its head
		// sprite can be changed.
		if(target == boss1GameObject)
		{
			ShowTargetHPEX(target,1,head);
			return;
		}
		else if(target == boss2GameObject)
		{
			ShowTargetHPEX(target,2,head);
			return;
		}
		if(bar1used == false)
		{
			ShowTargetHPEX(target,1,head);
		}
		else if(bar2used == false)
		{
			ShowTargetHPEX(target,2,head);
		}
	}

	public void ShowTargetHPEX(GameObject target, int index, string head)
	{

		// Any BattleInfo on the target is notified before the bar is bound.
		if (target.GetComponent<BattleInfo>())
			target.GetComponent<BattleInfo>().ShowBossHp();

		if(index == 1)
		{
			showBossHp1(head, target);
			bar1used = true;
		}
		else
		{
			showBossHp2(head, target);
			bar2used = true;
		}
	}
	
	
	public void ShowTargetHP(GameObject target, int index)
	{
		
		if (target.GetComponent<BattleInfo>())
			target.GetComponent<BattleInfo>().ShowBossHp();
		
		if(index == 1)
		{
			// Here the head sprite name is the target's enemyID.
			showBossHp1(target.GetComponent<Enemy>().enemyID.ToString(),target);
			bar1used = true;
		}
		else
		{
			showBossHp2(target.GetComponent<Enemy>().enemyID.ToString(),target);
			bar2used = true;
		}
	}

	private void showBossHp1(string sprite, GameObject target)
	{
		headSprite1.spriteName = sprite;
		boss1GameObject = target;
		boss1Enemy = boss1GameObject.GetComponent<Enemy>();

		// The display name comes from enemyData by reference lookup. -1 means not found, and the
		// label then keeps its previous text.
		int ind = EyeDataManager.Instance.enemyData.GetEnemyIDByRef(boss1Enemy.enemyID);
		if(ind != -1)
		{
			bossName1.text = EyeDataManager.Instance.enemyData.GetName(ind);
		}
		else
		{
			Debug.Log("cannot find enemy ind EnemyData of ref: " + boss1Enemy.enemyID);
		}
	}

	private void showBossHp2(string sprite, GameObject target)
	{
		headSprite2.spriteName = sprite;
		boss2GameObject = target;
		boss2Enemy = boss2GameObject.GetComponent<Enemy>();

		int ind = EyeDataManager.Instance.enemyData.GetEnemyIDByRef(boss2Enemy.enemyID);
		if(ind != -1)
		{
			bossName2.text = EyeDataManager.Instance.enemyData.GetName(ind);
		}
		else
		{
			Debug.Log("cannot find enemy ind EnemyData of ref: " + boss2Enemy.enemyID);
		}
	}
}
