/*
 * Yes/no popup. Show stores an optional bool callback along with the title and message, then
 * opens. The yes button invokes the callback with true and the no button with false, and both then
 * hide the popup.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class QuestionPopup : SingletonPopup<QuestionPopup>
{
    public Text title;
    public Text message;

    /// <summary>
    /// Replaced on each Show; when it is null, both buttons only hide the popup.
    /// </summary>
    Action<bool> OnButtonClickCallback;

    public void Show(string title, string message, bool overlay = true, Action<bool> OnButtonClickCallback = null)
    {
        this.OnButtonClickCallback = OnButtonClickCallback;
        this.title.text = title;
        this.message.text = message;
        Show(overlay);
    }

    public void OnYesClick()
    {
        if (OnButtonClickCallback != null)
        {
            OnButtonClickCallback.Invoke(true);
        }

        Hide();
    }

    public void OnNoClick()
    {
        if (OnButtonClickCallback != null)
        {
            OnButtonClickCallback.Invoke(false);
        }

        Hide();
    }
}
