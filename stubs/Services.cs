// Stand-ins for outside services that are not rebuilt here: the ConsoliAds ad network, GameAnalytics,
// the GSF in-app billing controller (always unpaid), the Android permission dialog (the device), and
// the TacticalAI and Vectrosity packages. Each prints what it would do.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
    public static ConsoliAds Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowBanner(int sceneIndex) => print("ad: banner " + sceneIndex);
    public void ShowInterstitial(int sceneIndex) => print("ad: interstitial " + sceneIndex);
    public void ShowIconAd(GameObject parent, int sceneIndex) => print("ad: icon " + sceneIndex);
    public void DestoryIconAd(GameObject parent, int sceneIndex) => print("ad: icon removed " + sceneIndex);
    public void ShowNativeAd(GameObject parent, int sceneIndex) => print("ad: native " + sceneIndex);
    public void HideNative(int sceneIndex) => print("ad: native hidden " + sceneIndex);
}

/// <summary>Billing is not rebuilt: every purchase answers unpaid and nothing is granted.</summary>
public class GSF_InAppController : MonoBehaviour
{
    public static GSF_InAppController Instance;
    void Awake() { Instance = this; }
    public void BuyInAppProduct(int productID) => print("billing: product " + productID + " unpaid, no purchase made");
}

public class AndroidPermissionCallback
{
    internal readonly Action<string> onGranted, onDenied;
    public AndroidPermissionCallback(Action<string> onGranted, Action<string> onDenied) { this.onGranted = onGranted; this.onDenied = onDenied; }
}

/// <summary>The device: it remembers what was granted and answers with the player's choice.</summary>
public static class AndroidPermissionsManager
{
    public static readonly HashSet<string> granted = new HashSet<string>();
    /// <summary>Stand-in only: the player denies the dialog.</summary>
    public static bool playerDenies;

    public static bool IsPermissionGranted(string permissionName) => granted.Contains(permissionName);

    public static void RequestPermission(string[] permissionNames, AndroidPermissionCallback callback)
    {
        foreach (string permission in permissionNames)
        {
            Debug.Log("device asks for " + permission);
            if (playerDenies) callback.onDenied(permission);
            else { granted.Add(permission); callback.onGranted(permission); }
        }
    }
}

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Start }
    public static class GameAnalytics
    {
        public static void NewProgressionEvent(GAProgressionStatus status, string progression) => Debug.Log($"analytics: {status} {progression}");
    }
}

namespace TacticalAI
{
    public class HealthScript : MonoBehaviour { public float health = 100; }
}

namespace Vectrosity { }
