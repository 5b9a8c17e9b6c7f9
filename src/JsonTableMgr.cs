/*
 * Keeps the game's JSON data tables and their versions. ConfigData parses a config holding a
 * version string and one version per table, and lists the tables whose version a newer config
 * raises. Each JsonTable saves and loads its JSON in a file named after its table through AppUtil.
 * JsonTableMgr holds one shared instance with the config and a JsonTable per table, loads them
 * all, and reads localized strings once the string table is loaded.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class ConfigData
{
    // eTables 순서의 테이블 이름 (k 제외)
    public static readonly string[] TABLE_NAMES = System.Array.ConvertAll(System.Enum.GetNames(typeof(eTables)), name => name.Substring(1));

    public string loaded_string_;
    public string version_;
    private int[] table_versions_ = new int[(int)eTables.kMax];

    public void load_config(string json)
    {
        loaded_string_ = json;
        JSONObject config = JSONObject.Create(json);
        version_ = config.GetField("version").str;
        JSONObject tables = config.GetField("tables");
        for (int i = 0; (int)eTables.kMax > i; ++i)
        {
            JSONObject version = tables.GetField(TABLE_NAMES[i]);
            // A table missing from the config counts as version 0, so any positive version in a
            // newer config marks it for update; the value must be a JSON string holding a whole
            // number, such as "3", or int.Parse throws.
            table_versions_[i] = null == version ? 0 : int.Parse(version.str);
        }
    }

    public void get_update_require_tables(List<eTables> list, ConfigData newer)
    {
        for (int i = 0; (int)eTables.kMax > i; ++i)
        {
            // Only a strictly higher version counts: 2 here and 3 in newer adds the table, while
            // equal or lower adds nothing; the list is appended to and never cleared.
            if (table_versions_[i] < newer.table_versions_[i])
            {
                list.Add((eTables)i);
            }
        }
    }
}

public class JsonTable
{
    private readonly eTables table_;
    public JSONObject data_;

    public JsonTable(eTables table)
    {
        table_ = table;
    }

    public void save_to_binary(string json)
    {
        AppUtil.SaveBinaryFile(json, ConfigData.TABLE_NAMES[(int)table_]);
    }

    public void load()
    {
        string json = AppUtil.LoadBinaryFile(ConfigData.TABLE_NAMES[(int)table_]);
        // With no saved file, data_ becomes null, so it has to be checked before indexing.
        data_ = null == json ? null : JSONObject.Create(json);
    }
}

public class JsonTableMgr
{
    public static JsonTableMgr inst_;

    public ConfigData config_ = new ConfigData();

    public JsonTable battle_mode_ = new JsonTable(eTables.kBattleMode);
    public JsonTable bullet_type_ = new JsonTable(eTables.kBulletType);
    public JsonTable chest_char_rate_ = new JsonTable(eTables.kChestCharacterRate);
    public JsonTable character_ = new JsonTable(eTables.kCharacter);
    public JsonTable char_upgrade_ = new JsonTable(eTables.kCharacterUpgrade);
    public JsonTable common_ = new JsonTable(eTables.kCommon);
    public JsonTable chest_ = new JsonTable(eTables.kChest);
    public JsonTable clan_attend_reward_ = new JsonTable(eTables.kClanAttendReward);
    public JsonTable clan_level_ = new JsonTable(eTables.kClanLevel);
    public JsonTable string_local_ = new JsonTable(eTables.kStringTable);
    public JsonTable event_ = new JsonTable(eTables.kEvent);
    public JsonTable event_reward_ = new JsonTable(eTables.kEventReward);
    public JsonTable ingame_reward_ = new JsonTable(eTables.kIngameReward);
    public JsonTable league_reward_ = new JsonTable(eTables.kLeagueReward);
    public JsonTable league_ = new JsonTable(eTables.kLeague);
    public JsonTable package_item_ = new JsonTable(eTables.kPackageItem);
    public JsonTable package_list_ = new JsonTable(eTables.kPackageList);
    public JsonTable post_message_ = new JsonTable(eTables.kPostMessage);
    public JsonTable quest_ = new JsonTable(eTables.kQuest);
    public JsonTable quest_reward_ = new JsonTable(eTables.kQuestReward);
    public JsonTable random_nick_ = new JsonTable(eTables.kRandomNickname);
    public JsonTable shop_ = new JsonTable(eTables.kShop);
    public JsonTable shot_type_ = new JsonTable(eTables.kShotType);
    public JsonTable tip_message_ = new JsonTable(eTables.kTipMessage);
    public JsonTable user_level_ = new JsonTable(eTables.kUserLevel);
    public JsonTable reset_timing_ = new JsonTable(eTables.kResetTiming);

    public static void create_instnace()
    {
        inst_ = new JsonTableMgr();
    }

    public void load_config()
    {
        string json = AppUtil.LoadBinaryFile("ConfigData");
        if (null != json)
        {
            config_.load_config(json);
        }
    }

    public void load_json_data()
    {
        // Every public instance field holding a JsonTable is loaded, so a table added as a new
        // public field needs no other change; config_ fails the as-cast and is skipped.
        foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            JsonTable table = field.GetValue(this) as JsonTable;
            if (null != table)
            {
                table.load();
            }
        }
    }

    public string get_localize_str(int id)
    {
        // Any system language but Korean reads the English column; the row key is the id as text,
        // so id 12 reads data_["12"]["en"].
        string lang = Application.systemLanguage == SystemLanguage.Korean ? "ko" : "en";
        return string_local_.data_[id.ToString()][lang].str;
    }
}
