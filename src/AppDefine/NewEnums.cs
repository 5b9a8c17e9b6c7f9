/// <summary>
/// Shared game definitions: matching achievement and leaderboard id strings for two platforms,
/// PlayerPrefs key names (some are format strings), enums for message kinds, battle modes, card
/// grades, item and shop categories, data tables and UI screens, and plain data structs for
/// bullets, characters, shots and turrets.
/// </summary>
public static class AGCIds
{
	public const string leaderboard_maximum_trophy = "GOS_HPA_L_TROPHY";
	public const string achievement_level_up_01 = "GOS_HPA_A_LEVELUP_01"; 
	public const string achievement_level_up_02 = "GOS_HPA_A_LEVELUP_02";
	public const string achievement_level_up_03 = "GOS_HPA_A_LEVELUP_03";
	public const string achievement_level_up_04 = "GOS_HPA_A_LEVELUP_04";
	public const string achievement_level_up_05 = "GOS_HPA_A_LEVELUP_05";
		
}
/// <summary>
/// Uses the same member names as AGCIds, so either class answers to the same name.
/// </summary>
public static class GPGSIds
{
	public const string achievement_level_up_05 = "GPGS_ACHIEVEMENT_LEVEL_UP_05_PLACEHOLDER";
	public const string leaderboard_maximum_trophy = "GPGS_LEADERBOARD_MAXIMUM_TROPHY_PLACEHOLDER";
	public const string achievement_level_up_01 = "GPGS_ACHIEVEMENT_LEVEL_UP_01_PLACEHOLDER";
	public const string achievement_level_up_02 = "GPGS_ACHIEVEMENT_LEVEL_UP_02_PLACEHOLDER";
	public const string achievement_level_up_03 = "GPGS_ACHIEVEMENT_LEVEL_UP_03_PLACEHOLDER";
	public const string achievement_level_up_04 = "GPGS_ACHIEVEMENT_LEVEL_UP_04_PLACEHOLDER";
}

/// <summary>
/// kErr is -1 and kOK is 0, so the rest count up from 1: kYesNo 1, kWait 2, kSyncAccount 3.
/// </summary>
public enum MsgTy
{
	kErr = -1,
	kOK = 0,
	kYesNo,
	kWait,
	kSyncAccount
}

#region Polishing
/// <summary>
/// PlayerPrefs Key Name
/// </summary>
public static class SaveStr
{
	public const string LANG = "Language";
	public const string GSN = "USER_GSN";
	public const string TODAY_TIME = "TodayRefresh";
	/// <summary>
	/// A format string: string.Format(TODAY_IDS_FMT, 3) gives "Today3".
	/// </summary>
	public const string TODAY_IDS_FMT = "Today{0}";
	public const string TODAY_BOUGHT_FMT = "Today{0}Bought";
	public const string TODAY_CONFIM = "TodayConfirm";
	/// <summary>
	/// Also a format string, although its name lacks the FMT suffix.
	/// </summary>
	public const string CHEST_ADS_COMPLETE = "Chest{0}Ads";
	public const string VIVERATE = "Vive";
	public const string SOUND = "Sound";
	public const string BGM = "BGM";
	public const string PUSH = "Push";
	public const string REVIEW = "Review";
	public const string FREE_TUTORIAL = "FreeChestTotorial";
	public const string SLOT1_TUTORIAL = "Chest1Tutorial";
}
#endregion

/// <summary>
/// kError is 0, so default(eBATTLE_MODE) is kError; kMax is 5.
/// </summary>
public enum eBATTLE_MODE
{
	kError = 0,
	kJewel,
	kDefence,
	kBattleRoyal,
	kBoss,
	kMax
}

/// <summary>
/// kError is -1 here, so the default value 0 is kNormal, not an error; kMax is 5.
/// </summary>
public enum eCardGrade
{
	kError = -1,

	kNormal = 0,
	kRare = 1,
	kEpic = 2,
	kLegend = 3,
	kCommingSoon = 4,
	kMax,
}

/// <summary>
/// The first four values match eShopCategory (0 to 3), but after that the numbers differ: kJewel is
/// 6 here and 4 there.
/// </summary>
public enum eItemType
{
	kError = 0,
	kPackage,
	kCharacter,
	kChest,
	kGuildPoint,
	kGold,
	kJewel
}

public enum eShopCategory
{
	kError = 0,
	kPackage,
	kCharacter,
	kChest,
	kJewel,
	kGold,
	kShopRefresh,
	kNickChange
}

/// <summary>
/// Counts from 0, so kMax is 26, the number of tables listed.
/// </summary>
public enum eTables
{
    kBattleMode = 0,
    kBulletType,
    kChestCharacterRate,
    kCharacter,
    kCharacterUpgrade,
    kCommon,
    kChest,
    kClanAttendReward,
    kClanLevel,
    kEventReward,
    kEvent,
    kIngameReward,
    kLeagueReward,
    kLeague,
    kPackageItem,
    kPackageList,
    kPostMessage,
    kQuest,
    kQuestReward,
    kRandomNickname,
    kShop,
    kShotType,
    kTipMessage,
    kUserLevel,
    kResetTiming,
    kStringTable,
    kMax
}

/// <summary>
/// kError is -1 and kProfile is 0, so kMax is 8, the number of real screens.
/// </summary>
public enum eUIIndex
{
	kError = -1,
    kProfile,
    kLeague,
    kSetting,
    kCharacter,
    kShop,
    kSocial,
    kRanking,
    kBattleModes,
    kMax
}

namespace AppDefine
{
	public struct BulletInfo
	{
		public string id;
		public int type;
		public bool isObjectAtkAble;
		public int atkPower;
		public int curePower;
		public float term;
		public float duration;
		public bool isRestrict;
		public float time_restrict;
		public bool isSpeedChange;
		public float rate_speedChange;
		public float time_speedChange;
		public bool isSummon;
		public float count_summon;
		public string id_turret;
	}

	/// <summary>
	/// Shots and bullets are named by id strings. Because the lists are reference types, a copy of
	/// this struct shares the same upgrade lists.
	/// </summary>
	public struct CharacterInfo
	{
		public string id;
		public int type;
		public string name;
		public string description;
		public int tier;
		public int hp;
		public float speed;
		public float time_reload;
		public float time_reload_super;
		public string id_shot;
		public string id_bullet;
		public System.Collections.Generic.List<float> List_UpgradePrimary;
		public string id_shot_skill;
		public string id_bullet_skill;
		public System.Collections.Generic.List<float> List_UpgradeSkill;
	}

	public struct ShotInfo
	{
		public string id;
		public int shape;
		public float range;
		public float angle;
		public float delay;
		public float speed;
		public float type;
		public float interval;
		public int count;
	}

	public struct TurretInfo
	{
		public string id;
		public int type;
		public int hp;
		public float speed;
		public float time_shotTerm;
		public string id_shot;
		public string id_bullet;
	}
}
