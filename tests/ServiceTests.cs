/*
 * Drives the game through GameRun, which starts it with an optional edit to the save and exposes
 * the save, the screen text and a log, to check offline earnings, settings, autosave and
 * reminders, ads, Facebook login, analytics, the debug panel and a few public calls. Each test
 * disposes its run through using. Some tests quit with OnApplicationQuit and call Start again to
 * check what survives a restart. Tests that set static switches on Appodeal or FB put them back
 * before returning, so later tests see the defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AppodealAds.Unity.Api;
using Assets.SimpleAndroidNotifications;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    /// <summary>
    /// Resolved on each access, so it follows the current run even after a restart.
    /// </summary>
    static GameController Game => GameRun.Main.GameController;

    [Fact]
    public void AStartHoursAfterTheLastSavePaysOfflineEarnings()
    {
        // Three hours at earnings level 2 are expected to pay $600, which is 200 per hour at that
        // level, and the popup is already up when the game starts.
        using var run = new GameRun(save => { save.LevelEarnings = 2; save.TimeOffline = DateTime.Now.AddHours(-3); });
        Assert.Contains("PopupEarning(Clone)/ValueText: $600", run.Screen());
        long money = GameRun.Save.Money;
        run.Do("click ButtonCollect");
        Assert.Equal(money + 600, GameRun.Save.Money);
        Assert.False(GameRun.Main.PopupController.PopupEarning.IsShowing);

        // With IsElite the doubled-collect button reads X4 and pays 4 × 600 = 2400; the money is
        // read after a 0.1 s wait.
        GameRun.Save.IsElite = true;
        GameRun.Main.PopupController.PopupEarning.Show(600);
        Assert.Contains("PopupEarning(Clone)/TextCollectx2: COLLECT X4", run.Screen());
        money = GameRun.Save.Money;
        run.Do("click ButtonCollectx2", "wait 0.1");
        Assert.Equal(money + 2400, GameRun.Save.Money);
    }

    /// <summary>
    /// At the default level the expected values are 100 per hour: 2.5 h gives 250, 30 h is capped
    /// at 24 h for 2400, and 0.9 h gives nothing. The popup shows only when the earning is above
    /// zero.
    /// </summary>
    [Theory]
    [InlineData(-0.9, 0)]
    [InlineData(-2.5, 250)]
    [InlineData(-30, 2400)]
    public void OfflineTimeCountsWholeHoursAndItsMinutesUpToADay(double hours, long earning)
    {
        using var run = new GameRun(save => save.TimeOffline = DateTime.Now.AddHours(hours));
        Assert.Equal(earning, Game.GetOfflineEarning());
        Assert.Equal(earning > 0, GameRun.Main.PopupController.PopupEarning.IsShowing);
    }

    [Fact]
    public void TheSettingPanelTogglesMusicAndSoundAndSavesThem()
    {
        using var run = new GameRun();
        run.Do("click ButtonSetting");
        Assert.Contains("Sound: Audio/Click", run.Log);
        Assert.Contains("PopupSetting/Popupsetting/ButtonMusic/Enable: ON", run.Screen());
        run.Do("click ButtonMusic", "click ButtonSound", "click ButtonSetting");
        // Splitting on the click sound and skipping the first piece leaves one piece per
        // occurrence, so the whole log holds exactly one click sound: the one from opening the
        // panel.
        Assert.Single(run.Log.Split("Sound: Audio/Click").Skip(1));
        Assert.Null(GameObject.Find("PopupSetting"));
        Assert.True(GameRun.Main.AudioController.GetComponent<AudioSource>().mute);

        // Quitting saves the settings, and Start builds a new run that reads them back, muting the
        // audio source again from the saved values.
        Engine.Send("OnApplicationQuit");
        run.Start();
        Assert.False(DataManager.Instance.SettingData.Music);
        Assert.False(DataManager.Instance.SettingData.Sound);
        Assert.True(GameRun.Main.AudioController.GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void ProgressIsSavedEveryTenSecondsAndOnPauseWhichReschedulesReminders()
    {
        using var run = new GameRun();
        // Nothing reaches the prefs file during the first nine seconds; at the tenth the save is
        // written, as the TimeOffline key shows.
        run.Do("wait 9");
        Assert.Equal(0, new FileInfo(run.PrefsPath).Length);
        run.Do("wait 1");
        Assert.Contains("TimeOffline", File.ReadAllText(run.PrefsPath));

        run.Do("type TestAddMoney 777", "pause");
        Assert.Contains("\\u0022Money\\u0022:" + GameRun.Save.Money, File.ReadAllText(run.PrefsPath));
        // Pausing schedules two reminders, one falling on the following day and one five to eight
        // days ahead. A second pause leaves the count at two, so rescheduling replaces the earlier
        // pair instead of adding to it.
        Assert.Equal(2, NotificationManager.Scheduled.Count);
        Assert.Equal(DateTime.Today.AddDays(1).AddHours(23), (DateTime.Now + NotificationManager.Scheduled[0].delay).Date.AddHours(23), TimeSpan.FromSeconds(1));
        Assert.InRange((DateTime.Now + NotificationManager.Scheduled[1].delay - DateTime.Today).TotalDays, 5, 8);
        run.Do("pause");
        Assert.Equal(2, NotificationManager.Scheduled.Count);
    }

    [Fact]
    public void AdsShowRewardedVideosAndBannersAsBoughtAndAdMobItsOwn()
    {
        using var run = new GameRun(save => save.IsNoAds = true);
        // With IsNoAds set, the bottom banner is skipped at start.
        Assert.Contains("Not Show Ads Banner Bot", run.Log);
        Assert.DoesNotContain("banner shown", run.Log);

        var outcome = new List<string>();
        // The first rewarded video finishes and calls the reward action. With
        // RewardedVideoFinishes off, the second calls the skip action and logs a skip event. The
        // finally block restores the flag for later tests.
        GameRun.Main.AdController.ShowRewardAds(() => outcome.Add("reward"), () => outcome.Add("skip"));
        run.Do("wait 0.1");
        Appodeal.RewardedVideoFinishes = false;
        try
        {
            GameRun.Main.AdController.ShowRewardAds(() => outcome.Add("reward"), () => outcome.Add("skip"));
            run.Do("wait 0.1");
        }
        finally
        {
            Appodeal.RewardedVideoFinishes = true;
        }
        Assert.Equal(new[] { "reward", "skip" }, outcome);
        Assert.Contains("Event: show_reward_ads_skip", run.Log);

        AdmobController admob = GameRun.Main.AdController.AdmobController;
        Assert.True(admob.IsFullAdsLoaded());
        // The interstitial is shown and closed at once here, logging unexpected_platform, so the
        // close action has run by the time ShowFullAds returns.
        admob.ShowFullAds(() => outcome.Add("closed"));
        Assert.Equal("closed", outcome.Last());
        Assert.Contains("AdMob: interstitial unexpected_platform shown and closed", run.Log);
        admob.LoadBannerBot();
        admob.ShowBanner();
        admob.HideBanner();
        // The whole log is filtered, so the five expected states cover every AdMob bottom-banner
        // line written during the run, not only those from the three calls above.
        var banner = run.Log.Split('\n').Where(l => l.StartsWith("AdMob: Bottom banner")).Select(l => l.Trim().Split(' ').Last());
        Assert.Equal(new[] { "loaded", "shown", "hidden", "shown", "hidden" }, banner);
        GameRun.Main.AdController.AppodealController.ShowBannerTop();
        Assert.Equal("Appodeal: top banner shown", run.LastLine("banner"));
    }

    [Fact]
    public void FacebookLogsInTheTestAccountAndReportsEachFailure()
    {
        using var run = new GameRun();
        Assert.Contains("Facebook: app activated", run.Log);
        var failures = new List<string>();
        FacebookController facebook = GameRun.Main.FacebookController;
        // With no account set, a login fails as Cancelled. A login error is passed on as its own
        // text, and an empty account dictionary fails as Empty Response.
        facebook.Login(null, failures.Add);
        FB.LoginError = "Network is unreachable";
        facebook.Login(null, failures.Add);
        FB.LoginError = null;
        FB.Account = new Dictionary<string, object>();
        facebook.Login(null, failures.Add);
        Assert.Equal(new[] { "Cancelled", "Network is unreachable", "Empty Response" }, failures);

        // A full account logs in and the avatar URL is built from its id, 1001. Setting FB.Account
        // back to null restores the default for later logins.
        FB.Account = new Dictionary<string, object> { ["id"] = "1001", ["name"] = "Ada Lovelace", ["first_name"] = "Ada" };
        bool success = false;
        facebook.Login(() => success = true, failures.Add);
        FB.Account = null;
        Assert.True(success && facebook.LoginAndGetInfoSuccess);
        Assert.Equal("Ada Lovelace", facebook.MyInfo.Name);
        Assert.Equal("Ada", facebook.MyInfo.FirstName);
        Assert.Equal("https://graph.facebook.com/1001/picture?type=large", facebook.MyInfo.UrlAvatar);
    }

    [Fact]
    public void AnalyticEventsAreWrittenWithTheirParameter()
    {
        using var run = new GameRun();
        // Buying shop tile 0 logs its product as the event parameter. An event without a parameter
        // logs its bare name, and each event sits on its own line.
        run.Do("click ButtonShop(Clone) 0");
        Assert.Contains("Event: Shop (Product: diamonds_small)", run.Log);
        GameRun.Main.AnalyticController.LogEvent("Level", "Type", 7);
        GameRun.Main.AnalyticController.LogEvent("Membership Start");
        Assert.Contains("Event: Level (Type: 7)\nEvent: Membership Start\n", run.Log);
    }

    [Fact]
    public void TheDebugPanelChangesLevelsWithoutPayingWithinTheTablesAndAddsMoney()
    {
        using var run = new GameRun();
        // From level 1, +10 and −1 give 10. Then −10, +1, −10 end at 1, so the level never drops
        // below 1.
        run.Do("click AddLevel10", "click RemoveLevel1");
        Assert.Equal(10, GameRun.Save.CurrentLevel);
        Assert.Contains("LevelText: LEVEL 10", run.Screen());
        run.Do("click RemoveLevel10", "click AddLevel1", "click RemoveLevel10");
        Assert.Equal(1, GameRun.Save.CurrentLevel);

        // Gravity goes 1 + 10 + 1 = 12, and the spawn rate stays at 1 when lowered from 1. None of
        // these clicks costs money, and the money box is cleared after adding.
        run.Do("click AddGravity10", "click AddGravity1", "click RemoveSpawnrate1");
        Assert.Equal(12, GameRun.Save.LevelGravity);
        Assert.Equal(1, GameRun.Save.LevelSpawnrate);
        Assert.Contains("ButtonGravity/LevelText: LV 12", run.Screen());
        Assert.Equal(0, GameRun.Save.Money);
        run.Do("type TestAddMoney 5000");
        Assert.Equal(5000, GameRun.Save.Money);
        Assert.Equal("", GameRun.Find<TMPro.TMP_Text>("TestAddMoney").text);
    }

    [Fact]
    public void PublicCallsRegenerateCancelMembershipShowLoadingAndReadTheCurve()
    {
        using var run = new GameRun(save => { save.IsElite = true; save.CurrentLevel = 50; });
        HoleManager holes = GameRun.Main.HoleManager;
        // Two holes are registered. Regenerate starts the restore effect, and after 0.6 s the
        // second hole is destroyed while only the one at y 1.4 remains. inner is compared with ==
        // because Unity's overloaded equality reports a destroyed object as null, which
        // Assert.Null would not detect.
        holes.RegisterExplode(new Vector3(0, 1.4f), 0.3f);
        holes.RegisterExplode(new Vector3(1.2f, 0), 0.3f);
        GameObject inner = holes.m_HolesInstantiate[1];
        holes.Regenerate();
        Assert.NotNull(GameObject.Find("RestoreEffect(Clone)"));
        run.Do("wait 0.6");
        Assert.True(inner == null);
        Assert.Equal(1.4f, Assert.Single(holes.m_HolesInstantiate).transform.position.y, 3);

        // Weapon 3 is READY only while IsElite holds. Cancelling membership locks it and shows the
        // bottom banner again.
        Assert.Equal("READY", UnityEngine.Object.FindObjectsOfType<ButtonWeapon>()[3].StatusText.text);
        Game.CancelMembership();
        run.Do("wait 0.1");
        Assert.False(GameRun.Save.IsElite);
        Assert.Equal("LOCKED", UnityEngine.Object.FindObjectsOfType<ButtonWeapon>()[3].StatusText.text);
        Assert.EndsWith("bottom banner shown", run.LastLine("banner"));

        GameRun.Main.PopupController.PopupLoading.Show("Loading...");
        Assert.Contains("PopupLoading(Clone)/LoadingText: Loading...", run.Screen());
        // Level 50 gives a level multiplier of 3.
        Assert.Equal(3, GameRun.Main.GetLevelMultiplier());

        // The restore effect is gone within two more seconds. playParticle spawns a new clone of
        // it, which disappears within 1.1 s.
        run.Do("wait 2");
        Assert.Null(GameObject.Find("RestoreEffect(Clone)"));
        new GameObject().AddComponent<ExplodeScript>().playParticle(Resources.Load<GameObject>("Animations/RestoreEffect").GetComponent<ParticleSystem>());
        Assert.NotNull(GameObject.Find("RestoreEffect(Clone)"));
        run.Do("wait 1.1");
        Assert.Null(GameObject.Find("RestoreEffect(Clone)"));
    }
}
