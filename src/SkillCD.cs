/*
 * Tracks one skill's cooldown: cast restarts the timer only when the skill is ready, and update or
 * addupdate advance it each frame, marking it ready once it passes cooldown, or cooldown plus
 * addCooldown.
 */
using System;
using UnityEngine;

[Serializable]
public class SkillCD {
	public string skillName;
	public float cooldown;
	public float addCooldown;
	public GameDifficult minLevel;//技能可用的最低难度等级
	[NonSerialized]
	public float lastCastTime;
	[NonSerialized]
	public bool cooldownready;
	

	
	public void reset()
	{
		// Setting elapsed time to cooldown makes the skill usable at once.
		lastCastTime=cooldown;
		cooldownready=true;
	}
	public void update() 
	{
		lastCastTime += Time.deltaTime;
	
		if (!cooldownready && (lastCastTime > cooldown))
			cooldownready = true;
	}
	public void addupdate()
	{
		lastCastTime += Time.deltaTime;
		
		
		if (!cooldownready && (lastCastTime > cooldown+addCooldown ))
			cooldownready = true;
	}
	public void cast() {
		if (cooldownready) {
			lastCastTime = 0;
			cooldownready = false;
		}
	}
	
	public bool ready() {
		return cooldownready;
	}
	/// <summary>
	/// 缩小cd时间
	/// </summary>
	/// <param name="time">单位为秒的时间</param>
	public void DecreaseCD(float time)
	{
		if(!ready())
		{
			
			lastCastTime+=time;
		}
	}
	
}
