/// <summary>
/// A row of an upgrade table: the price of the next level and what this level gives. Value is the
/// hole radius, the seconds between launches, the gravity or the accuracy (0 to 1); ValueSpeed is
/// the rocket speed of a gravity row; Earning the money an hour of an earnings row.
/// </summary>
public class IncrementalLevelEntity
{
    public int Level;
    public long Cost;
    public float Value;
    public float ValueSpeed;
    public long Earning;
}
