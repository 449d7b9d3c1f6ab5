using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// A row of the PlanetInfo table: a planet's prefab and the background color behind it.
/// </summary>
public class PlanetInfoEntity
{
    public int ID;
    public string PrefabPath;
    public Color Color;

    [JsonIgnore]
    public GameObject Prefab
    {
        get { return Resources.Load<GameObject>(PrefabPath); }
    }
}
