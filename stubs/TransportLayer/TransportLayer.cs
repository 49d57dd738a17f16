// Stand-in for the DalraVo TransportLayer SDK (ads, in-app store, notifications, share sheet and
// app tracking). No ad network or store is reached: ads are printed, and the store is a billing
// stand-in that answers every purchase unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DalraVo.TransportLayer
{
    // REWARD: the ad ran to its end.
    public enum AdResult
    {
        REWARD
    }

    public enum PurchaseStatus
    {
        NotPurchased,
        Purchased,
        Pending,
        Invalid
    }

    public class TransportLayer : MonoBehaviour
    {
        private static TransportLayer instance;
        public static TransportLayer Instance => instance;

        public readonly StoreCatalog IAPStoreCatalog = new StoreCatalog();

        private void Awake()
        {
            instance = this;
            AdManager.Initialize();
            NotificationManager.initialized = false;
        }

        private void Start()
        {
            IAPStoreManager.RaiseStoreInitialized();
            AppTrackingManager.RaiseInitialized();
        }

        public void InitializeNotificationManager()
        {
            NotificationManager.initialized = true;
            Debug.Log("Notifications: initialized");
        }

        public class AdUnit
        {
            public string id;
        }

        public static class MoPubAdManagerConfig
        {
            public static readonly List<AdUnit> RewardedAdUnits = new List<AdUnit> { new AdUnit { id = "rewarded_video" } };
            public static readonly List<AdUnit> InterstitialAdUnits = new List<AdUnit> { new AdUnit { id = "interstitial" } };
        }

        public static class AdManager
        {
            private static readonly HashSet<string> ready = new HashSet<string>();
            private static bool interstitialDisabled;

            // A new run of the SDK: no ad loaded, none disabled.
            internal static void Initialize()
            {
                ready.Clear();
                interstitialDisabled = false;
            }

            public static event Action<string, string, AdResult> OnInterstitialShowEvent;
            public static event Action<string, string, AdResult> OnRewardedVideoShowEvent;

            public static void RequestInterstitialAd(string adUnitId) { ready.Add(adUnitId); }
            public static void RequestRewardedVideo(string adUnitId) { ready.Add(adUnitId); }
            public static bool IsInterstitialReady(string adUnitId) => !interstitialDisabled && ready.Contains(adUnitId);
            public static bool IsRewardedVideoReady(string adUnitId) => ready.Contains(adUnitId);

            public static void ShowInterstitialAd(string adUnitId)
            {
                if (!IsInterstitialReady(adUnitId)) return;
                ready.Remove(adUnitId);
                Debug.Log("Ad: interstitial " + adUnitId + " shown");
                OnInterstitialShowEvent?.Invoke(adUnitId, string.Empty, AdResult.REWARD);
            }

            public static void ShowRewardedVideo(string adUnitId, string from)
            {
                if (!IsRewardedVideoReady(adUnitId)) return;
                ready.Remove(adUnitId);
                Debug.Log("Ad: rewarded video " + adUnitId + " shown for " + from);
                OnRewardedVideoShowEvent?.Invoke(adUnitId, from, AdResult.REWARD);
            }

            public static void DisableBanner() { Debug.Log("Ad: banner disabled"); }

            public static void DisableInterstitial()
            {
                interstitialDisabled = true;
                Debug.Log("Ad: interstitial disabled");
            }
        }

        public static class IAPStoreManager
        {
            public static event Action StoreInitialized;
            public static event Action StoreInitializeFailed;
            public static event Action<string> PurchaseCompleted;
            public static event Action<string> PurchaseFailed;
            public static event Action<string> PurchasePending;

            internal static void RaiseStoreInitialized() { StoreInitialized?.Invoke(); }

            // Billing stand-in: no payment can be made here, so every purchase is answered unpaid.
            public static void InitiatePurchase(string productId)
            {
                Debug.Log("Store: purchase of " + productId + " not paid");
                PurchaseFailed?.Invoke(productId);
            }

            public static void RestorePurchase() { Debug.Log("Store: nothing to restore"); }
        }

        public class ProductInfo
        {
            public PurchaseStatus purchaseStatus;
        }

        public class StoreCatalog
        {
            public ProductInfo GetProductInfo(string productId) =>
                new ProductInfo { purchaseStatus = (PurchaseStatus) PlayerPrefs.GetInt("IAPStatus_" + productId, 0) };

            public void SetPurchaseStatus(string productId, PurchaseStatus status) { PlayerPrefs.SetInt("IAPStatus_" + productId, (int) status); }
        }

        public static class NotificationManager
        {
            internal static bool initialized;
            public static bool IsInitialized() => initialized;
        }

        public static class AppTrackingManager
        {
            public static event Action OnInitialized;
            internal static void RaiseInitialized() { OnInitialized?.Invoke(); }
        }

        public static class ShareMediaManager
        {
            public static void NativeShare(string title, string text, Texture2D image)
            {
                Debug.Log("Share sheet \"" + title + "\": " + text);
            }
        }
    }
}
