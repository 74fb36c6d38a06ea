/*
 * Spawns a copy of a buff prefab as a child of an enemy or player status object. The spawn is
 * skipped when the target kind is filtered out or when HasBuff reports a buff already present.
 * Player spawns are also skipped while the PlatformerController's playerGod flag is set. HasBuff
 * also serves as the refresh path: each existing buff of the same type gets Reset, which restarts
 * the timer in DamageOverTime, DoubleAttack and Invincible instead of stacking a second copy.
 */
using System;
using UnityEngine;

public class BuffProperty : MonoBehaviour
{
	public enum BuffTarget
	{
		Enemy,
		Player,
		Both
	}

	public Buff buff;

	/// <summary>
	/// Enemy allows only the Enemy overload, Player allows the HunStatus and ShangStatus overloads,
	/// and Both allows all three.
	/// </summary>
	public BuffProperty.BuffTarget target;

	private BuffType type;

	private Buff buffRef;

	public void createBuff(Enemy enemy)
	{
		if (this.target == BuffProperty.BuffTarget.Enemy || this.target == BuffProperty.BuffTarget.Both)
		{
			if (!this.HasBuff(enemy.gameObject))
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(this.buff.gameObject, enemy.transform.position, enemy.transform.rotation) as GameObject;
				gameObject.transform.parent = enemy.gameObject.transform;
				// buffRef keeps only the most recently created buff.
				this.buffRef = gameObject.GetComponent<Buff>();
				this.buffRef.SetTarget(enemy);
			}
		}
	}

	public void createBuff(HunStatus hun)
	{
		if (this.target == BuffProperty.BuffTarget.Player || this.target == BuffProperty.BuffTarget.Both)
		{
			if (!this.HasBuff(hun.gameObject) && hun.player.GetComponent<PlatformerController>().playerGod == false)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(this.buff.gameObject, hun.transform.position, hun.transform.rotation) as GameObject;
				gameObject.transform.parent = hun.gameObject.transform;
				this.buffRef = gameObject.GetComponent<Buff>();
				this.buffRef.SetTarget(hun);
			}
		}
	}

	public void createBuff(ShangStatus shang)
	{
		if (this.target == BuffProperty.BuffTarget.Player || this.target == BuffProperty.BuffTarget.Both)
		{
			if (!this.HasBuff(shang.gameObject) && shang.player.GetComponent<PlatformerController>().playerGod == false)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(this.buff.gameObject, shang.transform.position, shang.transform.rotation) as GameObject;
				gameObject.transform.parent = shang.gameObject.transform;
				this.buffRef = gameObject.GetComponent<Buff>();
				this.buffRef.SetTarget(shang);
			}
		}
	}

	private bool HasBuff(GameObject go)
	{
		bool result = false;
		// Any Musician or MusicianElite in the hierarchy counts as an existing buff, so such
		// targets never get new buffs. The early return also skips the Reset loop.
		if (go.GetComponentInChildren<Musician>() || go.GetComponentInChildren<MusicianElite>())
		{
			return true;
		}
		if (this.buff != null)
		{
			foreach (Buff buff in go.GetComponentsInChildren<Buff>())
			{
				if (buff.type == this.buff.type)
				{
					buff.Reset();
					result = true;
				}
			}
		}
		return result;
	}
}
