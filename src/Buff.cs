/*
 * Base component for timed effects that sit under an enemy or player status object. BuffProperty
 * gives each new buff its target through one SetTarget overload, and subclasses override Reset and
 * DestoryBuff.
 */
using System;
using UnityEngine;

public class Buff : MonoBehaviour
{
	[NonSerialized]
	public Enemy enemy;

	[NonSerialized]
	public HunStatus hun;

	[NonSerialized]
	public ShangStatus shang;

	public BuffType type;

	public void SetTarget(Enemy enemyP)
	{
		this.enemy = enemyP;
	}

	public void SetTarget(HunStatus hunP)
	{
		this.hun = hunP;
	}

	public void SetTarget(ShangStatus shangP)
	{
		this.shang = shangP;
	}

	public virtual void Reset()
	{
	}

	/// <summary>
	/// Destroys the whole buff GameObject, so subclasses restore their target's state before
	/// calling this.
	/// </summary>
	public virtual void DestoryBuff()
	{
		UnityEngine.Object.Destroy(this.gameObject);
	}
}
