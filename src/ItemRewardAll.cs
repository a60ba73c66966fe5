/*
 * Holds the icon and value text references for one reward entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRewardAll : MonoBehaviour
{
    public Image imgItem;
    public Text txtValue;
}
