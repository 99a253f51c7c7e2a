using UnityEngine;

/// <summary>
/// The player's first-person movement. The mission turns it off while paused.
/// </summary>
public class FPSController : MonoBehaviour
{
}
