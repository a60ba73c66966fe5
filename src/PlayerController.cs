using UnityEngine;

/// <summary>
/// The ship's guns. typeBull is the ship index 0-9 and levelBull its power level 0-13, capped at 9
/// plus the ship's bought "LimitPower". While the game plays, the current ship fires from
/// TransformPref every 0.2 s; super fires at level 13 until timesuper runs out.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public int typeBull;
    public int levelBull;
    public int levelBulletSave;
    public bool super;
    public float timesuper;
    public bool isFireSheildStart;
    public float minDropBonusDuration = 4;

    private float sec;
    private Transform mTransform;
    private static PlayerController mInstance;

    public static PlayerController Instance
    {
        get
        {
            // Falls back to a scene search when accessed before Awake runs.
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<PlayerController>();
            }
            return mInstance;
        }
    }

    public Transform TransformPref { get { return mTransform; } }

    void Awake()
    {
        mInstance = this;
        mTransform = transform;
    }

    void Update()
    {
        if (super)
        {
            timesuper += Time.deltaTime;
            // Super lasts 5 seconds, plus 1 second per level of the super time card.
            if (timesuper >= 5 + PlayerPrefs.GetInt("CardTimeSuper", 0))
            {
                EndSuper();
            }
        }

        if (GameManager.state != GameManager.State.Playing) return;
        sec += Time.deltaTime;
        if (sec < 0.2f) return;
        sec = 0;
        Fire();
    }

    public void UpdateLevelBull(int type)
    {
        typeBull = type;
        // The new ship keeps the power level, within its own cap.
        if (levelBull > GetMaxLevel())
        {
            levelBull = GetMaxLevel();
        }
    }

    public void LevelBullUp(int level)
    {
        levelBull += level;
        if (levelBull > GetMaxLevel())
        {
            levelBull = GetMaxLevel();
        }
        UpdateLaze();
    }

    public void DownBull(int level)
    {
        levelBull -= level;
        if (levelBull < 0)
        {
            levelBull = 0;
        }
    }

    /// <summary>
    /// After a revive the ship goes back to the level it started the run with (0, or the level a
    /// saved endless run was restored at by Player.SetShip).
    /// </summary>
    public void SetDefaut()
    {
        levelBull = levelBulletSave;
        UpdateLaze();
    }

    public void CancelPrepareSheild()
    {
        CancelInvoke("FireSheild");
        CancelInvoke("EndSheild");
        isFireSheildStart = false;
    }

    /// <summary>
    /// One of ship 10's split shots: at half a shot's damage, homing on target, or straight on
    /// at angle when there is none.
    /// </summary>
    public void FireSubBull10(Vector3 posFire, float angle, Transform target)
    {
        var bullet = Spawn(posFire, angle);
        bullet.setBull(55, 0, GetDamage() / 2, 15, target);
    }

    int GetMaxLevel()
    {
        return 9 + PlayerPrefs.GetInt("LimitPower" + (typeBull + 1), 0);
    }

    float GetDamage()
    {
        int level = super ? 13 : levelBull;
        // 10 damage at level 0 and 5 more per level. Each PowerUpShip level of the ship adds 9%,
        // as for ship 10's skill.
        float dmg = 10f + 5f * level;
        dmg += PlayerPrefs.GetInt("PowerUpShip" + (typeBull + 1), 0) * 9f * dmg / 100f;
        return dmg;
    }

    void Fire()
    {
        int level = super ? 13 : levelBull;
        // One more shot every 3 levels: 1 at level 0, 5 at level 12 and 13.
        int count = 1 + level / 3;
        float dmg = GetDamage();
        Vector3 pos = mTransform.position;
        Transform target;

        switch (typeBull)
        {
            case 0:
                // Fan of shots 5 degrees apart.
                for (int i = 0; i < count; i++)
                    Spawn(pos, Offset(i, count) * 5f).setBull(0, 0, dmg, 20);
                break;
            case 1:
                // Fast parallel shots 0.3 apart.
                for (int i = 0; i < count; i++)
                    Spawn(pos + Vector3.right * Offset(i, count) * 0.3f, 0).setBull(1, 0, dmg, 30);
                break;
            case 2:
                // Seeking shots homing on the nearest enemy.
                target = GetTarget();
                for (int i = 0; i < count; i++)
                    Spawn(pos, Offset(i, count) * 15f).setBull(2, 0, dmg, 15, target);
                break;
            case 3:
                // Shots that split on an enemy: type level + 1 gives more fragments at higher levels.
                for (int i = 0; i < count; i++)
                    Spawn(pos, Offset(i, count) * 5f).setBull(3, 0, dmg, 20, null, level + 1);
                break;
            case 4:
                // Laser as wide as Player.SetLevelLaze draws it.
                FireLaser(0.3f + 0.15f * level, dmg);
                break;
            case 5:
                // Wide fan of shots 10 degrees apart.
                for (int i = 0; i < count; i++)
                    Spawn(pos, Offset(i, count) * 10f).setBull(5, 0, dmg, 20);
                break;
            case 6:
                // Homing missiles.
                target = GetTarget();
                for (int i = 0; i < count; i++)
                    Spawn(pos, Offset(i, count) * 20f).setBullet(dmg, 15, target);
                break;
            case 7:
                // Homing rockets; Player.ActiveShield ignores the calls while its cooldown runs.
                target = GetTarget();
                for (int i = 0; i < count; i++)
                    Spawn(pos, Offset(i, count) * 20f).setBulletRocket(dmg, 15, target);
                Player.Instance.ActiveShield();
                break;
            case 8:
                // Flame of invisible shots that pass through enemies.
                for (int i = 0; i < count; i++)
                    Spawn(pos, Offset(i, count) * 3f).setBull(41, 0, dmg, 20, null, 0, level);
                PrepareSheild();
                break;
            case 9:
                // Shots of type 50 to 54 by level, which burst into FireSubBull10 shots.
                int type = 50 + level / 3;
                for (int i = 0; i < count; i++)
                    Spawn(pos + Vector3.right * Offset(i, count) * 0.3f, 0).setBull(type, 0, dmg, 20, null, type);
                break;
        }
    }

    /// <summary>
    /// The shield charges for 10 seconds, then keeps the ship safe for 3 seconds. A hit clears
    /// isFireSheildStart, which starts the charge again.
    /// </summary>
    void PrepareSheild()
    {
        if (isFireSheildStart) return;
        CancelInvoke("FireSheild");
        isFireSheildStart = true;
        Invoke("FireSheild", 10);
    }

    void FireSheild()
    {
        Player.Instance.ActiveShieldBomb(true);
        Invoke("EndSheild", 3);
    }

    void EndSheild()
    {
        Player.Instance.ActiveShieldBomb(false);
        isFireSheildStart = false;
    }

    /// <summary>
    /// Damages every enemy and rock on screen above the ship within the beam's width.
    /// </summary>
    void FireLaser(float width, float dmg)
    {
        Vector3 pos = mTransform.position;
        foreach (var enemy in FindObjectsOfType<Enemy>())
        {
            if (InLaser(enemy.transform.position, pos, width))
                enemy.TakeDamageByLazer(dmg);
        }
        foreach (var stone in FindObjectsOfType<Stone>())
        {
            if (InLaser(stone.transform.position, pos, width))
                stone.TakeDamageByLaser((int)dmg);
        }
    }

    bool InLaser(Vector3 target, Vector3 pos, float width)
    {
        // Half a unit is added for the target's own size.
        return target.y > pos.y && target.y < 6.5f && Mathf.Abs(target.x - pos.x) <= width / 2 + 0.5f;
    }

    Transform GetTarget()
    {
        Transform target = null;
        float min = float.MaxValue;
        foreach (var enemy in FindObjectsOfType<Enemy>())
        {
            float distance = (enemy.transform.position - mTransform.position).sqrMagnitude;
            if (enemy.hp > 0 && distance < min)
            {
                min = distance;
                target = enemy.transform;
            }
        }
        return target;
    }

    // Place of shot i among count shots, centred on 0: -1, 0, 1 for three shots.
    float Offset(int i, int count)
    {
        return i - (count - 1) / 2f;
    }

    BulletController Spawn(Vector3 pos, float angle)
    {
        return PoolUtils.Spawn<BulletController>("BullPlayer", pos, Quaternion.Euler(new Vector3(0, 0, angle)));
    }

    void EndSuper()
    {
        super = false;
        // Turns off the super effect that Player.SuperPower turned on.
        Transform player = Player.Instance.transform;
        for (int i = 0; i < player.childCount; i++)
        {
            if (player.GetChild(i).childCount > 3)
            {
                player.GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
        }
        UpdateLaze();
        if (SingletonGame<PowerController>.Instance != null)
        {
            SingletonGame<PowerController>.Instance.UpdateText();
        }
    }

    // The laser and flame ships draw their beam by level.
    void UpdateLaze()
    {
        if (typeBull == 4)
        {
            Player.Instance.SetLevelLaze();
        }
        else if (typeBull == 8)
        {
            Player.Instance.SetLevelLaze9();
        }
        else if (typeBull == 9)
        {
            Player.Instance.SetLevelLaze10();
        }
    }
}
