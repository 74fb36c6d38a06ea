using UnityEngine;

/// <summary>
/// Base of level mechanisms (switches, thorns, stabs, crossbows, cannons): enable switches the
/// mechanism on and off, and the effect helpers play the feedback of an attack hitting it.
/// </summary>
public class InteractObject : MonoBehaviour
{
	//机关是否启用
	public bool enable = true;

	/// <summary>
	/// A player attack hit this object: the attack's screen feedback plus its defence sparks.
	/// </summary>
	public void attackEffect(AttackProperty attpropety)
	{
		EffectManager.Instance.CommonAttackEffect(attpropety);
		HitParticles(attpropety);
	}

	/// <summary>
	/// An enemy attack hit this object: only the sparks, the screen stays as it is.
	/// </summary>
	public void EnemyAttackEffect(AttackProperty attpropety)
	{
		HitParticles(attpropety);
	}

	void HitParticles(AttackProperty attpropety)
	{
		if(attpropety.defenseEffect.PsEffect != null)
		{
			foreach(GameObject effect in attpropety.defenseEffect.PsEffect)
			{
				Instantiate(effect, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), new Quaternion());
			}
		}

		foreach(AttackedEffict effect in attpropety.defenseEffect.attackedEffect)
		{
			// Seeding from the frame and x position changes the random effect spread for each hit.
			UnityEngine.Random.seed = Time.frameCount + (int)transform.position.x;
			Instantiate(effect.attackedEffict, effect.RandCircle(transform.position), effect.RandRotion(transform.rotation));
		}
	}
}
