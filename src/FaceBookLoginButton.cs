/*
 * Drives the Facebook login button and the invite-reward panel. OnEnable reads FBManager's login
 * state and friend count to set the button image, pay a one-time 1000 gold login bonus and unlock
 * four gold tiers at 1, 3, 10 and 20 friends. Each tier can be claimed once, and the claim is
 * remembered in PlayerPrefs. A click logs in or, once logged in, opens the friend invite, and
 * Update swaps the button image when a login started here completes.
 */
using UnityEngine;

public class FaceBookLoginButton : MonoBehaviour
{
    public SoundFollow soundClick;
    /// <summary>
    /// Set when a click starts a login; Update uses it to switch the button image once FBManager
    /// reports isLogin.
    /// </summary>
    bool check;
    public TextMesh coutFriend;
    public ImageChange[] listGold;
    /// <summary>
    /// Marks, per tier, that a reward can be claimed now; it is rebuilt on each OnEnable and
    /// cleared on claim, so a second click pays nothing.
    /// </summary>
    bool[] checkget = new bool[4];

    public EventClickButton[] claimGold;
    /// <summary>
    /// Badge shown only while the first-login bonus tracked by FirstLoginFB has not been paid.
    /// </summary>
    public GameObject goldFB;

    void Start()
    {
        if (PlayerPrefs.GetInt("FirstLoginFB", 0) == 0)
        {
            goldFB.SetActive(true);
        }
        else
        {
            goldFB.SetActive(false);
        }
    }

    private void OnEnable()
    {
        // All four claim buttons start in image state 2, and tiers whose friend count is not
        // reached keep it.
        claimGold[0].gameObject.GetComponent<ImageChange>().ChangeImage(2);
        claimGold[1].gameObject.GetComponent<ImageChange>().ChangeImage(2);
        claimGold[2].gameObject.GetComponent<ImageChange>().ChangeImage(2);
        claimGold[3].gameObject.GetComponent<ImageChange>().ChangeImage(2);
        // These subscriptions are removed in OnDisable, so enabling the panel repeatedly does not
        // stack handlers.
        claimGold[0].OnClickButton += new EventClickButton.ClickButton(Claim1);
        claimGold[1].OnClickButton += new EventClickButton.ClickButton(Claim2);
        claimGold[2].OnClickButton += new EventClickButton.ClickButton(Claim3);
        claimGold[3].OnClickButton += new EventClickButton.ClickButton(Claim4);
        checkget[0] = false;
        checkget[1] = false;
        checkget[2] = false;
        checkget[3] = false;
        if (SingletonGame<FBManager>.Instance.isLogin)
        {
            gameObject.GetComponent<ImageChange>().ChangeImage(1);
            var f = SingletonGame<FBManager>.Instance.countFriend;

            coutFriend.text = f + string.Empty;
            // The 1000 gold first-login bonus is paid here only once, guarded by the FirstLoginFB
            // pref.
            if (PlayerPrefs.GetInt("FirstLoginFB", 0) == 0)
            {
                PlayerPrefs.SetInt("FirstLoginFB", 1);
                Singleton<GoldInapp>.Instance.UpdateGold(1000,
                    CollectGold.InviteFriends);
            }

            // Tiers unlock at 1, 3, 10 and 20 friends; with 4 friends the first two are reached,
            // and the 10 and 20 tiers stay in state 2. A reached tier shows image 1 and is
            // claimable while its GoldInvite pref is 0, or shows image 0 once claimed.
            if (f >= 1)
            {
                listGold[0].ChangeImage(1);
                if (PlayerPrefs.GetInt("GoldInvite1", 0) == 0)
                {
                    claimGold[0].gameObject.GetComponent<ImageChange>().ChangeImage(1);
                    checkget[0] = true;
                }
                else
                {
                    claimGold[0].gameObject.GetComponent<ImageChange>().ChangeImage(0);
                }
            }

            if (f >= 3)
            {
                listGold[1].ChangeImage(1);
                if (PlayerPrefs.GetInt("GoldInvite2", 0) == 0)
                {
                    claimGold[1].gameObject.GetComponent<ImageChange>().ChangeImage(1);
                    checkget[1] = true;
                }
                else
                {
                    claimGold[1].gameObject.GetComponent<ImageChange>().ChangeImage(0);
                }
            }

            if (f >= 10)
            {
                listGold[2].ChangeImage(1);
                if (PlayerPrefs.GetInt("GoldInvite3", 0) == 0)
                {
                    claimGold[2].gameObject.GetComponent<ImageChange>().ChangeImage(1);
                    checkget[2] = true;
                }
                else
                {
                    claimGold[2].gameObject.GetComponent<ImageChange>().ChangeImage(0);
                }
            }

            if (f >= 20)
            {
                listGold[3].ChangeImage(1);
                if (PlayerPrefs.GetInt("GoldInvite4", 0) == 0)
                {
                    claimGold[3].gameObject.GetComponent<ImageChange>().ChangeImage(1);
                    checkget[3] = true;
                }
                else
                {
                    claimGold[3].gameObject.GetComponent<ImageChange>().ChangeImage(0);
                }
            }
        }
        else
        {
            gameObject.GetComponent<ImageChange>().ChangeImage(0);
            coutFriend.text = "0";
            listGold[0].ChangeImage(0);
            listGold[1].ChangeImage(0);
            listGold[2].ChangeImage(0);
            listGold[3].ChangeImage(0);
        }
    }

