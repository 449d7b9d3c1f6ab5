/// <summary>
/// A row of the Booster table. TimeEffect is in hours for TIMEWARP, in seconds otherwise.
/// </summary>
public class BoosterEntity
{
    public int ID;
    public EBoosterType Type;
    public bool IsWatchAds;
    public float Multiply;
    public int TimeEffect;
    public long Price;
}
