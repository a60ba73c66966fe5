/*
 * Fills a TextMesh label from ItemManager control settings. With isDrag true it shows "Touch" or
 * "Drag" based on ItemManager.isDrag; otherwise it shows "Bottom" or "Center" based on
 * ItemManager.isBottom.
 */
using UnityEngine;

public class UpdateTextValue : MonoBehaviour {
    public TextMesh mesh;
    public bool isDrag = false;
    public bool isBottom = false;

    void Start()
    {
        UpdateText();
    }

    /// <summary>
    /// Start sets the label only once, so anything that changes these settings must call this to
    /// refresh the label.
    /// </summary>
    public void UpdateText()
    {
        if (isDrag)
        {
            if (ItemManager.isDrag)
            {
                mesh.text = "Touch";
            }
            else
            {
                mesh.text = "Drag";
            }
            
        }
        else
        {
            if (ItemManager.isBottom)
            {
                mesh.text = "Bottom";
            }
            else
            {
                mesh.text = "Center";
            }
        }
    }
}
