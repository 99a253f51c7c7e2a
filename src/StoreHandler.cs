/*
 * Connects store buttons to the SOOMLA store and saves finished purchases in PlayerPrefs. Start
 * initializes the store once with MyAssets and resets the shared static state. BuyItem turns a
 * button number into a product ID and starts a purchase. The static isPurchased,
 * isTransactionRestored and inAppID are never set true or to an item in this class. Update polls
 * them every frame and, when a flag is up, calls UpdateInApStatus to save the item held in
 * inAppID, so inAppID must be set before a flag is raised.
 */
using UnityEngine;
using System;
using Soomla.Store;

public class StoreHandler : MonoBehaviour {

	// defined gameobjects 
	public GameObject BtnActions;

	private EventHandler eventHandler = null;

	/// <summary>
	/// DEFAULT means no pending item. The enum order is not BuyItem's numbering: GUN_TWO is 0,
	/// while BuyItem's case 1 buys GUNTWO.
	/// </summary>
	public enum InAppID {GUN_TWO, GUN_THREE, GUN_FOUR, GUN_FIVE, GUN_SIX, NOADS, DEFAULT};

	public static bool isPurchased;
	public static bool isTransactionRestored;

	public static InAppID inAppID;


	void Awake()
	{

	}

	void Start()
	{
		eventHandler = new EventHandler ();
		// SOOMLA initialized --- madantary step for implementation of Soomla
		if(SoomlaStore.Initialized == false)	
		{
			SoomlaStore.Initialize (new MyAssets ());
			Debug.Log ("~~~~~~ SOOMLA INITIALIZED ~~~~~~");
		}

		// Statics outlive this component, so they are cleared here; otherwise a flag left over
		// from an earlier instance would save an item on the first Update.
		isPurchased = false;
		isTransactionRestored = false;
		
		inAppID = InAppID.DEFAULT;
	}

	void Update()
	{
		// A restore takes the same path as a purchase, so it saves whatever inAppID holds; with
		// DEFAULT nothing is written.
		if(isPurchased == true || isTransactionRestored == true)
		{
			Debug.Log("!!** isPURCHASE / isTRANSACTIOn UPDATE CONDITION **!!");
			isPurchased = false;
			
			if(isTransactionRestored == true)
			{
				Debug.Log("--Calling pop up FUNC--");
				// BtnActions must be assigned and carry ButtonControll_old, or this call fails.
				BtnActions.GetComponent<ButtonControll_old>().SendMessage( "RestorePopUpTxtShow");
			}
			// Cleared after the check so the popup shows only once per restore.
			isTransactionRestored = false;
			
			UpdateInApStatus();
		}
	}
	void UpdateInApStatus()
	{
		Debug.Log("^^^^^ UPDATING STATUS ^^^^^^");
		// Values are stored as the string "true", not as bools. Each gun writes two keys and NOADS
		// writes one.
		switch (inAppID) {
		case InAppID.GUN_TWO:
			Debug.Log ("*!*!**GUN 2 Purchased Successfully **!*!*");
			PlayerPrefs.SetString ("GunTwoBuyed", "true");
					PlayerPrefs.SetString ("GunSelectTwo", "true");
			break;
		case InAppID.GUN_THREE:
			Debug.Log ("*!*!**GUN 3 Purchased Successfully **!*!*");
			PlayerPrefs.SetString ("GunThreeBuyed", "true");
			PlayerPrefs.SetString ("GunSelectThree", "true");
			break;
		case InAppID.GUN_FOUR:
			Debug.Log ("*!*!**GUN 4 Purchased Successfully **!*!*");
			PlayerPrefs.SetString ("GunFourBuyed", "true");
			PlayerPrefs.SetString ("GunSelectFour", "true");
			break;
		case InAppID.GUN_FIVE:
			Debug.Log ("*!*!**GUN 5 Purchased Successfully **!*!*");
			PlayerPrefs.SetString ("GunFiveBuyed", "true");
			PlayerPrefs.SetString ("GunSelectFive", "true");
			break;
		case InAppID.GUN_SIX:
			Debug.Log ("*!*!**GUN 6 Purchased Successfully **!*!*");
			PlayerPrefs.SetString ("GunSixBuyed", "true");
			PlayerPrefs.SetString ("GunSelectSix", "true");
			break;
		case InAppID.NOADS:
			Debug.Log ("*!*!**NO ADS Purchased Successfully **!*!*");
			PlayerPrefs.SetString ("RemoveAds", "true");
			break;
		
		}
		// Reset so that a later flag with no new item set saves nothing.
		inAppID = InAppID.DEFAULT;
	}

