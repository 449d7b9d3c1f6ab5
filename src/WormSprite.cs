using DG.Tweening;
using UnityEngine;

/// <summary>
/// The worm inside the planet; it shrinks away when a hole comes near the core.
/// </summary>
public class WormSprite : BaseController
{
    public void SetDying()
    {
        transform.DOScale(0, 1f);
    }
}
