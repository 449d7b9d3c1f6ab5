/// <summary>
/// Event name strings for analytics on ads, purchases, sound and music settings, and level play and
/// wins, plus a table of level milestones.
/// </summary>
public class ANALYTIC_EVENT
{
    public const string SHOW_FULL_ADS = "show_full_ads";

    public const string SHOW_REWARD_ADS = "show_reward_ads";

    public const string SHOW_REWARD_ADS_SKIP = "show_reward_ads_skip";

    public const string CHARGE_IN_APP_PURCHASE = "charge_in_app_purchase";

    public const string SETTING_TURN_OFF_SOUND = "setting_turn_off_sound";

    public const string SETTING_TURN_ON_SOUND = "setting_turn_on_sound";

    public const string SETTING_TURN_OFF_MUSIC = "setting_turn_off_music";

    public const string SETTING_TURN_ON_MUSIC = "setting_turn_on_music";

    /// <summary>
    /// Ascending milestones: each level from 1 to 10, then every 10 up to 100, then every 20 up to
    /// 300; readonly fixes only the reference, so the elements can still be assigned.
    /// </summary>
    public readonly static int[] PLAY_LEVEL_SAVE = new int[]
    {1,2,3,4,5,6,7,8,9,10,20,30,40,50,60,70,80,90,
        100, 120, 140, 160, 180, 200, 220, 240, 260, 280, 300};

    public const string WIN_LEVEL = "win_level";

    public const string WIN_LEVEL_ = "win_level_";

    public const string PLAY_LEVEL = "play_level";

    public const string PLAY_LEVEL_ = "play_level_";
}
