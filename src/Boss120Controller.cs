/*
 * Shrinks a boss to 0.8 scale at start. Once its hp falls to half of max or below, it switches the
 * animator to the speed state and, a second later, tweens the scale up to 0.9.
 */
using DG.Tweening;
using PathologicalGames;
using System.Collections;
using UnityEngine;

public class Boss120Controller : MonoBehaviour
{
    public Enemy enemy;
    public Transform bossTrans;
    public Animator animBoss;
    /// <summary>
    /// Latches after the first switch, so the coroutine and the animator flag fire once per boss.
    /// </summary>
    private bool isChangeState;
    private Vector3 scaleBoss;

    public Boss120Controller()
    {
    }

    private void Start()
    {
        this.scaleBoss.Set(0.8f, 0.8f, 1f);
        this.bossTrans.localScale = this.scaleBoss;
    }

    private void Update()
    {
        if ((this.enemy.hp <= (this.enemy.maxHp / 2f)) && !this.isChangeState)
        {
            base.StartCoroutine(this.WaitScale());
            this.animBoss.SetBool("IsSpeed", true);
            this.isChangeState = true;
        }
    }

    private IEnumerator WaitScale()
    {
        yield return new WaitForSeconds(1f);
        this.bossTrans.DOScale(0.9f, 0.3f);
    }
}
