/*
 * Popup showing the device identifier and the saved game version; opening it clears the home flag
 * first.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AboutUs : SingletonPopup<AboutUs>
{
    public Text deviceId;
    public Text gameVersion;
    public InputField deviceIdInput;
    void Start()
    {
        deviceId.text = "Device ID: ";
        // Shows "1.00" until a version string has been saved.
        gameVersion.text = "Version: " + PlayerPrefs.GetString("gameVersion", "1.00");
        deviceIdInput.text = SystemInfo.deviceUniqueIdentifier;
    }

    public void Show()
    {
        ItemManager.isHome = false;
        Show(true, false, false);
    }
}
