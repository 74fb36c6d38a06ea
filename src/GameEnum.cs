/*
 * Collects the game's shared enums along with two serializable data structs. Most enums start at
 * zero, so a field left at its default holds the first member. Several set explicit values that
 * matter as numbers, such as ranks numbered 1 to 6 and powers of ten for HunPointLevel. PlayerData
 * and PlayerEquipData only hold values, and PlayerData reuses PropertyLevel and PlayerStatus for
 * its fields.
 */
using System;

//appearance type
public enum AppearanceType
{
	Blow = 0,
	Normal,
	ToAir
};

/// <summary>
/// Members count up by one from Null at 0, so each trailing comment gives that member's integer;
/// the h entries take 31 to 36, after Shang_AirSlip at 30.
/// </summary>
public enum AttackQualityID
{
	Null = 0,
	Hun_Slashs, //1
	Hun_HeavySlashs, //2
	Hun_Dust, //3
	Hun_Airblades, //4
    Hun_BloodStorm, //5
	Hun_Guillotine, //6
	Hun_Rain, //7
	Hun_Blink, //8
	Hun_Shadow, //9
	Hun_Phantom, //10
	Hun_Omnislash, //11
	Hun_Extinction, //12
	Hun_GhostStep, //13
	Hun_Jump, //14
	Hun_DoubleJump, //15
	Shang_Stabs, //16
	Shang_HeavyStab0, //17
	Shang_HeavyStabs, //18
	Shang_Launch, //19
	Shang_FallingStar, //20
	Shang_EnergyStab, //21
	Shang_EnergyShot, //22
	Shang_EnergyBlast, //23
	Shang_EnergyCounter, //24
	Shang_DragonSwords, //25
    Shang_HeavenSword, //26
	Shang_Defence, //27
	Shang_Jump, //28
	Shang_DoubleJump, //29
	Shang_AirSlip, //30
	Shang_EnergyStabH,//h,31
	Shang_EnergyShotH,//h,32
	Shang_DefenceH,//h,33
	Shang_EnergySword,//h,34
	Shang_EnergySwordH,//h,35
	Shang_EnergyCounterH//h,36
};

//type for effect attack
public enum AttackType
{
	None = 0,
	Normal,
	Heavy,
	Blow,
	AirBlow,
	ToAir,
	ToGround,
	chargeDash,
	Lock,
	UnLock,
	LockTime
};

public enum BlowType
{
    normal = 0,
    radioation,
    arrow
}

public enum BuffType
{
	None = 0,
	InstanceHeal,
	DoubleAttack,
	Poision,
	Fire,
	Invincible,
	Heal
}

/// <summary>
/// hun and shang are fixed at 0 and 1, and H301 onward counts up from 2.
/// </summary>
public enum ChatActor
{
	hun = 0,
	shang = 1,
	H301,
	H10101,
	H50101,
	H50201,
	H50301,
	H50401,
	H50501,
	H60101,
	H60101_p2,
	H60201,
	H60202,
	H60301,
	H60401,
	H60501,
	H60601,
	H60601_p2,
	H60701,
	H60701_p2,
	H60801,
	/// <summary>
	/// unknown shares this line and takes 22, one past H60802 at 21.
	/// </summary>
	H60802, unknown
}

/// <summary>
/// Listed best first, but the values rise from RankE at 1 to RankS at 6, so comparing values puts
/// RankS highest and none lowest.
/// </summary>
public enum ComboRank
{
    none = 0,
    RankS = 6,
    RankA = 5,
    RankB = 4,
    RankC = 3,
    RankD = 2,
    RankE = 1,
}

public enum CurPlayer : byte
{
    Hun = 0,
    Shang = 1,
}

public enum DialoguePos
{
    Left = 0,
    Right = 1,
};

public enum DialogueType
{
    Dialogue = 0,
    Bottom = 1
};

