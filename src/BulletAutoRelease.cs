/*
 * Cleans up a bullet container. A non-bull container is destroyed once it has no children. A bull
 * container is deactivated once none of its children is active, and it reactivates all its
 * children when enabled again.
 */
using UnityEngine;

public class BulletAutoRelease : MonoBehaviour
{
    public bool bull;
    private Transform mTransform;

    private void Awake()
    {
        mTransform = transform;
    }

    private void Update()
    {

       if(mTransform.childCount == 0 && !bull)
        {
            Destroy(this.gameObject);
        }

        CheckChild();
    }

    public void CheckChild()
    {
        if (!bull)
            return;

        var hasActiveChild = false;

        for (var i = 0; i < mTransform.childCount; i++)
        {
            if (mTransform.GetChild(i).gameObject.activeInHierarchy)
            {
                hasActiveChild = true;
            }
        }
        if (!hasActiveChild)
        {
            this.gameObject.SetActive(false);
        }
    }

    private void OnDisable()
    {
        if (!bull)
            return;
    }

    private void OnEnable()
    {
        if (!bull) return;
        // Children hidden during the previous use are turned back on, so the container can be
        // reused.
        for (var i = 0; i < mTransform.childCount; i++)
            mTransform.GetChild(i).gameObject.SetActive(true);
    }
}
