namespace ADIG
{
    /// <summary>
    /// One upgrade and the level the player has of it.
    /// </summary>
    public class IncrementalData
    {
        public ETypeIncremental Type;
        public int ActualLevel;
    }
}
