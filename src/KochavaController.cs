/*
 * When its component wakes, sets the tracker's app id, info-level logging and attribution
 * retrieval, then initializes the tracker.
 */
using UnityEngine;
using Kochava;
public class KochavaController : BaseController
{
    public override void Awake()
    {
        base.Awake();
        
        InitKochava();
    }
    
    private void InitKochava()
    {
        Tracker.Config.SetAppGuid("YOUR_KOCHAVA_APP_GUID");
        Tracker.Config.SetLogLevel(DebugLogLevel.info);
        Tracker.Config.SetRetrieveAttribution(true);

        Tracker.Initialize();

    }
}
