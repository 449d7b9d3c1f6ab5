/*
 * Play-tests the game through GameRun: each test starts a fresh run, drives it by single engine
 * frames, by `wait`, `tap`, `click` and `toggle` commands or by calling HoleManager directly, then
 * checks the live scene, the captured log and the save data. NextLaunch and WinLevel are the
 * shared steps. The first advances one frame at a time until a Rocket exists that was not there
 * before. The second has HoleManager end the level and waits out the transition. The checks cover
 * rocket timing and aim, hole merging and pay, worm and planet death, level advance, the
 * galaxy-cleaned reward, ad spacing and the prestige reset at level 100.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    static GameController Game => GameRun.Main.GameController;

    static HoleManager Holes => GameRun.Main.HoleManager;

    static Rocket[] Rockets() => UnityEngine.Object.FindObjectsOfType<Rocket>();

    /// <summary>
    /// Bearing of a point around the origin in degrees, measured from +y towards +x and wrapped
    /// into [0, 360). (1, 0) gives 90, and (-1, 0) gives -90 + 360 = 270. The first test expects
    /// FocusTargetAngle in this same measure.
    /// </summary>
    static float AngleOf(Vector3 position) => (Mathf.Atan2(position.x, position.y) * Mathf.Rad2Deg + 360) % 360;

    /// <summary>Runs until the next rocket launches: it stands at its spawn point; frames counts the wait.</summary>
    public static (Rocket rocket, int frames) NextLaunch()
    {
        // A rocket counts as launched only if it was not alive before the loop. A return value of
        // 1 means it appeared on the first frame. After 199 frames with none, the test fails.
        var before = Rockets();
        for (int frames = 1; frames < 200; frames++)
        {
            Engine.Frame();
            Rocket launched = Rockets().Except(before).FirstOrDefault();
            // FirstOrDefault gives null when nothing is new, and the bool conversion turns that
            // into false.
            if (launched) return (launched, frames);
        }
        throw new Exception("no launch");
    }

    /// <summary>Ends the level as a hole at the core does, and runs through the level's end.</summary>
    public static void WinLevel(GameRun run, float seconds = 5)
    {
        // Ends the level directly, without waiting for rockets to dig to the core. The default of
        // five seconds covers the end-of-level sequence.
        Holes.PlanetDestroy();
        run.Do("wait " + seconds);
    }

    [Fact]
    public void RocketsLaunchAtTheSpawnRateAndATapAimsTheNextThree()
    {
        using var run = new GameRun();
        // The first call lines up on a launch, so the second measures one full period between
        // launches.
        NextLaunch();
        Assert.Equal(30, NextLaunch().frames);

        // A tap at this point is expected to leave no aim: no marker and a null angle.
        run.Do("tap 360 100");
        Assert.Null(GameObject.Find("TargetEff(Clone)"));
        Assert.Null(Game.FocusTargetAngle);

        run.Do("tap 500 900");
        Assert.NotNull(GameObject.Find("TargetEff(Clone)"));
        float aim = Game.FocusTargetAngle.Value;
        // Each of the next three launches must sit at the aimed bearing, to one decimal place. Its
        // nose must also be within 30 degrees of pointing at the core (-position); the extra 0.01
        // allows for float error.
        for (int shot = 0; shot < 3; shot++)
        {
            Rocket rocket = NextLaunch().rocket;
            Assert.Equal(aim, AngleOf(rocket.transform.position), 1);
            Assert.InRange(Vector2.Angle(rocket.transform.up, -rocket.transform.position), 0, 30.01f);
        }
        // The fourth rocket is no longer aimed: its z rotation is back to 0.
        Assert.Equal(0, NextLaunch().rocket.transform.eulerAngles.z);
        run.Do("wait 1");
        Assert.Null(GameObject.Find("TargetEff(Clone)"));
    }

    [Fact]
    public void HitsPayAndDigHolesUntilThePlanetDies()
    {
        using var run = new GameRun();
        run.Do("wait 10");
        Assert.NotEmpty(Holes.m_HolesInstantiate);
        Assert.Equal(10 * Holes._HoleName, GameRun.Save.Money);
        // Steps one second at a time, for up to 300, until the level ends.
        for (int i = 0; i < 300 && !Game.IsLevelEnd; i++) Engine.Run(1);
        Assert.True(Game.WormIsDying);
        // At least one hole must have reached the core, that is, its centre lies within its own x
        // scale plus 0.1 of the origin.
        Assert.Contains(Holes.m_HolesInstantiate, h => h && h.transform.position.magnitude <= h.transform.localScale.x + 0.1f);
        Assert.Contains("WIN LEVEL: 1", run.Log);
    }

    [Fact]
    public void CloseSmallHolesMergeAndLargeOrFarOnesDoNot()
    {
        using var run = new GameRun();
        // Two 0.3 hits 0.1 apart merge into one hole. It sits at their midpoint, (0 + 0.1) / 2 =
        // 0.05, and its scale is 0.3 + 0.3 = 0.6.
        Holes.RegisterExplode(new Vector3(0, 1.5f), 0.3f);
        Holes.RegisterExplode(new Vector3(0.1f, 1.5f), 0.3f);
        GameObject merged = Assert.Single(Holes.m_HolesInstantiate);
        Assert.Equal(0.05f, merged.transform.position.x, 3);
        Assert.Equal(0.6f, merged.transform.localScale.x, 3);

        // A third hit on the same spot grows the hole to 0.9. A fourth there stays separate, as
        // does the far hit at (-1.5, 0), which leaves three holes.
        Holes.RegisterExplode(new Vector3(0.1f, 1.5f), 0.3f);
        Assert.Equal(0.9f, Assert.Single(Holes.m_HolesInstantiate).transform.localScale.x, 3);
        Holes.RegisterExplode(new Vector3(0.1f, 1.5f), 0.3f);
        Holes.RegisterExplode(new Vector3(-1.5f, 0), 0.3f);
        Assert.Equal(3, Holes.m_HolesInstantiate.Count);
        Assert.Equal(50, GameRun.Save.Money);
    }

    [Fact]
    public void AHoleNearTheCoreKillsTheWormAndOneAtTheCoreThePlanet()
    {
        using var run = new GameRun();
        // For a 0.3 hole, 0.95 from the core is expected to miss the worm, while 0.85 kills it
        // without ending the level.
        Holes.RegisterExplode(new Vector3(0.95f, 0), 0.3f);
        Assert.False(Game.WormIsDying);
        Holes.RegisterExplode(new Vector3(0, 0.85f), 0.3f);
        Assert.True(Game.WormIsDying);
        Assert.False(Game.IsLevelEnd);
        run.Do("wait 1.5");
        // After 1.5 seconds the dying worm's sprite has shrunk to zero width.
        Assert.Equal(0, Game.WormParentObject.GetComponentInChildren<WormSprite>().transform.localScale.x, 3);

        // A hole this close to the core ends the level, and the log shows the win.
        Holes.RegisterExplode(new Vector3(-0.35f, 0), 0.3f);
        Assert.True(Game.IsLevelEnd);
        Assert.Contains("WIN LEVEL: 1", run.Log);
    }

    [Fact]
    public void LevelsAdvanceWithUnlocksBossEffectAndGalaxyCleaned()
    {
        using var run = new GameRun();
        WinLevel(run);
        Assert.Equal(2, GameRun.Save.CurrentLevel);
        string screen = run.Screen();
        Assert.Contains("ProgressLevel/LevelText: LEVEL 2", screen);
        Assert.Contains("NameText: CIRCULAR RAID\nGameUIController/WeaponMenu/ButtonWeapon(Clone)/StatusText: READY", screen);
        WinLevel(run);
        Assert.DoesNotContain("interstitial shown", run.Log);

        // Level 3 is won by hand here, because the boss effect appears 3.5 seconds into the end,
        // before the level turns to 4.
        Holes.PlanetDestroy();
        run.Do("wait 3.5");
        Assert.NotNull(GameObject.Find("BossFightEffect1(Clone)"));
        run.Do("wait 1.5");
        Assert.Equal(4, GameRun.Save.CurrentLevel);
        Assert.Contains("Appodeal: interstitial shown", run.Log);

        // Winning level 4 keeps it at 4 and opens the galaxy-cleaned popup. Only ButtonCollect
        // pays the 400 and moves to level 5.
        long money = GameRun.Save.Money;
        WinLevel(run);
        Assert.Equal(4, GameRun.Save.CurrentLevel);
        screen = run.Screen();
        Assert.Contains("PopupGalaxyCleaned(Clone)/NameWeaponText: LINEAR RAID", screen);
        Assert.Contains("PopupGalaxyCleaned(Clone)/ValueText: 400", screen);
        run.Do("click ButtonCollect", "wait 1");
        Assert.Equal(money + 400, GameRun.Save.Money);
        Assert.Equal(5, GameRun.Save.CurrentLevel);
        Assert.Null(GameObject.Find("PopupGalaxyCleaned(Clone)"));
        // Exactly one interstitial in the whole run: the one at the end of level 3.
        Assert.Single(run.Log.Split("interstitial shown").Skip(1));
    }

    [Fact]
    public void GalaxyCleanedPaysTwiceAfterTheAdDoubledForEliteAndAutoPlaySkipsIt()
    {
        // ButtonCollectx2 doubles the galaxy reward of level 4: 2 × 400 = 800.
        using var run = new GameRun(save => save.CurrentLevel = 4);
        WinLevel(run);
        run.Do("click ButtonCollectx2", "wait 1");
        Assert.Equal(800, GameRun.Save.Money);
        Assert.Equal(5, GameRun.Save.CurrentLevel);

        run.Do("click AddLevel1", "click AddLevel1", "click AddLevel1");
        GameRun.Save.IsElite = true;
        WinLevel(run);
        Assert.Contains("TextCollectx2: COLLECT X4", run.Screen());
        run.Do("click ButtonCollect", "wait 1");
        Assert.Equal(800 + 1600, GameRun.Save.Money);

        run.Do("click AddLevel1", "click AddLevel1", "click AddLevel1", "toggle AutoPlayCheck");
        WinLevel(run);
        // Level trace: 5, three AddLevel1 clicks to 8, collect to 9, three more clicks to 12. The
        // auto-played end of 12 goes straight to 13, with no popup and no payment.
        Assert.Equal(13, GameRun.Save.CurrentLevel);
        Assert.Null(GameObject.Find("PopupGalaxyCleaned(Clone)"));
        Assert.Equal(2400, GameRun.Save.Money);

        // Collecting after the debug panel brought the boss near still loads the next level.
        run.Do("toggle AutoPlayCheck", "click AddLevel1", "click AddLevel1", "click AddLevel1");
        WinLevel(run);
        // The popup opens at level 16 (13 plus three clicks). RemoveLevel1 is clicked while it is
        // open, and collecting must still land on level 16.
        run.Do("click RemoveLevel1", "click ButtonCollect", "wait 2");
        Assert.Contains("ProgressLevel/LevelText: LEVEL 16", run.Screen());
    }

    [Fact]
    public void InterstitialsComeAtMostOnceAMinute()
    {
        using var run = new GameRun(save => save.CurrentLevel = 5);
        WinLevel(run);
        WinLevel(run);
        Assert.Single(run.Log.Split("interstitial shown").Skip(1));
        // Moving the last ad 61 seconds into the past puts it just over a minute ago, so the next
        // win may show one.
        GameRun.Main.AdController.LastTimeShowAds = DateTime.Now.AddSeconds(-61);
        WinLevel(run);
        // Splitting on the phrase gives one more piece than it has occurrences, hence the minus
        // one.
        Assert.Equal(2, run.Log.Split("interstitial shown").Length - 1);
    }

    [Fact]
    public void LevelsStopAtTheLastAndItsEndOpensPrestige()
    {
        using var run = new GameRun(save => { save.Diamond = 7; save.LevelPower = 3; });
        // Eleven clicks of AddLevel10 from level 1 would pass 100, so this checks that the level
        // stops at 100. The direct LoadNewLevel call checks the same cap.
        for (int i = 0; i < 11; i++) run.Do("click AddLevel10");
        Assert.Equal(100, GameRun.Save.CurrentLevel);
        GameRun.Main.StartCoroutine(Holes.LoadNewLevel());
        Assert.Equal(100, GameRun.Save.CurrentLevel);

        WinLevel(run);
        Assert.Contains("PopupPrestige(Clone)/PanelClose: [PanelClose]", run.Screen());
        run.Do("click PanelClose", "wait 1");
        // Closing the prestige popup resets the level, LevelPower and money, but keeps the
        // diamonds. It leaves exactly one Prestige(Clone) object in the scene.
        Assert.Equal(1, GameRun.Save.CurrentLevel);
        Assert.Equal(1, GameRun.Save.LevelPower);
        Assert.Equal(0, GameRun.Save.Money);
        Assert.Equal(7, GameRun.Save.Diamond);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "Prestige(Clone)");
        Assert.Contains("ButtonPower/LevelText: LV 1", run.Screen());
    }
}
