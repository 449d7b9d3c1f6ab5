/*
 * Checks the upgrade, weapon, booster and missile tiles by clicking them through GameRun or
 * invoking their buttons directly. Each test then reads the save, the tile texts and the rockets
 * in the scene. The helpers find a tile by object name and its position in FindObjectsOfType
 * order, so an index is the order Unity returns, not a place on screen. PlayTests.NextLaunch is
 * used to measure launch timing and direction.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    static Button Tile(string name, int index) => UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.name == name).ElementAt(index);

    static string Status(int weapon) => Tile("ButtonWeapon(Clone)", weapon).transform.Find("StatusText").GetComponent<Text>().text;

    /// <summary>
    /// A tile counts as dimmed while its DisableObject child is active.
    /// </summary>
    static bool Dimmed(string tile, int index) => Tile(tile, index).transform.Find("DisableObject").gameObject.activeSelf;

    static int RocketCount() => UnityEngine.Object.FindObjectsOfType<Rocket>().Length;

    [Fact]
    public void UpgradeTilesBuyLevelsForMoneyUpToTheLast()
    {
        using var run = new GameRun();
        run.Do("type TestAddMoney 1000");
        long money = GameRun.Save.Money;
        // Power level 1 costs $50, and level 2 is then priced at $70.
        Tile("ButtonPower", 0).onClick.Invoke();
        Assert.Equal(money - 50, GameRun.Save.Money);
        Assert.Equal(2, GameRun.Save.LevelPower);
        string screen = run.Screen();
        Assert.Contains("ButtonPower/LevelText: LV 2", screen);
        Assert.Contains("ButtonPower/PriceText: $70", screen);

        // UpdateMoney adds its argument, so this leaves exactly $60, short of the $70 price; the
        // click changes neither money nor level.
        GameRun.Main.GameController.UpdateMoney(-GameRun.Save.Money + 60);
        Tile("ButtonPower", 0).onClick.Invoke();
        Assert.Equal(60, GameRun.Save.Money);
        Assert.Equal(2, GameRun.Save.LevelPower);

        // Two +10 debug clicks from level 2 would reach 22, but the level stops at 20 and the
        // price reads MAX. A click at the top charges nothing, even with ample money.
        run.Do("click AddPower10", "click AddPower10");
        Assert.Equal(20, GameRun.Save.LevelPower);
        Assert.Contains("ButtonPower/PriceText: MAX", run.Screen());
        run.Do("type TestAddMoney 100000000");
        money = GameRun.Save.Money;
        Tile("ButtonPower", 0).onClick.Invoke();
        Assert.Equal(money, GameRun.Save.Money);
        Assert.Equal(20, GameRun.Save.LevelPower);
    }

    [Fact]
    public void EachUpgradeChangesItsPartOfPlay()
    {
        using var run = new GameRun(save => save.LevelEarnings = 3);
        var holes = GameRun.Main.HoleManager;
        run.Do("click AddPower1");
        // At power level 2, a hole made with the current power value has a scale of 0.335.
        holes.RegisterExplode(new Vector3(0, 1.4f), DataManager.Instance.CurrentPowerParam.Value);
        Assert.Equal(0.335f, holes.m_HolesInstantiate.Last().transform.localScale.x, 3);

        // After the +10 spawn rate, the first launch is skipped, and the next one comes 20 frames
        // after it.
        run.Do("click AddSpawnrate10");
        PlayTests.NextLaunch();
        Assert.Equal(20, PlayTests.NextLaunch().frames);

        // One frame of a rocket at gravity level 11 is checked as one Euler step to four decimals:
        // velocity 4 along its up axis minus 18 × FrameTime toward the origin, all times
        // FrameTime.
        run.Do("click AddGravity10");
        Rocket rocket = PlayTests.NextLaunch().rocket;
        Vector3 start = rocket.transform.position, up = rocket.transform.up;
        Engine.Frame();
        Vector3 expected = start + (up * 4f - start.normalized * (18f * Engine.FrameTime)) * Engine.FrameTime;
        Assert.Equal(0, Vector3.Distance(expected, rocket.transform.position), 4);

        // After two +10 accuracy clicks and a tap, each of the next three rockets points within
        // 1.51 degrees of the origin.
        run.Do("click AddAccuracy10", "click AddAccuracy10", "tap 200 700");
        for (int i = 0; i < 3; i++)
        {
            rocket = PlayTests.NextLaunch().rocket;
            Assert.InRange(Vector2.Angle(rocket.transform.up, -rocket.transform.position), 0, 1.51f);
        }

        // The offline reward for one hour is 100 per earnings level: 300 at level 3, and 200 after
        // lowering to 2.
        Assert.Equal(300, GameRun.Main.IncrementalManager.GetOfflineReward(1, 0));
        run.Do("click RemoveOffline1");
        Assert.Equal(200, GameRun.Main.IncrementalManager.GetOfflineReward(1, 0));
    }

    [Fact]
    public void AnUnlockedWeaponFiresThenWaitsItsCooldownAndALockedOneDoesNothing()
    {
        using var run = new GameRun(save => save.CurrentLevel = 2);
        run.Do("wait 0.1");
        // At level 2 only weapon 0 is unlocked, and clicking a locked tile launches no rocket.
        Assert.Equal("READY", Status(0));
        Assert.Equal("LOCKED", Status(1));
        int rockets = RocketCount();
        Tile("ButtonWeapon(Clone)", 1).onClick.Invoke();
        Assert.Equal(rockets, RocketCount());

        Tile("ButtonWeapon(Clone)", 0).onClick.Invoke();
        Assert.Equal(rockets + 1, RocketCount());
        // Weapon 0 waits 20 s. After 1.5 s it shows 19s and refuses to fire, and 18.5 s later it
        // is READY. With CooldownReducer at 2 the wait halves to 10 s, so 8.5 s left shows as 9s.
        run.Do("wait 1.5");
        Assert.Equal("19s", Status(0));
        rockets = RocketCount();
        Tile("ButtonWeapon(Clone)", 0).onClick.Invoke();
        Assert.Equal(rockets, RocketCount());
        run.Do("wait 18.5");
        Assert.Equal("READY", Status(0));

        GameRun.Main.GameController.CooldownReducer = 2;
        run.Do("click ButtonWeapon(Clone) 0", "wait 1.5");
        Assert.Equal("9s", Status(0));
    }

    [Fact]
    public void BoostersSpeedUpWarpTimeAndReduceCooldowns()
    {
        using var run = new GameRun(save => save.Diamond = 100);
        // Booster 0 costs no diamonds and doubles game speed, cutting the launch gap to 8 frames;
        // by 310 s it has ended.
        run.Do("click ButtonBooster(Clone) 0", "wait 0.1");
        Assert.Equal(2, GameRun.Main.GameController.GameSpeedBoost);
        PlayTests.NextLaunch();
        Assert.Equal(8, PlayTests.NextLaunch().frames);
        run.Do("wait 310");
        Assert.Equal(1, GameRun.Main.GameController.GameSpeedBoost);

        // Booster 1 costs 20 diamonds and pays two hours of earnings at once, $200 at the default
        // level. Booster 2 costs 30 diamonds and halves cooldowns for 30 minutes.
        long money = GameRun.Save.Money;
        run.Do("click ButtonBooster(Clone) 1");
        Assert.Equal(80, GameRun.Save.Diamond);
        Assert.Equal(money + 200, GameRun.Save.Money);
        Assert.Contains("PopupWhite(Clone)/DescText: You have received $200 by 2 hours instanly!", run.Screen());

        run.Do("click Close", "click ButtonBooster(Clone) 2");
        Assert.Equal(50, GameRun.Save.Diamond);
        Assert.Equal(2, GameRun.Main.GameController.CooldownReducer);
        Assert.Contains("PopupWhite(Clone)/DescText: Cooldown are now reduced X2 for 30 min", run.Screen());
    }

    [Fact]
    public void TheCooldownReducerRefusesASecondOneAndResumesAfterARestart()
    {
        using var run = new GameRun(save => save.Diamond = 100);
        // A second cooldown reducer while one runs is refused with an alert and costs nothing, so
        // diamonds stay at 100 − 30 = 70. The reducer survives a quit and restart, and it ends
        // once the earlier 10 s plus 1810 s pass 30 minutes.
        run.Do("click ButtonBooster(Clone) 2", "wait 10");
        run.Do("click ButtonBooster(Clone) 2");
        Assert.Contains("PopupAlert(Clone)/ContentText: You are in Cooldown Reducer already 00h:", run.Screen());
        Assert.Equal(2, GameRun.Main.GameController.CooldownReducer);
        Assert.Equal(70, GameRun.Save.Diamond);

        Engine.Send("OnApplicationQuit");
        run.Start();
        Assert.Equal(2, GameRun.Main.GameController.CooldownReducer);
        run.Do("wait 1810");
        Assert.Equal(1, GameRun.Main.GameController.CooldownReducer);
    }

    [Fact]
    public void TilesAreDimmedWhileDiamondsAreShortAndTheAdBoosterNever()
    {
        // With 25 diamonds, booster 1 (20) is affordable, while booster 2 (30) and the missile
        // (50) are dimmed, and clicking those spends nothing. Once booster 1 leaves 5 diamonds it
        // dims too, but booster 0 is never dimmed.
        using var run = new GameRun(save => save.Diamond = 25);
        Assert.False(Dimmed("ButtonBooster(Clone)", 0));
        Assert.False(Dimmed("ButtonBooster(Clone)", 1));
        Assert.True(Dimmed("ButtonBooster(Clone)", 2));
        Assert.True(Dimmed("ButtonMissile(Clone)", 0));
        run.Do("click ButtonBooster(Clone) 2", "click ButtonMissile(Clone)");
        Assert.Equal(25, GameRun.Save.Diamond);
        Assert.Equal(1, GameRun.Main.GameController.CooldownReducer);

        run.Do("click ButtonBooster(Clone) 1");
        Assert.Equal(5, GameRun.Save.Diamond);
        Assert.True(Dimmed("ButtonBooster(Clone)", 1));
        Assert.False(Dimmed("ButtonBooster(Clone)", 0));
    }

    [Fact]
    public void AMissileBoughtWithDiamondsUnlocksItsWeaponOnce()
    {
        // The missile costs 50 diamonds and adds weapon id 3 to WeaponShopUnlock, making weapon
        // tile 2 READY. A second click is ignored, with no charge and no duplicate entry.
        using var run = new GameRun(save => save.Diamond = 120);
        Assert.Equal("LOCKED", Status(2));
        Assert.False(Dimmed("ButtonMissile(Clone)", 0));
        run.Do("click ButtonMissile(Clone)", "wait 0.1");
        Assert.Equal(70, GameRun.Save.Diamond);
        Assert.Contains(3, GameRun.Save.WeaponShopUnlock);
        Assert.Equal("READY", Status(2));
        string screen = run.Screen();
        Assert.Contains("PopupAlert(Clone)/ContentText: Unlock Mini Rocket Success!", screen);
        Assert.Contains("ButtonMissile(Clone)/UnlockedObject: (UnlockedObject)", screen);

        run.Do("click ButtonMissile(Clone)");
        Assert.Equal(70, GameRun.Save.Diamond);
        Assert.Single(GameRun.Save.WeaponShopUnlock);
    }
}
