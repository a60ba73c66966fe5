using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Swaps this object's sprite for an entry of listSprite, on its SpriteRenderer or its UI Image.
/// </summary>
public class ImageChange : MonoBehaviour
{
    public Sprite[] listSprite;

    public void ChangeImage(int index)
    {
        GetComponent<SpriteRenderer>().sprite = listSprite[index];
    }

    public void ChangeImageUI(int index)
    {
        GetComponent<Image>().sprite = listSprite[index];
    }

    /// <summary>
    /// Sets this object and every child with an ImageChange to entry type of its own list.
    /// </summary>
    public void ChangeAll(int type, bool includeInactive = false)
    {
        ImageChange[] list = GetComponentsInChildren<ImageChange>(includeInactive);
        for (int i = 0; i < list.Length; i++)
        {
            list[i].ChangeImage(type);
        }
    }
}
