/*
 * Makes the object drift in one-unit steps along x and random drops along y, while it rocks back
 * and forth in rotation. Each step chains the next through EndMove.
 */
using UnityEngine;
using DG.Tweening;

public class ChickenHair : MonoBehaviour
{
    public float timeChangeTrend;
    public float angleTrend;
    public float speedMove;

    float time;
    /// <summary>
    /// Directions are 0 for left and 1 for right: x holds the previous step, x1 the current one and
    /// x2 the next one.
    /// </summary>
    int x, x1, x2;
    Transform mTransform;

    void Awake()
    {
        mTransform = transform;
    }

    void AutoMove()
    {
        time = Random.Range(2.0f, 2.5f); 
        x2 = Random.Range(0, 2);

        // Near the x edges at ±3.6, the next step is forced inward.
        if (mTransform.position.x + 2 > 3.6f)
            x2 = 0;
        if (mTransform.position.x - 2 < -3.6f)
            x2 = 1;

        // The ease follows the direction changes. The same direction before and after is linear, a
        // fresh start that continues eases in, a step before a turn eases out, and a step with
        // both eases in and out.
        if (x2 == x1 && x == x1)
        {
            mTransform.DOMoveX(mTransform.position.x + (2 * x1 - 1), time, false).SetEase(Ease.Linear).OnComplete(EndMove);
        }
        if (x2 == x1 && x != x1)
        {
            mTransform.DOMoveX(mTransform.position.x + (2 * x1 - 1), time, false).SetEase(Ease.InQuad).OnComplete(EndMove);
        }
        if (x2 != x1 && x != x1)
        {
            mTransform.DOMoveX(mTransform.position.x + (2 * x1 - 1), time, false).SetEase(Ease.InOutQuad).OnComplete(EndMove);
        }
        if (x2 != x1 && x == x1)
        {
            mTransform.DOMoveX(mTransform.position.x + (2 * x1 - 1), time, false).SetEase(Ease.OutQuad).OnComplete(EndMove);
        }
        mTransform.DOMoveY(mTransform.position.y + Random.Range(-2.0f, 0.1f), time, false).SetEase(Ease.Linear);
    }

    void EndMove()
    {
        x = x1;
        x1 = x2;
        AutoMove();
    }

    void EndRot()
    {
        // Uses the time set by AutoMove, so Start must call AutoMove first.
        mTransform.DORotate(new Vector3(0, 0, -90), time, RotateMode.Fast).SetEase(Ease.Linear).SetLoops(1000,LoopType.Yoyo);
    }

    void Start()
    {
        AutoMove();
        EndRot();
    }
}
