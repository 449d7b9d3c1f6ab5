/*
 * Applies timed multipliers to values on MainController.GameController: each boost multiplies at
 * once, and a coroutine divides it back out after the given seconds. Only the cooldown reducer is
 * recorded in the save data, and Start resumes it for the seconds left. Other code reaches this
 * object through MainController.BoosterManager, which Awake sets.
 */
using System.Collections;
using UnityEngine;
using System;

public class BoosterManager : BaseController
{
    public override void Awake()
    {
        MainController.BoosterManager = this;
    }

    // Use this for initialization
    void Start()
    {
      
        //stopping booster regen and cooldown while refeshing
        if (MainController.GameController.CooldownReducer > 1)
        {
            // Skip resuming when a reducer is already active, since CooldownReducer would refuse
            // and show an alert.
            return;
        }

        if (DataManager.Instance.SavegameData.CooldownReducerStart != DateTime.MinValue)
        {
            if ((DateTime.Now - DataManager.Instance.SavegameData.CooldownReducerStart).TotalSeconds < DataManager.Instance.SavegameData.CooldownReducerTimeEffect)
            {
                // Example: a 600 s effect started 250.7 s ago gives 600 - 250 = 350 s. Passing
                // that on rewrites the saved start to now and the duration to 350, so the end time
                // stays the same.
                int remainTime = (int)DataManager.Instance.SavegameData.CooldownReducerTimeEffect - (int)(DateTime.Now - DataManager.Instance.SavegameData.CooldownReducerStart).TotalSeconds; // in seconds
                CooldownReducer(DataManager.Instance.SavegameData.CooldownReducerMutiply, remainTime);
            }
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BoosterSpeed(float multiply, float timeEff)
    {

        MainController.GameController.GameSpeedBoost *= multiply;

        StartCoroutine(ExpireBoosterSpeed(multiply, timeEff));
    }


    IEnumerator ExpireBoosterSpeed(float multiply, float timeEff)
    {
        yield return new WaitForSeconds(timeEff);

        // Undo the boost only while the quotient stays at least 1 and multiply is nonzero. Stacked
        // boosts each divide out their own factor: 1 x2 x3 = 6, then 6/2 = 3 when the first
        // expires, then 3/3 = 1.
        if ((MainController.GameController.GameSpeedBoost / multiply >= 1) && (System.Math.Abs(multiply) > 0.0f))
        {
            MainController.GameController.GameSpeedBoost = MainController.GameController.GameSpeedBoost / multiply;
        }
    }


    public bool CooldownReducer(float multiply, float timeEff)
    {
        if (MainController.GameController.CooldownReducer > 1)
        {
            int remainTime = (int)DataManager.Instance.SavegameData.CooldownReducerTimeEffect - (int)(DateTime.Now - DataManager.Instance.SavegameData.CooldownReducerStart).TotalSeconds; // in seconds
            TimeSpan remainTimeSpan = TimeSpan.FromSeconds(remainTime);
            // TimeSpan.Hours drops whole days, so 3725 s shows as 01h:02m:05s.
            string message = string.Format("{0:D2}h:{1:D2}m:{2:D2}s", remainTimeSpan.Hours, remainTimeSpan.Minutes, remainTimeSpan.Seconds);
            MainController.PopupController.PopupAlert.Show("You are in Cooldown Reducer already\n" + message + " remain!");
            return false;
        }
        // An active reducer is recognised only as a value above 1, so the refusal above depends on
        // multiply exceeding 1.
        MainController.GameController.CooldownReducer *= multiply;

        StartCoroutine(ExpireCooldownReducer(multiply, timeEff));

        DataManager.Instance.SavegameData.CooldownReducerTimeEffect = timeEff;
        DataManager.Instance.SavegameData.CooldownReducerStart = DateTime.Now;
        DataManager.Instance.SavegameData.CooldownReducerMutiply = multiply;
        return true;
    }


    IEnumerator ExpireCooldownReducer(float multiply, float timeEff)
    {
        yield return new WaitForSeconds(timeEff);

        if ((MainController.GameController.CooldownReducer / multiply >= 1) && (System.Math.Abs(multiply) > 0.0f))
        {
            MainController.GameController.CooldownReducer = MainController.GameController.CooldownReducer / multiply;
        }
    }

    public void TimeWarpBooster(int hours)
    {
        // Gives at once the offline reward for the given hours, added straight to money.
        long earning = MainController.IncrementalManager.GetOfflineReward(hours, 0);
        MainController.GameUIController.AddMoney(earning);
    }


}
