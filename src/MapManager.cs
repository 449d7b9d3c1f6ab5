/*
 * Exposes a public, initially empty list of GameObjects for other components.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapManager : BaseController
{

    public List<GameObject> m_HolesInstantiate = new List<GameObject>();
}
