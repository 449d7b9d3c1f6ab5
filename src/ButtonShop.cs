/*
 * A shop button for one store item: a diamond pack, the no-ads offer or the membership. SetInfo
 * fills the labels and shows the disabled overlay when the no-ads item or the membership is
 * already owned. A click on such an owned item does nothing. Any other click opens the membership
 * popup for the membership item, or starts a purchase by ProductID for the rest, and each is
 * logged.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonShop : BaseController
{
    [HideInInspector]
    public ShopEntity Item;
    public Text Titletext;
    public Text Valuetext;
    public Text Freetext;
    public Text PriceText;
    public Image IconNoAds;
    public Image MembershipImage;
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
            Debug.Log("Buy Shop " + Item.Name);
            if ((Item.IsNoads && DataManager.Instance.SavegameData.IsNoAds) ||
                (Item.IsMembership && DataManager.Instance.SavegameData.IsElite))
            {
                return;
            }
            if (Item.IsMembership)
            {
                MainController.PopupController.PopupMembership.Show();
            }
            else
            {
                MainController.PurchaseController.BuyProductID(Item.ProductID);
            }
            MainController.AnalyticController.LogEvent("Shop", "Product", Item.ProductID);
        });
    }
    public void SetInfo(ShopEntity valueEntity)
    {
        Item = valueEntity;
        // The overlay is reset first, so a reused button only shows it when one of the ownership
        // checks below turns it back on.
        DisableObject.SetActive(false);
        MembershipImage.gameObject.SetActive(Item.IsMembership);
        IconNoAds.gameObject.SetActive(Item.IsNoads);
        if (Item.IsNoads)
        {
            Valuetext.gameObject.SetActive(false);
            Freetext.gameObject.SetActive(false);
            if (DataManager.Instance.SavegameData.IsNoAds)
            {
                DisableObject.SetActive(true);
            }
        }
        if (Item.IsMembership && DataManager.Instance.SavegameData.IsElite)
        {
            DisableObject.SetActive(true);
        }
        // An empty name is replaced by "DIAMONDS" on Item itself before the title is built.
        if (string.IsNullOrEmpty(Item.Name))
        {
            Item.Name = "DIAMONDS";
        }
        Titletext.text = Item.Name.ToUpper();
        Valuetext.text = Item.Value + "";
        Freetext.text = "(" + Item.ValueFree + " FREE)";
        // Without a localized price string, the raw Price is shown after a dollar sign, so a Price
        // of 0.99 shows "$0.99". UpdateLocalize makes the same choice for later refreshes.
        if ( string.IsNullOrEmpty(Item.LocalizedPriceString))
        {
            PriceText.text = "$" + Item.Price;
        }
        else
        {
            PriceText.text = Item.LocalizedPriceString;
        }   
    }

    public void UpdateLocalize()
    {
        if (string.IsNullOrEmpty(Item.LocalizedPriceString))
        {
            PriceText.text = "$" + Item.Price;
        }
        else
        {
            PriceText.text = Item.LocalizedPriceString;
        }
    }
}
