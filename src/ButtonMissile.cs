/*
 * A shop button that unlocks one missile with diamonds. SetInfo looks up the weapon's display data
 * by RocketID and fills the labels. It also sets IsUnlocked from whether the save's
 * WeaponShopUnlock list holds that ID. A click on an unlocked missile does nothing. Otherwise
 * BuyWeapon checks and charges diamonds, records the ID in the save and shows the unlocked marker.
 * It also readies the matching weapon button in the game UI.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonMissile : BaseController
{
    [HideInInspector]
    public MissileShopEntity MissileItem;
    [HideInInspector]
    public WeaponEntity MissileInfo;
    public Text Titletext;
    public Image Icon;
    public Text PriceText;
    public GameObject UnlockedObject;
    public GameObject DisableObject;
    private Button m_Button;
    void Awake()
    {
        m_Button = GetComponent<Button>();
    }
    void Start()
    {
        m_Button.onClick.AddListener(() =>
        {
            if (MissileItem.IsUnlocked)
                return;
            Debug.Log("Buy Missile " + MissileInfo.Name);
            BuyWeapon();
        });
    }
    public void SetInfo(MissileShopEntity valueEntity)
    {
        MissileItem = valueEntity;
        MissileInfo = DataManager.Instance.WeaponDictionary[MissileItem.RocketID];
        Titletext.text = MissileInfo.Name.ToUpper();
        Icon.sprite = MissileInfo.SpriteIconWhite;
        PriceText.text = MissileItem.Price + "";

        // IsUnlocked is rebuilt from the save every time SetInfo runs, whatever value the entity
        // held before.
        if (DataManager.Instance.SavegameData.WeaponShopUnlock.Contains(MissileItem.RocketID))
        {
            UnlockedObject.SetActive(true);
            MissileItem.IsUnlocked = true;
        }
        else
        {
            UnlockedObject.SetActive(false);
            MissileItem.IsUnlocked = false;
        }
        SetDisable();
    }
    public void SetDisable()
    {
        if (MissileItem.IsUnlocked)
        {
            DisableObject.SetActive(false);
            return;
        }
        // Unlocked items never show the disabled overlay. Locked ones show it while the balance is
        // below the price.
        DisableObject.SetActive(DataManager.Instance.SavegameData.Diamond < MissileItem.Price);
    }
    void BuyWeapon()
    {
        if (DataManager.Instance.SavegameData.Diamond < MissileItem.Price)
        {
            return;
        }
        if (!MainController.GameController.BuyDiamond(MissileItem.Price))
        {
            return;
        }
        MainController.PopupController.PopupAlert.Show("Unlock " + MissileInfo.Name + " Success!");
        // Adding the ID to the save list is what lets a later SetInfo find it and keep the item
        // unlocked.
        DataManager.Instance.SavegameData.WeaponShopUnlock.Add(MissileItem.RocketID);
        MissileItem.IsUnlocked = true;
        UnlockedObject.SetActive(true);
        MainController.GameUIController.DicButtonWeapons[MissileItem.RocketID].UnlockAndReady();

        MainController.AnalyticController.LogEvent("Buy Weapon", "Name", MissileInfo.Name);
    }
}
