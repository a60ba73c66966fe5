/*
 * Start-pack popup that hides one entry of listPack on Start, using the PlayerPrefs flags
 * "StartPack2" to "StartPack6" to tell which packs were bought; pack number i maps to listPack[i -
 * 2].
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartPackController : SingletonPopup<StartPackController>
{
    public List<UIElementStartpack> listPack;
    public Button btnClose;
    private List<int> listPackBuyed;
    private bool isEnough;
    int random;

    void Start()
    {
        btnClose.onClick.AddListener(Hide);
        listPackBuyed = new List<int>();
        for (int i = 2; i <= 6; i++)
        {
            if (PlayerPrefs.GetInt("StartPack" + i, 0) == 1)
            {
                listPackBuyed.Add(i);
            }
        }
        // With none or all five bought, one of the first five entries is hidden at random.
        if (listPackBuyed.Count == 0 || listPackBuyed.Count == 5)
        {
            random = Random.Range(0, 5);
            listPack[random].gameObject.SetActive(false);
        }
        else if (listPackBuyed.Count >= 1 && listPackBuyed.Count <= 4)
        {
            // With one to four bought, pack numbers 2 to 6 are drawn until one matches a bought
            // pack, so the hidden entry is always a bought one; the loop ends because at least one
            // bought pack exists.
            while (!isEnough)
            {
               random = Random.Range(2, 7);
                for (int i = 0; i < listPackBuyed.Count; i++)
                {
                    if (random == listPackBuyed[i])
                    {
                        listPack[random - 2].gameObject.SetActive(false);
                        isEnough = true;
                    }
                }
            }
        }
    }

    public void Show()
    {
        Show(true);
    }

    public void Hide()
    {
        // Plays the click sound before handing over to the base Hide.
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        base.Hide();
    }
}
