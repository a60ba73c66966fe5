using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Home screen: opens the day's gift, shows the start pack or best sale button and the quest badge,
/// and holds the flags that keep the back key away while the wheel spins or a chest opens.
/// </summary>
public class HomeController : Singleton<HomeController>
{
    /// <summary>
    /// The day of the 28-day gift calendar last given, 1 to 28, and 0 before the first one.
    /// </summary>
    public static int dayReturn;

    public bool isSpinning;
    public bool isOpenChest;

    public Button btnFirsttime;
    /// <summary>
    /// Holds CountTimeBestSale, which hides it and brings btnFirsttime back when the sale ends.
    /// </summary>
    public Button btnBestSale;
    public GameObject avatar;
    public GameObject notiQuest;

    void Start()
    {
        ItemManager.isHome = true;
        btnFirsttime.onClick.AddListener(ClickFirsttime);
        btnBestSale.onClick.AddListener(ClickBestSale);
        CheckNotifiQuest();
        CheckStartpackSale();

        dayReturn = PlayerPrefs.GetInt("DayReturn", 0);
        // The first visit of a later day (or year) than the stored "Day" and "Year" moves the
        // calendar on by one and opens it to be claimed. After day 28 it starts again at day 1.
        if (DateTime.Now.Year > PlayerPrefs.GetInt("Year", 0)
            || (DateTime.Now.Year == PlayerPrefs.GetInt("Year", 0) && DateTime.Now.DayOfYear > PlayerPrefs.GetInt("Day", 0)))
        {
            PlayerPrefs.SetInt("Year", DateTime.Now.Year);
            PlayerPrefs.SetInt("Day", DateTime.Now.DayOfYear);
            dayReturn = dayReturn % 28 + 1;
            PlayerPrefs.SetInt("DayReturn", dayReturn);
            PlayerPrefs.SetInt("AllDayReturn", PlayerPrefs.GetInt("AllDayReturn", 0) + 1);
            SingletonPopup<UIDailyGiftNew>.Instance.Show(dayReturn, false);
        }
    }

    private void OnDestroy()
    {
        ItemManager.isHome = false;
    }

    /// <summary>
    /// The avatar draws over popups, so it is hidden while one is open.
    /// </summary>
    public void CheckShowAvatar(bool isShow)
    {
        avatar.SetActive(isShow);
    }

    public void CheckNotifiQuest()
    {
        notiQuest.SetActive(DailyQuestManager.GetNotifiCation());
    }

    /// <summary>
    /// The sale offered after the daily gift once the start packs are no longer recommended.
    /// </summary>
    public void ActiveSalePack()
    {
        SingletonPopup<DialogSaleItem>.Instance.ShowRandom(null);
    }

    /// <summary>
    /// Shows the best sale button during the day after the sale starts, and the start pack button
    /// otherwise.
    /// </summary>
    public void CheckStartpackSale()
    {
        TimeSpan countTime = DateTime.UtcNow - GAMESTATE.timeStartBestSale;
        if (countTime.TotalSeconds > 0 && countTime.TotalSeconds < 86400)
        {
            btnBestSale.gameObject.SetActive(true);
            btnFirsttime.gameObject.SetActive(false);
        }
        else
        {
            btnBestSale.gameObject.SetActive(false);
            btnFirsttime.gameObject.SetActive(true);
        }
    }

    void ClickFirsttime()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        CheckShowAvatar(false);
        SingletonPopup<StartPackController>.Instance.Show();
    }

    void ClickBestSale()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        CheckShowAvatar(false);
        SingletonPopup<UIBestSale>.Instance.Show(GAMESTATE.dataBestSale.type);
    }
}
