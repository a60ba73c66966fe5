/*
 * Popup that rewards login through FBManager and reaching friend-count tiers of 1, 3, 10 and 20.
 * CheckFriendReward runs from Start: it wires the four claim buttons, sets each tier's gold and
 * claim sprites, and fills the checkget flags for tiers claimable now. Each ClickClaim method
 * grants its tier only while its flag is set. It then clears the flag and stores a "GoldInviteN"
 * preference, so the tier stays claimed across sessions. ClickLogin either invites friends or
 * starts a login, and Update relabels the button once that login completes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UILoginFBReward : SingletonPopup<UILoginFBReward>
{
    public List<Button> listBtnClaim;
    public List<Image> listImgClaim;
    public List<Image> listImgGold;
    public Button btnLogin;
    public GameObject goldFB;
    public Sprite sprEnable;
    public Sprite sprDisable;
    public Sprite sprGoldEnable;
    public Sprite sprGoldDisable;
    public Text txtFriend;
    public Text txtLogin;
    public Button btnClose;
    /// <summary>
    /// Set when this popup starts a login, so Update can relabel the login button once FBManager
    /// reports success. Update clears it after relabeling once.
    /// </summary>
    private bool check;
    /// <summary>
    /// One flag per tier, indexes 0 to 3 for 1, 3, 10 and 20 friends. A flag is true only while its
    /// tier is reached and its preference is still 0.
    /// </summary>
    private bool[] checkget = new bool[4];
    void Start()
    {
        btnLogin.onClick.AddListener(delegate
        {
            ClickLogin();
        });
        btnClose.onClick.AddListener(delegate {
            ClickClose();
        });
        CheckFriendReward();
    }
    public void CheckFriendReward()
    {

        // A "FirstLoginFB" value of 0 shows the goldFB object and the login label. Any other value
        // hides that object.
        if (PlayerPrefs.GetInt("FirstLoginFB", 0) == 0)
        {
            goldFB.SetActive(true);
            txtLogin.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("btn_login");
        }
        else
        {
            goldFB.SetActive(false);
        }
        listBtnClaim[0].onClick.AddListener(delegate {
            ClickClaim1();
        });
        listBtnClaim[1].onClick.AddListener(delegate {
            ClickClaim2();
        });
        listBtnClaim[2].onClick.AddListener(delegate {
            ClickClaim3();
        });
        listBtnClaim[3].onClick.AddListener(delegate {
            ClickClaim4();
        });
        // All flags are reset before the tier checks. A logged-out player, or a tier already
        // claimed, therefore has nothing claimable.
        checkget[0] = false;
        checkget[1] = false;
        checkget[2] = false;
        checkget[3] = false;
        if (SingletonGame<FBManager>.Instance.isLogin)
        {
            int totalFriend = SingletonGame<FBManager>.Instance.countFriend;
            txtFriend.text = totalFriend + string.Empty;
            txtLogin.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_invite_fr);
            // Each tier is checked on its own. With 12 friends, the 1, 3 and 10 tiers are reached
            // and the 20 tier is not, so at most the first three become claimable.
            if (totalFriend >= 1)
            {
                listImgGold[0].sprite = sprGoldEnable;
                if (PlayerPrefs.GetInt("GoldInvite1", 0) == 0)
                {
                    listImgClaim[0].sprite = sprEnable;
                    checkget[0] = true;
                }
                else
                    listImgClaim[0].sprite = sprDisable;
            }

            if (totalFriend >= 3)
            {
                listImgGold[1].sprite = sprGoldEnable;
                if (PlayerPrefs.GetInt("GoldInvite2", 0) == 0)
                {
                    listImgClaim[1].sprite = sprEnable;
                    checkget[1] = true;
                }
                else
                    listImgClaim[1].sprite = sprDisable;
            }
            if (totalFriend >= 10)
            {
                listImgGold[2].sprite = sprGoldEnable;
                if (PlayerPrefs.GetInt("GoldInvite3", 0) == 0)
                {
                    listImgClaim[2].sprite = sprEnable;
                    checkget[2] = true;
                }
                else
                    listImgClaim[2].sprite = sprDisable;
            }
            if (totalFriend >= 20)
            {
                listImgGold[3].sprite = sprGoldEnable;
                if (PlayerPrefs.GetInt("GoldInvite4", 0) == 0)
                {
                    listImgClaim[3].sprite = sprEnable;
                    checkget[3] = true;
                }
                else
                    listImgClaim[3].sprite = sprDisable;
            }

        }
        else
        {
            // When not logged in, only the gold sprites are dimmed; the claim sprites keep
            // whatever they already show.
            txtFriend.text = "0";
            listImgGold[0].sprite = sprGoldDisable;
            listImgGold[1].sprite = sprGoldDisable;
            listImgGold[2].sprite = sprGoldDisable;
            listImgGold[3].sprite = sprGoldDisable;
        }
    }
    /// <summary>
    /// Builds a key by joining userId, "GoldInvite" and index. For example, userId "abc" with index
    /// 2 gives "abcGoldInvite2".
    /// </summary>
    public static string GetFBInviteClaimRef(string userId, int index)
    {
        return userId + "GoldInvite" + index;
    }
    void ClickClose()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Hide();
    }
    public void Show()
    {
        base.Show(true, false, false);
    }
    void ClickClaim1()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (checkget[0])
        {
            Singleton<GoldInapp>.Instance.UpdateGold(1000, CollectGold.InviteFriends);
            // The flag and preference are written right after granting, so neither a second tap
            // nor reopening the popup grants the tier again.
            checkget[0] = false;
            listImgClaim[0].sprite = sprDisable;
            PlayerPrefs.SetInt("GoldInvite1", 1);
            AnalysticManager.Instance.FriendClaim(1);
            UIRewardAll.instance.ShowGold(1000);
        }

    }
    void ClickClaim2()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (checkget[1])
        {
            Singleton<GoldInapp>.Instance.UpdateGold(3000, CollectGold.InviteFriends);
            Singleton<GoldInapp>.Instance.UpdateCrystal(2, CollectCrystal.InviteFriends);
            checkget[1] = false;
            listImgClaim[1].sprite = sprDisable;
            PlayerPrefs.SetInt("GoldInvite2", 1);
            ItemManager.Instance.AddNormalChest(1, CollectChest.InviteFB);
            AnalysticManager.Instance.FriendClaim(3);
            // items and values are paired by position and only drive the reward display. The
            // actual grants are the calls above.
            int[] items = { 1, 2,  24 };
            int[] values = { 3000, 2, 1}; UIRewardAll.instance.ShowItem(items, values);

        }
    }
    void ClickClaim3()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (checkget[2])
        {
            Singleton<GoldInapp>.Instance.UpdateGold(10000, CollectGold.InviteFriends);
            Singleton<GoldInapp>.Instance.UpdateCrystal(10, CollectCrystal.InviteFriends);
            checkget[2] = false;
            listImgClaim[2].sprite = sprDisable;
            PlayerPrefs.SetInt("GoldInvite3", 1);
            ItemManager.Instance.AddNormalChest(2, CollectChest.InviteFB);
            AnalysticManager.Instance.FriendClaim(10);
            int[] items = { 1, 2, 24 };
            int[] values = { 10000, 10, 2 }; UIRewardAll.instance.ShowItem(items, values);
        }
    }
    void ClickClaim4()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (checkget[3])
        {
            Singleton<GoldInapp>.Instance.UpdateGold(30000, CollectGold.InviteFriends);
            Singleton<GoldInapp>.Instance.UpdateCrystal(20, CollectCrystal.InviteFriends);
            checkget[3] = false;
            listImgClaim[3].sprite = sprDisable;
            PlayerPrefs.SetInt("GoldInvite4", 1);
            ItemManager.Instance.AddEpicChest(1, CollectChest.InviteFB);
            AnalysticManager.Instance.FriendClaim(20);
            int[] items = { 1, 2, 25 };
            int[] values = { 30000, 20, 1 };
             UIRewardAll.instance.ShowItem(items, values);

        }
    }
    void ClickLogin()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (SingletonGame<FBManager>.Instance.isLogin)
        {
            SingletonGame<FBManager>.Instance.Invitefriend();
        }
        else
        {
            // Login finishes later, so the label change is left to Update through check.
            SingletonGame<FBManager>.Instance.OnLoginClick();
            check = true;
        }
    }
    /// <summary>
    /// Polls every frame. Once a login started here succeeds, the button shows the invite label.
    /// Tier flags and sprites are not recomputed here.
    /// </summary>
    void Update()
    {
        if (SingletonGame<FBManager>.Instance.isLogin && check)
        {
            txtLogin.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_invite_fr);
            check = false;
        }
    }
}