	/// <summary>
	/// itemID 1 to 6 maps to GUNTWO through NOADS, so BuyItem(3) buys GUNFOUR_ID. Any other value
	/// does nothing. This only starts the purchase and does not set isPurchased or inAppID.
	/// </summary>
	public void BuyItem(int itemID)
	{
		switch(itemID)
		{
		case 1:
			Debug.Log("!!+++!!\t" + MyAssets.GUNTWO.Name + "'s button clicked");
			if(StoreInventory.CanAfford(MyAssets.GUNTWO_ID))
			{
				Debug.Log(MyAssets.GUNTWO.Name+" purchase in progress");
				StoreInventory.BuyItem(MyAssets.GUNTWO_ID);
			}
			else
			{
				Debug.Log("Can not afford.");
			}
			break;
		case 2:
			Debug.Log("!!+++!!\t" + MyAssets.GUNTHREE.Name + "'s button clicked");
			if(StoreInventory.CanAfford(MyAssets.GUNTHREE_ID))
			{
				Debug.Log(MyAssets.GUNTHREE.Name+" purchase in progress");
				StoreInventory.BuyItem(MyAssets.GUNTHREE_ID);
			}
			else
			{
				Debug.Log("Can not afford.");
			}
			break;
		
		case 3:
			Debug.Log("!!+++!!\t" + MyAssets.GUNFOUR.Name + "'s button clicked");
			if(StoreInventory.CanAfford(MyAssets.GUNFOUR_ID))
			{
				Debug.Log(MyAssets.GUNFOUR.Name+" purchase in progress");
				StoreInventory.BuyItem(MyAssets.GUNFOUR_ID);
			}
			else
			{
				Debug.Log("Can not afford.");
			}
			break;

		case 4:
			Debug.Log("!!+++!!\t" + MyAssets.GUNFIVE.Name + "'s button clicked");
			if(StoreInventory.CanAfford(MyAssets.GUNFIVE_ID))
			{
				Debug.Log(MyAssets.GUNFIVE.Name+" purchase in progress");
				StoreInventory.BuyItem(MyAssets.GUNFIVE_ID);
			}
			else
			{
				Debug.Log("Can not afford.");
			}
			break;

		case 5:
			Debug.Log("!!+++!!\t" + MyAssets.GUNSIX.Name + "'s button clicked");
			if(StoreInventory.CanAfford(MyAssets.GUNSIX_ID))
			{
				Debug.Log(MyAssets.GUNSIX.Name+" purchase in progress");
				StoreInventory.BuyItem(MyAssets.GUNSIX_ID);
			}
			else
			{
				Debug.Log("Can not afford.");
			}
			break;
			
		case 6:
			Debug.Log("!!+++!!\t" + MyAssets.NOADS.Name + "'s button clicked");
			if(StoreInventory.CanAfford(MyAssets.NOADS_ID))
			{
				Debug.Log(MyAssets.NOADS.Name+" purchase in progress");
				StoreInventory.BuyItem(MyAssets.NOADS_ID);
			}
			else
			{
				Debug.Log("Can not afford.");
			}
			break;
		default:break;
		}
	}

	public void RestoreTransaction()
	{
		Debug.Log("Restore status: "+SoomlaStore.TransactionsAlreadyRestored());
		Debug.Log("<<<<<<<<<<<<< RestoreTransaction Function >>>>>>>>>> ");
		// Neither isTransactionRestored nor inAppID is set here.
		SoomlaStore.RestoreTransactions ();
	}
}
