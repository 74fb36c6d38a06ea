/*
 * Enemy-only buff that doubles the enemy's attack power and tints its sprite for duration seconds
 * of real time. It then subtracts the same addition and destroys itself.
 */
using System;
using UnityEngine;

using EasyMotion2D;

public class DoubleAttack : Buff
{
	private float startTime;

	public float duration = 2f;

	public Color blendingColor = Color.red;

	private SpriteRenderer render;

	private float addition;

	private void Awake()
	{
		this.type = BuffType.DoubleAttack;
	}

	// Use this for initialization
	private void Start()
	{
		if (this.enemy == null)
		{
			Debug.LogError("no enemy! You should create a buff use BuffProperty's createBuff function");
		}
		this.startTime = Time.realtimeSinceStartup;
		// The added amount is stored so that exactly this value is removed at expiry. Example: 12
		// becomes 24 and later returns to 12.
		this.addition = this.enemy.attackpower;
		this.enemy.attackpower += this.addition;
		this.render = this.enemy.GetComponentInChildren<SpriteRenderer>();
		this.render.color = this.blendingColor;
	}

	// Update is called once per frame
	private void Update()
	{
		if (Time.realtimeSinceStartup - this.startTime >= this.duration)
		{
			this.enemy.attackpower -= this.addition;
			this.render.color = Color.white;
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public override void Reset()
	{
		base.Reset();
		// Refreshing restarts the duration, and the stored addition is left unchanged.
		this.startTime = Time.realtimeSinceStartup;
	}
}
