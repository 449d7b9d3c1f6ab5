/*
 * Builds and drives the in-game HUD. On Awake it registers itself with MainController and creates
 * one button for each entry of the weapon, booster, missile-shop and shop dictionaries, in
 * ascending key order. Each button is stored in a dictionary under the same ID, so later methods
 * can reach it by entity ID. Start wires the settings toggle, shows the saved balances and offers
 * the offline earning popup. HoleManager's end-of-level coroutine calls CheckActionForLevelIncr to
 * decide whether a popup takes over or the next level loads at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class GameUIController : BaseController {
    #region Editor Variable
    public Image Background;
    public Text MoneyText;
    public Text DiamondText;
    public ProgressLevel ProgressLevel;
    public GameObject ViewGamePlay;
    public GameObject WeaponMenu;
    public GameObject GroupUpgrade;
    public GameObject GroupBooster;
    public GameObject GroupMissile;
    public GameObject GroupShop;
    public Button ButtonSetting;
    public GameObject PopupSetting;

    public GameObject TestBox1;
    public GameObject TestBox2;
    #endregion
    #region Public Member Variable
    [HideInInspector]
    public Dictionary<int, ButtonWeapon> DicButtonWeapons = new Dictionary<int, ButtonWeapon>();
    [HideInInspector]
    public Dictionary<int, ButtonBooster> DicButtonBoosters = new Dictionary<int, ButtonBooster>();
    [HideInInspector]
    public Dictionary<int, ButtonMissile> DicButtonMissiles = new Dictionary<int, ButtonMissile>();
    [HideInInspector]
    public Dictionary<int, ButtonShop> DicButtonShops = new Dictionary<int, ButtonShop>();
    #endregion
    #region Private Member Variable
    private long money;
    /// <summary>
    /// Holds the running punch tween so the next AddMoney can kill it before starting another one.
    /// </summary>
    private Tween m_Tween;
    #endregion

    /// <summary>
    /// Each Init method may run only once per instance. The button dictionaries are never cleared,
    /// so a second pass would make Dictionary.Add throw on the repeated key.
    /// </summary>
    public override void Awake() {
        MainController.GameUIController = this;

        InitIconWeapons();
        InitBooster();
        InitMissileShop();
        InitShop();
    }

    public override void Start() {
        ButtonSetting.onClick.AddListener(() => {
            MainController.AudioController.PlayOneShot(DATA_RESOURCES.AUDIO.CLICK, 1);
            PopupSetting.SetActive(!PopupSetting.activeSelf);
        });

        // Adding zero leaves the saved balance unchanged but writes it into MoneyText and plays
        // the punch.
        AddMoney(0);
        MainController.GameController.UpdateDiamond(0);

        long offlineEarning = MainController.GameController.GetOfflineEarning();
        // Zero or negative offline earnings show no popup.
        if (offlineEarning > 0) {
            MainController.PopupController.PopupEarning.Show(offlineEarning);
        }
    }


    private void Update() {

    }

    public void AddMoney(long value) {
        
        DataManager.Instance.SavegameData.Money += value;
        MoneyText.text = "$" + DataManager.Instance.SavegameData.Money;

        if (this.m_Tween != null) {
            // Kill(false) stops the previous punch without firing its Reset callback. The scale is
            // then forced back to one, so a punch cut off mid-swing does not become the new base
            // scale.
            this.m_Tween.Kill(false);
        }

        MoneyText.transform.localScale = Vector3.one;
        // Punches the scale by 0.3 on x and y for 0.15 seconds with 5 vibrations and elasticity
        // 0.1. Reset restores scale 1 when it completes.
        this.m_Tween = MoneyText.transform.DOPunchScale(new Vector3(0.3f, 0.3f, 1), 0.15f, 5, 0.1f).OnComplete(Reset);
    }

    private void Reset() {
        MoneyText.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Returns false and spawns nothing when the world position falls outside ViewGamePlay's rect.
    /// Otherwise it spawns a tap marker at scale 0.4 that fades to alpha 0.1 and grows to scale 1
    /// over 0.3 seconds, and is destroyed when the scale tween ends.
    /// </summary>
    public bool InitTarget(Vector3 fingerPos) {
        RectTransform rectTransform = ViewGamePlay.GetComponent<RectTransform>();
        Rect rect = rectTransform.rect;
        // The local point is taken as a Vector2, dropping z, so Rect.Contains tests only x and y
        // against the pivot-relative rect.
        Vector2 localFingerPos = rectTransform.InverseTransformPoint(fingerPos);
        if (!rect.Contains(localFingerPos)) return false;

        GameObject target = BaseController.InstantiatePrefab(DATA_RESOURCES.PREFAB.TARGET_EFFECT);
        target.transform.SetParent(ViewGamePlay.transform);
        target.transform.position = fingerPos;
        target.transform.localScale = new Vector3(0.4f, 0.4f);

        Image img = target.GetComponent<Image>();
        img.color = new Color(1, 1, 1, 1);

        Sequence seq = DOTween.Sequence();
        // SetEase is applied to the returned sequence that wraps the fade.
        seq.Append(img.DOFade(0.1f, 0.3f)).SetEase(Ease.Linear);
        target.transform.DOScale(1f, 0.3f).OnComplete(() => {
            Destroy(target);
        });
        return true;
    }

    public void InitIconWeapons() {
        // Buttons are appended in ascending key order, so the menu layout follows the weapon IDs.
        foreach (KeyValuePair<int, WeaponEntity> kvp in DataManager.Instance.WeaponDictionary.OrderBy(key => key.Key)) {
            ButtonWeapon _icon = BaseController.InstantiatePrefab(DATA_RESOURCES.PREFAB.BUTTON_WEAPON).GetComponent<ButtonWeapon>();
            _icon.gameObject.transform.SetParent(WeaponMenu.transform);
            _icon.transform.localScale = Vector3.one;
            _icon.SetInfo(kvp.Value);

            DicButtonWeapons.Add(kvp.Key, _icon);
        }
    }

    public void InitBooster() {
        foreach (Transform child in GroupBooster.transform) {
            // Destroy is deferred to the end of the frame. Old children still exist while the new
            // buttons are parented, and are gone from the next frame.
            Destroy(child.gameObject);
        }

        foreach (KeyValuePair<int, BoosterEntity> kvp in DataManager.Instance.BoosterDictionary.OrderBy(key => key.Key)) {
            ButtonBooster _icon = BaseController.InstantiatePrefab(DATA_RESOURCES.PREFAB.BUTTON_BOOSTER).GetComponent<ButtonBooster>();
            _icon.gameObject.transform.SetParent(GroupBooster.transform);
            _icon.transform.localScale = Vector3.one;
            _icon.SetInfo(kvp.Value);

            DicButtonBoosters.Add(kvp.Key, _icon);
        }
    }

    public void InitMissileShop() {
        foreach (Transform child in GroupMissile.transform) {
            Destroy(child.gameObject);
        }

        foreach (KeyValuePair<int, MissileShopEntity> kvp in DataManager.Instance.MissileShopDictionary.OrderBy(key => key.Key)) {
            ButtonMissile _icon = BaseController.InstantiatePrefab(DATA_RESOURCES.PREFAB.BUTTON_MISSILE_SHOP).GetComponent<ButtonMissile>();
            _icon.gameObject.transform.SetParent(GroupMissile.transform);
            _icon.transform.localScale = Vector3.one;
            _icon.SetInfo(kvp.Value);

            DicButtonMissiles.Add(kvp.Key, _icon);
        }
    }

    public void InitShop() {
        foreach (Transform child in GroupShop.transform) {
            Destroy(child.gameObject);
        }

        foreach (KeyValuePair<int, ShopEntity> kvp in DataManager.Instance.ShopDictionary.OrderBy(key => key.Key)) {
            ButtonShop _shop = BaseController.InstantiatePrefab(DATA_RESOURCES.PREFAB.BUTTON_SHOP_ITEM).GetComponent<ButtonShop>();
            _shop.gameObject.transform.SetParent(GroupShop.transform);
            _shop.transform.localScale = Vector3.one;
            _shop.SetInfo(kvp.Value);

            DicButtonShops.Add(kvp.Key, _shop);
        }
    }

    public void ResetButtonUpgrade() {
        // Every child of GroupUpgrade must carry a ButtonUpgrade, or SetLevel is called on null.
        for(int i = 0; i < GroupUpgrade.transform.childCount; i++) {
            Transform child = GroupUpgrade.transform.GetChild(i);
            ButtonUpgrade _upgradeButton = child.GetComponent<ButtonUpgrade>();
            _upgradeButton.SetLevel(1);
        }
    }

    /// <summary>
    /// Returns true when a popup was shown and takes over the flow. Returns false to tell the
    /// caller to load the next level straight away. For example, level 7 gives 7 % 4 = 3, so it
    /// unlocks every weapon with LevelUnlock from 1 to 8 and returns false. Level 100 adds a
    /// prestige unlock. On any other multiple of 4, auto play returns false; otherwise a
    /// galaxy-cleaned popup returns true. Level 0 also counts as a multiple of 4.
    /// </summary>
    public bool CheckActionForLevelIncr() {
        int currentLevel = DataManager.Instance.SavegameData.CurrentLevel;
        //Unlock new weapon
        if(currentLevel % 4 != 0) {
            foreach (KeyValuePair<int, WeaponEntity> kvp in DataManager.Instance.WeaponDictionary.OrderBy(key => key.Key)) {
                // A LevelUnlock of zero or below never unlocks here.
                if(kvp.Value.LevelUnlock <= (currentLevel + 1) && kvp.Value.LevelUnlock > 0) {
                    DicButtonWeapons[kvp.Key].UnlockAndReady();
                }
            }

            return false;
        }
        //Unlock prestige
        else if(currentLevel == 100) {
            DataManager.Instance.SavegameData.PrestigeUnlock += 1;

            MainController.PopupController.PopupPrestige.Show();
            return true;
        }
        else if(MainController.GameController.AUTO_PLAY_MODE) {
            return false;
        }

        bool weaponUnlocked = false;
        long cleanReward = MainController.GameController.GetGalaxyCleanReward();
        foreach (KeyValuePair<int, WeaponEntity> kvp in DataManager.Instance.WeaponDictionary.OrderBy(key => key.Key)) {
            // Only the weapon unlocking exactly at the next level counts. The GalaxyClearLevel
            // check stops a level that was already recorded from unlocking and announcing twice;
            // in that case control falls through to the reward-only popup.
            if (kvp.Value.LevelUnlock == (currentLevel + 1) && DataManager.Instance.SavegameData.GalaxyClearLevel != currentLevel) {
                DicButtonWeapons[kvp.Key].UnlockAndReady();
                MainController.PopupController.PopupGalaxyCleaned.Show(kvp.Value.Name, kvp.Value.SpriteIconWhite, cleanReward);
                DataManager.Instance.SavegameData.GalaxyClearLevel = currentLevel;
                // Records the cleared level and the unlocked weapon in the save data before
                // returning.
                DataManager.Instance.SavegameData.LastWeaponUnlockID = kvp.Value.ID;
                weaponUnlocked = true;
                return true;
            }
        }
        if(!weaponUnlocked) {
            // Reached when no weapon matched, so the popup shows only the clean reward.
            MainController.PopupController.PopupGalaxyCleaned.Show(cleanReward);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Calls SetDisable on every missile and booster button. Weapon and shop buttons are left
    /// untouched.
    /// </summary>
    public void SetStatusUIByDiamond() {
        foreach (var pair in this.DicButtonMissiles) {
            pair.Value.SetDisable();
        }

        foreach (var pair in this.DicButtonBoosters) {
            pair.Value.SetDisable();
        }
    }

    public void UnlockWeaponElite() {
        foreach (KeyValuePair<int, WeaponEntity> kvp in DataManager.Instance.WeaponDictionary.OrderBy(key => key.Key)) {
            // Elite weapons are unlocked regardless of their LevelUnlock.
            if (kvp.Value.IsElite) {
                DicButtonWeapons[kvp.Key].UnlockAndReady();
            }
        }
    }

    public void LockWeaponElite() {
        foreach (KeyValuePair<int, WeaponEntity> kvp in DataManager.Instance.WeaponDictionary.OrderBy(key => key.Key)) {
            if (kvp.Value.IsElite) {
                DicButtonWeapons[kvp.Key].Lock();
            }
        }
    }

    public void DisableButtonNoAds() {
        foreach (KeyValuePair<int, ShopEntity> kvp in DataManager.Instance.ShopDictionary.OrderBy(key => key.Key)) {
            // The break means only the lowest-keyed shop entry flagged IsNoads gets its
            // DisableObject shown.
            if (kvp.Value.IsNoads) {
                DicButtonShops[kvp.Key].DisableObject.SetActive(true);
                break;
            }
        }
    }

    public void DisableButtonMembership() {
        foreach (KeyValuePair<int, ShopEntity> kvp in DataManager.Instance.ShopDictionary.OrderBy(key => key.Key)) {
            // As with no-ads, only the first membership entry in key order is affected.
            // ActiveButtonMembership below undoes this.
            if (kvp.Value.IsMembership) {
                DicButtonShops[kvp.Key].DisableObject.SetActive(true);
                break;
            }
        }
    }

    public void ActiveButtonMembership() {
        foreach (KeyValuePair<int, ShopEntity> kvp in DataManager.Instance.ShopDictionary.OrderBy(key => key.Key)) {
            if (kvp.Value.IsMembership) {
                DicButtonShops[kvp.Key].DisableObject.SetActive(false);
                break;
            }
        }
    }

    public void UpdateLocalizeShop() {
        foreach (KeyValuePair<int, ShopEntity> kvp in DataManager.Instance.ShopDictionary.OrderBy(key => key.Key)) {
            // Membership entries are skipped, and every other shop button refreshes its localized
            // text.
            if (kvp.Value.IsMembership) {
                continue;
            }
            else {
                DicButtonShops[kvp.Key].UpdateLocalize();
            }
        }
    }
}
