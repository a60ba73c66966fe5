/*
 * Popup that sets its title and message texts, then opens through the base Show with the given
 * overlay flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPopup : SingletonPopup<InfoPopup>
{
    public Text title;
    public Text message;

    public void Show(string title, string message, bool overlay = true)
    {
        this.title.text = title;
        this.message.text = message;
        Show(overlay);
    }
}
