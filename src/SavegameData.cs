using System;
using System.Collections.Generic;

/// <summary>
/// The player's progress, saved as JSON in PlayerPrefs.
/// </summary>
public class SavegameData
{
    public long Money;
    public long Diamond;
    public bool IsElite;
    public bool IsNoAds;
    public int CurrentLevel = 1;
    public int GalaxyLevel = 1;
    public int LevelPower = 1;
    public int LevelGravity = 1;
    public int LevelSpawnrate = 1;
    public int LevelAccuracy = 1;
    public int LevelEarnings = 1;
    public int PrestigeUnlock;
    public int GalaxyClearLevel;
    public int LastWeaponUnlockID;
    public List<int> WeaponShopUnlock = new List<int>();
    public DateTime TimeOffline = DateTime.MinValue;
    public DateTime CooldownReducerStart = DateTime.MinValue;
    public float CooldownReducerTimeEffect;
    public float CooldownReducerMutiply;

    /// <summary>
    /// Puts the run's progress back for a prestige; what was bought or earned for good stays.
    /// </summary>
    public void Reset()
    {
        Money = 0;
        CurrentLevel = 1;
        GalaxyLevel = 1;
        LevelPower = 1;
        LevelGravity = 1;
        LevelSpawnrate = 1;
        LevelAccuracy = 1;
        LevelEarnings = 1;
        GalaxyClearLevel = 0;
        LastWeaponUnlockID = 0;
    }
}
