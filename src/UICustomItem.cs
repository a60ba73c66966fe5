/*
 * Pre-game popup where the player arms boosts (bullet, super, health, bomb, shield), picks a start
 * ship and, for campaign, picks a difficulty before a level or endless run loads. Show picks the
 * campaign or endless content, binds the start button to that mode and calls ShowLevel. ShowLevel
 * reads saved progress into coutStar and index and hands off to UpdateUI for the reward and star
 * gates. Item buttons toggle static flags and counts on ItemManager, paying with stock, VIP
 * unlimited use or gold. ClickClose undoes every armed flag and returns its unit, and Start wires
 * the buttons and caches the Image fields the handlers swap.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Localization;

/// <summary>
/// Slots of the six hintable items. Each value's int indexes priceOfItem and animatorItem, and its
/// name builds the IsUsed PlayerPrefs key, so reordering changes both the lookups and the saved
/// keys.
/// </summary>
public enum RecommentItem
{
    ItemBullet,
    ItemSuper,
    ItemHeath,
    ItemBomb,
    ItemShield,
    ItemSpaceShip
}

public class UICustomItem : SingletonPopup<UICustomItem>
{
    [Header("Top Content")]
    public List<Sprite> listSprSpace;
    public Button btnBullet;
    public Button btnSuper;
    public Button btnHealth;
    public Button btnBomb;
    public Button btnShield;
    public Button btnSpaceship;
    public Text txtBullet;
    public Text txtSuper;
    public Text txtHealth;
    public Text txtBomb;
    public Text txtShield;
    public Image imgSpaceship;
    public Button btnClose;
    public Sprite sprSelect;
    public Sprite sprUnSelect;
    public GameObject botContentCampaign;
    public GameObject botContentEndless;
    public GameObject titleCampaign;
    public Text txtLevelCampaign;
    [Header("Bot Content")]
    public List<Sprite> listSprMode;
    public Image imgMode;
    public Button btnBack;
    public Button btnNext;
    public Button btnStart;
    public Text txtGoldAward;
    public Text txtGoldAwardBonus;
    public Text txtRequire;
    public GameObject starRequire;

    Image imgBullet;
    Image imgSuper;
    Image imgHealth;
    Image imgBomb;
    Image imgShield;
    Image imgSpace;

    /// <summary>
    /// Sum of saved PassCampaign values over every level up to the saved Level, rebuilt by
    /// ShowLevel and compared with the star requirement for medium and hard.
    /// </summary>
    int coutStar;
    /// <summary>
    /// Difficulty shown in the mode picker, from 0 to 2; back and next step it, and UpdateUI hides
    /// whichever arrow would leave that range.
    /// </summary>
    int index;
    /// <summary>
    /// Gold cost per RecommentItem slot, read by CheckRecommentItem so it only hints at affordable
    /// items; the click handlers charge the same amounts with their own literals.
    /// </summary>
    private int[] priceOfItem = new int[] { 1000, 2000, 5000, 4000, 3000, 500 };
    [Header("List Animator ")]
    public List<Animator> animatorItem = new List<Animator>();

    void Start()
    {
        // Clears any ship recommendation left over from an earlier start.
        ItemManager.shipRecommend = 0;
        btnClose.onClick.AddListener(() =>
        {
            ClickClose();
        });
        btnBullet.onClick.AddListener(() =>
        {
            ClickBullet();
        });
        btnSuper.onClick.AddListener(() =>
        {
            ClickSuper();
        });
        btnHealth.onClick.AddListener(() =>
        {
            ClickHealth();
        });
        btnBomb.onClick.AddListener(() =>
        {
            ClickBomb();
        });
        btnShield.onClick.AddListener(() =>
        {
            ClickShield();
        });
        btnSpaceship.onClick.AddListener(() =>
        {
            ClickSpaceShip();
        });
        btnBack.onClick.AddListener(() =>
        {
            ClickBackMode();
        });
        btnNext.onClick.AddListener(() =>
        {
            ClickNextMode();
        });


        // The item buttons' own Image components are cached so the handlers can swap them between
        // sprSelect and sprUnSelect.
        imgBullet = btnBullet.GetComponent<Image>();
        imgSuper = btnSuper.GetComponent<Image>();
        imgHealth = btnHealth.GetComponent<Image>();
        imgBomb = btnBomb.GetComponent<Image>();
        imgShield = btnShield.GetComponent<Image>();
        imgSpace = btnSpaceship.GetComponent<Image>();
        // Labels are filled from saved stock and the ship slot reset before the hint is chosen.
        UpdateValueItem();
        CheckRecommentItem();
    }

    /// <summary>
    /// The level picked now: its title, the stars counted and the difficulty it opens on. The popup
    /// is kept and shown again, so each Show sets them.
    /// </summary>
    void ShowLevel()
    {
        txtLevelCampaign.text = LocalizationManager.Instance.GetLocalizedValue
                (LocalizationKey.title_level_with_value, GameManager.levelScene);
        coutStar = 0;
        // A missing PassCampaign key counts as 1, so a level with no saved result still adds a
        // star; Level 3 with saved values 3, 2 and none gives 3+2+1 = 6.
        for (int i = 1; i <= PlayerPrefs.GetInt("Level"); i++)
        {
            coutStar += PlayerPrefs.GetInt("PassCampaign" + i, 1);
        }
        int level = GameManager.levelScene;
        // The picker opens on the current level's saved value clamped at hard: a saved 3 opens on
        // 2, a missing key on 1.
        index = PlayerPrefs.GetInt("PassCampaign" + level, 1);
        if (index > 2) index = 2;
        UpdateUI();
    }

    /// <summary>
    /// Hints at most one item, and only for players past level 3 who are replaying the level they
    /// last lost. The first item in enum order that is not flagged as used and is affordable at its
    /// priceOfItem entry gets its animation turned on and is flagged at once, so later calls skip
    /// it.
    /// </summary>
    void CheckRecommentItem()
    {
        if (PlayerPrefs.GetInt("Level", 0) > 3 && GameManager.levelScene == GAMESTATE.lastLoseLevel)
        {
            for (int i = 0; i < 6; i++)
            {
                // Cast from the loop counter, so the loop's 6 has to match the enum's six values
                // and the lengths of priceOfItem and animatorItem.
                RecommentItem item = (RecommentItem)i;
                if (PlayerPrefs.GetInt("IsUsed" + item.ToString(), 0) == 0 && Singleton<GoldInapp>.Instance.CheckGold(priceOfItem[i]))
                {
                    animatorItem[i].enabled = true;
                    PlayerPrefs.SetInt("IsUsed" + item.ToString(), 1);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Redraws the mode picker and reward for the current index and writes index to
    /// GameManager.difficultLevelCampaign, which the campaign start path reads.
    /// </summary>
    private void UpdateUI()
    {
        // Both arrows are shown first and then at most one is hidden, so stepping away from an end
        // brings its arrow back.
        btnNext.gameObject.SetActive(true);
        btnBack.gameObject.SetActive(true);
        if (index == 0) btnBack.gameObject.SetActive(false);
        else if (index == 2) btnNext.gameObject.SetActive(false);

        // listSprMode needs one sprite for each of the three difficulties.
        imgMode.sprite = listSprMode[index];
        GameManager.difficultLevelCampaign = index;
        int level = GameManager.levelScene;
        int maxLevel = PlayerPrefs.GetInt("Level");
        int passCampaign = PlayerPrefs.GetInt("PassCampaign" + level, 1);
        int gold = 0;
        // Base reward: below level 41 it is (level+9)*100, so level 10 gives 1900; from 41 on it
        // is (level/2+30)*100 with integer halving, so level 41 gives 5000.
        if (level < 41) gold = (level + 9) * 100;
        else gold = (level / 2 + 30) * 100;

        // Each difficulty step adds 25 percent, and a level whose saved value is above the current
        // index pays a tenth: level 10 on hard is 1900*1.5 = 2850, or 285 if the saved value is
        // above 2. A missing key reads 1, so easy then shows the tenth.
        gold = (int)(gold * (1f + index * 0.25f));
        if (passCampaign > index)
            gold = gold / 10;

        // Subscribers see a separate, truncated 20 percent bonus label, so 285 shows +57; the main
        // figure itself is unchanged.
        if (PlayerPrefs.GetInt("Golden_Subscription") == 1)
        {
            int bonus = (int)(gold * 0.2f);
            txtGoldAwardBonus.text = "+" + bonus;
        }
        else
        {
            txtGoldAwardBonus.text = string.Empty;
        }

        txtGoldAward.text = gold.ToString();

        // Stars needed: medium is (level/6+1)*10 and hard is (level/4+2)*10, so level 10 needs 20
        // and 40. Easy never shows a requirement, and PlayCampaign uses the same formula to block
        // the start.
        int requireStar = (level / (8 - 2 * index) + 1 + index / 2) * 10;
        if (coutStar < requireStar && index != 0)
        {
            starRequire.gameObject.SetActive(true);
            txtRequire.text = requireStar.ToString();
        }
        else
        {
            starRequire.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the popup in either mode; the flag only switches which bottom panel and title are
    /// visible and which ClickStart branch the start button runs.
    /// </summary>
    public void Show(bool isEndless)
    {
        // The popup is kept across scenes, so btnStart drops the listener of the last showing: one
        // click runs ClickStart once, for the mode shown now.
        btnStart.onClick.RemoveAllListeners();
        if (isEndless)
        {
            botContentCampaign.SetActive(false);
            botContentEndless.SetActive(true);
            titleCampaign.SetActive(false);
            btnStart.onClick.AddListener(() =>
            {
                ClickStart(true);
            });
        }
        else
        {
            botContentCampaign.SetActive(true);
            botContentEndless.SetActive(false);
            titleCampaign.SetActive(true);
            btnStart.onClick.AddListener(() =>
            {
                ClickStart(false);
            });
        }
        // ShowLevel runs in endless mode too, so the campaign fields and difficulty are refreshed
        // even while hidden.
        ShowLevel();
        Show(true, false, false);
    }

    /// <summary>
    /// Fills the item count labels. Bomb, shield, super and health read as unlimited from VIP above
    /// 6, 7, 8 and 9 respectively, while bullet always shows its count.
    /// </summary>
    private void UpdateValueItem()
    {
        string unLimitTxt = LocalizationManager.Instance.GetLocalizedValue("title_unlimit");
        if (ItemManager.vip > 6)
            txtBomb.text = unLimitTxt;
        else
            txtBomb.text = "X" + ItemManager.numBoom;

        if (ItemManager.vip > 7)
            txtShield.text = unLimitTxt;
        else
            txtShield.text = "X" + ItemManager.numShield;

        if (ItemManager.vip > 8)
            txtSuper.text = unLimitTxt;
        else
            txtSuper.text = "X" + ItemManager.numSuper;

        if (ItemManager.vip > 9)
            txtHealth.text = unLimitTxt;
        else
            txtHealth.text = "X" + ItemManager.numLife;

        txtBullet.text = "X" + ItemManager.numPower;
        ChangeImageSpaceship();
        // The stored start ship goes back to the first right after its image is reset, so the
        // picture and the stored choice agree.
        ItemManager.startShip = 0;
    }

    /// <summary>
    /// Without isChoose the slot falls back to the first ship sprite and the unselected frame,
    /// ignoring index; with it, index picks from listSprSpace and has to be inside that list.
    /// SetNativeSize then resizes the image to the new sprite.
    /// </summary>
    public void ChangeImageSpaceship(int index = 0, bool isChoose = false)
    {
        if (!isChoose)
        {
            imgSpaceship.sprite = listSprSpace[0];
            imgSpace.sprite = sprUnSelect;
        }
        else
        {
            imgSpaceship.sprite = listSprSpace[index];
            imgSpace.sprite = sprSelect;
        }
        imgSpaceship.SetNativeSize();
    }

    /// <summary>
    /// Checks gates in order, each showing a message and stopping. Hard needs a saved value of at
    /// least 2 for this level, and medium at least 1, which a missing key meets since it reads 1.
    /// Medium and hard also need enough total stars. Passing all, it sets DialogItemManager.check
    /// and loads the Loading scene once the popup has hidden.
    /// </summary>
    public void PlayCampaign()
    {
        int level = GameManager.levelScene;
        int maxLevel = PlayerPrefs.GetInt("Level");
        int passCampaign = PlayerPrefs.GetInt("PassCampaign" + level, 1);

        if (index == 2 && passCampaign < 2)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_pass_hard_mode_first));
            return;
        }
        else if (index == 1 && passCampaign < 1)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue("msg_pass_medium"));
            return;
        }
        int requireStar = (level / (8 - 2 * index) + 1 + index / 2) * 10;
        if (coutStar < requireStar && index != 0)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_star));
            return;
        }

        DialogItemManager.check = true;
        Hide(delegate
        {
            WaitScene.Instance.LoadScene("Loading");
        });
    }

    void ClickStart(bool isEndless)
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // Campaign asks the ship recommender first; if it names a ship, the id goes to
        // ItemManager.shipRecommend and the recommendation popup opens instead of the level, so
        // PlayCampaign runs only when it names none.
        if (!isEndless)
        {
            ShipType recommendShip = ShipRecommender.Instance.GetRecommendShipOnStart
            (GameManager.levelScene, (GameMode)GameManager.difficultLevelCampaign, ItemManager.startShip);

            if (recommendShip != ShipType.NoThing)
            {
                ItemManager.shipRecommend = (int)recommendShip;
                SingletonPopup<UIRecommnedGun>.Instance.Show();
            }
            else
            {
                PlayCampaign();
            }
        }
        else
        {
            // Endless opens only once the saved Level is at least 4.
            if (PlayerPrefs.GetInt("Level") < 4)
            {
                SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue("msg_pass3_level"));
                return;
            }
            int HaveLifeContinueEndless = PlayerPrefs.GetInt("SaveLife", 0);
            // With a saved run and lives left the player chooses: the first callback keeps
            // SaveGame at 1 to continue, the second clears it, drops relifeInlevel and sets
            // DialogItemManager.check for a fresh run.
            if (PlayerPrefs.GetInt("SaveGame") == 1 && HaveLifeContinueEndless > 0)
            {
                SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue("msg_you_want_continue"), () => {
                    PlayerPrefs.SetInt("SaveGame", 1);
                    Hide(delegate
                    {
                        WaitScene.Instance.LoadScene("LoadingEndLess");
                    });
                }, () => {
                    DialogItemManager.check = true;
                    PlayerPrefs.SetInt("SaveGame", 0);
                    GameManager.relifeInlevel = false;
                    Hide(delegate
                    {
                        WaitScene.Instance.LoadScene("LoadingEndLess");
                    });
                });
            }
            else
            {
                // A fresh run with nothing to resume also forces easy, since ShowLevel may have
                // left a campaign difficulty set.
                DialogItemManager.check = true;
                PlayerPrefs.SetInt("SaveGame", 0);
                GameManager.relifeInlevel = false;
                GameManager.difficultLevelCampaign = 0;
                Hide(delegate
                {
                    WaitScene.Instance.LoadScene("LoadingEndLess");
                });
            }
        }
    }

    void ClickBackMode()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // No bounds check here; UpdateUI hides back at 0 and next at 2, so the arrows can't push
        // index out of the picker's range.
        index--;
        UpdateUI();
    }
    void ClickNextMode()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        index++;
        UpdateUI();
    }

    /// <summary>
    /// Clearing this item's hint and marking it used comes first. Then it toggles: an armed bullet
    /// is disarmed and its unit returned, an unarmed one spends a unit from stock, and with no
    /// stock the buy dialog opens at 1000 gold. The buy callback charges gold and arms the item
    /// without touching the count; short of gold, a confirm dialog offers the in-app shop.
    /// </summary>
    void ClickBullet()
    {
        RecommentItem item = RecommentItem.ItemBullet;
        animatorItem[(int)item].enabled = false;
        imgBullet.sprite = sprUnSelect;
        PlayerPrefs.SetInt("IsUsed" + item.ToString(), 1);

        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (ItemManager.powerUp)
        {
            ItemManager.powerUp = false;
            imgBullet.sprite = sprUnSelect;
            ItemManager.numPower++;
        }
        else if (ItemManager.numPower > 0)
        {
            ItemManager.powerUp = true;
            imgBullet.sprite = sprSelect;
            ItemManager.numPower--;
        }
        else
        {
            SingletonPopup<UIDialogBuyItem>.Instance.Show(0, 1000,
                delegate
                {
                    if (Singleton<GoldInapp>.Instance.CheckGold(1000))
                    {
                        Singleton<GoldInapp>.Instance.UpdateGold(-1000, SpendGold.ItemInGame);
                        Singleton<AnalysticManager>.Instance.CustomItem("Bullet");
                        ItemManager.powerUp = true;
                        imgBullet.sprite = sprSelect;
                    }
                    else
                    {
                        SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold),
                            () =>
                            {
                                SingletonPopup<DialogInapp>.Instance.Show(0, true);
                            });
                    }
                });
        }
        // The count is saved and the label redrawn right away, before any buy callback runs, so a
        // purchase later changes only the flag and sprite.
        ItemManager.Instance.UpdateNumPower(false);
        txtBullet.text = string.Format("x{0}", ItemManager.numPower);
    }

    /// <summary>
    /// Same flow as ClickBullet at 2000 gold, except VIP above 8 can arm it with no stock, spending
    /// nothing, and the label then reads unlimited.
    /// </summary>
    void ClickSuper()
    {
        RecommentItem item = RecommentItem.ItemSuper;
        animatorItem[(int)item].enabled = false;
        imgSuper.sprite = sprUnSelect;
        PlayerPrefs.SetInt("IsUsed" + item.ToString(), 1);

        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (ItemManager.superPower)
        {
            ItemManager.superPower = false;
            imgSuper.sprite = sprUnSelect;
            ItemManager.numSuper++;
        }
        else if (ItemManager.numSuper > 0 || ItemManager.vip > 8)
        {
            ItemManager.superPower = true;
            imgSuper.sprite = sprSelect;
            // vip < 9 is the exact complement of the vip > 8 test above, so unlimited players keep
            // their count.
            if (ItemManager.vip < 9) ItemManager.numSuper--;
        }
        else
        {
            SingletonPopup<UIDialogBuyItem>.Instance.Show(1, 2000,
                 delegate
                 {
                     if (Singleton<GoldInapp>.Instance.CheckGold(2000))
                     {
                         Singleton<GoldInapp>.Instance.UpdateGold(-2000, SpendGold.ItemInGame);
                         Singleton<AnalysticManager>.Instance.CustomItem("Super");
                         ItemManager.superPower = true;
                         imgSuper.sprite = sprSelect;
                     }
                     else
                     {
                         SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold),
                             () =>
                             {
                                 SingletonPopup<DialogInapp>.Instance.Show(0, true);
                             });
                     }
                 });
        }
        ItemManager.Instance.UpdateNumSuper(false);
        if (ItemManager.vip > 8)
            txtSuper.text = LocalizationManager.Instance.GetLocalizedValue("title_unlimit");
        else
            txtSuper.text = string.Format("x{0}", ItemManager.numSuper);
    }

    /// <summary>
    /// Same flow for the extra life at 5000 gold, unlimited from VIP above 9.
    /// </summary>
    void ClickHealth()
    {
        RecommentItem item = RecommentItem.ItemHeath;
        animatorItem[(int)item].enabled = false;
        imgHealth.sprite = sprUnSelect;
        PlayerPrefs.SetInt("IsUsed" + item.ToString(), 1);

        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (ItemManager.life)
        {
            ItemManager.life = false;
            imgHealth.sprite = sprUnSelect;
            ItemManager.numLife++;
        }
        else if (ItemManager.numLife > 0 || ItemManager.vip > 9)
        {
            ItemManager.life = true;
            imgHealth.sprite = sprSelect;
            if (ItemManager.vip < 10) ItemManager.numLife--;
        }
        else
        {
            SingletonPopup<UIDialogBuyItem>.Instance.Show(2, 5000,
                delegate
                {
                    if (Singleton<GoldInapp>.Instance.CheckGold(5000))
                    {
                        Singleton<AnalysticManager>.Instance.CustomItem("Health");
                        Singleton<GoldInapp>.Instance.UpdateGold(-5000, SpendGold.ItemInGame);
                        ItemManager.life = true;
                        imgHealth.sprite = sprSelect;
                    }
                    else
                    {
                        SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold),
                            () =>
                            {
                                SingletonPopup<DialogInapp>.Instance.Show(0, true);
                            });
                    }
                });
        }
        ItemManager.Instance.UpdateNumLife(false);
        if (ItemManager.vip > 9)
            txtHealth.text = LocalizationManager.Instance.GetLocalizedValue("title_unlimit");
        else
            txtHealth.text = string.Format("x{0}", ItemManager.numLife);
    }

    /// <summary>
    /// Same flow for the bomb at 4000 gold, unlimited from VIP above 6.
    /// </summary>
    void ClickBomb()
    {

        RecommentItem item = RecommentItem.ItemBomb;
        animatorItem[(int)item].enabled = false;
        imgBomb.sprite = sprUnSelect;
        PlayerPrefs.SetInt("IsUsed" + item.ToString(), 1);

        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (ItemManager.activeBoom)
        {
            ItemManager.activeBoom = false;
            imgBomb.sprite = sprUnSelect;
            ItemManager.numBoom++;
        }
        else if (ItemManager.numBoom > 0 || ItemManager.vip > 6)
        {
            ItemManager.activeBoom = true;
            imgBomb.sprite = sprSelect;
            if (ItemManager.vip < 7) ItemManager.numBoom--;
        }
        else
        {
            SingletonPopup<UIDialogBuyItem>.Instance.Show(3, 4000,
                delegate
                {
                    if (Singleton<GoldInapp>.Instance.CheckGold(4000))
                    {
                        Singleton<AnalysticManager>.Instance.CustomItem("Bomb");
                        Singleton<GoldInapp>.Instance.UpdateGold(-4000, SpendGold.ItemInGame);
                        imgBomb.sprite = sprSelect;
                        ItemManager.activeBoom = true;
                    }
                    else
                    {
                        SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold),
                            () =>
                            {
                                SingletonPopup<DialogInapp>.Instance.Show(0, true);
                            });
                    }
                });
        }
        ItemManager.Instance.UpdateNumBoom(false);
        if (ItemManager.vip > 6)
            txtBomb.text = LocalizationManager.Instance.GetLocalizedValue("title_unlimit");
        else
            txtBomb.text = string.Format("x{0}", ItemManager.numBoom);
    }

    /// <summary>
    /// Same flow for the shield, held in the activeInvi flag, at 3000 gold, unlimited from VIP
    /// above 7.
    /// </summary>
    void ClickShield()
    {
        RecommentItem item = RecommentItem.ItemShield;
        animatorItem[(int)item].enabled = false;
        imgShield.sprite = sprUnSelect;
        PlayerPrefs.SetInt("IsUsed" + item.ToString(), 1);

        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (ItemManager.activeInvi)
        {
            ItemManager.activeInvi = false;
            imgShield.sprite = sprUnSelect;
            ItemManager.numShield++;
        }
        else if (ItemManager.numShield > 0 || ItemManager.vip > 7)
        {
            ItemManager.activeInvi = true;
            imgShield.sprite = sprSelect;
            if (ItemManager.vip < 8) ItemManager.numShield--;
        }

        else
        {
            SingletonPopup<UIDialogBuyItem>.Instance.Show(4, 3000,
                delegate
                {
                    if (Singleton<GoldInapp>.Instance.CheckGold(3000))
                    {
                        Singleton<AnalysticManager>.Instance.CustomItem("Shield");
                        Singleton<GoldInapp>.Instance.UpdateGold(-3000, SpendGold.ItemInGame);
                        ItemManager.activeInvi = true;
                        imgShield.sprite = sprSelect;
                    }
                    else
                    {
                        SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold),
                            () =>
                            {
                                SingletonPopup<DialogInapp>.Instance.Show(0, true);
                            });
                    }
                });
        }
        ItemManager.Instance.UpdateNumShield(false);
        if (ItemManager.vip > 7)
            txtShield.text = LocalizationManager.Instance.GetLocalizedValue("title_unlimit");
        else
            txtShield.text = string.Format("x{0}", ItemManager.numShield);
    }

    /// <summary>
    /// Only clears the hint and opens the ship chooser; this method itself leaves startShip and the
    /// slot image as they are.
    /// </summary>
    void ClickSpaceShip()
    {
        RecommentItem item = RecommentItem.ItemSpaceShip;
        animatorItem[(int)item].enabled = false;
        imgSpace.sprite = sprUnSelect;
        PlayerPrefs.SetInt("IsUsed" + item.ToString(), 1);

        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonPopup<UIChooseSpaceship>.Instance.Show();
    }

    /// <summary>
    /// Backing out undoes the setup. The ship slot returns to the first sprite, and the
    /// NumSpaceship counter of the chosen ship goes up by one: its key uses startShip+1, so ship 0
    /// is NumSpaceship1. startShip then resets, and each armed item is disarmed with one unit
    /// returned and saved.
    /// </summary>
    void ClickClose()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // During gameplay the undo runs after the hide finishes and is followed by loading Home;
        // elsewhere it runs at once and the popup just hides.
        if (UIGameplay.instance != null)
        {
            Hide(delegate
            {
                imgSpaceship.sprite = listSprSpace[0];
                PlayerPrefs.SetInt("NumSpaceship" + (ItemManager.startShip + 1), PlayerPrefs.GetInt("NumSpaceship" + (ItemManager.startShip + 1), 0) + 1);
                ItemManager.startShip = 0;

                if (ItemManager.life)
                {
                    ItemManager.life = false;
                    ItemManager.numLife++;
                    ItemManager.Instance.UpdateNumLife(false);
                }
                if (ItemManager.powerUp)
                {
                    ItemManager.powerUp = false;
                    ItemManager.numPower++;
                    ItemManager.Instance.UpdateNumPower(false);
                }
                if (ItemManager.superPower)
                {
                    ItemManager.superPower = false;
                    ItemManager.numSuper++;
                    ItemManager.Instance.UpdateNumSuper(false);
                }
                if (ItemManager.activeBoom)
                {
                    ItemManager.activeBoom = false;
                    ItemManager.numBoom++;
                    ItemManager.Instance.UpdateNumBoom(false);
                }
                if (ItemManager.activeInvi)
                {
                    ItemManager.activeInvi = false;
                    ItemManager.numShield++;
                    ItemManager.Instance.UpdateNumShield(false);
                }
                WaitScene.Instance.LoadScene("Home");
            });
        }
        else
        {
            imgSpaceship.sprite = listSprSpace[0];
            PlayerPrefs.SetInt("NumSpaceship" + (ItemManager.startShip + 1), PlayerPrefs.GetInt("NumSpaceship" + (ItemManager.startShip + 1), 0) + 1);
            ItemManager.startShip = 0;

            if (ItemManager.life)
            {
                ItemManager.life = false;
                ItemManager.numLife++;
                ItemManager.Instance.UpdateNumLife(false);
            }
            if (ItemManager.powerUp)
            {
                ItemManager.powerUp = false;
                ItemManager.numPower++;
                ItemManager.Instance.UpdateNumPower(false);
            }
            if (ItemManager.superPower)
            {
                ItemManager.superPower = false;
                ItemManager.numSuper++;
                ItemManager.Instance.UpdateNumSuper(false);
            }
            if (ItemManager.activeBoom)
            {
                ItemManager.activeBoom = false;
                ItemManager.numBoom++;
                ItemManager.Instance.UpdateNumBoom(false);
            }
            if (ItemManager.activeInvi)
            {
                ItemManager.activeInvi = false;
                ItemManager.numShield++;
                ItemManager.Instance.UpdateNumShield(false);
            }
            Hide();
        }
    }
}
