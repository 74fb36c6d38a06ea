/*
 * Adds killing force to this trinket's player once per timeSpan seconds. It only does so while the
 * game is in Play state and that player still has HP above zero.
 */
using UnityEngine;

public class AutoIncreaseKF : TrinketEffact
{
	private float curTime;

	public float timeSpan = 1f;

	public int amount = 5;

	public override void OnEnable()
	{
		if (isCreated)
		{
			// The item's first effective number replaces the default of 5, truncated to an int.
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
			DataManager.Instance.player.ChangeKillingforce(this.amount, player);
		}
	}
}
