using UnityEngine;

/// <summary>
/// Buys the in-app products through the store and applies what a paid purchase gives.
/// </summary>
public class MyIAPManager : MonoBehaviour
{
    public class Product
    {
        public string purchaseID;

        public Product(string purchaseID)
        {
            this.purchaseID = purchaseID;
        }
    }

    // Entries 0 to 3 are products that no script here buys; 4 removes ads, 5 unlocks all.
    public static Product[] purchaseIDController =
    {
        new Product("product0"), new Product("product1"), new Product("product2"), new Product("product3"),
        new Product("removeads"), new Product("unlockall")
    };

    public void BuyProductID(string productId, int screen)
    {
        if (!Store.Purchase(productId))
        {
            Debug.Log("Purchase failed: " + productId);
            return;
        }
        if (productId == purchaseIDController[4].purchaseID)
        {
            PlayerPrefs.SetInt("RemoveAds", 1);
            GuidController guidController = FindObjectOfType<GuidController>();
            if (guidController != null)
            {
                guidController.RemoveAdsSucces();
            }
        }
        if (productId == purchaseIDController[5].purchaseID)
        {
            PlayerPrefs.SetInt("unlockall", 1);
            // Characters 1 to 3 join the first, so all four are owned.
            Data.Instance.SetPurchasedPlayer(3);
        }
    }
}
