/*
 * A shop button for one booster. SetInfo stores the booster, fills the labels, shows either the ad
 * or the buy sub-button and sets the disabled overlay. A click on an ad booster plays a rewarded
 * ad, and only the SPEED type then grants anything. A click on any other booster goes to
 * BuyBooster, which checks and charges diamonds before applying the effect. SetInfo must run
 * before the first click, since the click handler reads Booster.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonBooster : BaseController
{
    [HideInInspector]
    public BoosterEntity Booster;
    public Text TitleText;
    public Text ContentText;
    public Text ContentSubText;
    public Image ContentImage;
    public Text PriceText;
    public GameObject BtnAd;
    public GameObject BtnBuy;
    public GameObject DisableObject;

    private Button m_Button;
    bool IsDisable = false;

    public override void Awake()
    {
        m_Button = GetComponent<Button>();
    }
    void Start()
    {
        m_Button.onClick.AddListener(() =>
        {
            if (Booster.IsWatchAds)
            {
                if (Booster.Type == EBoosterType.SPEED)
                {
                    // The speed boost and its log entry sit inside the first callback, so they run
                    // only from there and never when the ad is merely requested; null is passed as
                    // the second callback.
                    MainController.AdController.ShowRewardAds(() =>
                    {
                        MainController.BoosterManager.BoosterSpeed(Booster.Multiply, Booster.TimeEffect);
                        MainController.AnalyticController.LogEvent("Booster", "Name", "Speed");
                    }, null);
                }
            }
            else
            {
                BuyBooster();
            }
        });
    }
    void BuyBooster()
    {
        // Stops early when the saved balance is below the price. A false result from BuyDiamond
        // also stops the purchase before any effect or log.
        if (DataManager.Instance.SavegameData.Diamond < Booster.Price)
        {
            return;
        }
        if (!MainController.GameController.BuyDiamond(Booster.Price))
        {
            return;
        }
        if (Booster.Type == EBoosterType.COOLDOWNREDUCER)
        {
            if (MainController.BoosterManager.CooldownReducer(Booster.Multiply, Booster.TimeEffect))
            {
                MainController.PopupController.PopupWhite.Show(Booster);
            }
            else
            {
                // Refused while one runs: the gems taken above go back.
                MainController.GameController.AddDiamond(Booster.Price);
                return;
            }
        }
        // Time warp has no refusal path: the popup shows and the warp applies straight away.
        if (Booster.Type == EBoosterType.TIMEWARP)
        {
            MainController.PopupController.PopupWhite.Show(Booster);
            MainController.BoosterManager.TimeWarpBooster(Booster.TimeEffect);
        }
        // The event name joins type and duration, so a TIMEWARP booster with TimeEffect 2 logs
        // "TIMEWARP.2".
        MainController.AnalyticController.LogEvent("Booster", "Name", Booster.Type.ToString() + "." + Booster.TimeEffect);
    }
    public void SetDisable()
    {
        if (Booster.IsWatchAds)
        {
            DisableObject.SetActive(false);
            return;
        }
        DisableObject.SetActive(DataManager.Instance.SavegameData.Diamond < Booster.Price);
    }
    public void SetInfo(BoosterEntity valueEntity)
    {
        Booster = valueEntity;
        BtnAd.SetActive(Booster.IsWatchAds);
        BtnBuy.SetActive(!Booster.IsWatchAds);
        PriceText.text = Booster.Price + "";
        if (Booster.Type == EBoosterType.SPEED)
        {
            TitleText.text = "SPEED BOOSTER";
            // TimeEffect is divided by 60 and shown in minutes, so 300 shows "5 MIN".
            ContentText.text = Booster.TimeEffect / 60 + " MIN";
            ContentSubText.text = "X" + Booster.Multiply;
            ContentSubText.gameObject.SetActive(true);
        }
        if (Booster.Type == EBoosterType.TIMEWARP)
        {
            TitleText.text = "TIME WARP";
            // For time warp, TimeEffect is shown unscaled as a number of hours.
            ContentText.text = Booster.TimeEffect + " HOURS INSTANLY";
            ContentSubText.gameObject.SetActive(false);
        }
        if (Booster.Type == EBoosterType.COOLDOWNREDUCER)
        {
            TitleText.text = "COOLDOWN REDUCER";
            ContentText.text = Booster.TimeEffect / 60 + " MIN";       
            // From 3600 up, the minutes text is overwritten with hours, so 7200 shows "2 HOURS"
            // rather than "120 MIN".
            if (Booster.TimeEffect >= 3600)
            {
                ContentText.text = (Booster.TimeEffect / 3600) + " HOURS";
            }
            ContentSubText.text = "X" + Booster.Multiply;
            ContentSubText.gameObject.SetActive(true);
        }
        // SetDisable runs last because it reads the Booster assigned above.
        SetDisable();
    }
}
