/*
 * Loading screen that starts an asynchronous load of one gameplay scene. The scene is chosen by
 * the first flag set, in the order endless, boss, multi, fourPlayer, tournament, isEvent, with
 * "Level" as the fallback. It also sets GAMESTATE.isPvP for that mode. Each frame, Update copies
 * the load progress into the Image's fill amount.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingController : MonoBehaviour
{
    private AsyncOperation checkLoad;
    Image imageUi;
    public bool endless, boss, multi, fourPlayer, tournament, isEvent;
    // Use this for initialization
    void Start()
    {
        imageUi = GetComponent<Image>();
        if (endless)
        {
            checkLoad = SceneManager.LoadSceneAsync("EndLess");
            GAMESTATE.isPvP = false;
        }
        else if (boss)
        {
            checkLoad = SceneManager.LoadSceneAsync("BossCampaign");
            GAMESTATE.isPvP = false;
        }
        else if (multi)
        {
            checkLoad = SceneManager.LoadSceneAsync("MultiPlayerGame");
            // Only the two-player route also sets ItemManager.isLoadingMulti.
            ItemManager.isLoadingMulti = true;
            GAMESTATE.isPvP = true;
        }
        else if (fourPlayer)
        {
            checkLoad = SceneManager.LoadSceneAsync("4PlayerGame");
            GAMESTATE.isPvP = true;
        }
        else if (tournament)
        {
            checkLoad = SceneManager.LoadSceneAsync("GameTournament");
            GAMESTATE.isPvP = false;
        }
        else if (isEvent)
        {
            checkLoad = SceneManager.LoadSceneAsync("LevelEvent");
            GAMESTATE.isPvP = false;
        }
        else
        {
            checkLoad = SceneManager.LoadSceneAsync("Level");
            GAMESTATE.isPvP = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Progress stays below 1 while loading, so the fill is set to 1 once the load is done.
        if (checkLoad.isDone == false)
        {
            imageUi.fillAmount = checkLoad.progress;
        }
        else
        {
            imageUi.fillAmount = 1;
        }
    }
}
