/*
 * Root controller that survives scene loads and collects its child controllers into public fields.
 * Awake derives the logical screen size, finds the children (inactive ones included) and starts
 * background music. Start initializes saved data and purchasing, keeps the screen awake and begins
 * a periodic save loop. Going to the background or quitting reschedules notifications and saves,
 * and LoadScene passes string arguments on to the next scene.
 */
using Boo.Lang;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainController : BaseController
{
    [HideInInspector]
    public AudioController AudioController;
    [HideInInspector]
    public FacebookController FacebookController;
    [HideInInspector]
    public AdController AdController;
    [HideInInspector]
    public AnalyticController AnalyticController;
    [HideInInspector]
    public PopupController PopupController;
    [HideInInspector]
    public SceneTransitionController SceneTransitionController;
    [HideInInspector]
    public LocalNotificationController LocalNotificationController;
    [HideInInspector]
    public IncrementalManager IncrementalManager;
    [HideInInspector]
    public MapManager MapManager;
    [HideInInspector]
    public HoleManager HoleManager;
    [HideInInspector]
    public GameController GameController;
    [HideInInspector]
    public GameUIController GameUIController;
    [HideInInspector]
    public CameraManager CameraManager;
    [HideInInspector]
    public BoosterManager BoosterManager;
    [HideInInspector]
    public PurchaseController PurchaseController;

    public String[] loadSceneArguments;

    public AnimationCurve m_LevelCurveMultiplier;

    public override void Awake()
    {
        base.Awake();
        CONST.SCREEN_WIDTH = CONST.CANVAS_WIDTH;
        // Width is pinned to the canvas width and height follows the screen aspect ratio. For
        // example, a 1080x1920 screen gives a height of CANVAS_WIDTH times 1920 / 1080.
        CONST.SCREEN_HEIGHT = CONST.CANVAS_WIDTH * Screen.height / Screen.width;
        print(CONST.SCREEN_WIDTH + "x" + CONST.SCREEN_HEIGHT);

        // The true argument includes inactive children, so controllers on disabled objects are
        // still found.
        AudioController = GetComponentInChildren<AudioController>(true);
        FacebookController = GetComponentInChildren<FacebookController>(true);
        AdController = GetComponentInChildren<AdController>(true);
        AnalyticController = GetComponentInChildren<AnalyticController>(true);
        PopupController = GetComponentInChildren<PopupController>(true);
        SceneTransitionController = GetComponentInChildren<SceneTransitionController>(true);
        LocalNotificationController = GetComponentInChildren<LocalNotificationController>(true);
        IncrementalManager = GetComponentInChildren<IncrementalManager>(true);
        MapManager = GetComponentInChildren<MapManager>(true);
        HoleManager = GetComponentInChildren<HoleManager>(true);
        PurchaseController = GetComponentInChildren<PurchaseController>(true);
        // Requires an AudioController among the children, since it is used right away.
        AudioController.PlayLoop(DATA_RESOURCES.AUDIO.MUSIC_BACKGROUND);
    }

    public override void Start()
    {
        // Keeps this object alive across scene loads, so the save loop and the collected
        // references persist.
        DontDestroyOnLoad(this);

        DataManager.Instance.Init();
        PurchaseController.InitializePurchasing();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        StartCoroutine(Savegame());
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnApplicationPause(bool isPause)
    {
        // Only the pause transition saves; resuming does nothing here.
        if (isPause)
        {
            // App goes inactive.
            OnAppInactive();
        }
        else
        {
            // App goes active

        }
    }

    void OnApplicationQuit()
    {
        OnAppInactive();
    }

    /// <summary>
    /// Shared by pause and quit: reschedules notifications first, then saves.
    /// </summary>
    public void OnAppInactive()
    {
        ScheduleNotification();
        DataManager.Instance.Savegame(null);
    }

    IEnumerator Savegame()
    {
        // Every 10 seconds this stamps the current time as TimeOffline, saves, then starts a fresh
        // copy of itself. The loop therefore runs for the object's whole life.
        yield return new WaitForSeconds(10);
        DataManager.Instance.SavegameData.TimeOffline = DateTime.Now;
        DataManager.Instance.Savegame(null);
        StartCoroutine(Savegame());
    }
    void ScheduleNotification()
    {
        // Cancelling first keeps repeated pauses from piling up duplicate notifications.
        LocalNotificationController.CancelAllNotification();
        LocalNotificationController.ScheduleDay1Notification();
        LocalNotificationController.ScheduleDay7Notification();
    }

    public void LoadScene(string sceneName, params string[] args)
    {
        // Stored before the transition starts so the next scene can read them with
        // GetLoadSceneArguments. Each call replaces the previous arguments.
        loadSceneArguments = args;
        SceneTransitionController.LoadScene(sceneName);

        PopupController.HideAllPopup();
    }

    public string GetLoadSceneArguments(int index)
    {
        // Returns null when no arguments were passed or the index is past the end.
        if (loadSceneArguments != null && loadSceneArguments.Length > index)
            return loadSceneArguments[index];
        return null;
    }

    public int GetTotalLevel()
    {
        // Four levels per galaxy: galaxy 3, level 2 gives (3 - 1) * 4 + 2 = 10.
        return (DataManager.Instance.SavegameData.GalaxyLevel - 1) * 4 + DataManager.Instance.SavegameData.CurrentLevel;
    }

    public int GetLevelMultiplier()
    {
        // Evaluates the curve at the total level and rounds up, so a curve value of 2.1 becomes 3.
        return (int) Mathf.Ceil(m_LevelCurveMultiplier.Evaluate(GetTotalLevel()));
    }
}
