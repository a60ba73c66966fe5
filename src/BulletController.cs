/*
 * Drives one pooled player projectile. A setup call (setBull, setBullet or setBulletRocket) picks
 * its sprite and collider, adds the card damage bonus, and chooses gravity, speed and optional
 * homing. Update, the trigger handler and the two despawn methods then end its life. The typeBull
 * code selects the behaviour: 1–19 split into a ring of sub-bullets on enemy bullets, 20–30 spawn
 * hit effects, NIGHT_MARE drops its fire ball particle, and 50–54 burst into ten targeted
 * sub-shots at a random height. Each exit path goes through ResetAndDespawn, which switches off
 * all colliders so the next setup enables only its own one.
 */
using UnityEngine;
using System.Collections;

public class BulletController : MonoBehaviour
{
    public const int NIGHT_MARE = 31;
    public const int BULLET_SKILL10 = 56;
    public float dmg, dmgPerEnemy, dmgPercentagePerBoss, dmgPercentagePerEnemy;
    public float speed;

    Vector3 localPosition;

    public bool InvisibleBullet { get; private set; }

    /* Type Pet Skill
     * 31 Fire Ball Pet
     * 56 Skill Pet 10
    */
    bool isMove;
    public Sprite[] imageBull;
    public Collider2D[] coll;
    int typeBull;
    /// <summary>
    /// Set to 1 by setBull for sprite 15; Update then schedules a short-lived Destroy once and
    /// clears it back to 0.
    /// </summary>
    float sec;
    float y, x;
    public ParticleSystem effect;
    Transform mTransform;
    SpriteRenderer mSpriteRenderer;
    Rigidbody2D mRigidbody2D;
    [Header("Check Has Effect Pet Skill")]
    bool hasEffect;
    BoxCollider2D bullet9Box;
    public LayerMask maskCheck;
    public GameObject fxSkill10;

    [HideInInspector]
    public bool isSkill10;
    /// <summary>
    /// Height at which bullets of types 50–54 burst; rolled anew in OnEnable, so each reuse from
    /// the pool gets a fresh value between 3 and 6.
    /// </summary>
    float randomY10;

    public int GetTypeBullet() { return typeBull; }

    void Awake()
    {
        mTransform = transform;
        mSpriteRenderer = GetComponent<SpriteRenderer>();
        mRigidbody2D = GetComponent<Rigidbody2D>();
    }

    void OnEnable()
    {
        randomY10 = Random.Range(3f, 6f);
    }

    void ChangeMainBullet9BoxSize(int box, int levelBullet)
    {
    }

    /// <summary>
    /// Each card level adds 5% (damage / 20 per level). For example, 100 damage with card level 3
    /// gives 100 + 5 * 3 = 115. Stored levels above 4 count as 0.
    /// </summary>
    public static void CalculateCardDamage(ref float damage)
    {
        int indexCard = PlayerPrefs.GetInt("CardDamage", 0);
        if (indexCard > 4) indexCard = 0;
        damage = damage + ((damage / 20) * indexCard);
    }

    public void setBull(int img, int box, float damage, float sp, Transform dir = null, int type = 0, int levelBullet = 0,
        float dmgPercentagePerBoss = 0, float dmgPercentagePerEnemy = 0, float damagePerEnemy = 0
        )
    {
        // Cleared first so a pooled instance does not keep the skill-10 flag from an earlier shot;
        // the skill-10 branch sets it again.
        isSkill10 = false;

        InvisibleBullet = img == 41;
        mSpriteRenderer.sprite = imageBull[img];
        // Only this collider is enabled. The others stay off because ResetAndDespawn disabled all
        // of them before the instance returned to the pool.
        coll[box].enabled = true;

        if (InvisibleBullet)
        {
            ChangeMainBullet9BoxSize(box, levelBullet);
        }

        this.dmgPercentagePerBoss = dmgPercentagePerBoss;
        this.dmgPercentagePerEnemy = dmgPercentagePerEnemy;

        CalculateCardDamage(ref damage);
        // Both damages get the same card bonus. If damagePerEnemy is left at 0 it stays 0, so the
        // first DecreaseDamageAfterHitEnemy call despawns the bullet.
        CalculateCardDamage(ref damagePerEnemy);

        dmg = damage;
        dmgPerEnemy = damagePerEnemy;
        speed = sp;
        typeBull = type;

        // Sprite 15 marks a short-lived sub-bullet. Update destroys it after 0.2 + 0.01 * (type -
        // 1) seconds, e.g. 0.19 s for type 0 and 0.21 s for type 2.
        if (img == 15) sec = 1;

        if (type != BULLET_SKILL10 && fxSkill10.activeInHierarchy)
        {
            fxSkill10.SetActive(false);
        }

        // Types 30 and NIGHT_MARE return early with negative gravity, so they drift upward and
        // never start homing even when dir is given.
        if (type == 30)
        {
            mRigidbody2D.gravityScale = -5;
            mRigidbody2D.velocity = mTransform.up.normalized * speed * .3f;
            return;
        }
        else if (type == NIGHT_MARE)
        {
            mRigidbody2D.gravityScale = -.05f;
            mRigidbody2D.velocity = mTransform.up.normalized * speed * .3f;
            return;
        }
        else if (type == BULLET_SKILL10)
        {
            isSkill10 = true;
            mRigidbody2D.gravityScale = 0;

            fxSkill10.SetActive(true);

            // Skill-10 shots fall through to the dir check below, so this velocity is replaced by
            // MoveDir when a target is given.
            mRigidbody2D.velocity = mTransform.up.normalized * speed * .5f;
        }
        else
        {
            mRigidbody2D.gravityScale = 0;
        }
        if (dir != null)
        {
            StartCoroutine(MoveDir(dir));
        }
        else mRigidbody2D.velocity = mTransform.up.normalized * speed * .5f;
    }

