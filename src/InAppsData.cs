/// <summary>
/// Rewards given for watching an ad.
/// </summary>
public static class InAppsData
{
    public static int rewardedVideoCoins = 500;

    public static void RewardedAdWatched()
    {
        Data.Instance.SetCoins(Data.Instance.GetCoins() + rewardedVideoCoins);
    }
}
