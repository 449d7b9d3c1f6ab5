/*
 * Base for ad network controllers: by default nothing shows or loads.
 */
using UnityEngine;
using System;

public class BaseAdController : BaseController
{

    public virtual void ShowFullAds(Action callback = null)
    {

    }

    public virtual bool IsFullAdsLoaded()
    {
        return false;
    }

}
