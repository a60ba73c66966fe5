/*
 * Wires the message, gift and subscription buttons to their click handlers, then waits two seconds
 * in a coroutine before deciding which optional button to reveal. Each handler plays the UI click
 * sound first. The gift button loads the Gift scene, the message button shows GAMESTATE.Mes
 * content in a dialog, and the subscription button opens the subscription panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Giftcontrol : Singleton<Giftcontrol>
{
    public Button btnMessage, btnGift, btnSubscription;
    public List<Sprite> listSubs = new List<Sprite>();
    private void Start()
    {
        btnMessage.onClick.AddListener(() =>
        {
            ClickMessage();
        });

        btnGift.onClick.AddListener(() =>
        {
            ClickGift();
        });
        btnSubscription.onClick.AddListener(() =>
        {
            ClickSubs();
        });
        StartCoroutine(Init());
    }

    IEnumerator Init()
    {
		// The wait happens once per Start, and the Level pref and message or subscription state
		// are only read after it.
		yield return new WaitForSeconds(2f);
        // Requires a saved Level above 3. A message flag of 1 takes the first branch, so the
        // subscription button never appears alongside the message button.
        if (PlayerPrefs.GetInt("Level") > 3)
        {
            if (GAMESTATE.IsMessage == 1)
            {
                btnMessage.gameObject.SetActive(true);
            }
            else
            if (SubscriptionManager.showSubscription != ShowSubscription.NONE)
            {
                // The enum value minus one picks the sprite, so a value of 2 selects listSubs[1].
                // listSubs needs an entry for every non-NONE value that reaches this line.
                btnSubscription.image.sprite = listSubs[((int)SubscriptionManager.showSubscription - 1)];
                btnSubscription.image.SetNativeSize();
                btnSubscription.gameObject.SetActive(true);
            }
        }
    }

    public void ClickGift()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        WaitScene.Instance.LoadScene("Gift");
    }

    public void ClickMessage()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        UIDialogMessage.Instance.Show(GAMESTATE.Mes.Content);
    }

    public void ClickSubs()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        UiSubscription.Instance.Show();
    }
}
