/*
 * Earnings popup offering a plain collect or an ad-backed double collect. Show stores the amount
 * and sets the labels. Each button pays out through GameController, logs the choice and hides the
 * popup. Elite players get every payout doubled: for 500, regular players collect 500 or 1000, and
 * elite players 1000 or 2000.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PopupEarning : BasePopup {

    public Text ValueText;
    public Button ButtonCollect;
    public Button ButtonCollectx2;
    public Text TextCollect;
    public Text TextCollectx2;

    private long Money;
    

    public override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    public override void Start () {
        base.Start();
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
            MainController.AnalyticController.LogEvent("Earning", "Collect", "x1");
            Hide();
        });

        ButtonCollectx2.onClick.AddListener(() =>
        {

            // Payment happens only inside the reward callback, so nothing is paid unless the ad
            // service calls it back.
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
                MainController.AnalyticController.LogEvent("Earning", "Collect", "x2");
                Hide();
            });
        });
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void Show(long value)
    {
        Show();
        // Money is stored before any button can be pressed. The button labels are then chosen to
        // match the elite multiplier.
        Money = value;
        ValueText.text = "$" + value.ToString();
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
        MainController.AnalyticController.LogEvent("Popup", "Name", "Earning");

    }
}
