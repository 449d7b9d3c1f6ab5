/*
 * Clicks the shop tiles once with the store declining payments by default and once with payments
 * approved, checking the log, the save and which tiles are dimmed. ApprovePayments is static, so
 * the second test turns it off in a finally block to keep later tests on the default.
 */
using System.Linq;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests
{
    /// <summary>
    /// Splitting yields one more piece than there are matches, so subtracting one counts the
    /// occurrences.
    /// </summary>
    static int Count(string log, string text) => log.Split(text).Length - 1;

    static bool Dimmed(int shop) => UnityEngine.Object.FindObjectsOfType<ButtonShop>()[shop].DisableObject.activeSelf;

    [Fact]
    public void TheStoreRefusesUnpaidPurchasesAndGrantsNothing()
    {
        using var run = new GameRun();
        string screen = run.Screen();
        Assert.Contains("ButtonShop(Clone)/PriceText: $0.99", screen);
        Assert.Contains("ButtonShop(Clone)/PriceText: $2.99", screen);

        // Tile 1 buys diamonds_large and tile 2 buys no_ads. Tile 3 opens the weekly membership
        // popup, whose ButtonStart buys it. Unpaid or declined, none of them grants anything.
        run.Do("click ButtonShop(Clone) 1", "click ButtonShop(Clone) 2", "click ButtonShop(Clone) 3");
        Assert.Contains("PopupMembership(Clone)/SubDetail: THEN 4.99 PER WEEK", run.Screen());
        run.Do("click ButtonStart");
        Assert.Contains("Store: purchase of diamonds_large unpaid", run.Log);
        Assert.Contains("Purchase of no_ads failed: PaymentDeclined", run.Log);
        Assert.Contains("Purchase of membership_weekly failed: PaymentDeclined", run.Log);
        Assert.Equal(0, GameRun.Save.Diamond);
        Assert.False(GameRun.Save.IsNoAds);
        Assert.False(GameRun.Save.IsElite);
    }

    [Fact]
    public void ApprovedPurchasesGrantEachKindOfProductAndOwnedTilesAreIgnored()
    {
        using var run = new GameRun();
        UnityPurchasing.ApprovePayments(true);
        try
        {
            // When approved, diamonds_large grants 600 diamonds. no_ads hides the bottom banner
            // and dims its tile, and membership sets IsElite and readies weapon 3.
            run.Do("click ButtonShop(Clone) 1");
            Assert.Equal(600, GameRun.Save.Diamond);
            Assert.Contains("DiamondText: 600", run.Screen());

            run.Do("click ButtonShop(Clone) 2");
            Assert.True(GameRun.Save.IsNoAds);
            Assert.True(Dimmed(2));
            Assert.EndsWith("bottom banner hidden", run.LastLine("banner"));

            run.Do("click ButtonShop(Clone) 3", "click ButtonStart", "wait 0.1");
            Assert.True(GameRun.Save.IsElite);
            Assert.True(Dimmed(3));
            Assert.Equal("READY", UnityEngine.Object.FindObjectsOfType<ButtonWeapon>()[3].StatusText.text);

            // Clicking owned tiles again adds no new purchase line to the log.
            int purchases = Count(run.Log, "Store: purchase");
            run.Do("click ButtonShop(Clone) 2", "click ButtonShop(Clone) 3");
            Assert.Equal(purchases, Count(run.Log, "Store: purchase"));
        }
        finally
        {
            UnityPurchasing.ApprovePayments(false);
        }
    }
}
