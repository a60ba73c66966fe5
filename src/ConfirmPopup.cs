/*
 * Single-button popup. Show fills in the texts, stores an optional callback and opens the popup;
 * OnOKClick runs the callback if one is set, then hides.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ConfirmPopup : SingletonPopup<ConfirmPopup>
{
    public Text title;
    public Text message;

    /// <summary>
    /// Replaced on every Show, so a null argument clears any earlier callback.
    /// </summary>
    private Action OnOKClickCallback;

    public void Show(string title, string message, bool overlay = true, Action OnOKClickCallback = null)
    {
        this.OnOKClickCallback = OnOKClickCallback;
        this.title.text = title;
        this.message.text = message;
        Show(overlay);
    }

    public void OnOKClick()
    {
        if (OnOKClickCallback != null)
        {
            OnOKClickCallback.Invoke();
        }

        Hide();
    }
}
