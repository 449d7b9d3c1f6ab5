/*
 * Starts a fresh game and checks the opening texts plus the banner and Kochava lines in the log.
 * It then lets play earn money, quits and restarts, and checks that the same amount is read back
 * and shown.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheGameAndReadsTheSaveBack()
    {
        using var run = new GameRun();
        string screen = run.Screen();
        Assert.Contains("GameUIController/MoneyText: $", screen);
        Assert.Contains("GameUIController/DiamondText: 0", screen);
        Assert.Contains("ButtonPower/LevelText: LV 1", screen);
        Assert.Contains("ButtonOffline/PriceText: $50", screen);
        Assert.Contains("ButtonWeapon(Clone)/NameText: CIRCULAR RAID", screen);
        Assert.Contains("ButtonBooster(Clone)/TitleText: COOLDOWN REDUCER", screen);
        Assert.Contains("ButtonMissile(Clone)/Titletext: MINI ROCKET", screen);
        Assert.Contains("ButtonShop(Clone)/Titletext: MEMBERSHIP", screen);
        Assert.Contains("Appodeal: bottom banner shown", run.Log);
        Assert.Contains("Kochava: initialized", run.Log);

        // Five seconds of play earn money without any input. OnApplicationQuit saves it before
        // Start reads the save again.
        run.Do("wait 5");
        long money = GameRun.Save.Money;
        Assert.True(money > 0);
        Engine.Send("OnApplicationQuit");
        run.Start();
        Assert.Equal(money, GameRun.Save.Money);
        Assert.Contains("MoneyText: $" + money, run.Screen());
    }
}
