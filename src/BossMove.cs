/*
 * Moves a boss with DOTween: it first eases to startPoint, then loops through one of three
 * patterns chained by OnComplete callbacks. With NewBossMove set, it hops between random waypoints
 * captured in Awake. Otherwise a miniboss traces a one-unit square around its position, and a
 * regular boss sweeps between startPoint.x plus and minus coutMove.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;

public class BossMove : MonoBehaviour
{
    public Transform startPoint;
    public float speed;
    public float coutMove;
    private float x1;
    private float x2;
    public bool miniboss;
    public bool NewBossMove = false;
    public List<Transform> listtranform = new List<Transform>();
    private List<Vector3> listvector = new List<Vector3>();
    private Transform mTransform;
    private float after_x;
    private float after_y;
    public int CountPoint, BeforePoint, CurrrentPoint;
    private void Awake()
    {
        // Waypoint positions are copied once, so moving the waypoint transforms later does not
        // change the path.
        CountPoint = listtranform.Count;
        for (int i = 0; i < CountPoint; i++)
        {
            listvector.Add(listtranform[i].position);
        }
        mTransform = transform;
    }

    private void Start()
    {
        // speed is used as a tween duration in seconds, not as a velocity; 0 becomes 3 s.
        if (speed == 0) speed = 3;
        if (!NewBossMove)
        {
            // For example, a startPoint.x of 0 and a coutMove of 2 give a sweep between x 2 and x
            // -2.
            x1 = startPoint.position.x + coutMove;
            x2 = startPoint.position.x - coutMove;

            mTransform.DOMove(startPoint.position, speed).SetEase(Ease.OutQuint).OnComplete(Move);
        }
        else
        {
            mTransform.DOMove(startPoint.position, speed).SetEase(Ease.OutQuint).OnComplete(NewMove);
        }
    }

    private void NewMove()
    {
        do
        {
            // Redraws until the index differs from the previous one, so the same waypoint is never
            // chosen twice in a row.
            CurrrentPoint = Random.Range(0, CountPoint);
        } while (CurrrentPoint == BeforePoint);
        BeforePoint = CurrrentPoint;
        mTransform.DOMove(listvector[CurrrentPoint], 2).SetEase(Ease.OutCubic).OnComplete(NewMove);
    }

    private void Move()
    {
        if (miniboss)
        {
            // The current position is captured at the start of each cycle; move2_4 returns to it
            // and calls Move again.
            after_x = mTransform.position.x;
            after_y = mTransform.position.y;
            move2_1();
        }
        else
        {
            // The first leg to x1 takes 3 s; each full-width leg between x1 and x2 takes 6 s.
            mTransform.DOMoveX(x1, 3).SetEase(Ease.Linear).OnComplete(Move2);
        }
    }

    private void Move2()
    {
        mTransform.DOMoveX(x2, 6).SetEase(Ease.Linear).OnComplete(Move3);
    }

    private void Move3()
    {
        mTransform.DOMoveX(x1, 6).SetEase(Ease.Linear).OnComplete(Move2);
    }

    private void move2_1()
    {
        mTransform.DOMoveX(after_x + 1, 1.5f).SetEase(Ease.Linear).OnComplete(move2_2);
    }
    private void move2_2()
    {
        mTransform.DOMoveY(after_y + 1, 1.5f).SetEase(Ease.Linear).OnComplete(move2_3);
    }

    private void move2_3()
    {
        mTransform.DOMoveX(after_x, 1.5f).SetEase(Ease.Linear).OnComplete(move2_4);
    }
    private void move2_4()
    {
        mTransform.DOMoveY(after_y, 1.5f).SetEase(Ease.Linear).OnComplete(Move);
    }
}