    public void setBullet(float dmg, float sp, Transform dir = null, int type = 20, float dirMaxDelta = 15)
    {
        typeBull = type;
        // Needed because pooled instances may still hold the gravity and skill-10 effect of a
        // previous setBull shot.
        ClearSkill10();

        CalculateCardDamage(ref dmg);

        // The 50% skin bonus is applied after the card bonus. For example, 100 damage with card
        // level 2 gives 110, then 165.
        if (ItemManager.indexSkinSpaceship7 == 2) dmg += dmg * 0.5f;

        this.dmg = dmg;

        if (type == 20)
        {
            if (ItemManager.indexSkinSpaceship7 == 2)
            {
                mSpriteRenderer.sprite = imageBull[43];
            }
            else mSpriteRenderer.sprite = imageBull[21];
            // Type 20 uses collider 8 and a skin-dependent sprite. Other types use collider 0 and
            // only change the sprite under skin 2.
            coll[8].enabled = true;
        }
        else
        {
            if (ItemManager.indexSkinSpaceship7 == 2)
            {
                mSpriteRenderer.sprite = imageBull[0];
            }
            coll[0].enabled = true;
        }

        speed = sp;

        if (dir != null)
        {
            StartCoroutine(MoveDir(dir, dirMaxDelta));
        }
        else mRigidbody2D.velocity = mTransform.up.normalized * speed * .5f;
    }

    /// <summary>
    /// A pooled instance may still carry the negative gravity and the skill-10 state of a type 30,
    /// NIGHT_MARE or skill-10 shot.
    /// </summary>
    void ClearSkill10()
    {
        isSkill10 = false;
        mRigidbody2D.gravityScale = 0;
        if (fxSkill10.activeInHierarchy) fxSkill10.SetActive(false);
    }

    public void DecreaseDamageAfterHitEnemy(float downPercentage)
    {
        // Both values lose the same percentage, e.g. 100 with downPercentage 20 becomes 80. The
        // bullet despawns once either value reaches 0 or below.
        dmgPerEnemy -= dmgPerEnemy * downPercentage / 100f;
        dmg -= dmg * downPercentage / 100f;

        if (dmg <= 0 || dmgPerEnemy <= 0)
        {
            Destroy();
        }
    }

    public void setBulletRocket(float dmg, float sp, Transform dir = null, int type = 30, float dirMaxDelta = 15)
    {
        typeBull = type;
        ClearSkill10();

        int indexCard = PlayerPrefs.GetInt("CardDamage", 0);
        if (indexCard > 4) indexCard = 0;

        // Same card bonus as CalculateCardDamage, computed inline.
        dmg = dmg + ((dmg / 20) * indexCard);

        this.dmg = dmg;

        mSpriteRenderer.sprite = imageBull[0];
        if (type == 20)
        {
            coll[8].enabled = true;
        }
        else
        {
            coll[0].enabled = true;
        }
        speed = sp;

        if (dir != null)
        {
            StartCoroutine(MoveDir(dir, dirMaxDelta));
        }
        else mRigidbody2D.velocity = mTransform.up.normalized * speed * .5f;
    }