    private void OnDisable()
    {
        // Removing a newly built delegate still unsubscribes, because delegates compare equal by
        // target and method.
        claimGold[0].OnClickButton -= new EventClickButton.ClickButton(Claim1);
        claimGold[1].OnClickButton -= new EventClickButton.ClickButton(Claim2);
        claimGold[2].OnClickButton -= new EventClickButton.ClickButton(Claim3);
        claimGold[3].OnClickButton -= new EventClickButton.ClickButton(Claim4);
    }

    /// <summary>
    /// Pays 1000 gold for the 1-friend tier. The checkget flag stops repeats while the panel stays
    /// enabled, and the GoldInvite1 pref stops them on later enables.
    /// </summary>
    void Claim1()
    {
        if (checkget[0])
        {
            Singleton<GoldInapp>.Instance.UpdateGold(1000, CollectGold.InviteFriends);
            checkget[0] = false;
            claimGold[0].gameObject.GetComponent<ImageChange>().ChangeImage(0);
            PlayerPrefs.SetInt("GoldInvite1", 1);
            Firebase.Analytics.FirebaseAnalytics.LogEvent("FbInvite", "Gold", 1);
        }
    }

    /// <summary>
    /// Same as Claim1 for the 3-friend tier, paying 5000 gold and setting GoldInvite2.
    /// </summary>
    void Claim2()
    {
        if (checkget[1])
        {
            Singleton<GoldInapp>.Instance.UpdateGold(5000, CollectGold.InviteFriends);
            checkget[1] = false;
            claimGold[1].gameObject.GetComponent<ImageChange>().ChangeImage(0);
            PlayerPrefs.SetInt("GoldInvite2", 1);
            Firebase.Analytics.FirebaseAnalytics.LogEvent("FbInvite", "Gold", 5);
        }
    }

    /// <summary>
    /// Same as Claim1 for the 10-friend tier, paying 20000 gold and setting GoldInvite3.
    /// </summary>
    void Claim3()
    {
        if (checkget[2])
        {
            Singleton<GoldInapp>.Instance.UpdateGold(20000, CollectGold.InviteFriends);
            checkget[2] = false;
            claimGold[2].gameObject.GetComponent<ImageChange>().ChangeImage(0);
            PlayerPrefs.SetInt("GoldInvite3", 1);
            Firebase.Analytics.FirebaseAnalytics.LogEvent("FbInvite", "Gold", 20);
        }
    }

    /// <summary>
    /// Same as Claim1 for the 20-friend tier, paying 50000 gold and setting GoldInvite4.
    /// </summary>
    void Claim4()
    {
        if (checkget[3])
        {
            Singleton<GoldInapp>.Instance.UpdateGold(50000, CollectGold.InviteFriends);
            checkget[3] = false;
            claimGold[3].gameObject.GetComponent<ImageChange>().ChangeImage(0);
            PlayerPrefs.SetInt("GoldInvite4", 1);
            Firebase.Analytics.FirebaseAnalytics.LogEvent("FbInvite", "Gold", 50);
        }
    }


    /// <summary>
    /// Only the button image changes here; the friend count and tiers refresh on the next OnEnable.
    /// </summary>
    void Update()
    {
        if (SingletonGame<FBManager>.Instance.isLogin)
        {
            if (check)
            {
                gameObject.GetComponent<ImageChange>().ChangeImage(1);
                check = false;
            }
        }
    }

    public void OnMouseEnter()
    {
        // Enlarges the button by 10% while the pointer is over it; OnMouseExit restores the normal
        // size.
        transform.localScale = Vector3.one * 1.1f;
    }

    public void OnMouseExit()
    {
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// When logged in, a click opens the invite dialog; otherwise it starts a login and sets check
    /// so Update can show the logged-in image.
    /// </summary>
    public void OnMouseUpAsButton()
    {
        soundClick.PlaySound();
        if (SingletonGame<FBManager>.Instance.isLogin)
        {
            SingletonGame<FBManager>.Instance.Invitefriend();
        }
        else
        {
            SingletonGame<FBManager>.Instance.OnLoginClick(null);
            check = true;
        }
    }
}
