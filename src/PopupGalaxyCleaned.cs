/*
 * Galaxy-cleared reward popup with an optional weapon-unlock panel. Both Show overloads store the
 * amount and set the collect labels; they differ only in whether the weapon box is shown and which
 * analytics events are sent. Either button pays the amount, doubled for elite players and doubled
 * again through the ad button. It then starts loading the next level on HoleManager and hides the
 * popup.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PopupGalaxyCleaned : BasePopup {

    public Button ButtonCollect;
    public Button ButtonCollectx2;
    public Text TextCollect;
    public Text TextCollectx2;
    public Text NameWeaponText;
    public Text ValueText;
    public Image IconWeapon;
    public GameObject UnlockWeaponBox;

    private long Money;
    public Action Callback;
    // Use this for initialization
    void Start () {
        ButtonCollect.onClick.AddListener(() =>
        {

            if (DataManager.Instance.SavegameData.IsElite)
            {
                MainController.GameController.UpdateMoney(Money * 2);
            }
            else
            {
                MainController.GameController.UpdateMoney(Money);
            }
            MainController.AnalyticController.LogEvent("GalaxyClean", "Collect", "x1");
            // The coroutine runs on the HoleManager, as Hide deactivates this popup, which stops any
            // coroutine this object runs.
            MainController.HoleManager.StartCoroutine(MainController.HoleManager.LoadNewLevel());
            Hide();
        });

        ButtonCollectx2.onClick.AddListener(() =>
        {

            // Paying, loading and hiding run only in the ad reward callback, so the popup stays
            // open until the ad service invokes it.
            MainController.AdController.ShowRewardAds(() =>
            {
                if (DataManager.Instance.SavegameData.IsElite)
                {
                    MainController.GameController.UpdateMoney(Money * 4);
                }
                else
                {
                    MainController.GameController.UpdateMoney(Money * 2);
                }
                MainController.AnalyticController.LogEvent("GalaxyClean", "Collect", "x2");
                // Runs on HoleManager for the same reason as the plain collect.
                MainController.HoleManager.StartCoroutine(MainController.HoleManager.LoadNewLevel());
                Hide();
            });
        });
    }

    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// Weapon variant: shows the unlock box with the upper-cased name and icon, and logs both the
    /// popup and the weapon name.
    /// </summary>
    public void Show(String name, Sprite iconWeapon, long value)
    {
        Show();
        ValueText.text = value.ToString();
        Money = value;
        UnlockWeaponBox.SetActive(true);
        NameWeaponText.text = name.ToUpper();
        IconWeapon.sprite = iconWeapon;
        if (DataManager.Instance.SavegameData.IsElite)
        {
            TextCollect.text = "COLLECT X2";
            TextCollectx2.text = "COLLECT X4";
        }
        else
        {
            TextCollect.text = "COLLECT";
            TextCollectx2.text = "COLLECT X2";
        }
        MainController.AnalyticController.LogEvent("Popup", "Name", "UnlockWeapon");
        MainController.AnalyticController.LogEvent("UnlockWeapon", "Name", name);
    }

    public void Show(long value)
    {
        Show();
        ValueText.text = value.ToString();
        Money = value;
        // Plain variant: hides the unlock box that an earlier weapon Show may have left on.
        UnlockWeaponBox.SetActive(false);
        if (DataManager.Instance.SavegameData.IsElite)
        {
            TextCollect.text = "COLLECT X2";
            TextCollectx2.text = "COLLECT X4";
        }
        else
        {
            TextCollect.text = "COLLECT";
            TextCollectx2.text = "COLLECT X2";
        }
        MainController.AnalyticController.LogEvent("Popup", "Name", "GalaxyClean");
    }

   
}
