/*
 * Restores HP to this trinket's player once per timeSpan seconds. It only does so while the game
 * is in Play state and that player still has HP above zero.
 */
using UnityEngine;

public class AutoIncreaseHp : TrinketEffact
{
	private float curTime;

	public float timeSpan = 1f;

	public int amount = 1;

	public override void OnEnable()
	{
		if(isCreated)
		{
			// The item's first effective number replaces the default amount, truncated to an int.
			amount = (int)ItemManager.Instance.itemData.EffectiveNumberOne(itemID);
		}
	}

	private void Update()
	{
		if (GameMain.Instance.gameState != GameState.Play) return;
		this.curTime += Time.deltaTime;
		if (this.curTime > this.timeSpan && DataManager.Instance.player.GetCurHP(player) > 0)
		{
			// The timer is reset to zero rather than reduced by timeSpan, so time past the
			// interval is dropped.
			this.curTime = 0f;
			DataManager.Instance.player.ChangeHp(this.amount, player);
		}
	}
}
