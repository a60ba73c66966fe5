using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Base of every popup. Show puts the popup on top of PopupManager's stack and Hide takes it off,
/// so the back button closes the popup on top first.
/// </summary>
public class BasePopup : MonoBehaviour
{
    /// <summary>
    /// active shows the manager's overlay behind the popup; popupAnimation grows the popup in from
    /// half size. AnalysticManager has no popup event, so analytic logs nothing.
    /// </summary>
    public void Show(bool active = true, bool popupAnimation = false, bool analytic = true)
    {
        PopupManager manager = PopupManager.Instance;
        if (!manager.popupStacks.Contains(this))
        {
            // Sorts above the popup already open, which may have been created after this one.
            if (manager.popupStacks.Count > 0)
            {
                ChangeSortOrder(manager.popupStacks.Peek().GetComponent<Canvas>().sortingOrder + 1);
            }
            manager.popupStacks.Push(this);
        }
        manager.transparent.SetActive(active);
        gameObject.SetActive(true);
        if (popupAnimation)
        {
            transform.localScale = Vector3.one * 0.5f;
            transform.DOScale(1f, 0.3f);
        }
    }

    /// <summary>
    /// Only the popup on top is popped off the stack; the overlay goes when no popup is left.
    /// </summary>
    public void Hide()
    {
        PopupManager manager = PopupManager.Instance;
        if (manager.popupStacks.Count > 0 && manager.popupStacks.Peek() == this)
        {
            manager.popupStacks.Pop();
        }
        if (manager.popupStacks.Count == 0)
        {
            manager.transparent.SetActive(false);
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// onHidden runs after the popup is closed, so it may open another popup.
    /// </summary>
    public void Hide(Action onHidden)
    {
        Hide();
        onHidden();
    }

    public void ChangeSortOrder(int order)
    {
        GetComponent<Canvas>().sortingOrder = order;
    }
}
