/*
 * Empty component; PlayerHealth disables it when the player dies.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{

}
