using UnityEngine;

/// <summary>
/// The player's touch input. The mission turns it off while paused and while the story shows.
/// </summary>
public class FPSInputControllerMobile : MonoBehaviour
{
}
