/*
 * Button targets that record a scene name in XPSettings.CurrentLevelToLoad and load that scene
 * directly.
 */
using UnityEngine;

public class LoadStoreAndMenu : MonoBehaviour {

    public void LoadStore()
    {
        XPSettings.CurrentLevelToLoad = "Store";
        Application.LoadLevel(XPSettings.CurrentLevelToLoad);
    }

    public void LoadMainMenu()
    {
        XPSettings.CurrentLevelToLoad = "MenuChooseBike";
        Application.LoadLevel(XPSettings.CurrentLevelToLoad);
    }



}
