/*
 * Switches a UI button between two control schemes stored under the "ControllerType" preference.
 * Check saves 0 for keypad or 1 for accelerometer. It then tells the Player-tagged object to turn
 * accelerometer steering off or on. Every frame, Update reads the preference and shows
 * enabledTexture when it matches this button's scheme, and the original sprite otherwise. Buttons
 * for both schemes therefore update together.
 */
using UnityEngine;
using UnityEngine.UI;

public class TCS_ControllerType : MonoBehaviour
{
    public controllerType _controllerType;
    public Sprite enabledTexture;
    Sprite defaultTexture;
    Image sprite;

    void Awake()
    {
        // The sprite set in the editor is kept so it can be restored when this scheme is not
        // selected.
        defaultTexture = GetComponent<Image>().sprite;
        sprite = GetComponent<Image>();
    }

    public void Check()
    {
        if (_controllerType == controllerType.keypad)
        {
            PlayerPrefs.SetInt("ControllerType", 0);

            if (GameObject.FindGameObjectWithTag("Player"))
            {
                // The message needs no receiver, so a player without the handler is ignored.
                GameObject.FindGameObjectWithTag("Player").SendMessage("DisableAccelerometer", SendMessageOptions.DontRequireReceiver);
            }
        }

        if (_controllerType == controllerType.accelerometer)
        {
            PlayerPrefs.SetInt("ControllerType", 1);

            if (GameObject.FindGameObjectWithTag("Player"))
            {
                GameObject.FindGameObjectWithTag("Player").SendMessage("EnableAccelerometer", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void Update()
    {
        // A missing preference reads as 0, so keypad shows as selected by default; a stored value
        // other than 0 or 1 matches no branch and leaves the sprite as it is.
        if (PlayerPrefs.GetInt("ControllerType", 0) == 0 && _controllerType == controllerType.keypad)
        {
            // The sprite is compared first so it is assigned only when it changes.
            if (sprite.sprite != enabledTexture)
            {
                sprite.sprite = enabledTexture;
            }
        }

        if (PlayerPrefs.GetInt("ControllerType", 0) == 1 && _controllerType == controllerType.keypad)
        {
            if (sprite.sprite != defaultTexture)
            {
                sprite.sprite = defaultTexture;
            }
        }

        if (PlayerPrefs.GetInt("ControllerType", 0) == 1 && _controllerType == controllerType.accelerometer)
        {
            if (sprite.sprite != enabledTexture)
            {
                sprite.sprite = enabledTexture;
            }
        }

        if (PlayerPrefs.GetInt("ControllerType", 0) == 0 && _controllerType == controllerType.accelerometer)
        {
            if (sprite.sprite != defaultTexture)
            {
                sprite.sprite = defaultTexture;
            }
        }
    }

    /// <summary>
    /// The enum order matches the stored values, with keypad as 0 and accelerometer as 1.
    /// </summary>
    public enum controllerType { keypad, accelerometer }
}
