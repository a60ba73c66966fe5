/*
 * Enlarges this object to 1.08 in x and y while the pointer is over it, and restores unit scale
 * when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIButtonLayout : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private Transform mTrans;
    private Vector3 scale;
    // Use this for initialization
    void Start()
    {
        scale.Set(1.08f, 1.08f, 1f);
        mTrans = this.gameObject.transform;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        mTrans.localScale = scale;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Resets to Vector3.one, not to any earlier scale.
        mTrans.localScale = Vector3.one;
    }

}
