// Stand-ins for the outside assets and services the scripts call: the weapon system's pool, the
// minimap item, the third-person controller, the AppLovin and Vungle ad networks, and the app
// store's billing.
using UnityEngine;

namespace HWRWeaponSystem
{
    /// <summary>Sets Pool while it is enabled in the scene.</summary>
    public class WeaponSystem : MonoBehaviour
    {
        public static WeaponSystem Pool;

        void OnEnable() => Pool = this;

        void OnDisable() => Pool = null;

        /// <summary>Puts a copy of the prefab there and destroys it after lifeTime.</summary>
        public GameObject Instantiate(GameObject prefab, Vector3 position, Quaternion rotation, float lifeTime)
        {
            var copy = new GameObject(prefab.name + "(Clone)") { tag = prefab.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Destroy(copy, lifeTime);
            return copy;
        }
    }
}

/// <summary>A point's icon on the minimap; the map draws only enabled items.</summary>
public class bl_MiniMapItem : MonoBehaviour
{
    public void HideItem() => enabled = false;
}

public class ThirdPersonUserControl : MonoBehaviour { }

public class ThirdPersonCharacter : MonoBehaviour { }

/// <summary>No AppLovin ad is ready unless a test sets ready.</summary>
public static class AppLovin
{
    public static bool ready;
    public static bool IsIncentInterstitialReady() => ready;
    public static void ShowRewardedInterstitial() => Debug.Log("AppLovin: rewarded interstitial shown");
}

/// <summary>No Vungle ad is ready unless a test sets ready.</summary>
public static class Vungle
{
    public static bool ready;
    public static bool isAdvertAvailable(string placementID) => ready;
    public static void playAd(string placementID) => Debug.Log("Vungle: " + placementID + " shown");
}

/// <summary>The app store's billing: every purchase answers unpaid unless a test's own call says paid.</summary>
public static class Store
{
    static bool paid;

    public static void AnswerPaidForTests(bool value) => paid = value;

    public static bool Purchase(string productId)
    {
        Debug.Log("Store: purchase of " + productId + (paid ? " paid" : " not paid"));
        return paid;
    }
}
