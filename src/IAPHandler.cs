/*
 * Drives the no-ads purchase button from the store's purchase state. Both buttons start hidden in
 * Awake; store events then call SetNoAdsButtonStatus, which reads the catalog entry for the no-ads
 * product and shows or hides the button, while Start copies any older saved no-ads state into the
 * catalog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DalraVo.TransportLayer;
using UnityEngine.Events;

public class IAPHandler : MonoBehaviour
{
    public Button NoAdsButton;
    public Button RestorePurchaseButton;
    
    /// <summary>
    /// Product ID shared by the purchase call, purchase event filtering and the catalog lookup.
    /// </summary>
    private readonly string _noAdsId = "no_ads";
    
    private NoAdsBackwardCompatibility noAdsBackwardCompatibility = new NoAdsBackwardCompatibility();

    private void Awake()
    {
        RestorePurchaseButton.gameObject.SetActive(false);
        NoAdsButton.gameObject.SetActive(false);
        
        TransportLayer.IAPStoreManager.StoreInitialized += Handle_StoreInitialized;
        TransportLayer.IAPStoreManager.StoreInitializeFailed += Handle_StoreInitializeFailed;
        TransportLayer.IAPStoreManager.PurchaseCompleted += Handle_PurchaseCompleted;
        TransportLayer.IAPStoreManager.PurchaseFailed += Handle_PurchaseFailed;
        TransportLayer.IAPStoreManager.PurchasePending += Handle_PurchasePending;
        
        NoAdsButton.onClick.AddListener(HandleNoAdsButton);
        RestorePurchaseButton.onClick.AddListener(HandleRestorePurchaseButton);
    }
    
    private void Start()
    {
        try
        {
            // The old status is cast to PurchaseStatus and written to the catalog before the old
            // data is removed; any exception is logged and swallowed so startup continues.
            if (noAdsBackwardCompatibility.ContainsOldIAP())
            {
                var noAdsStatus = noAdsBackwardCompatibility.GetNoAdsStatus();
                TransportLayer.Instance.IAPStoreCatalog.SetPurchaseStatus(_noAdsId, (PurchaseStatus)noAdsStatus);
                noAdsBackwardCompatibility.RemoveOldData();
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
    
    private void HandleRestorePurchaseButton()
    {
        TransportLayer.IAPStoreManager.RestorePurchase();
    }
    
    private void HandleNoAdsButton()
    {
        TransportLayer.IAPStoreManager.InitiatePurchase(_noAdsId);
    }

    private void Handle_StoreInitialized()
    {
        SetNoAdsButtonStatus();
    }

    private void Handle_StoreInitializeFailed()
    {
        NoAdsButton.gameObject.SetActive(false);
        RestorePurchaseButton.gameObject.SetActive(false);
    }

    private void Handle_PurchaseCompleted(string productId)
    {
        // Only the no-ads product refreshes the button; other product IDs are ignored.
        if (productId.Equals(_noAdsId))
        {
            SetNoAdsButtonStatus();
        }
    }
    
    private void Handle_PurchaseFailed(string productId)
    {
        Debug.LogFormat("purchase failed : {0}", productId);
        SetNoAdsButtonStatus();
    }

    private void Handle_PurchasePending(string productId)
    {
        Debug.LogFormat("purchase pending : {0}", productId);
        SetNoAdsButtonStatus();
    }

    /// <summary>
    /// Purchased disables banner and interstitial ads and hides the button; Pending hides it while
    /// the purchase is outstanding; any other status, Invalid included, shows it.
    /// </summary>
    private void SetNoAdsButtonStatus()
    {
        var purchaseStatus = TransportLayer.Instance.IAPStoreCatalog.GetProductInfo(_noAdsId).purchaseStatus;
            
        if (purchaseStatus == PurchaseStatus.Purchased)
        {
            TransportLayer.AdManager.DisableBanner();
            TransportLayer.AdManager.DisableInterstitial();
                
            NoAdsButton.gameObject.SetActive(false);
        }
        else if (purchaseStatus == PurchaseStatus.Pending)
        {
            NoAdsButton.gameObject.SetActive(false);
        }
        else if (purchaseStatus == PurchaseStatus.Invalid)
        {
            NoAdsButton.gameObject.SetActive(true);
        }
        else
        {
            NoAdsButton.gameObject.SetActive(true);
        }
    }
}