public enum EventDefine
{
    Null = 0,
    AddCoins,				// add money
    AddPoint,				// add hun point
    PlayerDead,
    KillEnemy,
    UnlockItem,
    UpgradeItem,
    UnlockSkill,
    UpgradeSkill,
    PlayerEXStart,
    ChangePlayer,
    Saving,
    UseNirvana,
    DeadLineKill,
    PlayerEXEnd,
    AchievementKillEnemy,
    ToggleEnemyBar
}

public enum GameDifficult
{
    Level1 = 0,     //easy
    Level2,			//normal
    Level3,			//hard
    Level4			//onlyoneplayer
};

public enum GameLanguage : int
{
    Chinese = 0,
    English,
    Japan,
};

public enum GameMode
{
    Single = 0,
    Double,
    Fight
}

public enum GameState
{
	Start = 0,
	Play,
	GameEvent,
	Pause,
	Shop,
	QTE,
	PlayNoAttack,
	SnakeHouse
}

/// <summary>
/// Each level is ten times the one before, from 1 at Level0 to 100000 at Level5; with no zero
/// member, an unset field holds 0, which is below Level0.
/// </summary>
public enum HunPointLevel
{
	Level0 = 1,
	Level1 = 10,
	Level2 = 100,
	Level3 = 1000,
	Level4 = 10000,
	Level5 = 100000
}

/// <summary>
/// Values are spaced 12 apart within a byte, e.g. EnemyMotionLayer at 12 sits between 0 and 24,
/// leaving unnamed values in each gap.
/// </summary>
public enum LayerType : byte
{
    ForegroundLayer = 0,		// 前景层
    EnemyMotionLayer = 12,
    PlayerMotionLayer = 24, // 角色表演层
    BackGroundLayer = 36,		  // 远景层
}

/// <summary>
/// Uses the same 0 to 6 numbering as ComboRank, so matching letters share an integer, e.g. S and
/// RankS are both 6.
/// </summary>
public enum LevelRank
{
    Null = 0,
    E = 1,
    D = 2,
    C = 3,
    B = 4,
    A = 5,
    S = 6
};

public enum LevelType
{
    Normal = 0,
    Scrolling
};

public enum ListDir
{
    TowardTop = 0,
    TowardBottom,
    TowardLeft,
    TowardRight
};

/// <summary>
/// The values 1, 2, 4 and 6 are explicit and skip numbers, and none is zero, so a default LootLevel
/// matches no member.
/// </summary>
[Serializable]
public enum LootLevel
{
    BigBoss = 1,
    Boss = 2,
    Goblin = 4,
    Leader = 6
}

/// <summary>
/// As a struct it is copied on assignment, but the playerEquipment array and skill list are
/// references, so copies share them.
/// </summary>
[Serializable]
public struct PlayerData
{
	public PropertyLevel hp;
	public int cur_hp;
	public int killingforce;
	public int cur_killingforce;
	public int point;
	public int money;
	public PropertyLevel maxEquipmentNum;
	public int[] playerEquipment;
	public PlayerStatus status;
	/// <summary>
	/// Each entry pairs a string with an int; unlike a dictionary, the list can hold the same
	/// string twice.
	/// </summary>
	public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, int>> skill;
}

[Serializable]
public struct PlayerEquipData
{
	//hp
	public int hp;
	public int killingforce;
	public float additionalMoney;
	public float additionalHunPoint;
	public float additionalKillingforce;
	public float additionalAttackRatio;
	//equipment need this point
	public int point;
	//attack
	public float attack;
	public float critRate;
	public int slotNumber;
}

public enum PlayerStatus
{
    Normal = 0,
    Die = 1
}

/// <summary>
/// Counts up from 0, so each level's integer equals its number, e.g. Lv4 is 4.
/// </summary>
public enum PropertyLevel
{
    Lv0 = 0,
    Lv1,
    Lv2,
    Lv3,
    Lv4,
    Lv5,
    Lv6
}

public enum SkillType
{
    Null = 0,			// 空技能
    Normal,				// 常态技能
    Special,			// 特殊技能
    Unique,				// 自定义技能
    Ultimate			// 终极技能
}

public enum ThisPlayer
{
	player1 = 0,
	player2
}

public enum windowLocation
{
	none = 0,
	Left,
	Right
};
