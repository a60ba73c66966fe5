/*
 * Plays a sound every 5 seconds while the boss world is active, and sets the game state to Win
 * when this object is destroyed in a boss stage.
 */
using DG.Tweening;
using UnityEngine;

public class BossCampain : MonoBehaviour
{
    private WaitForSeconds waitSound;

    private void Awake()
    {
        waitSound = new WaitForSeconds(5);
    }

    System.Collections.IEnumerator Start()
    {

        yield return waitSound;
        if (GameManager.Instance.isBossWorld)
        {
            Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_TRANSFORM10);
            // Starts Start again as a new coroutine, so the sound repeats until isBossWorld
            // becomes false.
            StartCoroutine(Start());
        }
    }

    public void OnDestroy()
    {
        if (GameManager.Instance.bossCampaign || GameManager.Instance.isBossWorld)
        {
            GameManager.state = GameManager.State.Win;
        }
    }
}
