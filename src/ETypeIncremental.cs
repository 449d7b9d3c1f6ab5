namespace ADIG
{
    /// <summary>
    /// The five upgrades the player buys with money.
    /// </summary>
    public enum ETypeIncremental
    {
        POWER,
        GRAVITY,
        SPAWNRATE,
        ACCURACY,
        EARNINGS
    }
}
