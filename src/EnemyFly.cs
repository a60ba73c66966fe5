/*
 * Drives an enemy's motion with DOTween. It flies a set path, then optionally chases the player,
 * jumps at the player on a timer, or jumps once when hit. StartFly kills running tweens and
 * invokes, resets flags and starts the path. EndMove then chains into MoveToChar or Jump. Each
 * jump flows through EndJump and EndMoveLocal, which schedule the next one. Bullets of type 20 can
 * pause all tweens for a stun once the path is done.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyFly : MonoBehaviour
{
    public Vector3[] paths;
    public bool loopPath;
    public bool isCuver;
    public float durationMove;
    public bool hitTofly;
    public float durationHit;
    public bool jumpToChar;
    public float delayJump;
    public bool moveToChar;
    public float durationMoveToChar;
    public bool newType;
    public float delayTimeStart;
    public float flyEndless;
    public float delayFlyEndless;

    /// <summary>
    /// Set while stunned, so overlapping stuns do not extend or restack.
    /// </summary>
    bool checkStun;
    /// <summary>
    /// Stuns apply only after the entry path has finished.
    /// </summary>
    bool startCheckStun;
    /// <summary>
    /// Local position captured just before each jump, so EndJump can return the enemy there.
    /// </summary>
    Vector3 localPos;

    private Transform mTransform;
    /// <summary>
    /// Armed after the path ends and after each return from a jump when hitTofly is set. The first
    /// hit consumes it.
    /// </summary>
    private bool checkHit;
    private void Awake()
    {
        mTransform = transform;
    }

    /// <summary>
    /// Kills earlier tweens and invokes so a pooled object drops its old chain. paths must hold at
    /// least one point, because the enemy is placed on paths[0] before moving.
    /// </summary>
    public void StartFly(Vector3[] paths, bool loopPath, bool isCuver, float durationMove, bool hitTofly,
        float durationHit, bool jumpToChar, float delayJump, bool moveToChar, float durationMoveToChar, bool newType,
        float delayTimeStart, float flyEndless = 0, float timedelayFlyEndless = 5)
    {
        mTransform.DOKill();
        CancelInvoke();
        checkHit = false;
        checkStun = false;
        this.paths = paths;
        this.delayTimeStart = delayTimeStart;
        this.loopPath = loopPath;
        this.isCuver = isCuver;
        this.durationMove = durationMove;
        this.hitTofly = hitTofly;
        this.durationHit = durationHit;
        this.jumpToChar = jumpToChar;
        this.delayJump = delayJump;
        this.moveToChar = moveToChar;
        this.durationMoveToChar = durationMoveToChar;
        this.newType = newType;
        this.flyEndless = flyEndless;
        this.delayFlyEndless = timedelayFlyEndless;
        startCheckStun = false;
        mTransform.position = paths[0];
        Move();
    }

    private void Move()
    {
        PathType pType = PathType.Linear;
        if (isCuver)
        {
            pType = PathType.CatmullRom;
        }

        if (loopPath)
        {
            // With 1000 restart loops, OnComplete, and so EndMove, fires only after every loop has
            // played.
            mTransform.DOPath(paths, durationMove, pType, PathMode.Ignore, 10).SetEase(Ease.Linear).SetLoops(1000, LoopType.Restart).OnComplete(EndMove);
        }
        else
        {
            mTransform.DOPath(paths, durationMove, pType, PathMode.Ignore, 10).SetEase(Ease.Linear).OnComplete(EndMove);
        }
    }

    /// <summary>
    /// Chasing and timed jumping can both start here. In fly-endless mode without jumpToChar, the
    /// first jump waits flyEndless + 1 seconds.
    /// </summary>
    private void EndMove()
    {
        startCheckStun = true;
        if (moveToChar)
        {
            MoveToChar();
        }
        if (hitTofly)
        {
            checkHit = true;
        }
        if (jumpToChar)
        {
            Invoke("Jump", delayJump);
        }
        if (flyEndless > 0 && !jumpToChar)
        {
            Invoke("Jump", flyEndless + 1);
        }
    }

    /// <summary>
    /// Retargets the player each time a move completes, so the chase never ends on its own. The int
    /// Random.Range(-1, 1) adds -1 or 0, so a 3-second setting takes 2 or 3 seconds. Without a
    /// player it retries in 3 seconds.
    /// </summary>
    void MoveToChar()
    {
        var p = PlayerController.Instance;
        if (p != null)
        {
            if (newType)
            {
                var endPosMove = p.TransformPref.position;
                endPosMove.y += 3f;
                // In newType mode the target sits 3 units above the player, kept at 6.2 when it
                // would pass 6.4, with up to 0.8 sideways jitter.
                if (endPosMove.y > 6.4f)
                {
                    endPosMove.y = 6.2f;
                }
                endPosMove.x += Random.Range(-0.8f, 0.8f);
                mTransform.DOMove(endPosMove, durationMoveToChar + Random.Range(-1, 1)).SetEase(Ease.InOutQuad).OnComplete(MoveToChar);
            }
            else
            {
                mTransform.DOMove(p.TransformPref.position, durationMoveToChar + Random.Range(-1, 1)).SetEase(Ease.Linear).OnComplete(MoveToChar);
            }
        }
        else
        {
            Invoke("MoveToChar", 3);
        }
    }

    void Jump()
    {
        localPos = mTransform.localPosition;
        var p = PlayerController.Instance;
        if (p != null)
        {
            // The duration grows a tenth per CardSnowEnemy level and shrinks by
            // (2·difficulty+1)/10. Example: durationHit 2, card 0, difficulty 1 gives 2 - 0.3·2 =
            // 1.4 seconds. With no player nothing is tweened, and the chain stops.
            mTransform.DOJump(p.TransformPref.position, mTransform.position.y + 1f, 1,
                durationHit * PlayerPrefs.GetInt("CardSnowEnemy", 0) / 10 + durationHit - (GameManager.difficultLevelCampaign * 2 + 1) / 10f * durationHit).SetEase(Ease.OutSine).OnComplete(EndJump);
        }
    }

    /// <summary>
    /// Pauses every tween on this transform. CancelStun resumes them after the delay.
    /// </summary>
    public void Stun(float delay)
    {
        if (checkStun) return;

        mTransform.DOPause();
        checkStun = true;
        Invoke("CancelStun", delay);
    }

    public void CancelStun()
    {
        mTransform.DOPlay();
        checkStun = false;
    }

    /// <summary>
    /// Glides back to the pre-jump spot in 1 second.
    /// </summary>
    private void EndJump()
    {
        mTransform.DOLocalMove(localPos, 1).OnComplete(EndMoveLocal);
    }

    /// <summary>
    /// Schedules the next jump, using delayJump or, in fly-endless mode, delayFlyEndless. It also
    /// rearms the hit trigger.
    /// </summary>
    private void EndMoveLocal()
    {
        if (jumpToChar)
        {
            Invoke("Jump", delayJump);
        }
        if (hitTofly)
        {
            checkHit = true;
        }
        if (flyEndless > 0 && !jumpToChar)
        {
            Invoke("Jump", delayFlyEndless);
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.CompareTag("bull"))
        {
            var bull = collider.gameObject.GetComponent<BulletController>();
            if (checkHit)
            {
                Jump();
                checkHit = false;
            }
            // Stun length depends on the ship-7 skin index: 1 second for skin 1, 1.5 for skin 2,
            // otherwise 0.5.
            if (bull.GetTypeBullet() == 20 && startCheckStun)
            {
                int tmpIndexSkinShip7 = ItemManager.indexSkinSpaceship7;
                if (tmpIndexSkinShip7 == 1)
                {
                    Stun(1f);
                }
                else if (tmpIndexSkinShip7 == 2)
                {
                    Stun(1.5f);
                }
                else
                {
                    Stun(0.5f);
                }
            }
        }
    }

    /// <summary>
    /// Entry point for damage that does not arrive as a bullet collider, such as Enemy's laser
    /// path. It triggers the same one-shot jump.
    /// </summary>
    public void TakeDmg()
    {
        if (!checkHit) return;
        Jump();
        checkHit = false;
    }
}
