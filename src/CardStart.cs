/*
 * Shows the card entry once it is unlocked. Reaching Level 8 sets the persistent ActiveCard flag,
 * and from then on the entry appears on every start.
 */
using UnityEngine;

public class CardStart : Singleton<CardStart>
{
    public GameObject objCard;

    // Use this for initialization
    void Start()
    {
        if(PlayerPrefs.GetInt("Level")>=8 && PlayerPrefs.GetInt("ActiveCard", 0) == 0)
        {
            ActiveCard();
        }
        if (PlayerPrefs.GetInt("ActiveCard", 0) == 1)
        {
            objCard.SetActive(true);
        }
    }

    public void ActiveCard()
    {
        PlayerPrefs.SetInt("ActiveCard", 1);
        objCard.SetActive(true);
    }
}
