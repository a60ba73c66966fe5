/*
 * Runs a ship's ball skill on a repeating cycle. Enabling starts WaitReActiveSkill, which resets
 * all five balls, waits timeSkill and restarts the skill. WaitAttackSkill then fires from the
 * first active ball after each timeSkill wait and hides that ball, but only once ChangeLife has
 * set isRelife. When countBall reaches zero, the cycle resets and starts again. ChangeLife also
 * shortens timeSkill to 4.5 seconds, reskins the balls and plays the relife effect and sounds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Ship10Controller : MonoBehaviour
{
    public GameObject skillShip10;
    public GameObject[] ballShip10;
    public Animator animShip10;
    public GameObject fxRelife;
    public Sprite sprBallSkin2;
    public Transform posStartLeft;
    public Transform posEndLeft;
    public Transform posStartRight;
    public Transform posEndRight;
    public bool isRelife;
    private WaitForSeconds timeSkill;
    private Transform mTransform;
    private WaitForSeconds timeFxBullet;
    /// <summary>
    /// Both tables are indexed by PlayerController.Instance.levelBull, so that level has to stay
    /// within 0 to 13.
    /// </summary>
    private float[] dmgSkill = new float[] { 10f, 15f, 20f, 25f, 30f, 35f, 40f, 45f, 50f, 55f, 60f, 65f, 70f, 80f };
    public float[] dmgBall = new float[] { 10f, 15f, 20f, 25f, 30f, 35f, 40f, 45f, 50f, 55f, 60f, 65f, 70f, 75f };
    public bool isAllowAttack = true;
    /// <summary>
    /// Balls still active. DisableSkill resets it to 5, each skill shot lowers it by one, and at
    /// zero the cycle restarts.
    /// </summary>
    public int countBall = 5;

    public Ship10Controller()
    {
    }

    private void Awake()
    {
        this.mTransform = base.gameObject.transform;
        this.timeSkill = new WaitForSeconds(5f);
        this.timeFxBullet = new WaitForSeconds(0.2f);
    }

    private void OnDisable()
    {
        // Stopping every coroutine here means OnEnable always begins a fresh cycle from
        // WaitReActiveSkill.
        base.StopAllCoroutines();
    }

    private void OnEnable()
    {
        base.StartCoroutine(this.WaitReActiveSkill());
    }

    public void CheckBallState()
    {
        if (this.countBall <= 0)
        {
            this.skillShip10.SetActive(false);
        }
    }

    public void ChangeLife()
    {
        // Stops the running cycle, so only the cycle started by ReStartSkill below stays active,
        // using the shorter timer.
        base.StopAllCoroutines();
        this.timeSkill = new WaitForSeconds(4.5f);
        if (!this.isRelife)
        {
            this.isRelife = true;
        }
        // The loop bound of 5 requires ballShip10 to hold at least five entries.
        for (int i = 0; i < 5; i++)
        {
            this.ballShip10[i].GetComponent<Image>().sprite = this.sprBallSkin2;
        }
        base.StartCoroutine(this.ShowFxRelife());
        this.animShip10.enabled = true;
        this.ReStartSkill();
    }

    public void DisableSkill()
    {
        this.skillShip10.SetActive(false);
        for (int i = 0; i < 5; i++)
        {
            this.ballShip10[i].SetActive(true);
        }
        this.countBall = 5;
    }

    private void FireSkill(Vector3 posFire, float dmg)
    {
        int powerLevel = PlayerPrefs.GetInt("PowerUpShip10", 0);
        BulletController controller = PoolUtils.Spawn<BulletController>("BullPlayer", posFire, Quaternion.Euler(Vector3.zero), (string)null);
        float damage = dmg;
        // Each PowerUpShip10 level adds 9% of the base damage. Example: level 3 with 20 damage
        // gives 20 + 27 * 20 / 100 = 25.4.
        damage += (powerLevel * 9f) * dmg / 100f;
        controller.setBull(56, 14, damage, 17f, null, 56, 0, 0f, 0f, 0f);
    }

    private IEnumerator PlaySoundRelife()
    {
        Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_BOMB);
        yield return new WaitForSeconds(0.35f);
        Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_TRANSFORM10);
    }

    public void ReStartSkill()
    {
        this.skillShip10.SetActive(true);
        base.StartCoroutine(this.WaitAttackSkill());
    }

    public void StopSkill()
    {
        base.StopAllCoroutines();
    }

    private IEnumerator ShowFxRelife()
    {
        // Attacks are blocked for the first 1.5 seconds of the effect; the effect then stays
        // visible for one more timeSkill wait.
        isAllowAttack = false;
        fxRelife.SetActive(true);

        StartCoroutine(PlaySoundRelife());

        yield return new WaitForSeconds(1.5f);

        isAllowAttack = true;

        yield return timeSkill;

        fxRelife.SetActive(false);
    }

    private IEnumerator WaitAttackSkill()
    {
        yield return timeSkill;

        if (isRelife)
        {
            foreach (var item in ballShip10)
            {
                if (item.activeInHierarchy)
                {
                    FireSkill(item.transform.position, dmgSkill[PlayerController.Instance.levelBull]);
                    item.SetActive(false);
                    countBall--;
                    // Only one ball fires per wait, so a full set of five takes five timeSkill
                    // intervals.
                    break;
                }
            }
        }

        if (countBall > 0)
        {
            StartCoroutine(this.WaitAttackSkill());
        }
        else
        {
            // With no balls left, WaitReActiveSkill restores all five and waits once more before
            // firing resumes.
            base.StartCoroutine(this.WaitReActiveSkill());
        }
    }

    private IEnumerator WaitReActiveSkill()
    {
        this.DisableSkill();
        yield return this.timeSkill;
        this.ReStartSkill();
    }
}
