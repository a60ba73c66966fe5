/*
 * Shows one item slot. `SetData` records the slot index and shows its unselected sprite. Once
 * `Init` has wired the button, a click swaps in the selected sprite for that same index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIItemSpaceship : MonoBehaviour {
    public int indexItem;
    public Image imgItem;
    public List<Sprite> sprSelect;
    public List<Sprite> sprUnSelect;

    Button btnSelect;

	public void Init () {
        btnSelect = GetComponent<Button>();
        btnSelect.onClick.AddListener(ClickSelect);
    }

    void ClickSelect()
    {
        imgItem.sprite = sprSelect[indexItem];
    }

    public void SetData(int index)
    {
        indexItem = index;
        imgItem.sprite = sprUnSelect[index];
    }
}
