/*
 * Shows the time left in a one-day sale window that begins at GAMESTATE.timeStartBestSale. Outside
 * that window it re-shows the HomeController first-time button and hides itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CountTimeBestSale : MonoBehaviour
{
    private DateTime startTime;
    private TimeSpan countTime, countTimeNew;
    public Text txtTimeBestSale;

    void Start()
    {
        startTime = GAMESTATE.timeStartBestSale.AddDays(1);
    }

    void Update()
    {
        countTime = DateTime.UtcNow - GAMESTATE.timeStartBestSale;
        // 86400 seconds is one day. For example, 3 hours after the start the text reads 21:00:00.
        if (countTime.TotalSeconds > 0 && countTime.TotalSeconds < 86400)
        {
            countTimeNew = startTime - DateTime.UtcNow;
            txtTimeBestSale.text = String.Format("{0:D2}:{1:D2}:{2:D2}", countTimeNew.Hours, countTimeNew.Minutes, countTimeNew.Seconds);
        }
        else
        {
            Singleton<HomeController>.Instance.btnFirsttime.gameObject.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
