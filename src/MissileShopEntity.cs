/// <summary>
/// A row of the Missile table: a weapon sold for diamonds.
/// </summary>
public class MissileShopEntity
{
    public int ID;
    public int RocketID;
    public long Price;
    public bool IsUnlocked;
}
