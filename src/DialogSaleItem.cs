/*
 * Sale offer popup that shows one pack from the pack array, optionally with a countdown to local
 * midnight, and runs a stored callback after closing. ShowRandom asks SalePackRecommender for a
 * pack and uses its enum value as the array index. ItemManager.isSaleInappShow is true from Start
 * until the popup is closed or destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using CrossAdPlugin;

public class DialogSaleItem : SingletonPopup<DialogSaleItem>
{
    public GameObject[] pack;
    public Button close;
    public System.Action closeAction;
    public Text txtCountdown;
    public GameObject objSale;
    bool startCD;
    string time;
    void Start()
    {
        ItemManager.isSaleInappShow = true;
        close.onClick.AddListener(() => { ClickClose(); });
        txtCountdown.text = string.Empty;
    }

    private void OnDestroy()
    {
        ItemManager.isSaleInappShow = false;
    }

    void Update()
    {
        if (startCD)
        {
            time = string.Empty;
            // Shows the time left until 23:59:59 local, with each part zero-padded. At 14:05:30
            // this gives 09:54:29.
            if (23 - DateTime.Now.Hour < 10)
            {
                time = "0" + (23 - DateTime.Now.Hour);
            }
            else
            {
                time = (23 - DateTime.Now.Hour) + string.Empty;
            }

            if (59 - DateTime.Now.Minute < 10)
            {
                time += ":" + "0" + (59 - DateTime.Now.Minute);
            }
            else
            {
                time += ":" + (59 - DateTime.Now.Minute);
            }

            if (59 - DateTime.Now.Second < 10)
            {
                time += ":" + "0" + (59 - DateTime.Now.Second);
            }
            else
            {
                time += ":" + (59 - DateTime.Now.Second);
            }

            txtCountdown.text = time;
        }
    }

    public void ClickClose()
    {
        ItemManager.isSaleInappShow = false;
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // At Level 8 or higher, closing first activates a card while ActiveCard is still 0.
        if (PlayerPrefs.GetInt("Level") >= 8 && PlayerPrefs.GetInt("ActiveCard", 0) == 0)
        {
            CardStart.Instance.ActiveCard();
        }

        // closeAction runs in the Hide callback, so only after hiding, and it stays stored until
        // replaced.
        Hide(() =>
        {
            if (closeAction != null)
            {
                closeAction();
            }
        });
    }

    public void Show(int item, bool sale = true, System.Action callback = null)
    {
        // A null callback keeps any earlier closeAction. item must be a valid index into pack, or
        // the array access throws.
        if (callback != null) closeAction = callback;

        pack[item].SetActive(true);

        if (sale)
        {
            startCD = true;
        }
        else
        {
            // Without a sale, the countdown stops updating and objSale is hidden.
            startCD = false;
            objSale.SetActive(false);
        }

        Show(true, false, false);
    }

    public void ShowRandom(System.Action callBack)
    {
        closeAction = callBack;
        Debug.Log(pack.Length);
        SalePackType recommendedPack = SalePackRecommender.Instance.GetRecommendSalePack();
        Show((int)recommendedPack);
    }

    /// <summary>
    /// Returns false when a pack index is tied to a saved flag equal to 1. For example, the
    /// GetSpaceShipPrefs(7) flag excludes packs 0, 2 and 9, and pack 15 is excluded by either the
    /// ship 8 or the ship 9 flag.
    /// </summary>
    private bool checkSale(int packIndex)
    {
        if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(7), 0) == 1)
        {
            if (packIndex == 0 || packIndex == 2 || packIndex == 9)
            {
                return false;
            }
        }

        if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(6), 0) == 1)
        {
            if (packIndex == 8 || packIndex == 5)
            {
                return false;
            }
        }

        if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(4), 0) == 1)
        {
            if (packIndex == 6)
            {
                return false;
            }
        }

        if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(5), 0) == 1)
        {
            if (packIndex == 7)
            {
                return false;
            }
        }

        if (PlayerPrefs.GetInt("x2Gold", 0) == 1)
        {
            if (packIndex == 10)
            {
                return false;
            }
        }

        if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(8), 0) == 1)
        {
            if (packIndex == 14 || packIndex == 15)
            {
                return false;
            }
        }

        if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(9), 0) == 1)
        {
            if (packIndex == 17 || packIndex == 15)
            {
                return false;
            }
        }

        return true;
    }
}
