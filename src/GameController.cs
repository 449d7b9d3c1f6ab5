/*
 * Runs one level of the game scene: GameStart calls ResetGame to tear down the previous level,
 * builds the planet, prestige rockets and a worm enemy from the saved level, then starts the Spawn
 * coroutine, which launches a rocket at each spawn-rate interval. Taps and clicks set
 * FocusTargetAngle. The next three launches spawn at that angle on a circle around the origin and
 * are rotated by MathHelper.Look2DCenter plus a random spread; after that, spawn points turn
 * random. Level, money, diamonds, offline time and purchase flags live in
 * DataManager.Instance.SavegameData, and the money, diamond and purchase methods change them
 * before refreshing the matching GameUIController elements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using System.Linq;
using TMPro;
using DG.Tweening;

public class GameController : BaseController
{
    /// <summary>
    /// Gates the worm rotation in Update, the sound timer in FixedUpdate and the Spawn loop.
    /// ResetGame clears it, and GameStart sets it again before the coroutine starts.
    /// </summary>
    [SerializeField] public bool IsPlaying = true;

    //UI
    public GameObject PlanetParentObject;
    public GameObject RocketParentObject;
    public GameObject HoleParentObject;
    public GameObject RocketTrails;
    public GameObject ExplosiveGroup;
    public GameObject WormParentObject;
    private GameObject PlanetObject;
    /// <summary>
    /// Holds the WormSprite from the most recent CreateWormEnemy call; SetWormDying acts on this
    /// one.
    /// </summary>
    private WormSprite Worm;

    public float DelayBeforeFire = 1f;
    public float RadiusRoundRocketSpawn = 20;
    public bool IsLevelEnd = false;
    public bool WormIsDying = false;
    public bool IsBossComingSoom = false;
    public bool IsBossFight = false;
    public bool SettingEnableSound = true;
    public bool SettingEnableMusic = true;
    public bool IsPlaySoundExplodeNormal = false;
    public float SoundEffectExplodeDelay = 0f;
    public float SoundEffectFlyDelay = 0f;

    public float MaxSoundEffectExplodeDelay = 1f;
    public float MaxSoundEffectFlyDelay = 2f;
    public float GameSpeedBoost = 1f;
    public float CooldownReducer = 1f;
    /// <summary>
    /// Whole seconds since the last GameStart. The cast truncates, so 2.9 seconds reads as 2.
    /// </summary>
    public int ElapsedTime {
        get {
            return (int)(DateTime.Now - StartTime).TotalSeconds;
        }
    }
    /// <summary>
    /// Counts launches since the last accepted tap. GetPositionTarget resets it to 0, and
    /// LaunchProjectile and DropBomb aim at FocusTargetAngle while it is below 3, so each tap
    /// steers three rockets.
    /// </summary>
    public int LastFocus = 0;
    /// <summary>
    /// Degrees measured clockwise from straight up, from 0 to 360. It stays null until the first
    /// accepted tap, and while it is null GetSpawnPosition draws random angles.
    /// </summary>
    public float? FocusTargetAngle = null;
    public DateTime StartTime;
    public ParticleSystem ClickParticle;

    /// <summary>
    /// Finds the toggle named AutoPlayCheck by a scene search on every read, and reads false when
    /// no such object exists.
    /// </summary>
    public bool AUTO_PLAY_MODE {
        get {
            GameObject SettingAutoPlayToggle = GameObject.Find("AutoPlayCheck");
            if (SettingAutoPlayToggle == null) {
                return false;
            }
            return SettingAutoPlayToggle.GetComponent<Toggle>().isOn;
        }
    }

    


    /// <summary>
    /// The worm parent's local pose, captured in Start before Update begins rotating it, so
    /// ClearGame can put it back.
    /// </summary>
    private Vector3 WormOriginPos;
    private Quaternion WormOriginRotation;
    /// <summary>
    /// Handle of the running Spawn coroutine, kept so ResetGame and ClearGame can stop that exact
    /// instance before another one starts.
    /// </summary>
    private IEnumerator _Spawn;

    public override void Awake()
    {
        
        // Publishes this instance so other controllers reach it through
        // MainController.GameController.
        MainController.GameController = this;

    }

    void Start()
    {
        // Captured before GameStart and before any Update tick, while the worm parent still has
        // its scene pose.
        WormOriginPos = WormParentObject.transform.localPosition;
        WormOriginRotation = WormParentObject.transform.localRotation;

        GameSpeedBoost = 1f;
        GameStart();

        MainController.AudioController.PlayLoop(DATA_RESOURCES.AUDIO.BACKGROUND_8);
        // Hooks up the level and upgrade adjustment buttons, and returns early when they are not
        // in the scene.
        TestButton();
    }

    // Update is called once per frame
    void Update()
    {
        // Polls the money entry field every frame; see TestAdd.
        TestAdd();
        if (Input.GetMouseButtonDown(0)) {
            GetPositionTarget(Input.mousePosition);
        }
        // A held finger triggers this on every frame, not only when the touch begins, so the focus
        // angle follows the finger.
        if (Input.touchCount > 0) {
            GetPositionTarget(Input.GetTouch(0).position);
        }
        if (IsPlaying) {
            // Turns the worm parent around the world origin at 10 degrees per second, scaled by
            // frame time, only while play is active.
            WormParentObject.transform.RotateAround(Vector3.zero, Vector3.back, -10 * Time.deltaTime);
        }
        
       
    }

    private void FixedUpdate() {
        if (IsPlaying)
        {
            // While an explosion sound is flagged, the delay climbs toward
            // MaxSoundEffectExplodeDelay, and the flag clears once the delay reaches that cap.
            // Inside FixedUpdate, Time.deltaTime returns the fixed step.
            if (IsPlaySoundExplodeNormal && SoundEffectExplodeDelay < MaxSoundEffectExplodeDelay)
            {
                SoundEffectExplodeDelay += Time.deltaTime;
            }
            else
            {
                IsPlaySoundExplodeNormal = false;
            }
        }
    }

    /// <summary>
    /// Converts a screen point into a focus angle, but only when GameUIController.InitTarget
    /// accepts the point.
    /// </summary>
    private void GetPositionTarget(Vector3 fingerPos) {
        var mousePos = fingerPos;
        if (MainController.GameUIController.InitTarget(fingerPos)) {
            // ScreenToWorldPoint treats z as the distance from the camera, so the point is
            // projected 10 units in front of it.
            mousePos.z = 10;
            var worldpos = Camera.main.ScreenToWorldPoint(mousePos);
            LastFocus = 0;
            // Vector2.Angle is unsigned (0 to 180), so points left of the vertical axis are
            // mirrored into 180 to 360. Example: world point (-1, 0) gives an angle of 90 and a
            // focus of 270, which GetSpawnPosition maps back to the left side.
            if (worldpos.x < 0) {

                FocusTargetAngle = 360 - Vector2.Angle(Vector2.up, worldpos);
            } else {
                FocusTargetAngle = Vector2.Angle(Vector2.up, worldpos);
            }
        }
    }


    //Test code

    public void TestButton() {
        // The remaining buttons are looked up without null checks, so whenever AddPower1 exists
        // they must all exist too.
        if (GameObject.Find("AddPower1") == null) {
            return;
        }
        var addPower1 = GameObject.Find("AddPower1").GetComponent<Button>();
        var addPower10 = GameObject.Find("AddPower10").GetComponent<Button>();
        var removePower1 = GameObject.Find("RemovePower1").GetComponent<Button>();
        var removePower10 = GameObject.Find("RemovePower10").GetComponent<Button>();

        var addSpawnrate1 = GameObject.Find("AddSpawnrate1").GetComponent<Button>();
        var addSpawnrate10 = GameObject.Find("AddSpawnrate10").GetComponent<Button>();
        var removeSpawnrate1 = GameObject.Find("RemoveSpawnrate1").GetComponent<Button>();
        var removeSpawnrate10 = GameObject.Find("RemoveSpawnrate10").GetComponent<Button>();

        var addGravity1 = GameObject.Find("AddGravity1").GetComponent<Button>();
        var addGravity10 = GameObject.Find("AddGravity10").GetComponent<Button>();
        var removeGravity1 = GameObject.Find("RemoveGravity1").GetComponent<Button>();
        var removeGravity10 = GameObject.Find("RemoveGravity10").GetComponent<Button>();

        var addAccuracy1 = GameObject.Find("AddAccuracy1").GetComponent<Button>();
        var addAccuracy10 = GameObject.Find("AddAccuracy10").GetComponent<Button>();
        var removeAccuracy1 = GameObject.Find("RemoveAccuracy1").GetComponent<Button>();
        var removeAccuracy10 = GameObject.Find("RemoveAccuracy10").GetComponent<Button>();

        var addOffline1 = GameObject.Find("AddOffline1").GetComponent<Button>();
        var addOffline10 = GameObject.Find("AddOffline10").GetComponent<Button>();
        var removeOffline1 = GameObject.Find("RemoveOffline1").GetComponent<Button>();
        var removeOffline10 = GameObject.Find("RemoveOffline10").GetComponent<Button>();

        var addLevel1 = GameObject.Find("AddLevel1").GetComponent<Button>();
        var addLevel10 = GameObject.Find("AddLevel10").GetComponent<Button>();
        var removeLevel1 = GameObject.Find("RemoveLevel1").GetComponent<Button>();
        var removeLevel10 = GameObject.Find("RemoveLevel10").GetComponent<Button>();

        // Each listener finds its ButtonUpgrade by name at click time and passes a signed step to
        // IncreLevel.
        addPower1.onClick.AddListener(() => {
            GameObject.Find("ButtonPower").GetComponent<ButtonUpgrade>().IncreLevel(1, true);
        });

        addPower10.onClick.AddListener(() => {
            GameObject.Find("ButtonPower").GetComponent<ButtonUpgrade>().IncreLevel(10, true);
        });

        removePower1.onClick.AddListener(() => {
            GameObject.Find("ButtonPower").GetComponent<ButtonUpgrade>().IncreLevel(-1, true);
        });

        removePower10.onClick.AddListener(() => {
            GameObject.Find("ButtonPower").GetComponent<ButtonUpgrade>().IncreLevel(-10, true);
        });

        addSpawnrate1.onClick.AddListener(() => {
            GameObject.Find("ButtonSpawnrate").GetComponent<ButtonUpgrade>().IncreLevel(1, true);
        });

        addSpawnrate10.onClick.AddListener(() => {
            GameObject.Find("ButtonSpawnrate").GetComponent<ButtonUpgrade>().IncreLevel(10, true);
        });

        removeSpawnrate1.onClick.AddListener(() => {
            GameObject.Find("ButtonSpawnrate").GetComponent<ButtonUpgrade>().IncreLevel(-1, true);
        });

        removeSpawnrate10.onClick.AddListener(() => {
            GameObject.Find("ButtonSpawnrate").GetComponent<ButtonUpgrade>().IncreLevel(-10, true);
        });
        addGravity1.onClick.AddListener(() => {
            GameObject.Find("ButtonGravity").GetComponent<ButtonUpgrade>().IncreLevel(1, true);
        });

        addGravity10.onClick.AddListener(() => {
            GameObject.Find("ButtonGravity").GetComponent<ButtonUpgrade>().IncreLevel(10, true);
        });

        removeGravity1.onClick.AddListener(() => {
            GameObject.Find("ButtonGravity").GetComponent<ButtonUpgrade>().IncreLevel(-1, true);
        });

        removeGravity10.onClick.AddListener(() => {
            GameObject.Find("ButtonGravity").GetComponent<ButtonUpgrade>().IncreLevel(-10, true);
        });


        addAccuracy1.onClick.AddListener(() => {
            GameObject.Find("ButtonAccuracy").GetComponent<ButtonUpgrade>().IncreLevel(1, true);
        });

        addAccuracy10.onClick.AddListener(() => {
            GameObject.Find("ButtonAccuracy").GetComponent<ButtonUpgrade>().IncreLevel(10, true);
        });

        removeAccuracy1.onClick.AddListener(() => {
            GameObject.Find("ButtonAccuracy").GetComponent<ButtonUpgrade>().IncreLevel(-1, true);
        });

        removeAccuracy10.onClick.AddListener(() => {
            GameObject.Find("ButtonAccuracy").GetComponent<ButtonUpgrade>().IncreLevel(-10, true);
        });

        addOffline1.onClick.AddListener(() => {
            GameObject.Find("ButtonOffline").GetComponent<ButtonUpgrade>().IncreLevel(1, true);
        });

        addOffline10.onClick.AddListener(() => {
            GameObject.Find("ButtonOffline").GetComponent<ButtonUpgrade>().IncreLevel(10, true);
        });

        removeOffline1.onClick.AddListener(() => {
            GameObject.Find("ButtonOffline").GetComponent<ButtonUpgrade>().IncreLevel(-1, true);
        });

        removeOffline10.onClick.AddListener(() => {
            GameObject.Find("ButtonOffline").GetComponent<ButtonUpgrade>().IncreLevel(-10, true);
        });

        addLevel1.onClick.AddListener(() => {
            // The level is capped at PlanetLevelDictionary.Count, then the progress bar refreshes
            // and GameStart rebuilds the level so that LoadPlanet reads the new value.
            DataManager.Instance.SavegameData.CurrentLevel = Math.Min(DataManager.Instance.SavegameData.CurrentLevel + 1, DataManager.Instance.PlanetLevelDictionary.Count);
            MainController.GameUIController.ProgressLevel.UpdateProgress();
            GameStart();
        });

        addLevel10.onClick.AddListener(() => {
            DataManager.Instance.SavegameData.CurrentLevel = Math.Min(DataManager.Instance.SavegameData.CurrentLevel + 10, DataManager.Instance.PlanetLevelDictionary.Count);
            MainController.GameUIController.ProgressLevel.UpdateProgress();
            GameStart();
        });

        removeLevel1.onClick.AddListener(() => {


            // Floored at 1, so removing 10 from level 4 gives 1, not -6.
            DataManager.Instance.SavegameData.CurrentLevel = Math.Max(DataManager.Instance.SavegameData.CurrentLevel - 1, 1);
            MainController.GameUIController.ProgressLevel.UpdateProgress();
            GameStart();
        });

        removeLevel10.onClick.AddListener(() => {
            DataManager.Instance.SavegameData.CurrentLevel = Math.Max(DataManager.Instance.SavegameData.CurrentLevel - 10, 1);
            MainController.GameUIController.ProgressLevel.UpdateProgress();
            GameStart();
        });
    }

    private void TestAdd() {

        if (GameObject.Find("TestAddMoney") != null)
        {
            var TextTestAdd = GameObject.Find("TestAddMoney").GetComponent<TMP_Text>();
            string nonDigitString = TextTestAdd.text;
            // A newline marks the entry as finished. The text without newlines is parsed as a long
            // and passed to UpdateMoney, so a negative number subtracts, and text that is not a
            // whole number makes long.Parse throw.
            if (nonDigitString.Contains("\n"))
            {
                string digitString = nonDigitString.Replace("\n", string.Empty);
                var amount = long.Parse(digitString);
                UpdateMoney(amount);
                // Clearing the field stops the same amount from being added again on the next
                // frame.
                TextTestAdd.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// The order matters. ResetGame stops the old coroutine and destroys the previous level's
    /// objects first, and IsPlaying is set before Spawn starts because the spawn loop checks it.
    /// The sound delays then start at their maximum values.
    /// </summary>
    public void GameStart(){
        ResetGame();
        IsPlaying = true;
        LoadPlanet();
        LoadPrestige();
        CreateWormEnemy();
        _Spawn = Spawn();
        StartCoroutine(_Spawn);
        IsLevelEnd = false;

        IsPlaySoundExplodeNormal = false;
        SoundEffectFlyDelay = MaxSoundEffectFlyDelay;
        SoundEffectExplodeDelay = MaxSoundEffectExplodeDelay;
        // Baseline for ElapsedTime.
        StartTime = DateTime.Now;
    }

    //Spawn rocket
    IEnumerator Spawn() {
        // Waits once at the start, then launches one rocket per interval from
        // GetSpawrateMultiplier. IsPlaying is read before each wait, not after it.
        yield return new WaitForSeconds(DelayBeforeFire);
        while (IsPlaying) {

            yield return new WaitForSeconds(MainController.IncrementalManager.GetSpawrateMultiplier() );
            LaunchProjectile();
        }
    }

    private void CreateWormEnemy() {
        // Index 2 is used only on every fourth level. Elsewhere the integer RandomRange(0, 2)
        // excludes its upper bound and yields 0 or 1, so level 8 always gets the last prefab and
        // level 9 gets one of the first two.
        string[] list = { DATA_RESOURCES.PREFAB.WORM_NORMAL, DATA_RESOURCES.PREFAB.WORM_SOLDIER, DATA_RESOURCES.PREFAB.WORM_GENERAL };
        int type = 2;
        if (DataManager.Instance.SavegameData.CurrentLevel % 4 != 0) {
            type = UnityEngine.Random.RandomRange(0, 2);
        }

        GameObject GameObjectWorm = InstantiatePrefab(list[type]);
        Worm = GameObjectWorm.GetComponent<WormSprite>();
        GameObjectWorm.transform.SetParent(WormParentObject.transform);
        GameObjectWorm.transform.localPosition = Vector3.zero;
        // The worm sits at the parent's origin at half size, so its orbit comes only from the
        // parent's rotation in Update.
        GameObjectWorm.transform.localScale = new Vector3(0.5f, 0.5f, 1);


    }

    private void LoadPlanet() {

        int LevelParam = DataManager.Instance.SavegameData.CurrentLevel;
        // Levels cycle in fours. Remainder 1 clears IsBossFight, 3 sets IsBossComingSoom, 0 sets
        // IsBossFight and clears IsBossComingSoom, and 2 changes neither. Example: level 7 gives 3
        // and level 12 gives 0.
        if (LevelParam % 4 == 1) {
            IsBossFight = false;
        }
        if (LevelParam % 4 == 2) {

        }
        if (LevelParam % 4 == 3) {
            IsBossComingSoom = true;
        }
        if (LevelParam % 4 == 0) {
            IsBossFight = true;
            IsBossComingSoom = false;
        }

        // Both dictionary indexers throw if the saved level or its planet type has no entry. The
        // level buttons keep CurrentLevel between 1 and the level dictionary's count.
        PlanetLevelEntity.Param LevelInfo = DataManager.Instance.PlanetLevelDictionary[LevelParam];
        PlanetInfoEntity PlanetInfo = DataManager.Instance.PlanetInfoDictionary[LevelInfo.PlanetType];




        PlanetObject = Instantiate(PlanetInfo.Prefab);
        PlanetObject.transform.SetParent(PlanetParentObject.transform);
        PlanetObject.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
        // DOTween grows the planet from the 0.6 scale just set to 1.1 over 1.1 seconds.
        PlanetObject.transform.DOScale(1.1f, 1.1f);
        Camera.main.backgroundColor = PlanetInfo.Color;
    }
    private void LoadPrestige() {
        // Creates one prestige rocket per unlock, each turned 30 degrees further than the last, so
        // three unlocks give 0, 30 and 60. They sit under RocketParentObject, so ResetGame removes
        // them together with the rockets.
        for (int i = 0;i< DataManager.Instance.SavegameData.PrestigeUnlock; i++) {
            GameObject PrestigeRocket = InstantiatePrefab(DATA_RESOURCES.PREFAB.PRESTIGE);
            PrestigeRocket.transform.SetParent(RocketParentObject.transform);
            PrestigeRocket.transform.rotation = Quaternion.AngleAxis(i * 30, Vector3.forward);
        }
    }

    private void LaunchProjectile() {
        // Decided before the increment: launches made while LastFocus is 0, 1 or 2 are aimed, and
        // the fourth launch after a tap is the first random one.
        var random = LastFocus >= 3;

        LastFocus++;

        // The radius is the camera's orthographic size, which is half the visible height.
        var position = GetSpawnPosition(Vector3.zero, Camera.main.orthographicSize, random);
        var rotation = Quaternion.identity;
        if (!random) {
            Vector3 newRotation = MathHelper.Look2DCenter(position).eulerAngles;
            var side = UnityEngine.Random.value;
            // The spread shrinks as accuracy grows. An accuracy value of 0.5 gives -15 to 15
            // degrees, 1 gives none and 0 gives ±30. Random launches skip this and keep the
            // identity rotation.
            newRotation.z += UnityEngine.Random.Range(-30 + 30 * MainController.IncrementalManager.GetAccuracyPercentage(), 30 - 30 * MainController.IncrementalManager.GetAccuracyPercentage());
            rotation = Quaternion.Euler(newRotation);
        }

        GenerateBomb(Resources.Load(DATA_RESOURCES.PREFAB.ROCKET_NORMAL) as GameObject, position, rotation, random);

        // The fly sound timer goes back to 0 once it reaches its cap plus a random offset of up to
        // half a second either way.
        if (SoundEffectFlyDelay >= MaxSoundEffectFlyDelay + UnityEngine.Random.RandomRange(-0.5f,0.5f)) {
            SoundEffectFlyDelay = 0;
        }
    }

    /// <summary>
    /// Numbers the rocket names; ResetGame sets it back to 0, so each level's rockets start at
    /// Rocket_0.
    /// </summary>
    int rocketCount = 0;
    /// <summary>
    /// Parents the new object under RocketParentObject, so ResetGame and ClearGame destroy it with
    /// the rest.
    /// </summary>
    GameObject GenerateBomb(GameObject _Prefab, Vector3 Position, Quaternion Rotation, bool Random = false) {
        var spawn = Instantiate(_Prefab, Position, Rotation);
        spawn.name = "Rocket_" + rocketCount;
        rocketCount++;
        if (!Random) {
            spawn.transform.rotation = Rotation;
        }
        spawn.transform.SetParent(RocketParentObject.transform);
        return spawn;
    }
    /// <summary>
    /// Public counterpart of LaunchProjectile for any prefab. It shares the LastFocus count, so its
    /// calls use up the current tap's aimed shots.
    /// </summary>
    public void DropBomb(GameObject _Prefab, bool _LookCenter = false) {

        var random = LastFocus >= 3;

        LastFocus++;

        var position = GetSpawnPosition(Vector3.zero, Camera.main.orthographicSize, random);
        var rotation = Quaternion.identity;
        if (!random) {
            Vector3 newRotation = MathHelper.Look2DCenter(position).eulerAngles;
            var side = UnityEngine.Random.value;
            newRotation.z += UnityEngine.Random.Range(-30 + 30 * MainController.IncrementalManager.GetAccuracyPercentage(), 30 - 30 * MainController.IncrementalManager.GetAccuracyPercentage());
            rotation = Quaternion.Euler(newRotation);
        }
        // When set, Look2DCenter is used with no spread, replacing both the random offset and the
        // identity rotation of a random spawn.
        if (_LookCenter) {
            rotation = MathHelper.Look2DCenter(position);
        }
        GenerateBomb(_Prefab, position, rotation, random);
    }

    /// <summary>
    /// Returns the point at radius from center along an angle measured clockwise from up: sin gives
    /// x and cos gives y. Example: radius 5 at angle 90 gives (5, 0) relative to center, and at
    /// angle 0 gives (0, 5).
    /// </summary>
    public Vector3 GetSpawnPosition(Vector3 center, float radius, bool random = false) {
        var angle = 0f;
        // The focus angle is used only for aimed launches once a tap has set it; otherwise any
        // angle from 0 to 360 is drawn.
        if (!random && FocusTargetAngle != null) {

            angle = FocusTargetAngle.Value;

        } else {
            angle = UnityEngine.Random.value * 360;
        }

        Vector3 pos;
        pos.x = center.x + radius * Mathf.Sin(angle * Mathf.Deg2Rad);
        pos.y = center.y + radius * Mathf.Cos(angle * Mathf.Deg2Rad);
        pos.z = center.z;
        return pos;
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so destroying children while iterating
    /// a transform leaves the loop intact. IsPlaying is left false here, and GameStart turns it
    /// back on.
    /// </summary>
    public void ResetGame() {
        if (_Spawn != null) {
            StopCoroutine(_Spawn);
        }

        Destroy(PlanetObject);
        foreach (Transform child in WormParentObject.transform) {
            Destroy(child.gameObject);
        }
        foreach (Transform child in HoleParentObject.transform) {
            Destroy(child.gameObject);
        }
        foreach (Transform child in RocketParentObject.transform) {
            Destroy(child.gameObject);
        }
        foreach (Transform child in RocketTrails.transform) {
            Destroy(child.gameObject);
        }
        foreach (Transform child in ExplosiveGroup.transform) {
            Destroy(child.gameObject);
        }
        // Set back to 0 along with the other per-level state below.
        MainController.HoleManager._HoleName = 0;  

        rocketCount = 0;

        WormIsDying = false;

        IsPlaying = false;

        MainController.CameraManager.ResetCamera();

    }

    /// <summary>
    /// Removes the worm, rocket, hole and planet objects and restores the worm parent's pose.
    /// Unlike ResetGame, it leaves the trails, explosions, counters and IsPlaying as they are.
    /// </summary>
    public void ClearGame() {

        if (_Spawn != null) {
            StopCoroutine(_Spawn);
        }
        foreach (Transform child in BaseController.MainController.GameController.WormParentObject.transform) {
            Destroy(child.gameObject);

        }
        foreach (Transform child in BaseController.MainController.GameController.RocketParentObject.transform) {
            Destroy(child.gameObject);
        }
        foreach (Transform child in HoleParentObject.transform) {
            Destroy(child.gameObject);
        }

        Destroy(PlanetObject);


        // Undoes the orbit applied in Update, using the pose saved in Start.
        WormParentObject.transform.localPosition = WormOriginPos;
        WormParentObject.transform.localRotation = WormOriginRotation;

    }

    /// <summary>
    /// Sets the flag before calling SetDying on the worm from the most recent CreateWormEnemy.
    /// </summary>
    public void SetWormDying() {
        WormIsDying = true;
        Worm.SetDying();
    }

    //Money controller 
    #region money

    public bool UpgradeIncemental(long money)
    {
        // Spending the whole balance is allowed, so money 100 and cost 100 leaves 0. A shortfall
        // returns false and changes nothing.
        if (money > DataManager.Instance.SavegameData.Money)
            return false;

        DataManager.Instance.SavegameData.Money -= money;
        MainController.GameUIController.MoneyText.text = "$" + DataManager.Instance.SavegameData.Money.ToString();
        return true;
    }
  
    public long GetOfflineEarning()
    {
        // DateTime.MinValue means no offline time was recorded, so there is no reward.
        if (DataManager.Instance.SavegameData.TimeOffline == DateTime.MinValue)
            return 0;
        TimeSpan timeOffline = DateTime.Now - DataManager.Instance.SavegameData.TimeOffline;
        // Hours are floored and capped at 24, while minutes is the 0 to 59 component of the span,
        // not total minutes. Example: 26 h 30 min away passes 24 and 30 to GetOfflineReward.
        var offlineHour = Mathf.Clamp(Mathf.FloorToInt((float)timeOffline.TotalHours), 0, 24);
        var offlineMinutes = Mathf.FloorToInt(timeOffline.Minutes);

        return MainController.IncrementalManager.GetOfflineReward(offlineHour, offlineMinutes);
    }

    /// <summary>
    /// Adds a signed amount and floors the balance at 0, so a balance of 50 with value -80 ends at
    /// 0, not -30. Returns the new balance after updating the money text.
    /// </summary>
    public long UpdateMoney(long value)
    {

        DataManager.Instance.SavegameData.Money += value;
        if (DataManager.Instance.SavegameData.Money <= 0)
            DataManager.Instance.SavegameData.Money = 0;

        MainController.GameUIController.MoneyText.text = "$" + DataManager.Instance.SavegameData.Money.ToString();
        return DataManager.Instance.SavegameData.Money;
    }
    #endregion

    //Diamond controller 
    #region diamond

    public long UpdateDiamond(long value)
    {

        // A change that would drop below zero is refused with -1, leaving the balance and UI
        // untouched; BuyDiamond relies on that value.
        if (DataManager.Instance.SavegameData.Diamond + value < 0) return -1;

        DataManager.Instance.SavegameData.Diamond += value;

        if (DataManager.Instance.SavegameData.Diamond <= 0)
            DataManager.Instance.SavegameData.Diamond = 0;

        MainController.GameUIController.DiamondText.text = DataManager.Instance.SavegameData.Diamond.ToString();
        MainController.GameUIController.SetStatusUIByDiamond();
        return DataManager.Instance.SavegameData.Diamond;
    }

    public long AddDiamond(long value)
    {
        return UpdateDiamond(value);
    }

    /// <summary>
    /// Subtracts value through UpdateDiamond. With 5 diamonds, a cost of 8 returns false, and a
    /// cost of 5 returns true and leaves 0.
    /// </summary>
    public bool BuyDiamond(long value)
    {

        if (UpdateDiamond(value * (-1)) < 0)
            return false;

        return true;
    }

    //IAP - membership  
    public bool BuyNoAds()
    {
        // Each purchase method sets its save flag, updates the matching UI and bottom banner, then
        // returns that flag, so BuyNoAds and BuyMembership return true and CancelMembership
        // returns false.
        DataManager.Instance.SavegameData.IsNoAds = true;
        MainController.GameUIController.DisableButtonNoAds();
        MainController.AdController.AppodealController.HideBannerBot();
        return DataManager.Instance.SavegameData.IsNoAds;
    }

    public bool BuyMembership()
    {
        DataManager.Instance.SavegameData.IsElite = true;
        MainController.GameUIController.DisableButtonMembership();
        MainController.GameUIController.UnlockWeaponElite();
        MainController.AdController.AppodealController.HideBannerBot();
        return DataManager.Instance.SavegameData.IsElite;
    }

    public bool CancelMembership()
    {
        DataManager.Instance.SavegameData.IsElite = false;
        MainController.GameUIController.ActiveButtonMembership();
        MainController.GameUIController.LockWeaponElite();
        MainController.AdController.AppodealController.ShowBannerBot();
        return DataManager.Instance.SavegameData.IsElite;
    }

    #endregion
    #region Prestige
    public long GetGalaxyCleanReward()
    {
        // Scales linearly with the level, so level 7 gives 700.
        return 100 * DataManager.Instance.SavegameData.CurrentLevel;
    }

    /// <summary>
    /// Both resets run before GameStart, so LoadPlanet and LoadPrestige read the reset save data
    /// and the UI refreshes in between match it.
    /// </summary>
    public void RestartToBeginWithPrestige() {
        MainController.IncrementalManager.Reset();
        DataManager.Instance.SavegameData.Reset();
        MainController.GameUIController.ProgressLevel.UpdateProgress();
        MainController.GameUIController.ResetButtonUpgrade();
        GameStart();
    }
    #endregion
}
