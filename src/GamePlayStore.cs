using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The GamePlay scene's coin counter.
/// </summary>
public class GamePlayStore : MonoBehaviour
{
    public Text moneyText;
}
