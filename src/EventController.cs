/*
 * Manages the event and rent/live-ops buttons on a UI canvas. Start wires the click listeners,
 * caches the event button's Image and runs the same one-time boss update as ButtonEvent under the
 * same PlayerPrefs key. Every frame, Update shows or hides both buttons from shared flags and
 * mirrors TimeEvent into the sprite and countdown. A click on the event button is accepted only
 * after status 2 or 3 has been seen. It then checks Facebook login, campaign level and
 * GAMESTATE.GetEvent before loading the Event scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Facebook.Unity;

public class EventController : MonoBehaviour
{

    public Sprite Eventstart;
    public Sprite BeforeEvent;
    public Sprite AfterEvent;
    public Text txtDay;
    public Text txtMinute;
    public Button btnEvent;
    public Button btnRentOrLiveOps;
    /// <summary>
    /// Assigned in Start from btnEvent; Update relies on Start having run first.
    /// </summary>
    Image imgEvent;
    public int Totalsecond;
    public int minutes;
    public int housr;
    public int day;

    /// <summary>
    /// This private field is only ever set to true. Once status 2 or 3 appears, clicks stay enabled
    /// for this component's lifetime, even if status later goes back to 1.
    /// </summary>
    private bool IsClickEvent = false;


    void Start()
    {
        btnRentOrLiveOps.onClick.AddListener(ClickRentOrLiveOps);
        imgEvent = btnEvent.GetComponent<Image>();
        btnEvent.onClick.AddListener(ClickEvent);
        Updateboss_V2();
    }
    /// <summary>
    /// Update new value boss
    /// </summary>
    public void Updateboss_V2()
    {
        if (PlayerPrefs.GetInt("checkupdate_v2", 0) == 0)
        {
            ItemManager.Instance.UpdateValueBoss();
            PlayerPrefs.SetInt("checkupdate_v2", 1);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // && binds tighter than ||, so live ops alone is enough to show the button; the rent pack
        // needs both isCheckRentGun and _has_rentpack == 1.
        if (ItemManager.isCheckRentGun && GAMESTATE._has_rentpack == 1 || GAMESTATE.hasLiveOps == 1)
        {
            if (!btnRentOrLiveOps.gameObject.activeInHierarchy)
                btnRentOrLiveOps.gameObject.SetActive(true);
        }
        else
            btnRentOrLiveOps.gameObject.SetActive(false);
        
        if (TimeEvent.status == 0)
        {
            btnEvent.gameObject.SetActive(false);

        }
        else
        {
            if (!btnEvent.gameObject.activeInHierarchy)
                btnEvent.gameObject.SetActive(true);
            if (TimeEvent.status == 1)
            {
                imgEvent.sprite = BeforeEvent;
                // SetNativeSize resizes the button to the new sprite's pixel size, because the
                // three sprites can differ in size.
                imgEvent.SetNativeSize();
            }

            else if (TimeEvent.status == 2)
            {
                imgEvent.sprite = Eventstart;
                imgEvent.SetNativeSize();
                IsClickEvent = true;
            }
            else if (TimeEvent.status == 3)
            {
                imgEvent.sprite = AfterEvent;
                imgEvent.SetNativeSize();
                IsClickEvent = true;
            }
            // Same split as elsewhere: 200000 s gives day 2 (172800), 27200 left gives housr 7,
            // 2000 left gives minutes 33, shown as "2 days" and "07:33".
            Totalsecond = TimeEvent.seconds;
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



            // Pads hours and minutes to two digits each, for example "07:33".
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
    /// When both flags are 1, the rent pack wins over live ops.
    /// </summary>
    private void ClickRentOrLiveOps()
    {
        if (GAMESTATE._has_rentpack == 1)
            SingletonPopup<UIRentGun>.Instance.Show();
        else if (GAMESTATE.hasLiveOps == 1)
            SingletonPopup<UILiveOps>.Instance.Show();
        // The button is hidden after the click, but Update shows it again on the next frame if the
        // flags still hold.
        btnRentOrLiveOps.gameObject.SetActive(false);
    }

    void ClickEvent()
    {
        if (IsClickEvent)
        {
            if (GameObject.Find("SoundClick") != null)
            {
                GameObject.Find("SoundClick").GetComponent<SoundFollow>().PlaySound();
            }
            // This flag is cleared on every accepted click, before the login check.
            ItemManager.isLoginFBInvite = false;

            if (FB.IsLoggedIn)
            {
                if (PlayerPrefs.GetInt("Level", 1) < 4)
                {
                    DialogConfirm.Instance.Show(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_pass_x_lv_campaign_first, 3, null), null, null);
                    return;
                }

                if (!GAMESTATE.GetEvent)
                {

                    int getcheckEvent = PlayerPrefs.GetInt("CheckEvent");
                    // With GetEvent false and status 3, the scene loads only when CheckGiveGift
                    // reports true.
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
                // Players not logged in to Facebook get the login popup instead of the scene.
                SingletonPopup<PopupLoginFB>.Instance.Show();
            }


        }

    }

}
