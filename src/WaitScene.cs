using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Changes scene behind a loading screen: the screen shows first, then the scene loads.
/// </summary>
public class WaitScene : Singleton<WaitScene>
{
    public GameObject loading;

    public void LoadScene(string sceneName)
    {
        StartCoroutine(Load(sceneName));
    }

    // The screen stays up until the new scene has replaced this one.
    IEnumerator Load(string sceneName)
    {
        loading.SetActive(true);
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);
        while (!operation.isDone)
        {
            yield return null;
        }
        loading.SetActive(false);
    }
}
