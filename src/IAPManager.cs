/*
 * Registers six product ids with Unity Purchasing, offers one public buy method per product that
 * funnels into BuyProductID, and applies each completed purchase to playerinfo.data, saving it at
 * once through DataSaver. The store controller and extension provider are static and are set only
 * in the OnInitialized callback. Until that callback arrives, every buy call only logs a failure.
 * ProcessPurchase returns Complete for every id, including ones it does not recognize.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Assigned in Awake, so it refers to whichever instance ran Awake last.
    /// </summary>
    public static IAPManager Instance { set; get; }
    /// <summary>
    /// Static, so a later instance sees an existing controller, and its Start skips
    /// re-initialization.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	//list of all avaible puchasing id.
	public static string point200 = "point200";
	public static string point500 = "point500";
	public static string point1000 = "point1000";
	public static string point5000 = "point5000";
	public static string life10 = "life10";
	public static string removeads = "removeads";

    void Awake()
    {
        Instance = this;
    }


        // Use this for initialization
        void Start () {
		// Start checks only the controller, while InitializePurchasing checks both fields through
		// IsInitialized before building anything.
		if (m_StoreController == null) {
			InitializePurchasing ();
		}
	}
	
	 public void InitializePurchasing() 
    {
        if (IsInitialized())
        {
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        builder.AddProduct(IAPManager.point200, ProductType.Consumable);
        builder.AddProduct(IAPManager.point500, ProductType.Consumable);
        builder.AddProduct(IAPManager.point1000, ProductType.Consumable);
        builder.AddProduct(IAPManager.point5000, ProductType.Consumable);
        builder.AddProduct(IAPManager.life10, ProductType.Consumable);
        // Only remove-ads is NonConsumable, so the store records ownership of it; the other five
        // can be bought repeatedly.
        builder.AddProduct(IAPManager.removeads, ProductType.NonConsumable);
        
        // Initialization is asynchronous; the result arrives later in OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void Buypoint200()
    {
        BuyProductID(IAPManager.point200);
    }
	
    public void Buypoint500()
    {
        BuyProductID(IAPManager.point500);
    }
	
    public void Buypoint1000()
    {
        BuyProductID(IAPManager.point1000);
    }
	
    public void Buypoint5000()
    {
        BuyProductID(IAPManager.point5000);
    }

    
	public void Buylife10()
    {
        BuyProductID(IAPManager.life10);
    }


    public void Buyremoveads()
    {
        BuyProductID(IAPManager.removeads);
    }


    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // WithID returns null for an id that was never added to the builder, which the next
            // check handles.
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The outcome arrives asynchronously in ProcessPurchase on success or in
                // OnPurchaseFailed otherwise.
                m_StoreController.InitiatePurchase (product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    /// <summary>
    /// The static fields stay null here, so later buy calls log "Not initialized" until
    /// initialization is tried again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

	
	//SUCCESSS PURCHASEING
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Ordinal comparison is exact and case-sensitive. Each branch changes playerinfo.data and
        // saves immediately; for example, point500 with a score of 1200 leaves 1700 saved.
        if (String.Equals(args.purchasedProduct.definition.id, point200, StringComparison.Ordinal))
        {
			playerinfo.data.score += 200;
			DataSaver.saveData(playerinfo.data);	
        }
		else if (String.Equals (args.purchasedProduct.definition.id, point500, StringComparison.Ordinal)) 
		{
			playerinfo.data.score += 500;
			DataSaver.saveData(playerinfo.data);
			
		}
		else if (String.Equals (args.purchasedProduct.definition.id, point1000, StringComparison.Ordinal)) 
		{
			playerinfo.data.score += 1000;
			DataSaver.saveData(playerinfo.data);

		}
		else if (String.Equals (args.purchasedProduct.definition.id, point5000, StringComparison.Ordinal)) 
		{
			playerinfo.data.score += 5000;
			DataSaver.saveData(playerinfo.data);
		}
		else if (String.Equals (args.purchasedProduct.definition.id, life10, StringComparison.Ordinal)) 
		{
			playerinfo.data.life += 10;
			DataSaver.saveData(playerinfo.data);
		}else if (String.Equals (args.purchasedProduct.definition.id, removeads, StringComparison.Ordinal)) 
		{
		
			// Clearing this flag makes noadsbuttonScript hide its button on its next Update.
			playerinfo.data.ads = false;
			DataSaver.saveData (playerinfo.data);

		}
        else 
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete tells Unity Purchasing that delivery is finished, so the same purchase is not
        // handed back again; this is also returned for unrecognized ids.
        return PurchaseProcessingResult.Complete;
    }

	//pURClASE FAILLED.
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
