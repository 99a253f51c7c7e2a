// Stand-in for the SOOMLA store plug-in (Soomla.Store); billing is not rebuilt. It keeps the
// game's catalogue, and its market answers unpaid: a purchase never completes and a restore
// finishes with nothing bought. Only a test may set Market.AnswersPaid.
using System;
using System.Collections.Generic;

namespace Soomla.Store;

public interface IStoreAssets
{
    int GetVersion();
    VirtualCurrency[] GetCurrencies();
    VirtualGood[] GetGoods();
    VirtualCurrencyPack[] GetCurrencyPacks();
    VirtualCategory[] GetCategories();
}

public class VirtualCurrency { }
public class VirtualCurrencyPack { }
public class VirtualCategory { }

public class PurchaseWithMarket
{
    public readonly double Price;
    public PurchaseWithMarket(string productId, double price) { Price = price; }
}

public class PurchasableVirtualItem
{
    public string Name, ItemId;
    public PurchaseWithMarket PurchaseType;
}

public class VirtualGood : PurchasableVirtualItem { }

public class LifetimeVG : VirtualGood
{
    public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
    {
        // The description argument is dropped here, while SOOMLA's items keep it.
        Name = name;
        ItemId = itemId;
        PurchaseType = purchaseType;
    }
}

public static class StoreEvents
{
    public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
    public static Action<bool> OnRestoreTransactionsFinished;
}

public static class Market
{
    public static bool AnswersPaid;
}

public static class SoomlaStore
{
    internal static readonly Dictionary<string, VirtualGood> goods = new Dictionary<string, VirtualGood>();
    static bool restored;
    public static bool Initialized;

    public static void Initialize(IStoreAssets assets)
    {
        foreach (var good in assets.GetGoods()) goods[good.ItemId] = good;
        Initialized = true;
    }

    public static bool TransactionsAlreadyRestored() => restored;

    public static void RestoreTransactions()
    {
        restored = true;
        Console.WriteLine("Market: restore finished, nothing bought");
        // The finished event fires at once inside this call here; SOOMLA reports it later, once
        // the market answers.
        StoreEvents.OnRestoreTransactionsFinished?.Invoke(true);
    }
}

public static class StoreInventory
{
    public static bool CanAfford(string itemId) => SoomlaStore.goods.ContainsKey(itemId);

    public static void BuyItem(string itemId)
    {
        var good = SoomlaStore.goods[itemId];
        Console.WriteLine("Market: " + good.Name + " for " + good.PurchaseType.Price);
        if (Market.AnswersPaid) StoreEvents.OnMarketPurchase?.Invoke(good, "", new Dictionary<string, string>());
        else Console.WriteLine("Market: " + good.Name + " not paid, nothing bought");
    }
}
