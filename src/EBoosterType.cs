/// <summary>
/// Booster kinds a Booster table row can carry, one per effect.
/// </summary>
public enum EBoosterType
{
    SPEED,
    TIMEWARP,
    COOLDOWNREDUCER
}