    /// <summary>
    /// Loops every frame until the coroutine is stopped. Each frame it turns the bullet at most
    /// dirMaxDelta degrees toward the target, or snaps back to pointing up once the target is null
    /// or inactive. Homing bullets move at full speed, while non-homing ones use half speed.
    /// </summary>
    private IEnumerator MoveDir(Transform dir, float dirMaxDelta = 15)
    {
        while (true)
        {
            if (dir != null && dir.gameObject.activeSelf)
            {
                var targetZ = GetZangleFromTwoPosition(mTransform, dir);
                var currentZ = 0f;
                currentZ = mTransform.eulerAngles.z;
                var toZ = Mathf.MoveTowardsAngle(currentZ, targetZ, dirMaxDelta);
                mTransform.SetEulerAnglesZ(toZ);
            }
            else
            {
                mTransform.SetEulerAnglesZ(0);
            }
            mRigidbody2D.velocity = mTransform.up.normalized * speed;
            yield return 0;
        }
    }

    public float GetZangleFromTwoPosition(Transform fromTrans, Transform toTrans)
    {
        if (fromTrans == null || toTrans == null)
        {
            return 0;
        }
        var toNormalized = toTrans.position.x - fromTrans.position.x;
        var otherNormalized = toTrans.position.y - fromTrans.position.y;
        // Atan2(dx, dy) measures the angle clockwise from +y. The result is wrapped to 0–360 and
        // negated, because Unity's z rotation turns counter-clockwise. For example, a target
        // straight to the right gives 90, then -90, which points transform.up to the right.
        float angle = Mathf.Atan2(toNormalized, otherNormalized) * Mathf.Rad2Deg;
        angle = -Get360Angle(angle);
        return angle;
    }

    /// <summary>
    /// Wraps by whole turns into 0–360, e.g. -30 becomes 330.
    /// </summary>
    public float Get360Angle(float angle)
    {
        while (angle < 0)
        {
            angle += 360;
        }
        while (360 < angle)
        {
            angle -= 360;
        }
        return angle;
    }

    void LookRotationObj()
    {
        
    }

    void Update()
    {
        if (sec == 1)
        {
            Invoke("Destroy", 0.2f + 0.01f * (typeBull - 1));
            sec = 0;
        }

        // dieu chinh vien dan nam trong man hinh
        y = mTransform.position.y;
        x = mTransform.position.x;

        // Types 50–54 burst in Destroy when they climb to randomY10, before reaching the screen
        // edge.
        if (typeBull >= 50 && typeBull <= 54)
        {
            if (y >= randomY10)
            {
                Destroy();
            }
        }

        // Leaving the ±10 by ±6.5 area despawns through Destroy2 with auto set, so no hit effect
        // is spawned.
        if (y <= -6.5f || y >= 6.5f || x >= 10f || x <= -10)
        {
            Destroy2(true);
        }
    }
    /// <summary>
    /// Sub-bullets use sprite 15 with speed 10 and type 0, so each one lives about 0.19 s.
    /// </summary>
    void FireSubBullet(Vector3 posFire, float rot, float damage)
    {
        var sub = PoolUtils.Spawn<BulletController>("BullPlayer", posFire, Quaternion.Euler(new Vector3(0, 0, rot)));
        sub.setBull(15, 5, damage, 10);
    }

