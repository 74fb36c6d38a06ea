/*
 * Buff that makes a player invulnerable for duration seconds of real time by setting playerGod on
 * its controller every frame. When it starts, it strips the other buffs under the same parent.
 * While playerGod is set, BuffProperty refuses new player buffs, so the effect also blocks
 * incoming buffs. Disabling the component ends the effect the same way as expiry.
 */
using System;
using UnityEngine;

using EasyMotion2D;

public class Invincible : Buff
{
	private float startTime;

	private PlatformerController controller;

	public float duration = 2f;

	public Color blendingColor = Color.white;

	private SpriteRenderer render;

	private void Awake()
	{
	}

	// Use this for initialization
	private void Start()
	{
		this.startTime = Time.realtimeSinceStartup;

		// special buff for player
		if (this.hun != null)
		{
			this.controller = DataManager.Instance.player.playerObject.GetComponent<PlatformerController>();
		}
		else if (this.shang != null)
		{
			// In Single mode Shang shares the main player object; otherwise Shang's controller is
			// on player2Object.
			if (GameMain.Instance.gameMode == GameMode.Single)
			{
				this.controller = DataManager.Instance.player.playerObject.GetComponent<PlatformerController>();
			}
			else
			{
				controller = DataManager.Instance.player.player2Object.GetComponent<PlatformerController>();
			}
		}

		// controller is assigned only for players, so it stays null when only an enemy is set.
		if (controller != null)
		{
			controller.playerGod = true;
		}

		// Stripping runs before the tint below, because DamageOverTime's DestoryBuff resets the
		// sprite to white.
		foreach (Buff b in transform.parent.gameObject.GetComponentsInChildren<Buff>())
		{
			if (b.type != BuffType.Invincible)
			{
				b.DestoryBuff();
			}
		}

		if (this.enemy != null)
		{
			this.render = this.enemy.GetComponentInChildren<SpriteRenderer>();
		}
		else if (this.hun != null)
		{
			this.render = this.hun.transform.parent.gameObject.GetComponentInChildren<SpriteRenderer>();
		}
		else if (this.shang != null)
		{
			this.render = this.shang.transform.parent.gameObject.GetComponentInChildren<SpriteRenderer>();
		}
		this.render.color = this.blendingColor;
	}

	// Update is called once per frame
	private void Update()
	{
		if (this.controller != null)
		{
			// The flag is set again every frame so it stays on for the whole effect even if other
			// code clears it.
			this.controller.playerGod = true;
		}
		if (Time.realtimeSinceStartup - this.startTime >= this.duration)
		{
			this.DestoryBuff();
		}
	}

	public override void Reset()
	{
		base.Reset();
		this.startTime = Time.realtimeSinceStartup;
	}

	private void OnDisable()
	{
		DestoryBuff();
	}

	public override void DestoryBuff()
	{
		// Clearing playerGod here covers expiry, OnDisable and removal by other code alike.
		if (this.controller != null)
		{
			this.controller.playerGod = false;
		}
		this.render.color = Color.white;
		base.DestoryBuff();
	}
}
