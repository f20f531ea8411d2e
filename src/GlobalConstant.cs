/// <summary>
/// Flags and values shared by the game's scripts; the fight and gun code sets the fight flags.
/// </summary>
public static class GlobalConstant
{
    public static bool isguide;
    public static float playerHealth = 100;
    public static bool isFastRunnig;
    public static bool isGameOver;
    public static bool isEnemyFight;
    public static bool isOnGunShopingPoint;
    public static bool runOnFire;
    public static bool isHumanFireOnCar;
    public static bool policeManActive;
    public static bool isAttack;
    public static bool passengerInCar;
    public static bool isTagChanged;
    public static int watchVideo;
}
