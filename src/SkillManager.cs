using UnityEngine;

/// <summary>
/// Owns the skill table. Init loads a copy of the table asset, so runtime changes never reach the
/// asset itself.
/// </summary>
public class SkillManager : MonoBehaviour
{
	public SkillData skillData;

	static SkillManager s_Instance = null;
	public SkillManager()
	{
		s_Instance = this;
	}

	static string dir = "GameData/SkillData";

	void Awake()
	{
		Init();
	}

	public void Init()
	{
		SkillData loadSkillData = (SkillData)Resources.Load(dir, typeof(SkillData));
		skillData = (SkillData)Instantiate(loadSkillData);
		Debug.Log("Skill table loaded: " + skillData.skill.Count + " skills");
		skillData.CheckIntegrity();
	}

	/// <summary>
	/// Finds the skill by its ID; null when there is none.
	/// </summary>
	public Skill GetSkillInfo(int skillID)
	{
		foreach (Skill skill in skillData.skill)
		{
			if (skill.ID == skillID)
				return skill;
		}
		return null;
	}

	public static SkillManager Instance
	{
		get{ return s_Instance; }
	}
}
