/*
 * Controls the in-game bomb and invisibility booster buttons and their effects. BoomClick and
 * InviClick consume a booster flag in ItemManager, set ItemManager.isInvi for the length of the
 * effect and start coroutines that end it. ShowItem and HiddenItem place or hide the buttons, and
 * ShowItem only lays them out while time runs at a scale other than 1. The checkShow field links
 * these steps: when an effect's timed ending finds it set, time slows to 0.1.
 */
using UnityEngine;
using System.Collections;

public class ItemInGamePlay : Singleton<ItemInGamePlay>
{

    public GameObject objBoom;
    public GameObject objInvisiable;
    public GameObject objShied;
    bool checkClick = false;
    bool checkShow = false;
    // Use this for initialization
    void Start()
    {
        ShowItem();
    }

    public void BoomClick()
    {
        DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 15);
        ItemManager.activeBoom = false;
        AchivermentManager.coutBoosterUse++;
        AchivermentManager.Instance.UpdateData();
        ItemManager.isInvi = true;
        SoundManager.Instance.PlaySoundFx(GAMESTATE.SOUND_BOMB);
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>().ShakeCamera();



        // Thirty explosion effects spawn over the first 1.5 seconds at random points, with x from
        // -3.4 to 3.4 and y from -4 to 6.
        for (int i = 0; i < 30; i++)
        {
            StartCoroutine(CreateBoom(Random.Range(0f, 1.5f)));
        }

        // Every Enemy and Stone present at the click is hit once with 1000 damage, each after its
        // own random delay of up to one second.
        Enemy[] es = FindObjectsOfType<Enemy>();
        for (int i = 0; i < es.Length; i++)
        {
            StartCoroutine(DestroyEnemy(Random.Range(0f, 1f), es[i]));
        }

        Stone[] stones = FindObjectsOfType<Stone>();
        for (int i = 0; i < stones.Length; i++)
        {
            StartCoroutine(DestroyStone(Random.Range(0f, 1f), stones[i]));
        }

        // The buttons are hidden during the blast and checkShow is set again straight after, so
        // EndBoom will slow time when it finishes.
        HiddenItem();
        checkShow = true;

        StartCoroutine(EndBoom());
    }

    IEnumerator DestroyEnemy(float delayTime, Enemy ene)
    {
        yield return new WaitForSeconds(delayTime);
        // Base boss damage percentage of 5, raised by one plus the saved card count; with 3 cards
        // it becomes 5 + 4 = 9.
        float bossDamagePercent = 5f;

        int cardOwned = PlayerPrefs.GetInt("CardSheildTime", 0);
        if (cardOwned != 0)
        {
            float percentDowDamageBossNew = 1 + cardOwned;
            bossDamagePercent += percentDowDamageBossNew;
        }

        ene.TakeDamageByLazer(1000, bossDamagePercent);
    }

    IEnumerator DestroyStone(float delayTime, Stone ene)
    {
        yield return new WaitForSeconds(delayTime);
        ene.TakeDamageByLaser(1000);
    }

    IEnumerator CreateBoom(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        PoolUtils.Spawn("Explosion", new Vector3(Random.Range(-3.4f, 3.4f), Random.Range(-4f, 6f), 0f), Quaternion.identity);
    }

    IEnumerator EndBoom()
    {
        // WaitForSeconds runs on scaled time, so this wait stretches whenever timeScale is below
        // 1.
        yield return new WaitForSeconds(2);
        if (checkShow == true)
        {
            Time.timeScale = 0.1f;
        }
        // isInvi must be cleared before ShowItem, because ShowItem returns at once while it is
        // true.
        ItemManager.isInvi = false;
        ShowItem();
    }

    public void InviClick()
    {
        DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 15);

        ItemManager.activeInvi = false;
        AchivermentManager.coutBoosterUse++;
        AchivermentManager.Instance.UpdateData();
        objShied.SetActive(true);
        ItemManager.isInvi = true;
        StartCoroutine(StartInvi());
    }

    public void ShowItem()
    {
        checkShow = true;
        if (ItemManager.isInvi == true)
        {
            return;
        }

        // The buttons are laid out only while time is not at normal speed, such as at the 0.1
        // scale set when an effect ends.
        if (Time.timeScale == 1)
        {
            return;
        }
        int numberItemActive = 0;
        if (ItemManager.activeBoom)
        {
            objBoom.SetActive(true);
            numberItemActive++;
        }
        if (ItemManager.activeInvi)
        {
            objInvisiable.SetActive(true);
            numberItemActive++;
        }

        // One button sits centered at (0, 150). Two buttons sit at x -150 and 150, and when the
        // parent is near a screen edge (x beyond ±2.1), the button on that side moves to the
        // center.
        if (numberItemActive == 0)
            return;
        else if (numberItemActive == 1)
        {
            objBoom.transform.localPosition = new Vector3(0, 150, 0);
            objInvisiable.transform.localPosition = new Vector3(0, 150, 0);
        }
        else
        {
            objBoom.transform.localPosition = new Vector3(-150, 150, 0);
            objInvisiable.transform.localPosition = new Vector3(150, 150, 0);
            if (transform.parent.position.x <= -2.1f)
            {
                objBoom.transform.localPosition = new Vector3(0, 150, 0);
            }
            if (transform.parent.position.x >= 2.1f)
            {
                objInvisiable.transform.localPosition = new Vector3(0, 150, 0);
            }
        }
    }

    public void HiddenItem()
    {
        checkShow = false;
        objBoom.SetActive(false);
        objInvisiable.SetActive(false);
    }

    IEnumerator StartInvi()
    {
        // The shield lasts 10 seconds plus 2 per saved card, so 3 cards give 16; a DownTimeShield
        // child, if present, receives the longer time only when at least one card is owned.
        float invisibleTime = 10;

        int cardOwned = PlayerPrefs.GetInt("CardSheildTime", 0);
        if (cardOwned != 0)
        {
            invisibleTime = invisibleTime + (cardOwned * 2);
            DownTimeShield downTimeShield = this.gameObject.GetComponentInChildren<DownTimeShield>();
            if (downTimeShield != null)
            {
                downTimeShield.timeShield = invisibleTime;
            }
        }

        yield return new WaitForSeconds(invisibleTime);
        ItemManager.isInvi = false;
        objShied.SetActive(false);

        if (checkShow == true)
        {
            Time.timeScale = 0.1f;
        }

    }
}
