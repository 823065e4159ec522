/*
 * Connects the game to Unity IAP for a single non-consumable remove-ads product. Start initializes
 * purchasing once; the controller and extension provider are static, so later instances reuse a
 * live connection. A purchase runs from BuyRemove_Ads through BuyProductID to InitiatePurchase,
 * and the store answers asynchronously through ProcessPurchase or OnPurchaseFailed. Any call made
 * before OnInitialized has stored both references only logs and returns.
 */
using System;
using UnityEngine;

using UnityEngine.Purchasing;
 
public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so the connection outlives this component. Both are null until OnInitialized runs,
    /// and IsInitialized requires both to be set.
    /// </summary>
    private static IStoreController m_StoreController;          
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance is the one IAPModel reaches.
    /// </summary>
    public static IAPManager Instance { get; set; }

    /// <summary>
    /// Registered with the builder and compared ordinally in ProcessPurchase, so it must match the
    /// store's product id exactly.
    /// </summary>
    public static string PRODUCT_Remove_Ads = "time_shoot_removeads";
    
    private static System.Action<bool> sb; 

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization  
    void Start()
    {                  
        // If we haven't set up the Unity Purchasing reference  
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing  
            InitializePurchasing();
        }
    }

    /// <summary>
    /// Public so it can be called again; the call returns at once and the outcome arrives later
    /// through the listener methods on this object.
    /// </summary>
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...  
        if (IsInitialized())
        {
            // ... we are done here.  
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.  
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        //Add product you want to Add
        builder.AddProduct(PRODUCT_Remove_Ads, ProductType.NonConsumable);
        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration  
        // and this class's instance. Expect a response either in OnInitialized or OnInitializeFailed.  
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.  
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyRemove_Ads()
    {

        BuyProductID(PRODUCT_Remove_Ads);
    }

    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...  
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing   
            // system's products collection.  
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ...   
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed   
                // asynchronously.  
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...  
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...  
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or   
            // retrying initiailization.  
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    } 

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring is only offered on iOS and macOS players; elsewhere it only logs. Restored
        // transactions come back through ProcessPurchase, which sets the remove-ads flags again.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
         Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions(result =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            }); 
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    /// <summary>
    /// Storing both references makes IsInitialized true, which enables buying and restoring.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    /// <summary>
    /// On failure both references stay null, so every later buy or restore only logs; nothing in
    /// this class retries automatically.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);

    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_Remove_Ads, StringComparison.Ordinal))
        {
            Debug.Log("You just bought RemoveAds");

            // The HideAds preference keeps the purchase across launches, while the DMAD calls
            // apply it to the running session; repeating these steps changes nothing further.
            PlayerPrefs.SetInt("HideAds", 1);
            DMAD.Instance.isHideAds = true;
            DMAD.Instance.HideBanner();
        }
        else
        {
            // Or ... a product has been purchased by this user which is not in the catalog.  
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating wither this product has completely been received, or if the application needs   
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still   
        // saving purchased products to the cloud, and when that save is delayed.    
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Only logs and changes no state, so the purchase can simply be started again.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
        product.definition.storeSpecificId, failureReason));
    }
}
