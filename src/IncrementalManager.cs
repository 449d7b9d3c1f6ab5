/*
 * Tracks the upgrade level of five game stats, keeping each level both in an IncrementalData entry
 * and in the matching save-data field. Awake loads the levels from the save, so it must run before
 * AddLevel or GetLevel index the dictionary. AddLevel pays through the game controller, clamps the
 * new level and stores it in both places. The getters read the current parameter objects from
 * DataManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ADIG;

public class IncrementalManager : BaseController
{
    public Dictionary<ETypeIncremental, IncrementalData> IncData = new Dictionary<ETypeIncremental, IncrementalData>();

    public float GravityTest = 1;
    public float SpeedTest = 1;

    void Awake()
    {
        IncData.Add(ETypeIncremental.POWER, new IncrementalData(){ Type = ETypeIncremental.POWER, ActualLevel = DataManager.Instance.SavegameData.LevelPower});
        IncData.Add(ETypeIncremental.GRAVITY, new IncrementalData(){ Type = ETypeIncremental.GRAVITY, ActualLevel = DataManager.Instance.SavegameData.LevelGravity});
        IncData.Add(ETypeIncremental.SPAWNRATE, new IncrementalData(){ Type = ETypeIncremental.SPAWNRATE, ActualLevel = DataManager.Instance.SavegameData.LevelSpawnrate});
        IncData.Add(ETypeIncremental.ACCURACY, new IncrementalData(){ Type = ETypeIncremental.ACCURACY, ActualLevel = DataManager.Instance.SavegameData.LevelAccuracy});
        IncData.Add(ETypeIncremental.EARNINGS, new IncrementalData(){ Type = ETypeIncremental.EARNINGS, ActualLevel = DataManager.Instance.SavegameData.LevelEarnings});
    }

    /// <summary>
    /// Returns the new level, or 0 when payment was refused. ignoreCheck skips payment entirely.
    /// </summary>
    public int AddLevel(ETypeIncremental type, int amount = 1, bool ignoreCheck = false)
    {
        if (!ignoreCheck && !BaseController.MainController.GameController.UpgradeIncemental(this.GetPrice(type)))
        {
            return 0;
        }
        int newLevel = IncData[type].ActualLevel + amount;
        // The level never drops below 1. Example: level 3 with amount -5 gives -2, which is raised
        // to 1.
        newLevel = Math.Max(newLevel, 1);

        if (type == ETypeIncremental.SPAWNRATE)
        {
            // Only spawn rate is capped here, at 100. This method caps no other stat.
            newLevel = Math.Min(newLevel, 100);
        }

        IncData[type].ActualLevel = newLevel;

        // Each stat is mirrored into its own save field. A type with no case updates only the
        // dictionary.
        switch (type)
        {
            case ETypeIncremental.POWER:
                DataManager.Instance.SavegameData.LevelPower = newLevel;
                break;
            case ETypeIncremental.GRAVITY:
                DataManager.Instance.SavegameData.LevelGravity = newLevel;
                break;
            case ETypeIncremental.SPAWNRATE:
                DataManager.Instance.SavegameData.LevelSpawnrate = newLevel;
                break;
            case ETypeIncremental.ACCURACY:
                DataManager.Instance.SavegameData.LevelAccuracy = newLevel;
                break;
            case ETypeIncremental.EARNINGS:
                DataManager.Instance.SavegameData.LevelEarnings = newLevel;
                break;

        }

        return newLevel;
    }

    public int GetLevel(ETypeIncremental type)
    {
        return IncData[type].ActualLevel;
    }

    public long GetPrice(ETypeIncremental type)
    {
        switch (type)
        {
            case ETypeIncremental.POWER:
                return DataManager.Instance.CurrentPowerParam.Cost;
            case ETypeIncremental.SPAWNRATE:
                return DataManager.Instance.CurrentSpawnrateParam.Cost;
            case ETypeIncremental.EARNINGS:
                return DataManager.Instance.CurrentEarningParam.Cost;
            case ETypeIncremental.ACCURACY:
                return DataManager.Instance.CurrentAccuracyParam.Cost;
            case ETypeIncremental.GRAVITY:
                return DataManager.Instance.CurrentGravityParam.Cost;
            default:
                return 0;
        }
    }

    public float GetSpawrateMultiplier()
    {
        // Example: Value 2 with GameSpeedBoost 2 gives 2 / 4 = 0.5, while a boost of 1 leaves
        // Value unchanged.
        return DataManager.Instance.CurrentSpawnrateParam.Value / Mathf.Pow(MainController.GameController.GameSpeedBoost, 2);
    }

    public float GetGravityMultiplier()
    {       
        // Gravity scales the opposite way to spawn rate: Value 2 with boost 2 gives 2 * 4 = 8.
        return DataManager.Instance.CurrentGravityParam.Value * Mathf.Pow(MainController.GameController.GameSpeedBoost, 2);
    }
    
    public float GetSpeedMultiplier()
    {
        return DataManager.Instance.CurrentGravityParam.ValueSpeed;
    }

    public float GetAccuracyPercentage()
    {
        return DataManager.Instance.CurrentAccuracyParam.Value;
    }

    /// <summary>
    /// The maximum level is the entry count of that stat's level table, and unknown types give 0.
    /// </summary>
    public int GetMaxLevel(ETypeIncremental type)
    {
        switch (type)
        {
            case ETypeIncremental.POWER:
                return DataManager.Instance.PowerLevelDictionary.Count;
            case ETypeIncremental.SPAWNRATE:
                return DataManager.Instance.SpawnrateLevelDictionary.Count;
            case ETypeIncremental.EARNINGS:
                return DataManager.Instance.EarningLevelDictionary.Count;
            case ETypeIncremental.ACCURACY:
                return DataManager.Instance.AccuracyLevelDictionary.Count;
            case ETypeIncremental.GRAVITY:
                return DataManager.Instance.GravityLevelDictionary.Count;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Sets every stat back to 1 with no price check.
    /// </summary>
    public void Reset()
    {
        foreach (var item in this.IncData)
        {
            item.Value.ActualLevel = 1;
        }

        DataManager.Instance.SavegameData.LevelPower = 1;
        DataManager.Instance.SavegameData.LevelGravity= 1;
        DataManager.Instance.SavegameData.LevelSpawnrate = 1;
        DataManager.Instance.SavegameData.LevelAccuracy = 1;
        DataManager.Instance.SavegameData.LevelEarnings = 1;
    }

    public long GetOfflineReward(int _Hours, int _Minutes)
    {
        // Less than one full hour earns nothing, whatever the minutes.
        if(_Hours == 0)
        {
            return 0;
        }
        // Dividing by 60.0f keeps the minutes fractional. Example: 2 hours 30 minutes gives 2.5
        // hours of Earning, and 80 hours is capped at 72.
        float passedHour = _Hours + _Minutes / 60.0f;
        passedHour = Math.Min(passedHour, 72);

        // The cast to long truncates the fractional part.
        return (long)(passedHour * DataManager.Instance.CurrentEarningParam.Earning);
    }
}
