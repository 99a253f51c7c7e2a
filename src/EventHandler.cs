/*
 * Subscribes to the store's static purchase and restore events when constructed and turns them
 * into StoreHandler's static flags. A purchase of one of the six known item ids sets inAppID and
 * then isPurchased, and an unknown id changes neither flag. A restore sets isTransactionRestored
 * only when it succeeded, and a failed one leaves the flag as it was.
 */
using System.Collections.Generic;
using Soomla.Store;

public class EventHandler {

	/// <summary>
	/// The handlers are added to static events on each construction, so two instances would handle
	/// every event twice.
	/// </summary>
	public EventHandler()
	{
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
	}

	public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
	{
		if(pvi.ItemId == MyAssets.GUNTWO_ID)
			StoreHandler.inAppID = StoreHandler.InAppID.GUN_TWO;
		else if(pvi.ItemId == MyAssets.GUNTHREE_ID)
			StoreHandler.inAppID = StoreHandler.InAppID.GUN_THREE;
		else if(pvi.ItemId == MyAssets.GUNFOUR_ID)
			StoreHandler.inAppID = StoreHandler.InAppID.GUN_FOUR;
		else if(pvi.ItemId == MyAssets.GUNFIVE_ID)
			StoreHandler.inAppID = StoreHandler.InAppID.GUN_FIVE;
		else if(pvi.ItemId == MyAssets.GUNSIX_ID)
			StoreHandler.inAppID = StoreHandler.InAppID.GUN_SIX;
		else if(pvi.ItemId == MyAssets.NOADS_ID)
			StoreHandler.inAppID = StoreHandler.InAppID.NOADS;
		else
			return;
		// Reached only after a matching id; the final else returns before this line.
		StoreHandler.isPurchased = true;
	}

	public void onRestoreTransactionsFinished(bool success)
	{
		if(success)
			StoreHandler.isTransactionRestored = true;
	}
}
