using Soomla.Store;

/// <summary>
/// <c>IStoreAssets</c> is an interface which has to be implemented by the game
/// developer. This is how the game feeds this information into the SOOMLA
/// Store.
/// In order to use the methods and variables defined in <c>IStoreAssets</c>,
/// you have to create a new class that implements <c>IStoreAssets</c>.
/// </summary>
public class MyAssets : IStoreAssets {

    /// <summary>
    /// Each ID serves both as the virtual item ID and as the market product ID, so one string names
    /// the item in code and in the store.
    /// </summary>
    public static string GUNTWO_ID 	= 	"com.howdy.zombiesniper.char1";
    public static string GUNTHREE_ID = 	"com.howdy.zombiesniper.char2";
    public static string GUNFOUR_ID = 	"com.howdy.zombiesniper.char3";
    public static string GUNFIVE_ID = 	"com.howdy.zombiesniper.char4";
    public static string GUNSIX_ID = 	"com.howdy.zombiesniper.char5";

    public static string NOADS_ID 		= 	"com.howdy.zombiesniper.noads";

    #region Virtual_Goods_Flyweight_Creation
    /// <summary>
    /// A lifetime good is owned once bought. Arguments are name, description, item ID and how it is
    /// bought. Gun prices climb by 1.00 per step, from 3.99 for gun two to 7.99 for gun six.
    /// </summary>
    public static VirtualGood GUNTWO = new LifetimeVG(
                "GUNTWO",
                "Get GUN TWO",
                GUNTWO_ID,
                new PurchaseWithMarket(GUNTWO_ID, 3.99)
                );
    
    public static VirtualGood GUNTHREE = new LifetimeVG(
                "GUNTHREE",
                "Get GUN THREE",
                GUNTHREE_ID,
                new PurchaseWithMarket(GUNTHREE_ID, 4.99)
                );

    public static VirtualGood GUNFOUR = new LifetimeVG(
                "GUNFOUR",
                "Get GUN FOUR",
                GUNFOUR_ID,
                new PurchaseWithMarket(GUNFOUR_ID, 5.99)
                );

    public static VirtualGood GUNFIVE = new LifetimeVG(
                "GUNFIVE",
                "Get GUN FIVE",
                GUNFIVE_ID,
                new PurchaseWithMarket(GUNFIVE_ID, 6.99)
                );
    
    public static VirtualGood GUNSIX = new LifetimeVG(
                "GUNSIX",
                "Get GUN SIX",
                GUNSIX_ID,
                new PurchaseWithMarket(GUNSIX_ID, 7.99)
                );

    public static VirtualGood NOADS = new LifetimeVG(
                "No Ads",
                "Get no ads for life time",
                NOADS_ID,
                new PurchaseWithMarket(NOADS_ID, 2.99)
                );

    #endregion

    #region IStoreAssets implementation


    /// <summary>
    /// The store version handed to SOOMLA stays 0 here.
    /// </summary>
    public int GetVersion() {
        return 0;
    }

    /// <summary>
    /// Gets all currencies to be used in stores.
    /// </summary>
    /// <returns>All the currencies that your game uses</returns>
    public VirtualCurrency[] GetCurrencies() {
        // There are no virtual currencies, because every good is bought with real money through
        // the market.
        return new VirtualCurrency[]
                {
                };
    }

    /// <summary>
    /// Gets all available virtual goods.
    /// </summary>
    /// <returns>All the virtual goods your game (that is, the users) can purchase</returns>
    public VirtualGood[] GetGoods() {
        // A good is known to the store only if it is listed here. A static field alone is not
        // enough.
        return new VirtualGood[]
        {
            GUNTWO,
            GUNTHREE,
            GUNFOUR,
            GUNFIVE,
            GUNSIX,
            NOADS
        };
    }

    /// <summary>
    /// Gets all available currency packs.
    /// </summary>
    /// <returns>All the currency packs that are currently available in the game</returns>
    public VirtualCurrencyPack[] GetCurrencyPacks() {
        return new VirtualCurrencyPack[]
        {
        };
    }

    /// <summary>
    /// Gets the categories in which virtual goods are grouped when displayed in the
    /// designated storefront.
    /// </summary>
    /// <returns>The categories in which virtual goods are grouped when displayed in the
    /// designated storefront.</returns>
    public VirtualCategory[] GetCategories() {
        return new VirtualCategory[]
        {
        };
    }

    #endregion
}
