using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases: initialises the store with the seven packs and grants a pack once it is paid.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    public static IAPManager Inst;

    public const string PRODUCT_BROOM_6 = "broom_6";
    public const string PRODUCT_WHISTLE_6 = "whistle_6";
    public const string PRODUCT_DOUBLEFISH_6 = "doublefish_6";
    public const string PRODUCT_HEART_5 = "heart_5";
    public const string PRODUCT_BROOM_15 = "broom_15";
    public const string PRODUCT_WHISTLE_15 = "whistle_15";
    public const string PRODUCT_DOUBLEFISH_15 = "doublefish_15";

    /// <summary>
    /// Called when the store is ready; UI001_Login.IAPInitComplete is used when nothing else was set.
    /// </summary>
    public Action onIAPInitComplete;

    IStoreController storeController;
    Action purchaseComplete;
    Action purchaseFailed;

    void Awake()
    {
        Inst = this;
    }

    void Start()
    {
        StartCoroutine(InitWhenLoginExists());
    }

    /// <summary>
    /// The initialisation answer goes to the login screen, which GameMain loads a few frames after
    /// this manager starts, so initialising waits until it exists.
    /// </summary>
    IEnumerator InitWhenLoginExists()
    {
        while (UI001_Login.Inst == null)
        {
            yield return null;
        }
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(PRODUCT_BROOM_6, ProductType.Consumable);
        builder.AddProduct(PRODUCT_WHISTLE_6, ProductType.Consumable);
        builder.AddProduct(PRODUCT_DOUBLEFISH_6, ProductType.Consumable);
        builder.AddProduct(PRODUCT_HEART_5, ProductType.Consumable);
        builder.AddProduct(PRODUCT_BROOM_15, ProductType.Consumable);
        builder.AddProduct(PRODUCT_WHISTLE_15, ProductType.Consumable);
        builder.AddProduct(PRODUCT_DOUBLEFISH_15, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        if (onIAPInitComplete == null)
        {
            onIAPInitComplete = UI001_Login.Inst.IAPInitComplete;
        }
        onIAPInitComplete();
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("IAP initialisation failed: " + error);
        UI001_Login.Inst.IAPInitFailed();
    }

    /// <summary>
    /// The store's price text for the product, null before the store is initialised.
    /// </summary>
    public string GetlocalizedPrice(string id)
    {
        if (storeController == null)
        {
            return null;
        }
        return storeController.products.WithID(id).metadata.localizedPriceString;
    }

    /// <summary>
    /// Buys the product: onComplete after a paid pack is granted and saved, onFailed otherwise.
    /// </summary>
    public void StoreIAPDoing(string id, Action onComplete, Action onFailed)
    {
        purchaseComplete = onComplete;
        purchaseFailed = onFailed;
        storeController.InitiatePurchase(id);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        switch (e.purchasedProduct.definition.id)
        {
            case PRODUCT_BROOM_6:
                GameMain.saveData.Broom += 6;
                break;
            case PRODUCT_WHISTLE_6:
                GameMain.saveData.Whistle += 6;
                break;
            case PRODUCT_DOUBLEFISH_6:
                GameMain.saveData.DoubleFish += 6;
                break;
            case PRODUCT_HEART_5:
                GameMain.Inst.EnergyAdd(5);
                break;
            case PRODUCT_BROOM_15:
                GameMain.saveData.Broom += 15;
                break;
            case PRODUCT_WHISTLE_15:
                GameMain.saveData.Whistle += 15;
                break;
            case PRODUCT_DOUBLEFISH_15:
                GameMain.saveData.DoubleFish += 15;
                break;
        }
        GameMain.Inst.Save();
        purchaseComplete();
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("IAP purchase failed: " + reason);
        purchaseFailed();
    }
}
