/// <summary>
/// The player's sound settings, saved as JSON in PlayerPrefs.
/// </summary>
public class SettingData
{
    public bool Music = true;
    public bool Sound = true;
}
