/*
 * Template popup whose Show ignores its three arguments and only opens.
 */
using UnityEngine;

public class TemplatePopup : SingletonPopup<TemplatePopup>
{
    public void Show(object anyType1, object anyType2, object anyTypeN, bool overlay = true)
    {
        base.Show(overlay);
    }
}
