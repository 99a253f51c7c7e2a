// Stand-in for the SOOMLA store plug-in (Soomla.Store): billing is not rebuilt. It keeps the
// catalogue that the game hands it, and its market answers unpaid: a purchase never completes and
// a restore finishes with nothing bought. Only a test may set Market.AnswersPaid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store
{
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
        public readonly string ProductId;
        public readonly double Price;
        public PurchaseWithMarket(string productId, double price) { ProductId = productId; Price = price; }
    }

    public abstract class PurchasableVirtualItem
    {
        public string Name, Description, ItemId;
        public PurchaseWithMarket PurchaseType;
    }

    public abstract class VirtualGood : PurchasableVirtualItem { }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
        {
            Name = name;
            Description = description;
            ItemId = itemId;
            PurchaseType = purchaseType;
        }
    }

    public static class StoreEvents
    {
        public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static event Action<bool> OnRestoreTransactionsFinished;
        internal static void Purchased(PurchasableVirtualItem item) => OnMarketPurchase?.Invoke(item, "", new Dictionary<string, string>());
        internal static void Restored() => OnRestoreTransactionsFinished?.Invoke(true);
    }

    /// <summary>The market's answer. It stays unpaid unless a test sets it.</summary>
    public static class Market
    {
        public static bool AnswersPaid;
    }

    public static class SoomlaStore
    {
        internal static readonly Dictionary<string, VirtualGood> goods = new Dictionary<string, VirtualGood>();
        static bool restored;
        public static bool Initialized { get; private set; }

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
            StoreEvents.Restored();
        }
    }

    public static class StoreInventory
    {
        public static bool CanAfford(string itemId) => SoomlaStore.goods.ContainsKey(itemId);

        public static void BuyItem(string itemId)
        {
            var good = SoomlaStore.goods[itemId];
            Console.WriteLine("Market: " + good.Name + " for " + good.PurchaseType.Price.ToString(System.Globalization.CultureInfo.InvariantCulture));
            if (!Market.AnswersPaid)
            {
                Console.WriteLine("Market: " + good.Name + " not paid, nothing bought");
                return;
            }
            StoreEvents.Purchased(good);
        }
    }
}
