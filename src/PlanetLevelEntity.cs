/// <summary>
/// The PlanetLevel table: each level's planet and the money a hit pays.
/// </summary>
public class PlanetLevelEntity
{
    public class Param
    {
        public int Level;
        public int PlanetType;
        public long CashGain;
    }
}
