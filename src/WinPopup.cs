/*
 * Win popup that writes the integer score into its text, then opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinPopup : SingletonPopup<WinPopup>
{
    public Text yourScore;

    public void Show(int yourScore, bool overlay = true)
    {
        this.yourScore.text = yourScore.ToString();
        Show(overlay);
    }
}
