using UnityEngine;

/// <summary>
/// The parts of a car that checkpoints use: the weapon boxes and the rear door, seat and handle.
/// </summary>
public class CarComponents : MonoBehaviour
{
    public GameObject weaponBoxes;
    public Transform door2nd;
    public Transform sitPoint2;
    public GameObject handleTrigger2;
}
