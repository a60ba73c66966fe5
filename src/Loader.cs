/*
 * Loading popup that sets its message text, then opens with the overlay flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loader : SingletonPopup<Loader>
{
    public Text message;

    public void Show(string message, bool overlay = true)
    {
        this.message.text = message;
        Show(overlay);
    }
}
