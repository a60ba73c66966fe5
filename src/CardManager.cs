/*
 * Drives the card screen, which has one detail panel and one highlight per card slot, plus a
 * colour changer per card that reflects the card's saved level. UpdateColor maps changeList slots
 * 0 to 6 to fixed PlayerPrefs keys and is called again after each purchase.
 */
using UnityEngine;

public class CardManager : Singleton<CardManager>
{
    public GameObject[] listCard;
    public ImageChange[] changeList;
    public GameObject[] listSelect;
    // Use this for initialization
    void Start()
    {
        Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_MENU1);
        // CardTimeSuper starts at level 1 rather than 0, matching the default that UpdateColor
        // reads.
        if(PlayerPrefs.GetInt("CardTimeSuper", 0)==0)
            PlayerPrefs.SetInt("CardTimeSuper", 1);
        UpdateColor();
    }

    public void UpdateColor()
    {
        changeList[0].ChangeAll(PlayerPrefs.GetInt("CardSheildTime", 0));
        changeList[1].ChangeAll(PlayerPrefs.GetInt("CardTimeSuper", 1));
        changeList[2].ChangeAll(PlayerPrefs.GetInt("CardDamage", 0));
        changeList[3].ChangeAll(PlayerPrefs.GetInt("CardPower", 0));
        changeList[4].ChangeAll(PlayerPrefs.GetInt("CardSnowBullet", 0));
        changeList[5].ChangeAll(PlayerPrefs.GetInt("CardSnowEnemy", 0));
        changeList[6].ChangeAll(PlayerPrefs.GetInt("CardBombDamage", 0));
    }

    public void OnLickCard(int index)
    {
        // Slots above 6 have no card and only show a notice.
        if(index > 6)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_coming_soon));
            return;
        }
        // Hides every panel and highlight first, so only the chosen pair stays visible.
        DeactiveAll();
        listCard[index].SetActive(true);
        listSelect[index].SetActive(true);
    }

    void DeactiveAll()
    {
        foreach (var item in listCard)
        {
            item.SetActive(false);
        }
        foreach (var item in listSelect)
        {
            item.SetActive(false);
        }
    }
}
