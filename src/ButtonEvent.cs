/*
 * Runs a pulsing event icon that is clicked through its collider. Start tweens the scale and runs
 * a one-time boss value update guarded by a PlayerPrefs flag. Update redraws the sprite and
 * countdown text every frame from TimeEvent.status and TimeEvent.seconds. A mouse release checks
 * Facebook login, campaign level and GAMESTATE.GetEvent before it loads the Event scene through
 * WaitScene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class ButtonEvent : MonoBehaviour
{
    public GameObject loginface;
    public Sprite Eventstart;
    public Sprite BeforeEvent;
    public Sprite AfterEvent;
    public Text txtDay;
    public Text txtMinute;
    public Image imgEvent;
    public int Totalsecond;
    public int minutes;
    public int housr;
    public int day;


    // Use this for initialization
    void Start()
    {
        // Yoyo loops take the scale to 0.8 and back at 0.7 s per pass, so 10000 loops keep it
        // pulsing for about 7000 s, just under two hours.
        transform.DOScale(0.8f, 0.7f).SetLoops(10000, LoopType.Yoyo);

        Updateboss_V2();
    }


    /// <summary>
    /// Update new value boss
    /// </summary>
    public void Updateboss_V2()
    {
        // The flag reads 0 only until the first run on this device, so UpdateValueBoss runs once.
        // EventController uses the same key, so whichever of the two starts first uses up the
        // flag.
        if (PlayerPrefs.GetInt("checkupdate_v2", 0) == 0)
        {
            ItemManager.Instance.UpdateValueBoss();
            PlayerPrefs.SetInt("checkupdate_v2", 1);
        }
    }


    // Update is called once per frame
    void Update()
    {
        // Status 0 clears the sprite and both texts. Status 1, 2 and 3 pick the before, running
        // and after sprite. Any other non-zero value keeps the last sprite but still refreshes the
        // countdown.
        if (TimeEvent.status == 0)
        {
            imgEvent.sprite = null;
            txtDay.text = null;
            txtMinute.text = null;

        }
        else
        {
            if (TimeEvent.status == 1)
            {
                imgEvent.sprite = BeforeEvent;
            }

            else if (TimeEvent.status == 2)
            {
                imgEvent.sprite = Eventstart;

            }
            else if (TimeEvent.status == 3)
            {
                imgEvent.sprite = AfterEvent;
            }
            Totalsecond = TimeEvent.seconds;
            // Whole days, hours and minutes are taken in turn and leftover seconds are dropped:
            // 93784 gives day 1 (86400), 7384 left gives housr 2, 184 left gives minutes 3, shown
            // as "1 days" and "02:03".
            day = Totalsecond / (60 * 60 * 24);
            housr = (Totalsecond - (day * 60 * 60 * 24)) / (60 * 60);
            minutes = (Totalsecond - (day * 60 * 60 * 24) - (housr * 60 * 60)) / 60;
            if (day > 0)
            {
                txtDay.text = string.Format("{0} days", day.ToString());

            }
            else
            {
                txtDay.text = null;
            }



            // The four branches pad hours and minutes to two digits each, so housr 12 and minutes
            // 5 give "12:05".
            if (housr >= 10)
            {

                if (minutes >= 10)
                {
                    txtMinute.text = string.Format("{0}:{1}", housr.ToString(), minutes.ToString());

                }
                else if (minutes < 10)
                {
                    txtMinute.text = string.Format("{0}:0{1}", housr.ToString(), minutes.ToString());
                }



            }
            else if (housr < 10)
            {
                if (minutes >= 10)
                {
                    txtMinute.text = string.Format("0{0}:{1}", housr.ToString(), minutes.ToString());

                }
                else if (minutes < 10)
                {
                    txtMinute.text = string.Format("0{0}:0{1}", housr.ToString(), minutes.ToString());


                }


            }



        }


    }

    /// <summary>
    /// Unity calls this when the mouse is released over the same collider it was pressed on.
    /// </summary>
    void OnMouseUpAsButton()
    {

        if (GameObject.Find("SoundClick") != null)
        {
            GameObject.Find("SoundClick").GetComponent<SoundFollow>().PlaySound();
        }


        if (FB.IsLoggedIn)
        {
            // Level defaults to 1, and at least 4 is needed to go on; the message is filled in
            // with 3.
            if (PlayerPrefs.GetInt("Level", 1) < 4)
            {
                DialogConfirm.Instance.Show(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_pass_x_lv_campaign_first, 3, null), null, null);
                return;
            }

            if (!GAMESTATE.GetEvent)
            {

                int getcheckEvent = PlayerPrefs.GetInt("CheckEvent");
                // With GetEvent false and status 3, the scene loads only when CheckGiveGift
                // reports true. A false result leaves the player on this screen.
                if (TimeEvent.status == 3)
                {
                    FirebaseManager.Instance.CheckGiveGift((callback) =>
                    {
                        if (callback) //=0 chưa nhận thưởng =1 đã nhận thưởng
                        {
                            Debug.Log("complely");
                            WaitScene.Instance.LoadScene("Event");

                        }

                    });
                }
                else
                {
                    WaitScene.Instance.LoadScene("Event");
                }




            }
            else
            {

                Debug.Log("LOgin");
                FirebaseManager.Instance.PushcountUserPlayEvent();
                WaitScene.Instance.LoadScene("Event");

            }

        }
        else
        {

            loginface.SetActive(true);
        }

    }
}
