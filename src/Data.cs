using UnityEngine;

/// <summary>
/// Saved progress: coins, the chosen character and how many characters past the first are owned.
/// </summary>
public class Data
{
    public static readonly Data Instance = new Data();

    public int GetCoins()
    {
        return PlayerPrefs.GetInt("Coins");
    }

    public void SetCoins(int coins)
    {
        PlayerPrefs.SetInt("Coins", coins);
    }

    public int GetPlayer()
    {
        return PlayerPrefs.GetInt("Player");
    }

    public void SetPlayer(int player)
    {
        PlayerPrefs.SetInt("Player", player);
    }

    public int GetPurchasedPlayer()
    {
        return PlayerPrefs.GetInt("PurchasedPlayer");
    }

    public void SetPurchasedPlayer(int count)
    {
        PlayerPrefs.SetInt("PurchasedPlayer", count);
    }

    public void SetFirstTimeRun(int value)
    {
        PlayerPrefs.SetInt("FirstTimeRun", value);
    }

    /// <summary>
    /// Wipes the saved progress; purchases (RemoveAds, unlockall) are kept.
    /// </summary>
    public void DeleteData()
    {
        PlayerPrefs.DeleteKey("Coins");
        PlayerPrefs.DeleteKey("Player");
        PlayerPrefs.DeleteKey("PurchasedPlayer");
        PlayerPrefs.DeleteKey("FirstTimeRun");
    }
}
