/*
 * An empty script component with no fields or behaviour.
 */
using UnityEngine;

public class StatusInGame : MonoBehaviour
{
}
