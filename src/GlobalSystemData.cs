using UnityEngine;
using System;

/// <summary>
/// Global constants and helpers: the demo check with its white lists, UI colours, sprite and
/// localization key names, time formats and null-safe activation.
/// </summary>
public static class GlobalSystemData
{
	public static readonly Color WHITE_COLOR = new Color(1f, 1f, 1f, 1f);
	public static readonly Color RED_COLOR = new Color(1f, 0f, 0f, 1f);
	public static readonly Color GRAY_COLOR = new Color(0.5f, 0.5f, 0.5f, 1f);
	public static readonly Color RED_HUN = new Color(0.8f, 0.1f, 0.1f, 1f);
	public static readonly Color RED_HUN_HIGHTLIGHT = new Color(1f, 0.3f, 0.3f, 1f);
	public static readonly Color YELLOW_SHANG = new Color(0.9f, 0.7f, 0.1f, 1f);
	public static readonly Color YELLOW_SHANG_HIGHTLIGHT = new Color(1f, 0.9f, 0.4f, 1f);

	/// <summary>
	/// Width of the enemy HP bar's back at its default scale; EnemyHpBar grows the bar by the
	/// difference from this.
	/// </summary>
	public const int ENEMY_HP_BACK_LENGTH = 60;

	// What the demo allows: a few IDs of each table.
	static readonly int[] whiteListItem = { 1, 2, 3, 10, 11, 12, 27, 28 };
	static readonly int[] whiteListSkill = { 0, 1, 2, 3, 4, 5, 21, 22, 23, 24, 25 };
	static readonly int[] whiteListEnemy = { 0, 1, 2, 3 };
	static readonly int[] whiteListBook = { 0, 1, 2 };
	static readonly int[] whiteListAchievement = { 1, 2, 5, 200019, 400016 };

	/// <summary>
	/// This build is the demo.
	/// </summary>
	public static bool IsDemo()
	{
		return true;
	}

	public static bool IsWhiteListItem(int itemID)
	{
		return Array.IndexOf(whiteListItem, itemID) >= 0;
	}

	public static bool IsWhiteListSkill(int skillID)
	{
		return Array.IndexOf(whiteListSkill, skillID) >= 0;
	}

	public static bool IsWhiteListEnemy(int enemyID)
	{
		return Array.IndexOf(whiteListEnemy, enemyID) >= 0;
	}

	public static bool IsWhiteListBook(int bookID)
	{
		return Array.IndexOf(whiteListBook, bookID) >= 0;
	}

	public static bool IsWhiteListAchievement(int achievementID)
	{
		return Array.IndexOf(whiteListAchievement, achievementID) >= 0;
	}

	/// <summary>
	/// Null objects are skipped.
	/// </summary>
	public static void SetActive(GameObject obj, bool state)
	{
		if (obj != null)
		{
			obj.SetActive(state);
		}
	}

	public static void SetActiveRecursively(GameObject obj, bool state)
	{
		if (obj != null)
		{
			obj.SetActiveRecursively(state);
		}
	}

	/// <summary>
	/// Sprites with text on them come in one version a language: name_cn, name_en, name_jp.
	/// </summary>
	public static string GetSpriteName(string name)
	{
		switch (GameMain.Instance.gameLanguage)
		{
			case GameLanguage.Chinese:
				return name + "_cn";
			case GameLanguage.Japan:
				return name + "_jp";
			default:
				return name + "_en";
		}
	}

	/// <summary>
	/// The localization key of a difficulty's name, as the difficulty labels are named.
	/// </summary>
	public static string GetKeyByDifficulty(GameDifficult difficult)
	{
		switch (difficult)
		{
			case GameDifficult.Level1:
				return "UI_Label_NOVICE";
			case GameDifficult.Level2:
				return "UI_Label_NORMAL";
			case GameDifficult.Level3:
				return "UI_Label_HARD";
			default:
				return "UI_Label_EXTREME";
		}
	}

	/// <summary>
	/// Story chapters 10100 to 10999 have pictures "01" to "09" (10805 gives "08"); any other level
	/// answers "00".
	/// </summary>
	public static string GetPicByLevelID(int levelID)
	{
		if (levelID < 10100 || levelID > 10999)
		{
			return "00";
		}
		return string.Format("{0:00}", levelID / 100 % 100);
	}

	public static string GetPicTextByLevelID(int levelID)
	{
		return GetSpriteName("levelname" + GetPicByLevelID(levelID));
	}

	/// <summary>
	/// Seconds as hh:mm:ss:cc, e.g. 3725.5 gives 01:02:05:50.
	/// </summary>
	public static string FloatToTimeString(float time)
	{
		string showString = FloatToTimeStringNoMsecond(time);
		showString += ":";
		showString += string.Format("{0:00}", (int)((time - (int)time) * 100));
		return showString;
	}

	/// <summary>
	/// Seconds as hh:mm:ss, e.g. 3725 gives 01:02:05.
	/// </summary>
	public static string FloatToTimeStringNoMsecond(float time)
	{
		string showString = string.Format("{0:00}", (int)(time / 3600));
		showString += ":";
		time %= 3600;
		showString += string.Format("{0:00}", (int)(time / 60));
		showString += ":";
		time %= 60;
		showString += string.Format("{0:00}", (int)time);
		return showString;
	}

	/// <summary>
	/// The key picture of a cInput name, as the QTE action shows it.
	/// </summary>
	public static string GetButtonPic(string button)
	{
		return new QTEAction().GetButtonPic(button);
	}

	/// <summary>
	/// Makes the player object of the given hero the attack's owner.
	/// </summary>
	public static void SetAttackFather(AttackProperty attack, CurPlayer player)
	{
		if (attack == null)
		{
			return;
		}
		attack.father = player == CurPlayer.Hun ? DataManager.Instance.player.GetHun() : DataManager.Instance.player.GetShang();
	}
}
