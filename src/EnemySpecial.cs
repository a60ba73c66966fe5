/*
 * Adds two optional behaviours to an enemy. With isShield set, a coroutine turns the shield object
 * on and off every timeDelayShield seconds and restarts itself each cycle. With isDestroyAtt set,
 * Update runs a two-step timer. After timeDelayStartMove it moves to posYStart over one second.
 * After timeStartMove more it enables the bomb animation, moves toward a random end height and
 * starts a coroutine. That coroutine hides the body, spawns a hit effect, activates the attack gun
 * and kills the enemy.
 */
using DG.Tweening;
using PathologicalGames;
using System;
using System.Collections;
using UnityEngine;

public class EnemySpecial : MonoBehaviour
{
    public Enemy enemy;
    public GameObject body;
    [Header("ENEMY SHIELD")]
    public bool isShield;
    public float timeDelayShield;
    [Header("ENEMY DESTROY")]
    public Animator animBomb;
    public float posYStart;
    /// <summary>
    /// Picked once in Start between -2.5 and 1.5; the bomb move reaches it over timeDelayDestroy
    /// seconds, the same delay WaitDestroy waits.
    /// </summary>
    private float posYEnd;
    public bool isDestroyAtt;
    public float timeDelayDestroy;
    public float timeDelayStartMove;
    public float timeStartMove;
    [Header("OBJECT")]
    public GameObject objShield;
    public GameObject gunAttack;
    private WaitForSeconds waitDelayShield;
    private WaitForSeconds waitDelayDestroy;
    private WaitForSeconds waitHide;
    private Transform mTrans;
    private float time;
    /// <summary>
    /// 0 waits for the first move, 1 waits to start the bomb, 2 is finished, so each Update branch
    /// runs only once.
    /// </summary>
    private int moveStep;

    public EnemySpecial()
    {
    }

    private void Start()
    {
        if (this.animBomb != null)
        {
            // Kept off until the bomb step in Update turns it on.
            this.animBomb.enabled = false;
        }
        this.mTrans = base.gameObject.transform;
        this.waitDelayShield = new WaitForSeconds(this.timeDelayShield);
        this.waitDelayDestroy = new WaitForSeconds(this.timeDelayDestroy);
        this.waitHide = new WaitForSeconds(0.1f);
        if (this.isShield)
        {
            base.StartCoroutine(this.WaitDelayShield());
        }
        this.posYEnd = UnityEngine.Random.Range((float) -2.5f, (float) 1.5f);
    }

    private void Update()
    {
        if (this.isDestroyAtt)
        {
            this.time += Time.deltaTime;
            if ((this.time >= this.timeDelayStartMove) && (this.moveStep == 0))
            {
                this.mTrans.DOMoveY(this.posYStart, 1f, false);
                // The timer restarts here, so timeStartMove is counted from the start of the first
                // move rather than from spawn.
                this.time = 0f;
                this.moveStep++;
            }
            if ((this.time >= this.timeStartMove) && (this.moveStep == 1))
            {
                this.animBomb.enabled = true;
                this.mTrans.DOMoveY(this.posYEnd, this.timeDelayDestroy, false);
                base.StartCoroutine(this.WaitDestroy());
                this.moveStep++;
            }
        }
    }

    private IEnumerator WaitDelayShield()
    {
        yield return this.waitDelayShield;
        this.objShield.SetActive(true);
        yield return this.waitDelayShield;
        this.objShield.SetActive(false);
        // Starting itself again keeps the on/off cycle going for as long as the component can run
        // coroutines.
        base.StartCoroutine(this.WaitDelayShield());
    }

    private IEnumerator WaitDestroy()
    {
        yield return this.waitDelayDestroy;
        this.body.SetActive(false);
        PoolUtils.Spawn("EffHitBull8", this.mTrans.position, Quaternion.identity);
        this.gunAttack.SetActive(true);
        // waitHide gives the spawned effect and the gun 0.1 seconds before hp is forced to 0 and
        // Des is called.
        yield return this.waitHide;
        this.enemy.hp = 0f;
        this.enemy.Des();
    }
}
