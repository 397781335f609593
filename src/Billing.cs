/*
 * Connects the game to in-app purchases through OpenIAB on the Google store. Awake subscribes to
 * the billing events and OnDestroy removes those subscriptions. Start maps each SKU and
 * initialises the store; once billing is reported as supported, the inventory is queried once per
 * product. Successful purchases are dispatched by SKU: diamond packs go to TradeDiamonds and the
 * no-ads product goes to BuyNoAds, both on the same GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using OnePF;

public class Billing : MonoBehaviour
{	

	public const string SKU_diamonds_20 = "diamonds_20";
	public const string SKU_diamonds_65 = "diamonds_65";
	public const string SKU_diamonds_300 = "diamonds_300";
	public const string SKU_diamonds_460 = "diamonds_460";
	public const string SKU_diamonds_800 = "diamonds_800";
	
	public const string SKU_no_ads = "no_ads"; 
	public const string googleKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

	private void Awake(){
		// Subscribing in Awake means the handlers are attached before Start calls OpenIAB.init.
		OpenIABEventManager.billingSupportedEvent += OnBillingSupported;
		OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupported;
		OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceded;
		OpenIABEventManager.queryInventorySucceededEvent += ProductDataReceived;	
	}

	private void OnDestroy(){
		OpenIABEventManager.billingSupportedEvent -= OnBillingSupported;
		OpenIABEventManager.billingNotSupportedEvent -= OnBillingNotSupported;
		OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceded;
		OpenIABEventManager.queryInventorySucceededEvent -= ProductDataReceived;		
	}


	void Start ()
	{
		// Each SKU maps to a product with the same id on the Google store.
		OpenIAB.mapSku(SKU_diamonds_20, OpenIAB_Android.STORE_GOOGLE, SKU_diamonds_20);
		OpenIAB.mapSku(SKU_diamonds_65, OpenIAB_Android.STORE_GOOGLE, SKU_diamonds_65);
		OpenIAB.mapSku(SKU_diamonds_300, OpenIAB_Android.STORE_GOOGLE, SKU_diamonds_300);
		OpenIAB.mapSku(SKU_diamonds_460, OpenIAB_Android.STORE_GOOGLE, SKU_diamonds_460);
		OpenIAB.mapSku(SKU_diamonds_800, OpenIAB_Android.STORE_GOOGLE, SKU_diamonds_800);

		OpenIAB.mapSku(SKU_no_ads, OpenIAB_Android.STORE_GOOGLE, SKU_no_ads);
		
		Options options = new Options();
		options.storeKeys.Add(OpenIAB_Android.STORE_GOOGLE, googleKey);
		OpenIAB.init(options);
	}

	private void OnBillingSupported(){
		Debug.Log ("Billing is supported");
		
		// One query is made per SKU, so each successful result reaches ProductDataReceived
		// separately.
		OpenIAB.queryInventory ( new []{SKU_diamonds_20} );
		OpenIAB.queryInventory ( new []{SKU_diamonds_65} );
		OpenIAB.queryInventory ( new []{SKU_diamonds_300} );
		OpenIAB.queryInventory ( new []{SKU_diamonds_460} );
		OpenIAB.queryInventory ( new []{SKU_diamonds_800} );
		
		OpenIAB.queryInventory ( new []{SKU_no_ads} );
	}

    /// <summary>
    /// id_button is the diamond count on the pressed button: 20, 65, 300, 460 or 800. Any other
    /// value starts no purchase.
    /// </summary>
    public void buy_button(int id_button)
    {
        if (id_button == 20)
        {
            OpenIAB.purchaseProduct(SKU_diamonds_20, string.Empty);
        }

        if (id_button == 65)
        {
            OpenIAB.purchaseProduct(SKU_diamonds_65, string.Empty);
        }

        if (id_button == 300)
        {
            OpenIAB.purchaseProduct(SKU_diamonds_300, string.Empty);
        }

        if (id_button == 460)
        {
            OpenIAB.purchaseProduct(SKU_diamonds_460, string.Empty);
        }

        if (id_button == 800)
        {
            OpenIAB.purchaseProduct(SKU_diamonds_800, string.Empty);
        }
    }
	
	public void buy_no_ads()
	{
		OpenIAB.purchaseProduct(SKU_no_ads, string.Empty);
	}

	private void OnBillingNotSupported(string error){
		Debug.Log ("Billing not supported: " + error);
	}

	private void OnQueryInventoryFailed(string error){
		Debug.Log ("Query inventory failed: " + error);
	}

	private void ProductDataReceived(Inventory inv){
		// Consumes every purchase the returned inventory lists as owned, which lets a consumable
		// product be bought again.
		List<Purchase> ownedPurchases = inv.GetAllPurchases();
		for (int i = 0; i < ownedPurchases.Count; ++i)
			OpenIAB.consumeProduct(ownedPurchases[i]);
	}
	
	/// <summary>
	/// Diamond SKUs pass their pack size to TradeDiamonds.TradeApply, and the no-ads SKU calls
	/// BuyNoAds.NoAdsBuySucceded. An unknown SKU matches no branch and does nothing.
	/// </summary>
	private void OnPurchaseSucceded(Purchase purchase){
		if(purchase.Sku == SKU_diamonds_20) {
			GetComponent<TradeDiamonds>().TradeApply(20);
		}

		if(purchase.Sku == SKU_diamonds_65) {
			GetComponent<TradeDiamonds>().TradeApply(65);
		}

		if(purchase.Sku == SKU_diamonds_300) {
			GetComponent<TradeDiamonds>().TradeApply(300);
		}

		if(purchase.Sku == SKU_diamonds_460) {
			GetComponent<TradeDiamonds>().TradeApply(460);
		}

		if(purchase.Sku == SKU_diamonds_800) {
			GetComponent<TradeDiamonds>().TradeApply(800);
		}

		if(purchase.Sku == SKU_no_ads) {
			GetComponent<BuyNoAds>().NoAdsBuySucceded();
		}
	}
}
