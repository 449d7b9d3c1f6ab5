/*
 * Membership offer popup. Show and the start button each scan the shop entries in key order and
 * use the first membership product, so the price shown and the product bought are the same entry.
 * If no membership entry exists, the text is left as it is and the button does nothing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PopupMembership : BasePopup {

    public Button ButtonClose;
    public Button ButtonStart;
    public Text SubDetail;
    public Text PolicyText;

    // Use this for initialization
    void Start () {
        ButtonClose.onClick.AddListener(() =>
        {
            Hide();
        });
        ButtonStart.onClick.AddListener(() =>
        {
            foreach (var s in DataManager.Instance.ShopDictionary.OrderBy(key => key.Key))
            {
                if (s.Value.IsMembership)
                {
                    MainController.PurchaseController.BuyProductID(s.Value.ProductID);
                    MainController.AnalyticController.LogEvent("Membership Start");
                    break;
                }
            }
        });

    }

    public void Show()
    {
        base.Show();
        foreach (var s in DataManager.Instance.ShopDictionary.OrderBy(key => key.Key))
        {
            if (s.Value.IsMembership)
            {
                // Falls back to the raw Price when no localized price string is available.
                if (string.IsNullOrEmpty(s.Value.LocalizedPriceString))
                {
                    SubDetail.text = "THEN " + s.Value.Price + " PER WEEK";
                }
                else
                {
                    SubDetail.text = "THEN " + s.Value.LocalizedPriceString + " PER WEEK";
                }
                break;
            }
        }
    }

}
