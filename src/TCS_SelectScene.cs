/*
 * Hands sceneName to the main menu handler when OnClick runs.
 */
using TCSUIPro;
using UnityEngine;

public class TCS_SelectScene : MonoBehaviour {

    public string sceneName = "Scene Name";

    private void OnClick()
    {
        TCS_MenuHandlerMainMenu.Instance.SelectScene(sceneName);
    }

}
