/*
 * Shows a PvP ranking screen with two tabs: a global leaderboard and one for the player's own
 * badge tier. Start works out the tier from the stored rank points, sets its title and icon, and
 * opens the global tab. ActiveTabPVP fills the player's panel, hides the rows and asks RenbeTia
 * for a leaderboard; its callback fills rows from the front and turns them on. Avatars load
 * asynchronously from the Facebook Graph picture endpoint through Setimagewithid. Levels map to
 * tiers three at a time, and the level within a tier gives one to three stars.
 */
using System.Collections.Generic;
using DG.Tweening;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class UIPVPRanking : MonoBehaviour
{
    public Button btnGlobal;
    public Button btnRank;
    public Sprite sprSelect;
    public Sprite sprDeselect;
    public Sprite starLight;
    public Sprite starDark;
    public List<Sprite> listSprRank;
    public List<UIPlayerElement> listPlayer;
    public Text txtCurrentRank;
    public Image imgCurrentRank;
    public GameObject txtLoading;

    [Header ("THIS USER")]
    public Image imgAvatarUser;
    public Image imgBadgeUser;
    public Image imgBadgeUserNext;
    public Text txtNameUser;
    public Text txtPointUser;
    public Text txtRankUser;
    public Image progressBarPoint;
    public List<GameObject> listStarUser;
    public List<GameObject> listStarUserNext;


    private PvPRankUser pvpOwnerRank;
    private PvPRankUser pvpOwnerRankNext;
    private Sprite sprAvatarUser;
    /// <summary>
    /// The leaderboard callbacks declare parameters named topUsers and minPlayer, which hide these
    /// fields, so the callbacks never assign them.
    /// </summary>
    List<PvPRankUser> topUsers;
    private int minPlayer = 0;
    private bool isGlobal;
    private PvPBadge current;
    /// <summary>
    /// One-based tier set in Start, from 1 for Bronze to 5 for Diamond; the rank tab uses it for
    /// every row's badge.
    /// </summary>
    private int randomBadge;

    void Start()
    {
        int level = RoomManager.GetLevelPvP(PlayerPrefs.GetInt("RankPoint", 0));
        // Three levels per tier: levels 1 to 3 give 1, levels 4 to 6 give 2, and level 7 gives 3.
        randomBadge = ((level - 1) / 3 + 1);
        switch (randomBadge)
        {
            case 1:
                current = PvPBadge.Bronze;
                txtCurrentRank.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_rank_bronze);
                break;

            case 2:
                current = PvPBadge.Silver;
                txtCurrentRank.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_rank_silver);
                break;

            case 3:
                current = PvPBadge.Gold;
                txtCurrentRank.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_rank_gold);
                break;

            case 4:
                current = PvPBadge.Platinum;
               txtCurrentRank.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_rank_platinum);
                break;

            case 5:
                current = PvPBadge.Diamond;
                 txtCurrentRank.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_rank_diamond);
                break;
        }
        // Sprites in listSprRank are ordered by tier, so the one-based value is shifted down by
        // one.
        imgCurrentRank.sprite = listSprRank[randomBadge - 1];

        btnGlobal.onClick.AddListener(() => { ClickGlobal(); });
        btnRank.onClick.AddListener(() => { ClickRank(); });
        ActiveTabPVP(true);
    }
    public void Setimagewithid(Image ava, string id)
    {
        // Requests a 111 by 111 picture; the reply is handled later, after this method returns.
        FB.API(Getpicture(id, 111, 111, null, false), HttpMethod.GET, delegate (IGraphResult result)
        {
            if (result.Error != null)
            {
                return;
            }

            if (result.Texture == null)
            {
                return;
            }

            if (result.Texture != null)
            {
                // The sprite uses the 100 by 100 rect at the texture's lower left corner, with a
                // centred pivot.
                ava.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
            }
        }, null);
    }
    public static string Getpicture(string facebookID, int? width = default(int?), int? height = default(int?), string type = null, bool onlyURL = false)
    {
        string query = string.Format("/{0}/picture", facebookID);
        string args = width != null ? "&width=" + width.ToString() : string.Empty;
        args += height != null ? "&height=" + height.ToString() : string.Empty;
        args += type != null ? "&type=" + type : string.Empty;
        args += onlyURL ? "&redirect=false" : string.Empty;

        // Example: id 42 with width and height 111 gives "/42/picture?g&width=111&height=111";
        // with no options, the bare path is returned.
        if (args != string.Empty)
        {
            query = query + "?g" + args;
        }

        return query;
    }

    void ClickGlobal()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        // Clicking the tab that is already open only plays the sound and does not reload.
        if (isGlobal)
        {
            return;
        }
        ActiveTabPVP(true);

    }

    void ClickRank()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        if (!isGlobal)
        {
            return;
        }
        ActiveTabPVP(false);
    }

    void SetInfoOwnerRank(bool isGlobal)
    {
        // Clears all three stars on both badges before lighting only the ones needed.
        for (int i = 0; i < 3; i++)
        {
            listStarUser[i].SetActive(false);
            listStarUserNext[i].SetActive(false);
        }

        pvpOwnerRank = new PvPRankUser();
        pvpOwnerRankNext = new PvPRankUser();
        pvpOwnerRank.pvpPoint = PlayerPrefs.GetInt("RankPoint", 0);

        int level = RoomManager.GetLevelPvP(pvpOwnerRank.pvpPoint);
        // Zero-based here, unlike the one-based tier in Start. Level 5 gives badge 1 with 2 stars,
        // and its next level 6 gives badge 1 with 3 stars. Level 6 gives a next badge of 2 with 1
        // star.
        int badge = (level - 1) / 3;

        int nextLevel = (level + 1);
        int badgeNext = (nextLevel - 1) / 3;

        
        pvpOwnerRank.stars = ( level - 1) % 3 + 1;
        pvpOwnerRankNext.stars = (nextLevel - 1) % 3 + 1;

        pvpOwnerRank.badge = (PvPBadge) badge;
        pvpOwnerRankNext.badge = (PvPBadge) badgeNext;

        // The avatar is requested only when a user id is stored.
        if(GAMESTATE.user_id != string.Empty){
            Setimagewithid(imgAvatarUser,GAMESTATE.user_id);
        }
        RenbeTia.GetOrRandomUserId(ref pvpOwnerRank.id);

        txtNameUser.text = PlayerPrefs.GetString("NameUser", "NoName");
        // Shows points against the PointDatas entry for the current level, such as 340/500; the
        // same pair sets the bar's fill.
        txtPointUser.text = pvpOwnerRank.pvpPoint + "/" + RoomManager.PointDatas[level];
        progressBarPoint.fillAmount = ((float)pvpOwnerRank.pvpPoint) / ((float)RoomManager.PointDatas[level]);
        // Above 100000 points, the bar is forced full whatever the level threshold.
        if (pvpOwnerRank.pvpPoint > 100000)
        {
            progressBarPoint.fillAmount = 1;
        }
        for (int i = 0; i < pvpOwnerRank.stars; i++)
        {
            listStarUser[i].SetActive(true);
        }

        for(int i = 0; i < pvpOwnerRankNext.stars; i++)
        {
            listStarUserNext[i].SetActive(true);
        }

        imgBadgeUser.sprite = listSprRank[badge];
        // At the top level the next level's badge is held at the last sprite.
        imgBadgeUserNext.sprite = listSprRank[Mathf.Min(badgeNext, listSprRank.Count - 1)];
    }
    /// <summary>
    /// Builds the player's own record, which is sent with each leaderboard request. Its badge uses
    /// the one-based mapping, and a tier with no case leaves the badge at its default.
    /// </summary>
    public PvPRankUser GetUserPvPInfo()
    {
        PvPRankUser ownerInfo = new PvPRankUser();

        ownerInfo.nickname = PlayerPrefs.GetString("NameUser", "NoName");
        ownerInfo.pvpPoint = PlayerPrefs.GetInt("RankPoint", 0);
        RenbeTia.GetOrRandomUserId(ref ownerInfo.id);

        int currentLevel = RoomManager.GetLevelPvP(ownerInfo.pvpPoint);
        ownerInfo.stars = (currentLevel - 1) % 3 + 1;

        int badge = ((currentLevel - 1) / 3 + 1);
        switch (badge)
        {
            case 1:
                ownerInfo.badge = PvPBadge.Bronze;
                break;

            case 2:
                ownerInfo.badge = PvPBadge.Silver;
                break;

            case 3:
                ownerInfo.badge = PvPBadge.Gold;
                break;

            case 4:
                ownerInfo.badge = PvPBadge.Platinum;
                break;

            case 5:
                ownerInfo.badge = PvPBadge.Diamond;
                break;
        }
        ownerInfo.userId = GAMESTATE.user_id;
        return ownerInfo;
    }
    void ActiveTabPVP(bool isActiveGlobal)
    {
        // The loading text stays until the callback runs, which hides it whether or not any users
        // came back.
        txtLoading.SetActive(true);
        SetInfoOwnerRank(isActiveGlobal);
        PvPRankUser ownerInfo = GetUserPvPInfo();

        if (isActiveGlobal)
        {
            this.btnGlobal.GetComponent<Image>().sprite = sprSelect;
            this.btnRank.GetComponent<Image>().sprite = sprDeselect;
            HideAllUser();
            // isGlobal is set as soon as the request is sent, not when the results arrive.
            TSingleton<RenbeTia>.Instance.ReadPvPLeaderboard(ownerInfo, true, false, (topUsers, minBestValue) =>
            {

                if (topUsers.Length > 0)
                {
                    txtLoading.SetActive(false);
                    // Row i shows user i, so listPlayer needs at least as many rows as users
                    // returned.
                    for (int i = 0; i < topUsers.Length; i++)
                    {
                        listPlayer[i].txtName.text = topUsers[i].nickname;
                        listPlayer[i].txtPointPVP.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.pvp_title_point, topUsers[i].pvpPoint);

                        int level = RoomManager.GetLevelPvP(topUsers[i].pvpPoint);
                        // The one-based tier is compared with the PvPBadge values to pick the
                        // sprite; a value that matches no case leaves the row's previous sprite.
                        int badge = ((level - 1) / 3 + 1);
                        switch (badge)
                        {
                            case (int)PvPBadge.Bronze:
                                listPlayer[i].imgRank.sprite = listSprRank[0];
                                break;

                            case (int)PvPBadge.Silver:
                                listPlayer[i].imgRank.sprite = listSprRank[1];
                                break;

                            case (int)PvPBadge.Gold:
                                listPlayer[i].imgRank.sprite = listSprRank[2];
                                break;

                            case (int)PvPBadge.Platinum:
                                listPlayer[i].imgRank.sprite = listSprRank[3];
                                break;

                            case (int)PvPBadge.Diamond:
                                listPlayer[i].imgRank.sprite = listSprRank[4];
                                break;
                        }
                        if(!string.IsNullOrEmpty(topUsers[i].userId)){
                            Setimagewithid(listPlayer[i].imgAvatar,topUsers[i].userId);
                        }
                        int number = (level- 1) % 3 + 1;
                        // Only the first stars are lit; HideAllUser turns them dark again before
                        // the next fill.
                        for (int j = 0; j < number; j++)
                        {
                            listPlayer[i].imgStar[j].sprite = starLight;
                        }

                        listPlayer[i].gameObject.SetActive(true);
                    }

                }
                else
                {
                    txtLoading.SetActive(false);
                }
            });
            isGlobal = true;
        }
        else if (!isActiveGlobal)
        {
            this.btnGlobal.GetComponent<Image>().sprite = sprDeselect;
            this.btnRank.GetComponent<Image>().sprite = sprSelect;
            HideAllUser();

            TSingleton<RenbeTia>.Instance.ReadPvPLeaderboard(ownerInfo, false, false, (topUsers, minPlayer) =>
            {
                if (topUsers.Length > 0)
                {
                    txtLoading.SetActive(false);
                    for (int i = 0; i < topUsers.Length; i++)
                    {
                        listPlayer[i].txtName.text = topUsers[i].nickname;
                        listPlayer[i].txtPointPVP.text = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.pvp_title_point, topUsers[i].pvpPoint);
                        if(topUsers[i].userId != null)
                        {
                            Setimagewithid(listPlayer[i].imgAvatar,topUsers[i].userId);
                        }
                        int level = RoomManager.GetLevelPvP(topUsers[i].pvpPoint);
                        int number =(level - 1) % 3 + 1;
                        // In this tab the stars come from the record's own stars field rather than
                        // from its points.
                        for (int j = 0; j < topUsers[i].stars; j++)
                        {
                            listPlayer[i].imgStar[j].sprite = starLight;
                        }

                        // Every row gets the icon of the player's own tier, as set in Start.
                        listPlayer[i].imgRank.sprite = listSprRank[randomBadge - 1];

                        listPlayer[i].gameObject.SetActive(true);
                    }
                }
                else
                {
                    txtLoading.SetActive(false);
                }
            });
            isGlobal = false;
        }
    }

    public void HideAllUser()
    {
        for (int i = 0; i < listPlayer.Count; i++)
        {
            // Stops at the first inactive row, which works because the fill loops activate rows
            // from index 0 upward without gaps.
            if (listPlayer[i].gameObject.activeInHierarchy)
            {
                listPlayer[i].gameObject.SetActive(false);
                for (int j = 0; j < 3; j++)
                {
                    listPlayer[i].imgStar[j].sprite = starDark;
                }
            }
            else
            {
                return;
            }
        }
    }
}
