/*
 * Popup for a timed best-sale offer that lasts one day from GAMESTATE.timeStartBestSale. Show
 * activates one pack and fixes the end time. Update refreshes an HH:MM:SS countdown each frame,
 * and closes the popup once the day has passed or if the start lies in the future.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIBestSale : SingletonPopup<UIBestSale>
{
    public GameObject[] listPack;
    public Button btnClose;

    public Text txtTimeSale;
    DateTime startTime;
    TimeSpan countTime, countTimeNew;
    int sec, min, hour;
    #region MonoBehaviour Callbacks

    private void Start()
    {
        ItemManager.isBestSaleShow = true;
        btnClose.onClick.AddListener(() => ClickClose());
    }
    void Update()
    {
        countTime = DateTime.UtcNow - GAMESTATE.timeStartBestSale;
        // 86400 seconds is one day; 30 minutes after the start the label reads 23:30:00.
        if (countTime.TotalSeconds > 0 && countTime.TotalSeconds < 86400)
        {
            countTimeNew = startTime - DateTime.UtcNow;
            txtTimeSale.text = string.Format("{0:D2}:{1:D2}:{2:D2}", countTimeNew.Hours, countTimeNew.Minutes, countTimeNew.Seconds);
        }
        else
        {
            ClickClose();
        }
    }

    private void OnDestroy()
    {
        ItemManager.isBestSaleShow = false;
    }
    #endregion

    private void ClickClose()
    {
        ItemManager.isBestSaleShow = false;
     
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        this.Hide();
    }

    public void Show(int pack)
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILY_START);
        startTime = GAMESTATE.timeStartBestSale.AddDays(1);

        // pack is 1-based: pack 1 activates listPack[0].
        listPack[pack - 1].SetActive(true);

        ItemManager.isBestSaleShowed = true;
        this.Show(true, false, false);
    }
}
