/*
 * Buff that damages its enemy or player target every timeSpan seconds until duration seconds of
 * real time have passed. It tints the target's sprite and can spawn an effect as a child. Damage
 * per tick is scaled once by game difficulty in Awake. Enemies take the full amount through
 * GetDamage. For players, a fire or poison resistance percentage on the status object reduces each
 * tick, and any other buff type leaves damageMod at 0, so players take no damage from it.
 */
using System;
using UnityEngine;

using EasyMotion2D;

public class DamageOverTime : Buff
{
	private float startTime;

	private float lastTime = 1f;

	public float timeSpan = 1f;

	public float duration = 3f;

	public int damagePerSecond = 5;

	public Color blendingColor = Color.green;

	private Color orinigalColor = Color.white;
	
	public GameObject Effact;
	
	private GameObject EffactRef;

	private SpriteRenderer render;

	private void Awake()
	{
		// damagePerSecond is related to difficult level
		float rate = 1;
		switch (GameMain.Instance.gameDifficult)
		{
			case GameDifficult.Level1:
				rate = 0.5f;
				break;
			case GameDifficult.Level2:
				rate = 2;
				break;
			case GameDifficult.Level3:
				rate = 4;
				break;
			case GameDifficult.Level4:
				rate = 8;
				break;
		}

		// Example: the default 5 becomes 2 at Level1 (2.5 truncated) and 40 at Level4, and any
		// result below 1 is raised to 1. Other difficulties keep a rate of 1.
		damagePerSecond = (int)(damagePerSecond*rate);
		if (damagePerSecond < 1)
		{
			damagePerSecond = 1;
		}
	}

	// Use this for initialization
	private void Start()
	{
		this.startTime = Time.realtimeSinceStartup;
		// Starting lastTime at timeSpan makes the first tick land on the first Update in Play
		// state.
		this.lastTime = this.timeSpan;
		if (this.enemy != null)
		{
			this.render = this.enemy.GetComponentInChildren<SpriteRenderer>();
		}
		else if (this.hun != null)
		{
			// For player targets, the sprite is looked up from the parent of the status object.
			this.render = this.hun.transform.parent.gameObject.GetComponentInChildren<SpriteRenderer>();
		}
		else if (this.shang != null)
		{
			this.render = this.shang.transform.parent.gameObject.GetComponentInChildren<SpriteRenderer>();
		}
		this.render.color = this.blendingColor;
		
		if (this.enemy != null)
		{
			if (Effact != null)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(this.Effact, this.enemy.transform.position, Quaternion.identity) as GameObject;
				gameObject.transform.parent = this.enemy.transform;
			}
			else
			{
				Debug.Log("No Effact");
			}
		}
		else if (this.hun != null)
		{
			if (Effact != null)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(this.Effact, this.hun.transform.position, Quaternion.identity) as GameObject;
				gameObject.transform.parent = hun.transform;
			}
			else
			{
				Debug.Log("No Effact");
			}
		}
		else if (this.shang != null)
		{
			if (Effact != null)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(this.Effact, this.shang.transform.position, Quaternion.identity) as GameObject;
				gameObject.transform.parent = shang.transform;
			}
			else
			{
				Debug.Log("No Effact");
			}
		}
		
	}

	// Update is called once per frame
	private void Update()
	{
		if (GameMain.Instance.gameState != GameState.Play) return;
		// Elapsed real time still accumulates while the state is not Play, so the buff can expire
		// on the first Play frame after a pause.
		if (Time.realtimeSinceStartup - this.startTime >= this.duration)
		{
			this.DestoryBuff();
		}
		if (this.lastTime >= this.timeSpan)
		{
			this.lastTime = 0f;
			float damageMod = 0; 
			
			if (this.enemy != null)
			{
				this.enemy.GetDamage(this.damagePerSecond, false);
			}
			else if (this.hun != null)
			{
				if (this.type == BuffType.Fire)
				{
					// Example: 10 damage with reduceFireDamage 30 gives 10 × 0.7 = 7 HP lost.
					damageMod = damagePerSecond * (1-hun.reduceFireDamage * 0.01f);
				}
				else if (this.type == BuffType.Poision)
				{
					damageMod = damagePerSecond * (1 - hun.reducePoisonDamage * 0.01f);
				}
				// A positive result under 1 is raised to 1 so partial resistance still costs HP.
				// The cast below then truncates, so 2.8 becomes 2.
				if (0 < damageMod && damageMod < 1)
				{
					damageMod = 1;
				}
				DataManager.Instance.player.ChangeHp(-(int)damageMod, CurPlayer.Hun);
			}
			else if (this.shang != null)
			{
				if (this.type == BuffType.Fire)
				{
					damageMod = damagePerSecond * (1 - shang.reduceFireDamage * 0.01f); 
				}
				else if (this.type == BuffType.Poision)
				{
					damageMod = damagePerSecond * (1 - shang.reducePoisonDamage * 0.01f);
				}
				if (0 < damageMod && damageMod < 1)
				{
					damageMod = 1;
				}
				DataManager.Instance.player.ChangeHp(-(int)damageMod, CurPlayer.Shang);
			}
		}
		else
		{
			this.lastTime += Time.deltaTime;
		}
	}

	public override void Reset()
	{
		base.Reset();
		// Refreshing restarts only the duration; the tick timer keeps its phase.
		this.startTime = Time.realtimeSinceStartup;
	}

	public override void DestoryBuff()
	{
		this.render.color = Color.white;
		base.DestoryBuff();
	}
}
