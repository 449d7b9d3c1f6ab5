/// <summary>
/// The ad networks the game can name, one value each.
/// </summary>
public enum AdNetwork
{
    Admob,
    Appodeal
}
