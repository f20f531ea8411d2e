/// <summary>
/// The Vungle placement and whether a rewarded Vungle ad is playing.
/// </summary>
public class VungleScript
{
    public static string vunglePlacementID = "rewardedVideo";
    public static bool rewardedAd;
}