    void FireSubBullet()
    {
        var sub = PoolUtils.Spawn<BulletController>("BullPlayer", mTransform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
        // Half damage, type 2, aimed straight up from the current position.
        sub.setBull(15, 7, dmg * 0.5f, speed, null, 2);
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        // Shield hits despawn the bullet even when the game is not in the Playing state.
        if (c.CompareTag("ShieldEnemy"))
        {
            ResetAndDespawn();
        }

        if (GameManager.state != GameManager.State.Playing) return;
        if (typeBull > 0 && typeBull < 20)
        {
            if (c.CompareTag("Ebull") && c.gameObject.layer == LayerMask.NameToLayer("Enemy"))
            {
                // Integer division groups the types: 1–7 give 6 sub-bullets, 8–14 give 8, and
                // 15–19 give 10. For example, type 9 fires 8 sub-bullets 45° apart, each with dmg
                // / 8.
                int num = 6 + (typeBull - 1) / 7 * 2;
                for (int i = 0; i < num; i++)
                {
                    FireSubBullet(mTransform.position, 360f / num * i, dmg / num);
                }
            }
        }
    }

    void Stop()
    {
        if (!isMove) return;
        isMove = false;

        mRigidbody2D.velocity = Vector2.zero;
    }

    void Move()
    {
        if (isMove) return;
        isMove = true;

        mRigidbody2D.velocity = mTransform.up.normalized * speed * .5f;
    }

    /// <summary>
    /// With auto set, types 20–30 skip their hit effect. NIGHT_MARE always releases its particle.
    /// </summary>
    public void Destroy2(bool auto = false)
    {
        if (typeBull >= 20 && typeBull < 30)
        {
            if (!auto)
            {
                PoolUtils.Spawn("EffHitBull7", mTransform.position + Vector3.up / 2f, Quaternion.identity);
            }
        }
        else if (typeBull == 30)
        {
            if (!auto)
            {
                PoolUtils.Spawn("EffHitBull8", mTransform.position + Vector3.up / 2f, Quaternion.identity);
            }
        }
        else if (typeBull == NIGHT_MARE)
        {
            DestryFireBallParticle();
        }

        ResetAndDespawn();
    }

    void ResetAndDespawn()
    {
        for (int i = 0; i < coll.Length; i++)
        {
            coll[i].enabled = false;
        }
        // Rotation and velocity are zeroed so the next spawn starts from a clean state.
        mTransform.rotation = Quaternion.Euler(Vector3.zero);
        mRigidbody2D.velocity = Vector2.zero;
        PoolUtils.Despawn(mTransform, 0);
    }

    private void DestryFireBallParticle()
    {
        var fireBallParticle = GetComponentInChildren<FireBallParticle>();
        if (fireBallParticle != null)
        {
            PoolUtils.Despawn(fireBallParticle.transform, false);
        }
    }

    /// <summary>
    /// Unlike Destroy2, this always plays the hit effect, except type 30, which has a 1 in 2
    /// chance.
    /// </summary>
    public void Destroy()
    {
        if (typeBull >= 20 && typeBull < 30)
        {
            PoolUtils.Spawn("EffHitBull7", mTransform.position + Vector3.up / 2f, Quaternion.identity);
        }
        else if (typeBull == 30)
        {
            if (Random.Range(0, 2) == 0)
            {
                PoolUtils.Spawn("EffHitBull8", mTransform.position + Vector3.up / 2f, Quaternion.identity);
            }
        }
        else if (typeBull == NIGHT_MARE)
        {
            DestryFireBallParticle();
        }
        else if (typeBull >= 50 && typeBull <= 54)
        {
            PoolUtils.Spawn("EffHitBull10", mTransform.position + Vector3.up / 2f, Quaternion.identity);
            Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_BULLET10);
            // Ten sub-shots in mirrored pairs: right-side offsets get negative (clockwise) angles
            // and a target from getDirRight, left-side ones positive angles and a target from
            // getDirLeft.
            PlayerController.Instance.FireSubBull10(mTransform.position + new Vector3(0.6f, 0, 0), -15, getDirRight());
            PlayerController.Instance.FireSubBull10(mTransform.position + new Vector3(-0.6f, 0, 0), 15, getDirLeft());
            PlayerController.Instance.FireSubBull10(mTransform.position + new Vector3(0.7f, 0, 0), -30, getDirRight());
            PlayerController.Instance.FireSubBull10(mTransform.position + new Vector3(-0.7f, 0, 0), 30, getDirLeft());
            PlayerController.Instance.FireSubBull10(mTransform.position + new Vector3(0.5f, 0, 0), -5, getDirRight());
            PlayerController.Instance.FireSubBull10(mTransform.position + new Vector3(-0.5f, 0, 0), 5, getDirLeft());

            PlayerController.Instance.FireSubBull10(mTransform.position + new Vector3(0.8f, 0, 0), -45, getDirRight());
            PlayerController.Instance.FireSubBull10(mTransform.position + new Vector3(-0.8f, 0, 0), 45, getDirLeft());
            PlayerController.Instance.FireSubBull10(mTransform.position + new Vector3(0.8f, 0, 0), -60, getDirRight());
            PlayerController.Instance.FireSubBull10(mTransform.position + new Vector3(-0.8f, 0, 0), 60, getDirLeft());
        }
        ResetAndDespawn();
    }

    Transform getDirRight()
    {
        // Casts a circle of radius 7.2, starting one unit right of the bullet, 12.8 units along
        // its facing within maskCheck. Returns the first hit's transform, or null when nothing is
        // hit.
        RaycastHit2D hit = Physics2D.CircleCast(mTransform.position + Vector3.right, 7.2f, mTransform.up,12.8f, maskCheck);
        if(hit.collider != null)
        {
            return hit.collider.transform;
        }
        return null;
    }

    Transform getDirLeft()
    {
        // Mirror of getDirRight, starting one unit to the left.
        RaycastHit2D hit = Physics2D.CircleCast(mTransform.position + Vector3.left, 7.2f, mTransform.up, 12.8f, maskCheck);
        if (hit.collider != null)
        {
            return hit.collider.transform;
        }
        return null;
    }

    public Transform RefTransform { get { return mTransform; } }
}
