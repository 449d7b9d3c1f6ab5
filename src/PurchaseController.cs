/*
 * Connects the shop table to Unity IAP: InitializePurchasing registers each ShopEntity's product
 * and starts the store, OnInitialized keeps the store controller and fills localized prices,
 * BuyProductID starts a purchase, and ProcessPurchase grants whatever the matching rows give.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells the shop's products through the store and grants each completed purchase.
/// </summary>
public class PurchaseController : BaseController, IStoreListener
{
    private IStoreController _storeController;

    public void InitializePurchasing()
    {
        // Returns once the store controller is held, so a repeated call after OnInitialized does
        // nothing.
        if (_storeController != null)
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (ShopEntity shop in DataManager.Instance.ShopDictionary.Values)
        {
            // Membership is checked before no-ads: a membership row is a subscription, a no-ads
            // row non-consumable, and any other row consumable.
            builder.AddProduct(shop.ProductID, shop.IsMembership ? ProductType.Subscription : shop.IsNoads ? ProductType.NonConsumable : ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyProductID(string productId)
    {
        // Before the store is up there is no product, so the buy is logged and dropped.
        Product product = _storeController == null ? null : _storeController.products.WithID(productId);
        if (product == null || !product.availableToPurchase)
        {
            Debug.Log("BuyProductID: FAIL. Not purchasing product " + productId);
            return;
        }
        _storeController.InitiatePurchase(product);
    }

    public void OnInitialized(IStoreController controller)
    {
        _storeController = controller;
        foreach (ShopEntity shop in DataManager.Instance.ShopDictionary.Values)
        {
            shop.LocalizedPriceString = controller.products.WithID(shop.ProductID).metadata.localizedPriceString;
        }
        // The shop UI is refreshed only when a game UI controller exists at that moment.
        if (MainController.GameUIController)
        {
            MainController.GameUIController.UpdateLocalizeShop();
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        foreach (ShopEntity shop in DataManager.Instance.ShopDictionary.Values)
        {
            if (shop.ProductID != e.purchasedProduct.definition.id)
            {
                continue;
            }
            if (shop.IsNoads)
            {
                MainController.GameController.BuyNoAds();
            }
            else if (shop.IsMembership)
            {
                MainController.GameController.BuyMembership();
            }
            else
            {
                // A diamond pack pays its value plus its free bonus, so 100 and 20 give 120.
                MainController.GameController.AddDiamond(shop.Value + shop.ValueFree);
            }
            MainController.AnalyticController.LogEvent(ANALYTIC_EVENT.CHARGE_IN_APP_PURCHASE, "Product", shop.ProductID);
        }
        // Complete is returned even when no row matches the product.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase of " + product.definition.id + " failed: " + reason);
    }
}
