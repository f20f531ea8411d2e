/// <summary>
/// Whether an ad is on screen.
/// </summary>
public class AppController
{
    public static bool adShowing;
}
