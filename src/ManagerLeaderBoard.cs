/*
 * Shows a global leaderboard and a country leaderboard. Tab buttons swap the panels and tab
 * sprites, reset the scroll view and activate rows. On start it sorts GAMESTATE.fr in place,
 * activates the global rows and records each scroll content position as that tab's reset point.
 * Rows are only activated, one per available entry, up to 40 per list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ManagerLeaderBoard : MonoBehaviour
{
    public Image global, Fre;
    public Sprite sprSelect, sprUnselect;
    public GameObject GLOBLA, FRE;
    public ScrollRect srcfr, srcall;
    public Vector2 start_ponit_fr, start_ponit_all;
    public Text Country;
    public NewLeaerBoard us = new NewLeaerBoard();
    public List<NewLeaerBoard> ListGloabal = new List<NewLeaerBoard>();
    public List<NewLeaerBoard> ListFre = new List<NewLeaerBoard>();

    void Start()
    {
        SoundManager.Instance.PlayMusic(GAMESTATE.MUSIC_GAMEPLAY1, true);

        Country.text = FlagManager.Instance.GetMyContryName();

        arrrange();
        Loadall();

        // The player's own row is shown only when GAMESTATE.Us.k is not empty.
        if (GAMESTATE.Us.k != string.Empty)
        {
            us.gameObject.SetActive(true);
        }

        // Recorded once at start. Each tab button restores its panel to this position before
        // activating rows.
        start_ponit_fr = srcfr.content.anchoredPosition;
        start_ponit_all = srcall.content.anchoredPosition;

    }

    public void ButtonGloabal()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        GLOBLA.SetActive(true);
        FRE.SetActive(false);
        Fre.sprite = sprUnselect;
        global.sprite = sprSelect;
        srcall.content.anchoredPosition = start_ponit_all;

        Loadall();
    }

    public void ButtonFre()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        GLOBLA.SetActive(false);
        FRE.SetActive(true);
        Fre.sprite = sprSelect;
        global.sprite = sprUnselect;

        srcfr.content.anchoredPosition = start_ponit_fr;
        LoadFRE();
    }


    private void Loadall()
    {
        int length = GAMESTATE.USall.Count;
        // ListGloabal needs 40 slots if USall reaches that many; rows past the data count are left
        // untouched.
        for (int i = 0; i < 40; i++)
        {

            if (i < length)
            {
                ListGloabal[i].gameObject.SetActive(true);
            }
        }
    }

    private void LoadFRE()
    {
        int length = GAMESTATE.UScontry.Count;
        Debug.Log("a:" + length);
        for (int i = 0; i < 40; i++)
        {

            if (i < length)
            {
                ListFre[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Swap-sorts GAMESTATE.fr in descending order by level * 1000 + highWaveEndless. Level 3 with
    /// wave 20 scores 3020 and ranks above level 2 with wave 999 at 2999. Level only stays dominant
    /// while waves stay below 1000.
    /// </summary>
    public void arrrange()
    {
        int length = GAMESTATE.fr.Count;

        if (length >= 2)
        {
            for (int i = 0; i < length - 1; i++)
            {
                for (int j = i + 1; j < length; j++)
                {
                    int wave1 = GAMESTATE.fr[i].level * 1000 + GAMESTATE.fr[i].highWaveEndless;

                    int wave2 = GAMESTATE.fr[j].level * 1000 + GAMESTATE.fr[j].highWaveEndless;

                    if (wave1 < wave2)
                    {
                        Friends tg = GAMESTATE.fr[i];
                        GAMESTATE.fr[i] = GAMESTATE.fr[j];
                        GAMESTATE.fr[j] = tg;

                    }
                }
            }
        }


    }

}
