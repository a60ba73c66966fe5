/*
 * Shows one revealed chest slot. SetInfo sets the item sprite at native size, with a special
 * border for pieces, and SetDefault clears the amount and re-enables the slot animation for the
 * next reveal.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIItemChest : MonoBehaviour
{
    public Image imgBorder, imgItem;
    public Text txtNumber;
    public Animator anim;
    public Sprite sprDefault, sprSpecial;

    public void SetInfo(Sprite sprItem, bool isPiece)
    {
        if (isPiece)
            //hiển thị frame đặc biết nếu item nhận được là piece
        {
            imgBorder.sprite = sprSpecial;
        }
        else
        {
            imgBorder.sprite = sprDefault;
        }

        imgItem.sprite = sprItem;
        imgItem.SetNativeSize();
    }

    public void SetDefault()
    {
        txtNumber.text = String.Empty;
        anim.enabled = true;
    }
}
