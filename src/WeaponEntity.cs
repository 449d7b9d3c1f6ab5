using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// A row of the Weapons table: a rocket the player fires from its tile.
/// </summary>
public class WeaponEntity
{
    public int ID;
    public string Name;
    public int LevelUnlock;
    public bool IsElite;
    public string PrefabPath;
    public string IconPath;
    public float Cooldown;

    [JsonIgnore]
    public Sprite SpriteIconWhite
    {
        get { return Resources.Load<Sprite>(IconPath); }
    }
}
