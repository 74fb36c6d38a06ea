/*
 * Enemy-only buff that restores hpPerSecond HP every timeSpan seconds until duration seconds of
 * real time pass. Player targets gain nothing.
 */
using UnityEngine;

public class Heal : Buff
{
	private float startTime;

	private float lastTime = 1f;

	public float timeSpan = 1f;

	public float duration = 3f;

	public int hpPerSecond = 20;

	private void Awake()
	{
		this.type = BuffType.Heal;
	}

	private void Start()
	{
		float rate = 1;
		switch (GameMain.Instance.gameDifficult)
		{
			case GameDifficult.Level1:
				rate = 0.7f;
				break;
			case GameDifficult.Level2:
				rate = 1.2f;
				break;
			case GameDifficult.Level3:
				rate = 1.5f;
				break;
			case GameDifficult.Level4:
				rate = 2f;
				break;
		}
		// Scaled by difficulty in Start, so 20 becomes 14 at Level1 and 40 at Level4.
		hpPerSecond = (int)(hpPerSecond*rate);
		this.startTime = Time.realtimeSinceStartup;
		this.lastTime = this.timeSpan;
	}

	// Update is called once per frame
	private void Update()
	{
		if (Time.realtimeSinceStartup - this.startTime >= this.duration)
		{
			this.DestoryBuff();
		}
		// Unlike DamageOverTime, ticks keep running outside Play state.
		if (this.lastTime >= this.timeSpan)
		{
			this.lastTime = 0f;
			if (this.enemy != null)
			{
				this.enemy.GetHealth(this.hpPerSecond);
			}
		}
		else
		{
			this.lastTime += Time.deltaTime;
		}
	}

	public override void DestoryBuff()
	{
		base.DestoryBuff();
	}
}
