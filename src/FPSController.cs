/*
 * Adds no behaviour; the mission scene only attaches it to the player.
 */
using UnityEngine;

public class FPSController : MonoBehaviour
{
}
