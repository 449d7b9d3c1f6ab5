/// <summary>
/// Shared layout numbers and save-key strings: a fixed 720x1280 canvas and an assignable screen
/// size.
/// </summary>
public class CONST 
{
    public const int CANVAS_WIDTH = 720;
    public const int CANVAS_HEIGHT = 1280;

    public static int SCREEN_WIDTH = 0;
        
    public static int SCREEN_HEIGHT;

    public const string PLAYER_PREF_SAVE_GAME_DATA = "SaveGameData";

    public const string PLAYER_PREF_SETTING_DATA = "SettingData";
  
}
