/*
 * Runs one enemy's health, firing, shield and death, whether it is a pooled regular enemy or a
 * boss. A spawner is expected to call SetInfo and then StartNew, which scales health by difficulty
 * and wave and starts the animation, fire and shield coroutines. Three damage paths, bullets,
 * laser and protect10 balls, all lower hp and then run the same death sequence. That sequence adds
 * score, spawns effects and drops, and updates achievement and daily-quest counters. Bosses also
 * redraw a health bar every frame from OnEnable, and on death they destroy their parent. Regular
 * enemies go back to the pool through Des instead.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    /// <summary>
    /// Current health. It is a float because percentage and laser damage can be fractional. Only
    /// TakeDame clamps it at zero, so the other damage paths can leave it negative until the boss
    /// bar coroutine clamps it.
    /// </summary>
    public float hp;
    /// <summary>
    /// Denominator for the boss bar and for percentage damage. It is set from hp in Start for
    /// non-world bosses, in StartNew and UpHp, or from GAMESTATE.bossWorld in Awake.
    /// </summary>
    public float maxHp;
    UbhSpaceship spaceShip;

    public bool dropBonus;
    public int percentBonus;
    /// <summary>
    /// True while the hit-jump tween runs, so further hits do not start overlapping tweens. EndTake
    /// clears it when the tween completes, and SetInfo and Start also reset it. For bosses no tween
    /// runs, so once set it stays set until one of those resets.
    /// </summary>
    [HideInInspector]
    public bool checkTake;
    public int pointForDie;
    public bool boss;
    public bool BossWorld;
    public bool enemy18;
    public float timeDelayAnim;
    public GameObject hpBoss;
    public float speedBullet;
    public float delayStartFire;
    public bool isFire;
    public bool isLoop;
    public float timeLoop;
    [Header("Shield")]
    public bool isShield;
    public float delayTimeShield;
    public GameObject objShield;
    /// <summary>
    /// When set, Des destroys the object instead of returning it to the pool.
    /// </summary>
    public bool enemyOld;

    public int typeEnemy;
    /// <summary>
    /// Offset picked once per SetInfo and added to timeLoop in FireLoop, so pooled enemies with the
    /// same settings fire out of step.
    /// </summary>
    float randomTimeShot;

    private Transform mTransform;
    private PlayerController mPlayerController;
    private Animator mAnimatior;
    private EnemyFly eFly;
    private static int checkTypeDuration;
    static string ANIM_DAMAGE_TRIGGER = "Damage";

    /// <summary>
    /// Caches components before Start runs. For bosses it takes the bar transform from hpBoss.
    /// World bosses read their current and starting health from GAMESTATE.bossWorld, so the bar
    /// shows the stored fraction rather than a full bar.
    /// </summary>
    private void Awake()
    {
        mTransform = transform;
        mPlayerController = PlayerController.Instance;
        mAnimatior = mTransform.GetComponentInChildren<Animator>();
        eFly = GetComponent<EnemyFly>();

        if (boss)
        {
            hpTransform = hpBoss.transform;
            if (BossWorld)
            {
                hp = GAMESTATE.bossWorld.currentHpBoss;
                maxHp = GAMESTATE.bossWorld.startHpBoss;
            }
        }
    }
    /// <summary>
    /// The handle is kept so OnDisable can stop the bar coroutine. It restarts on every re-enable.
    /// </summary>
    private void OnEnable()
    {
        if (boss)
        {
            ICheckUpdateHP = StartCoroutine(CheckUpdateHP());
        }
    }

    private void OnDisable()
    {
        StopAllCoroutines();
        if (boss)
        {
            StopCoroutine(ICheckUpdateHP);
        }
    }

    /// <summary>
    /// A non-world boss treats its inspector hp as full health. A world boss keeps the values set
    /// in Awake.
    /// </summary>
    void Start()
    {
        bossMove = GetComponent<BossMove>();
        // The counter is raised only for enemies that carry a BossMove component.
        if (bossMove != null) SpawnEnemy.count++;
        enemySpecial = gameObject.GetComponent<EnemySpecial>();
        checkTake = false;
        if (boss)
        {
            spaceShip = GetComponent<UbhSpaceship>();
            if (!BossWorld)
            {
                maxHp = hp;
            }
        }
        if (timeDelayAnim == 0)
        {
            // Float Random.Range includes both ends, so the idle animation starts 0.7 to 2 seconds
            // in, which staggers enemies spawned together.
            Invoke("StartAnim", Random.Range(0.7f, 2f));
        }
        else
        {
            Invoke("StartAnim", Random.Range(0.7f, timeDelayAnim));
        }
    }

    WaitForSeconds waitDelayShield;
    /// <summary>
    /// Waits the delay and shows the shield, waits again and hides it, then starts a fresh copy of
    /// itself. With a 3-second delay the shield is up from 3 to 6 seconds, then from 9 to 12, and
    /// so on, until the coroutines are stopped. waitDelayShield must be built first, which StartNew
    /// does.
    /// </summary>
    IEnumerator WaitDelayShield()
    {
        yield return waitDelayShield;
        objShield.SetActive(true);
        yield return waitDelayShield;
        objShield.SetActive(false);
        StartCoroutine(WaitDelayShield());
    }

    /// <summary>
    /// Subtracts, clamps at zero and returns what is left. It spawns no effects and never triggers
    /// death.
    /// </summary>
    public float TakeDame(int _dame)
    {
        hp -= _dame;
        if (hp < 0)
        {
            hp = 0;
        }
        return hp;
    }

    /// <summary>
    /// The new total also becomes the maximum, so the bar reads full. For example, hp 40 raised by
    /// 60 gives 100 of 100.
    /// </summary>
    public void UpHp(int hpUp)
    {
        hp += hpUp;
        maxHp = hp;
    }

    /// <summary>
    /// Takes the hp set by SetInfo as the base. It expects an ImageChange on the first grandchild
    /// for the typeEnemy skin.
    /// </summary>
    public void StartNew(float timeFlyEnd, int color = 0)
    {
        maxHp = hp;
        // Health grows 15% per difficulty step per wave. Example: difficulty 2, wave 3, hp 100
        // gives 100 + 0.15*2*3*100 = 190, and the enemy starts at full health.
        maxHp += 0.15f * GameManager.difficultLevelCampaign * LevelManager.Instance.GetWave() * maxHp;
        hp = maxHp;
        mTransform.GetChild(0).GetChild(0).GetComponent<ImageChange>().ChangeAll(typeEnemy, false);
        if (timeDelayAnim == 0)
        {
            Invoke("StartAnim", Random.Range(0.7f, 2f));
        }
        else
        {
            Invoke("StartAnim", Random.Range(0.7f, timeDelayAnim));
        }
        if (isFire)
        {
            StartCoroutine(StartFire(timeFlyEnd));
        }

        // A pooled enemy may come back with its shield still showing, so the shield is hidden
        // before the cycle restarts.
        if (objShield.activeInHierarchy)
        {
            objShield.SetActive(false);
        }
        // Rebuilt here because delayTimeShield may have changed in SetInfo, and WaitDelayShield
        // yields on this object.
        waitDelayShield = new WaitForSeconds(delayTimeShield);
        if (isShield)
        {
            StartCoroutine(WaitDelayShield());
        }
    }

    /// <summary>
    /// delaytime is the fly-in duration passed from StartNew, so firing starts only after arrival
    /// plus delayStartFire.
    /// </summary>
    IEnumerator StartFire(float delaytime)
    {
        yield return new WaitForSeconds(delayStartFire + delaytime);
        if (isLoop)
        {
            FireLoop();
        }
        else
        {
            Fire();
        }
    }

    /// <summary>
    /// dropBonus is always reset to true, undoing a false written by Drop on an earlier life. When
    /// randomTimeShot is 0, the field keeps whatever offset an earlier call left.
    /// </summary>
    public void SetInfo(int hp, int percentDrop, int point, float delayFireStart, float speedBullet, bool isFire,
        bool isLoop, float timeLoop, bool isShield, float timeDelayShield, int typeEnemy = 0, float randomTimeShot = 0)
    {
        this.hp = hp;
        dropBonus = true;
        percentBonus = percentDrop;
        pointForDie = point;
        this.speedBullet = speedBullet;
        this.isFire = isFire;
        this.isLoop = isLoop;
        this.timeLoop = timeLoop;
        this.isShield = isShield;
        this.delayTimeShield = timeDelayShield;
        this.timeLoop = timeLoop;
        this.delayStartFire = delayFireStart;
        this.typeEnemy = typeEnemy;
        this.checkTake = false;

        if (randomTimeShot != 0)
        {
            float tmpRandom = Random.Range(-randomTimeShot, randomTimeShot);
            this.randomTimeShot = tmpRandom;
        }

        // This compares and writes the fields, so the loop time plus the picked offset is at
        // least 2 seconds.
        if ((this.timeLoop + this.randomTimeShot) < 2f && randomTimeShot != 0)
        {
            // Example: timeLoop 1.5 and a picked offset of -0.3 sum to 1.2, which is under 2.
            // timeLoop becomes 2.3, so FireLoop uses 2.3 - 0.3 = 2.0 seconds.
            this.timeLoop = 2f - this.randomTimeShot;
        }
    }

    void Fire()
    {
        var bulletEnemy = PoolUtils.Spawn<EBull>("BullEnemy", mTransform.position, Quaternion.identity);
        // Speed rises by (2·difficulty+1)/10 of the base speed and drops by a tenth per
        // CardSnowBullet level. Example: base 5, difficulty 2, card 3 gives 5 + 0.5·5 - 5·3/10 =
        // 6.
        bulletEnemy.speed = speedBullet + (GameManager.difficultLevelCampaign * 2 + 1) / 10f * speedBullet - speedBullet * PlayerPrefs.GetInt("CardSnowBullet", 0) / 10;
    }

    void FireLoop()
    {
        // The floor keeps the repeat interval positive even when a negative offset outweighs
        // timeLoop. The first shot fires at once.
        float timedelyFireLoop = timeLoop + randomTimeShot;
        if (timedelyFireLoop < 0.00001f) timedelyFireLoop = 0.00001f;
        InvokeRepeating("Fire", 0f, timedelyFireLoop);
    }

    void StartAnim()
    {
        // Animator state 1 starts the idle animation. Enemies without a child Animator skip it.
        if (mAnimatior != null)
            mAnimatior.SetInteger("state", 1);
    }

    Coroutine ICheckUpdateHP;
    /// <summary>
    /// Runs once per frame, but only for bosses, since only bosses have hpTransform. Negative hp is
    /// clamped first so the bar never flips. Example: hp 250 of maxHp 1000 sets the x scale to
    /// 0.25.
    /// </summary>
    public IEnumerator CheckUpdateHP()
    {
        while (true)
        {
            yield return null;
            if (hp < 0)
                hp = 0;
            float tmpHp = hp;
            hpTransform.localScale = new Vector3(tmpHp / maxHp, 1, 1);
        }
    }

    /// <summary>
    /// Copies only health, drop settings and points. maxHp and the firing settings stay as they
    /// were.
    /// </summary>
    public void SetAll(Enemy ene)
    {
        hp = ene.hp;
        dropBonus = ene.dropBonus;
        percentBonus = ene.percentBonus;
        pointForDie = ene.pointForDie;
    }

    /// <summary>
    /// Ignored while the shield shows, while the object is inactive or once hp is already zero or
    /// less. That guard means death handling runs once per life. A nonzero dmgPercentatePerBoss
    /// replaces the flat dmg for bosses only. Example: maxHp 2000 at 1.5 percent deals 30. Regular
    /// enemies always take dmg.
    /// </summary>
    public void TakeDamageByLazer(float dmg, float dmgPercentatePerBoss = 0)
    {
        if (objShield != null && objShield.activeInHierarchy)
            return;
        if (!gameObject.activeSelf || hp <= 0)
            return;
        if (eFly != null)
        {
            // Lets the EnemyFly jump-on-hit behaviour react to laser damage just as it does to
            // bullets.
            eFly.TakeDmg();
        }
        float dmgPercentate = maxHp * dmgPercentatePerBoss / 100;
        if (boss && dmgPercentate != 0)
        {
            dmg = dmgPercentate;
        }
        hp -= dmg;
        if (BossWorld) ItemManager.totalDameInTurn += dmg;

        if (!checkTake)
        {
            TakeDmg();
        }

        if (hp <= 0)
        {
            if (GameManager.Instance.endless || GameManager.Instance.isEvent|| GameManager.Instance.isTournament)
            {
                if (UIGameplay.instance.scoreController != null)
                    UIGameplay.instance.scoreController.AddPoint(pointForDie);
            }

            if (!boss)
                PoolUtils.Spawn("Explosion", mTransform.position, Quaternion.identity);
            else
                spaceShip.Explosion();

            if (boss && GameObject.Find("BossKill") != null)
                SoundManager.Instance.PlaySoundFx(GAMESTATE.SOUND_ENEMY_DIE);
            else
                SoundManager.Instance.PlaySoundFx(GAMESTATE.SOUND_ENEMY_DIE);

            // Only one booster drop per kill. A pending powerUp wins over superPower and consumes
            // its flag. The normal random drop runs only when neither booster is pending.
            if (ItemManager.powerUp)
            {
                Drop(10);
                ItemManager.powerUp = false;
                AchivermentManager.coutBoosterUse++;
                AchivermentManager.Instance.UpdateData();

                DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 15);
            }
            else if (ItemManager.superPower)
            {
                Drop(11);
                ItemManager.superPower = false;
                AchivermentManager.coutBoosterUse++;
                AchivermentManager.Instance.UpdateData();
                DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 15);
            }
            else if (dropBonus)
            {
                Drop();
            }


            if (boss)
            {
                AchivermentManager.timesKillboss++;
                AchivermentManager.Instance.UpdateData();
                if (GameManager.Instance.endless)
                {
                    DailyQuestManager.UpdateData(1, TypeDailyQuest.ENDLESS, 11);
                }
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>().ShakeCamera();
                // Bosses are removed with their parent object. Des returns early for bosses, so
                // they never reach the pool.
                Destroy(mTransform.parent.gameObject);

                GameManager.Instance.DropCrystal();
            }
            else
            {
                Des();
            }
        }
    }

    /// <summary>
    /// Bullets count only while the game is in the Playing state and this enemy is still alive.
    /// Hits on a dead enemy would otherwise repeat the death sequence.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.CompareTag("bull") && GameManager.state == GameManager.State.Playing && hp > 0)
        {
            DoCollideWithBullet(c);
        }

        if (c.CompareTag("protect10"))
        {
            PoolUtils.Spawn("Explosion", mTransform.position, Quaternion.identity);
            // The ball is used up on contact, and ship10Controller's ball count is lowered before
            // it rechecks its state.
            c.gameObject.SetActive(false);
            Player.Instance.ship10Controller.countBall--;
            Player.Instance.ship10Controller.CheckBallState();
            // Enemies with a BossMove take the ball's damage. All others are destroyed outright.
            if (bossMove != null)
            {
                var ball = c.gameObject.GetComponent<BallProtectShip10>();
                hp -= ball.dmg;

                if (!checkTake)
                {
                    TakeDmg();
                }

                CheckDie();
            }
            else
            {
                Des();
            }
        }

        // Only enemies without a BossMove are cleared this way.
        if (c.CompareTag("destroyall") && bossMove == null)
        {
            PoolUtils.Spawn("Explosion", mTransform.position, Quaternion.identity);
            Des();
            Debug.Log("A");
        }
    }

    /// <summary>
    /// Damage depends on the player's bullet type, read from PlayerController, not from the bullet.
    /// Then the hit effect, the hit jump, the death check and the bullet's fate follow in that
    /// order.
    /// </summary>
    private void DoCollideWithBullet(Collider2D c)
    {
        var bullet = c.gameObject.GetComponent<BulletController>();

        if (PlayerController.Instance.typeBull == 8)
        {
            // With no percentages set, a regular enemy takes dmgPerEnemy when it is nonzero, and
            // bosses take dmg.
            if (bullet.dmgPercentagePerEnemy == 0 && bullet.dmgPercentagePerBoss == 0)
            {
                if (!boss && bullet.dmgPerEnemy != 0)
                {
                    hp -= bullet.dmgPerEnemy;
                }
                else
                {
                    hp -= bullet.dmg;
                    if (BossWorld) ItemManager.totalDameInTurn += bullet.dmg;
                }
            }
            else
            {
                float dmgPercentate = 0;
                if (boss)
                {
                    // Example: maxHp 400 and a 5 percent per-enemy value give 20 before the card
                    // adjustment.
                    dmgPercentate = bullet.dmgPercentagePerBoss * maxHp / 100;
                }
                else
                {
                    dmgPercentate = bullet.dmgPercentagePerEnemy * maxHp / 100;
                }
                BulletController.CalculateCardDamage(ref dmgPercentate); // tính thêm % sát thương theo card
                hp -= dmgPercentate;
                if (BossWorld) ItemManager.totalDameInTurn += dmgPercentate;
            }
        }
        else if (PlayerController.Instance.typeBull == 9)
        {
            if (!boss)
            {
                hp -= bullet.dmg;
            }
            else
            {
                hp -= bullet.dmg;
                if (BossWorld) ItemManager.totalDameInTurn += bullet.dmg;
            }
        }

        else
        {
            hp -= bullet.dmg;
            if (BossWorld) ItemManager.totalDameInTurn += bullet.dmg;
        }

        // The hit effect appears a third of a unit above the bullet, for bosses and for enemy18.
        if (boss)
        {
            if (PlayerController.Instance.typeBull == 8)
            {
                PoolUtils.Spawn("EffHitBull8", c.gameObject.transform.position + Vector3.up / 3f, Quaternion.identity);
            }
            else if ((PlayerController.Instance.typeBull == 6) && ItemManager.indexSkinSpaceship7 == 2)
            {
                PoolUtils.Spawn("EffHitBull8", c.gameObject.transform.position + Vector3.up / 3f, Quaternion.identity);
            }
            else
                PoolUtils.Spawn("EffBossHit", c.gameObject.transform.position + Vector3.up / 3f, Quaternion.identity);
        }

        if (enemy18)
        {
            if (PlayerController.Instance.typeBull == 8)
            {
                PoolUtils.Spawn("EffHitBull8", c.gameObject.transform.position + Vector3.up / 3f, Quaternion.identity);
            }
            else if ((PlayerController.Instance.typeBull == 6) && ItemManager.indexSkinSpaceship7 == 2)
            {
                PoolUtils.Spawn("EffHitBull8", c.gameObject.transform.position + Vector3.up / 3f, Quaternion.identity);
            }
            else
                PoolUtils.Spawn("EffBossHit", c.gameObject.transform.position + Vector3.up / 3f, Quaternion.identity);
        }

        // The death check runs after the hit reaction, so a killing hit still starts the jump
        // before Des despawns the enemy.
        if (!checkTake)
        {
            TakeDmg();
        }

        CheckDie();

        // Bullets of type 31 and skill-10 bullets survive hits. All others are destroyed, except
        // an InvisibleBullet hitting a regular enemy, which keeps flying with reduced damage.
        if (boss)
        {
            if (bullet.GetTypeBullet() != 31 && !bullet.isSkill10)
                bullet.Destroy();
        }
        else
        {
            //Phi cơ con muỗi sẽ giảm 30% sát thương gây lên nó nếu bắn trúng
            if (bullet.InvisibleBullet)
            {
                bullet.DecreaseDamageAfterHitEnemy(30f);
            }
            else if (bullet.GetTypeBullet() != 31 && !bullet.isSkill10)
                bullet.Destroy();
            else
            if (boss && bullet.GetTypeBullet() != 31 && !bullet.isSkill10)
                bullet.Destroy();
        }
    }

    /// <summary>
    /// The same death sequence as in TakeDamageByLazer: score in endless, event or tournament
    /// modes, explosion, sound, drop, counters, then removal. It does nothing while hp is above
    /// zero.
    /// </summary>
    void CheckDie()
    {
        if (hp <= 0)
        {
            if (GameManager.Instance.endless || GameManager.Instance.isEvent || GameManager.Instance.isTournament)
            {
                if (UIGameplay.instance.scoreController != null)
                    UIGameplay.instance.scoreController.AddPoint(pointForDie);
            }

            if (!boss)
                PoolUtils.Spawn("Explosion", mTransform.position, Quaternion.identity);
            else
                spaceShip.Explosion();

            if (boss && GameObject.Find("BossKill") != null)
                SoundManager.Instance.PlaySoundFx(GAMESTATE.SOUND_ENEMY_DIE);
            else
                SoundManager.Instance.PlaySoundFx(GAMESTATE.SOUND_ENEMY_DIE);

            if (ItemManager.powerUp)
            {
                Drop(10);
                ItemManager.powerUp = false;
                AchivermentManager.coutBoosterUse++;
                AchivermentManager.Instance.UpdateData();
                DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 15);
            }
            else if (ItemManager.superPower)
            {
                Drop(11);
                ItemManager.superPower = false;
                AchivermentManager.coutBoosterUse++;
                AchivermentManager.Instance.UpdateData();
                DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 15);
            }
            else if (dropBonus)
            {
                Drop();
            }


            if (boss)
            {
                AchivermentManager.timesKillboss++;
                AchivermentManager.Instance.UpdateData();
                if (GameManager.Instance.endless)
                {
                    DailyQuestManager.UpdateData(1, TypeDailyQuest.ENDLESS, 11);
                }
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>().ShakeCamera();
                Destroy(mTransform.parent.gameObject);

                GameManager.Instance.DropCrystal();
            }
            else
            {
                Des();
            }
        }
    }

    /// <summary>
    /// Counts a kill for achievements and quests outside the tutorial, then either destroys or
    /// recycles the enemy. The recycle path cancels pending Invoke calls (fire loop, StartAnim),
    /// clears the shield and lowers SpawnEnemy.count.
    /// </summary>
    public void Des()
    {
        if (boss) return;

        if (!GameContext.Instance.isTutorial)
        {
            AchivermentManager.coutChickenKill++;
            AchivermentManager.Instance.UpdateData();
            DailyQuestManager.UpdateData(1, TypeDailyQuest.CAMPAIN, 4);
        }
        if (enemyOld)
        {
            Destroy(gameObject);
            return;
        }
        CancelInvoke();
        if (objShield.activeInHierarchy)
        {
            objShield.SetActive(false);
        }
        isShield = false;
        PoolUtils.Despawn(mTransform, true);
        SpawnEnemy.count--;
    }

    /// <summary>
    /// Regular enemies hop their first child in place once, for 0.2 seconds. EndTake clears
    /// checkTake when the hop ends, so hits during the hop add no tween. A type-8 bullet adds an
    /// extra effect half a unit up.
    /// </summary>
    private void TakeDmg()
    {
        checkTake = true;
        if (!boss)
        {
            mTransform.GetChild(0).DOLocalJump(mTransform.GetChild(0).localPosition,
                 mTransform.GetChild(0).localPosition.y + 0.1f, 1, 0.2f).OnComplete(EndTake);

            if (mPlayerController.typeBull == 8)
            {
                PoolUtils.Spawn("EffHitBull8", mTransform.position + Vector3.up / 2f, Quaternion.identity);
            }
        }
    }

    private void EndTake()
    {
        checkTake = false;
    }

    /// <summary>
    /// Spawns a pooled Bonus and sets its type directly, skipping all chance rolls.
    /// </summary>
    void Drop(int index)
    {
        var bonus = PoolUtils.Spawn<BonusController>("Bonus", mTransform.position, Quaternion.identity);
        bonus.SetType(index);
    }

    /// <summary>
    /// Boss campaigns never drop. A result of -1 from GetRandomType means nothing is eligible and
    /// also sets dropBonus false. A scripted ship drop takes priority. Otherwise Random.Range(0,
    /// 100) yields 0 to 99, so percentBonus 30 drops 30 percent of the time.
    /// </summary>
    private void Drop()
    {
        if (!GameManager.Instance.bossCampaign)
        {
            var typeBonus = BonusController.GetRandomType(mPlayerController.typeBull,
                mPlayerController.levelBull, mPlayerController.minDropBonusDuration);

            dropBonus = typeBonus != -1;

            if (dropBonus)
            {
                if (DropBonusTryShip())
                {
                    GameContext.Instance.lastSpawShipTime = Time.realtimeSinceStartup;
                    return;
                }
                //Chay vao neu thua drop ship100%
                if (Random.Range(0, 100) < percentBonus)
                {
                    // At 50 percent or more the rolled type is ignored: a coin flip picks
                    // superpower or type 10.
                    if (percentBonus >= 50)
                    {
                        int ramdomsuperPower = Random.Range(0, 100);
                        var bonus2 = PoolUtils.Spawn<BonusController>("Bonus", mTransform.position, Quaternion.identity);
                        if (ramdomsuperPower < 50)
                        {
                            bonus2.SuperPower();
                        }
                        else
                        {
                            bonus2.SetType(10);
                        }
                    }
                    else
                    {
                        GameContext.Instance.lastSpawShipTime = Time.realtimeSinceStartup;
                        var bonus = PoolUtils.Spawn<BonusController>("Bonus", mTransform.position, Quaternion.identity);
                        bonus.SetType(typeBonus);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scripted one-off drops keyed by level and wave. Level 34 wave 2 gives type 7. Wave 9 of
    /// levels 8, 12, 16, 20, 24 and 30 gives types 3 to 8 in that order. Level 31 wave 5 gives type
    /// 4. The shared ItemManager.checkDrop flag allows only one such drop until something clears
    /// it.
    /// </summary>
    private bool DropBonusTryShip()
    {
        if (GameManager.levelScene == 34 && !ItemManager.checkDrop && LevelManager.Instance.GetWave() == 2)
        {
            Drop(7);
            ItemManager.checkDrop = true;
            return true;
        }
        else if (LevelManager.Instance.GetWave() == 9 && !ItemManager.checkDrop)
        {
            if (GameManager.levelScene == 8)
            {
                Drop(3);
                ItemManager.checkDrop = true;
                return true;
            }
            else if (GameManager.levelScene == 12)
            {
                Drop(4);
                ItemManager.checkDrop = true;
                return true;
            }
            else if (GameManager.levelScene == 16)
            {
                Drop(5);
                ItemManager.checkDrop = true;
                return true;
            }
            else if (GameManager.levelScene == 20)
            {
                Drop(6);
                ItemManager.checkDrop = true;
                return true;
            }
            else if (GameManager.levelScene == 24)
            {
                Drop(7);
                ItemManager.checkDrop = true;
                return true;
            }
            else if (GameManager.levelScene == 30)
            {
                Drop(8);
                ItemManager.checkDrop = true;
                return true;
            }
        }
        else if (LevelManager.Instance.GetWave() == 5 && !ItemManager.checkDrop)
        {
            if (GameManager.levelScene == 31)
            {
                Drop(4);
                ItemManager.checkDrop = true;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Assigned only for bosses in Awake. CheckUpdateHP depends on it.
    /// </summary>
    Transform hpTransform;
    EnemySpecial enemySpecial;
    /// <summary>
    /// Its presence marks an enemy as boss-moving. The protect10 and destroyall handling branch on
    /// it, and Start counts it in SpawnEnemy.count.
    /// </summary>
    public BossMove bossMove;
}
