// Stand-in for the helicopter controller of the vehicle kit: the scripts only look it up on the player.
using UnityEngine;

public class ChopperController : MonoBehaviour
{
}
