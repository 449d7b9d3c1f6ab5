/*
 * Scene names; startup goes Begin, then Boot, then Game.
 */
using UnityEngine;

public class SCENE
{
    public const string BEGIN = "Begin";

    public const string BOOT = "Boot";

    public const string GAME = "Game";

}
