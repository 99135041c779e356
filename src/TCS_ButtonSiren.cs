/*
 * Sends a Horn message to the Player-tagged object. It finds that object on the first press and
 * reuses it after that.
 */
using UnityEngine;
using CaldezaCreationStudio;

public class TCS_ButtonSiren : MonoBehaviour
{
    GameObject playerCar;

    public void Horn()
    {
        if (!playerCar)
        {
            playerCar = GameObject.FindGameObjectWithTag("Player");
            // DontRequireReceiver means no error is raised if nothing handles Horn.
            playerCar.SendMessage("Horn", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            playerCar.SendMessage("Horn", SendMessageOptions.DontRequireReceiver);
        }
    }
}
