/*
 * Keeps the game's shared data in one lazily made instance: the save and settings, read from
 * PlayerPrefs JSON the first time each is asked for, and the data tables, loaded from JSON text
 * resources into dictionaries by Init. The Current properties look the player's levels up in those
 * tables, so they need Init first. Savegame writes both objects back as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Holds the save and the settings, kept in PlayerPrefs, and the game's data tables.
/// </summary>
public class DataManager
{
    private static DataManager _instance;

    /// <summary>
    /// Made on first access; the same instance serves every caller after that.
    /// </summary>
    public static DataManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DataManager();
            }
            return _instance;
        }
    }

    private SavegameData _savegameData;
    private SettingData _settingData;

    /// <summary>
    /// Null until Init runs.
    /// </summary>
    public Dictionary<int, WeaponEntity> WeaponDictionary;
    public Dictionary<int, BoosterEntity> BoosterDictionary;
    public Dictionary<int, MissileShopEntity> MissileShopDictionary;
    public Dictionary<int, ShopEntity> ShopDictionary;
    public Dictionary<int, PlanetLevelEntity.Param> PlanetLevelDictionary;
    public Dictionary<int, PlanetInfoEntity> PlanetInfoDictionary;
    public Dictionary<int, IncrementalLevelEntity> PowerLevelDictionary;
    public Dictionary<int, IncrementalLevelEntity> SpawnrateLevelDictionary;
    public Dictionary<int, IncrementalLevelEntity> GravityLevelDictionary;
    public Dictionary<int, IncrementalLevelEntity> AccuracyLevelDictionary;
    public Dictionary<int, IncrementalLevelEntity> EarningLevelDictionary;

    /// <summary>
    /// Read from PlayerPrefs on first use, as scripts read it before Init runs.
    /// </summary>
    public SavegameData SavegameData
    {
        get
        {
            if (_savegameData == null)
            {
                _savegameData = Read<SavegameData>(CONST.PLAYER_PREF_SAVE_GAME_DATA);
            }
            return _savegameData;
        }
        // The setter replaces the cached object; Savegame then writes whatever is held.
        set { _savegameData = value; }
    }

    public SettingData SettingData
    {
        get
        {
            if (_settingData == null)
            {
                _settingData = Read<SettingData>(CONST.PLAYER_PREF_SETTING_DATA);
            }
            return _settingData;
        }
        set { _settingData = value; }
    }

    /// <summary>
    /// A level that a table lacks throws KeyNotFoundException; a fresh save's CurrentLevel of 1
    /// reads the Level 1 row.
    /// </summary>
    public PlanetLevelEntity.Param CurrentPlanetParam { get { return PlanetLevelDictionary[SavegameData.CurrentLevel]; } }
    public IncrementalLevelEntity CurrentPowerParam { get { return PowerLevelDictionary[SavegameData.LevelPower]; } }
    public IncrementalLevelEntity CurrentSpawnrateParam { get { return SpawnrateLevelDictionary[SavegameData.LevelSpawnrate]; } }
    public IncrementalLevelEntity CurrentGravityParam { get { return GravityLevelDictionary[SavegameData.LevelGravity]; } }
    public IncrementalLevelEntity CurrentAccuracyParam { get { return AccuracyLevelDictionary[SavegameData.LevelAccuracy]; } }
    public IncrementalLevelEntity CurrentEarningParam { get { return EarningLevelDictionary[SavegameData.LevelEarnings]; } }

    /// <summary>
    /// Each table is keyed by its ID, or by Level for the planet-level and upgrade tables.
    /// </summary>
    public void Init()
    {
        WeaponDictionary = Load<WeaponEntity>(DATA_RESOURCES.DATA.WEAPON, row => row.ID);
        BoosterDictionary = Load<BoosterEntity>(DATA_RESOURCES.DATA.BOOSTER, row => row.ID);
        MissileShopDictionary = Load<MissileShopEntity>(DATA_RESOURCES.DATA.MISSILE_SHOP, row => row.ID);
        ShopDictionary = Load<ShopEntity>(DATA_RESOURCES.DATA.SHOP_ITEM, row => row.ID);
        PlanetLevelDictionary = Load<PlanetLevelEntity.Param>(DATA_RESOURCES.DATA.PLANET_LEVEL, row => row.Level);
        PlanetInfoDictionary = Load<PlanetInfoEntity>(DATA_RESOURCES.DATA.PLANET_INFO, row => row.ID);
        PowerLevelDictionary = Load<IncrementalLevelEntity>(DATA_RESOURCES.DATA.POWER_LEVEL, row => row.Level);
        SpawnrateLevelDictionary = Load<IncrementalLevelEntity>(DATA_RESOURCES.DATA.SPAWNRATE_LEVEL, row => row.Level);
        GravityLevelDictionary = Load<IncrementalLevelEntity>(DATA_RESOURCES.DATA.GRAVITY_LEVEL, row => row.Level);
        AccuracyLevelDictionary = Load<IncrementalLevelEntity>(DATA_RESOURCES.DATA.ACCURACY_LEVEL, row => row.Level);
        EarningLevelDictionary = Load<IncrementalLevelEntity>(DATA_RESOURCES.DATA.OFFLINE_EARNING_LEVEL, row => row.Level);
    }

    /// <summary>
    /// Writes the save and the settings to PlayerPrefs and saves them, then calls back.
    /// </summary>
    public void Savegame(Action callback)
    {
        // Both keys are set before the one Save call writes them together.
        PlayerPrefs.SetString(CONST.PLAYER_PREF_SAVE_GAME_DATA, JsonConvert.SerializeObject(SavegameData));
        PlayerPrefs.SetString(CONST.PLAYER_PREF_SETTING_DATA, JsonConvert.SerializeObject(SettingData));
        PlayerPrefs.Save();
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Shared by both lazy properties; T needs a parameterless constructor for the first-run case.
    /// </summary>
    private static T Read<T>(string key) where T : new()
    {
        string json = PlayerPrefs.GetString(key, string.Empty);
        // A missing key yields a new object with its field defaults, so a first save starts at
        // level 1 with an empty WeaponShopUnlock.
        return string.IsNullOrEmpty(json) ? new T() : JsonConvert.DeserializeObject<T>(json);
    }

    private static Dictionary<int, T> Load<T>(string path, Func<T, int> key)
    {
        // ToDictionary throws ArgumentException if two rows share a key, such as two rows with ID
        // 3; a missing resource makes Resources.Load return null, so reading its text throws.
        return JsonConvert.DeserializeObject<List<T>>(Resources.Load<TextAsset>(path).text).ToDictionary(key);
    }
}
