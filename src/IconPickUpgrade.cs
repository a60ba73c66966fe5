/*
 * Runs the ship upgrade screen. Ten ship buttons each select one ship: the handler shows that
 * ship's group panel, highlights its button and points the next/back delegates at its neighbours.
 * Ownership and progress are read from PlayerPrefs: the owned key from
 * UpgradeWP.GetSpaceShipPrefs, the "LimitPower" and "PowerUpShip" step counts, and "Level".
 * SetNotiSpaceship combines these with the price and level tables below to turn on per-ship badges
 * when an unlock or upgrade can be afforded. Start wires the listeners, then preselects the last
 * tried ship or the highest owned ship, reading and clearing static ItemManager fields.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Collections;
using DG.Tweening;
using Facebook.Unity;
using Facebook;
using UnityEngine.Events;

/// <summary>
/// Other scripts reach this screen through Singleton&lt;IconPickUpgrade&gt;. The public refresh
/// methods, such as SetLayoutUpgrade, UpdateCP, SetNotiSpaceship and ShowFxUpgrade, are the members
/// they can call on it.
/// </summary>
public class IconPickUpgrade : Singleton<IconPickUpgrade> {
    /// <summary>
    /// Ship selector buttons. Each gets a click listener in Start and is read through its
    /// ImageChange component: image state 1 marks the selected ship and state 0 all the others.
    /// Every GetComponent call on these buttons expects that component to be present.
    /// </summary>
    public Button spaceship1, spaceship2, spaceship3, spaceship5, spaceship4, 
                 spaceship6, spaceship7, spaceship8, spaceship9, spaceship10;
    /// <summary>
    /// listCostUnlock holds the unlock price per ship, indexed by ship number minus one. It is read
    /// as gold for ships 4 to 7 and as crystals for ships 8 and 9. Ship 10 uses
    /// SyncDataUtil.PIECE_UNLOCK_GUN10 instead.
    /// </summary>
    [Header("Noti upgrade")]
    public List<int> listCostUnlock;
    /// <summary>
    /// Per-ship badge, indexed by ship number minus one. It is on when that ship can be unlocked,
    /// or can take a limit or power step, right now. Both CheckNotiUpgrade and CheckNotiUnlock
    /// write it, so the list needs ten entries.
    /// </summary>
    public List<GameObject> listNotiGun;
    /// <summary>
    /// Unlock-only badge with the same indexing. Only CheckNotiUnlock writes it.
    /// </summary>
    public List<GameObject> listNotiUnlock;
    /// <summary>
    /// These lists are indexed zero-based by ship. SetLayoutUpgrade refreshes the coin text of one
    /// entry in each.
    /// </summary>
    public List<UpgradeWP> upgradeLimit;
    public List<UpgradeWP> upgradePower;
    /// <summary>
    /// The "Level" pref must be strictly greater than this value, indexed by ship number minus one.
    /// With zeros, the first three ships pass at the default Level of 1. Ship 5 has 12 here, so it
    /// needs Level 13.
    /// </summary>
    private int[] levelUnlock = new int[] { 0, 0, 0, 4, 12, 20, 28, 35, 42, 50 };
    /// <summary>
    /// Seven power-step prices per ship, indexed by the number of steps already bought (the
    /// "PowerUpShip" pref). Once seven steps are bought, nothing is left to offer. CheckNotiUpgrade
    /// checks ships 1 to 9 against gold and costPower10 against pieces.
    /// </summary>
    private int[] costPower1 = new int[] { 1000, 2000, 4000, 6000, 8000, 10000, 12000 };
    private int[] costPower2 = new int[] { 2000, 3000, 5000, 7000, 9000, 11000, 13000 };
    private int[] costPower3 = new int[] { 3000, 4000, 6000, 8000, 10000, 12000, 14000 };
    private int[] costPower4 = new int[] { 4000, 6000, 9000, 12000, 15000, 18000, 21000 };
    private int[] costPower5 = new int[] { 5000, 8000, 12000, 16000, 20000, 24000, 28000 };
    private int[] costPower6 = new int[] { 6000, 10000, 15000, 20000, 25000, 30000, 35000 };
    private int[] costPower7 = new int[] { 7000, 12000, 18000, 24000, 30000, 36000, 42000 };
    private int[] costPower8 = new int[] { 8000, 14000, 21000, 28000, 35000, 42000, 49000 };
    private int[] costPower9 = new int[] { 10000, 20000, 30000, 40000, 60000, 80000, 100000 };
    private int[] costPower10 = new int[] { 2, 4, 6, 8, 10, 12, 15 };
    /// <summary>
    /// Level gates that pair with costPower by index: step n is offered only when Level &gt;
    /// conditionPower[n]. Example: ship 4 with two power steps bought needs Level above 13 and 9000
    /// gold.
    /// </summary>
    private int[] conditionPower1 = new int[] { 0, 3, 6, 9, 12, 15, 18 };
    private int[] conditionPower2 = new int[] { 1, 4, 7, 10, 13, 16, 19 };
    private int[] conditionPower3 = new int[] { 2, 5, 8, 11, 14, 17, 21 };
    private int[] conditionPower4 = new int[] { 5, 9, 13, 17, 21, 25, 29 };
    private int[] conditionPower5 = new int[] { 13, 17, 21, 25, 29, 33, 37 };
    private int[] conditionPower6 = new int[] { 22, 27, 32, 37, 42, 47, 52 };
    private int[] conditionPower7 = new int[] { 29, 34, 39, 44, 49, 54, 59 };
    private int[] conditionPower8 = new int[] { 36, 41, 46, 51, 56, 61, 66 };
    private int[] conditionPower9 = new int[] { 43, 48, 53, 58, 63, 68, 73 };
    private int[] conditionPower10 = new int[] { 53, 58, 63, 68, 73, 78, 83 };
    /// <summary>
    /// Three limit-step prices per ship, indexed by the "LimitPower" pref. Ships 1 to 9 are priced
    /// in gold; costLimit10 is in pieces.
    /// </summary>
    private int[] costLimit1 = new int[] { 1000, 5000, 20000 };
    private int[] costLimit2 = new int[] { 2000, 7000, 25000 };
    private int[] costLimit3 = new int[] { 3000, 9000, 30000 };
    private int[] costLimit4 = new int[] { 4000, 12000, 40000 };
    private int[] costLimit5 = new int[] { 5000, 15000, 50000 };
    private int[] costLimit6 = new int[] { 6000, 19000, 60000 };
    private int[] costLimit7 = new int[] { 7000, 25000, 70000 };
    private int[] costLimit8 = new int[] { 8000, 30000, 80000 };
    private int[] costLimit9 = new int[] { 20000, 60000, 150000 };
    private int[] costLimit10 = new int[] { 5, 10, 20 };
    /// <summary>
    /// Level gates for limit steps, paired with costLimit by index. Example: ship 1 with no limit
    /// steps needs Level above 1 and 1000 gold.
    /// </summary>
    private int[] conditionLimit1 = new int[] { 1, 6, 11};
    private int[] conditionLimit2 = new int[] { 2, 7, 12 };
    private int[] conditionLimit3 = new int[] { 3, 8, 13 };
    private int[] conditionLimit4 = new int[] { 5, 10, 15 };
    private int[] conditionLimit5 = new int[] { 14, 19, 24 };
    private int[] conditionLimit6 = new int[] { 23, 29, 35 };
    private int[] conditionLimit7 = new int[] { 30, 37, 44 };
    private int[] conditionLimit8 = new int[] { 38, 45, 52 };
    private int[] conditionLimit9 = new int[] { 44, 54, 64 };
    private int[] conditionLimit10 = new int[] { 55, 70, 85 };
    /// <summary>
    /// One panel per ship. DeactiveAll hides all of them and each ship handler shows its own.
    /// UpdateNextBack reads whether the first or the tenth panel is active to decide which arrows
    /// to show.
    /// </summary>
    [Header("Other")]
    public GameObject groupSpaceship1;
    public GameObject groupSpaceship2;
    public GameObject groupSpaceship3;
    public GameObject groupSpaceship4;
    public GameObject groupSpaceship5;
    public GameObject groupSpaceship6;
    public GameObject groupSpaceship7;
    public GameObject groupSpaceship8;
    public GameObject groupSpaceship9;
    public GameObject groupSpaceship10;
    /// <summary>
    /// Effect objects that ShowFxUnlock and ShowFxUpgrade show briefly and then hide.
    /// </summary>
    public GameObject fxUnlock;
    public GameObject fxUpgrade;
    public Button next;
    public Button back;
    public Text txtCP;
    public Text txtCombatPower;
    /// <summary>
    /// Targets that the next and back buttons invoke. Each ship handler repoints them at its
    /// neighbours. Start seeds next with ship 2, and back has no target until a ship other than the
    /// first has been selected.
    /// </summary>
    private Action actionNext;
    private Action actionBack;
    public Button tryNow;
    public Button restorePurchase;
    /// <summary>
    /// Skin panels opened by the skin buttons. While any of them is active, CheckSkinShow blocks
    /// the ship, arrow, try-now and unlock handlers.
    /// </summary>
    public GameObject skin1, skin2, skin3, skin4, skin5, skin7;
    public Button btnSkin1, btnSkin2, btnSkin3, btnSkin5, btnSkin4, btnSkin7;
    /// <summary>
    /// Scratch references that CheckNotiUpgrade points at one ship's tables, for ships 1 to 9 only.
    /// The first such call replaces the arrays Start allocates for the first two. conditionLimit
    /// and conditionPower hold nothing before that call.
    /// </summary>
    private int[] costLimit, costPower, conditionLimit, conditionPower;

    /// <summary>
    /// One-based number of the ship on show. TryNow, ClickUnlock and CheckRentShip all read it.
    /// </summary>
    int index = 1;

    /// <summary>
    /// newPos is a scratch vector reused by SetRecommendSpaceship and SetTrynowShip to shift
    /// contentTrans.
    /// </summary>
    [Header("Recommend Gun")]
    private Vector3 newPos;
    public RectTransform contentTrans;
    public List<RectTransform> listGunTrans;
    /// <summary>
    /// CheckRentShip shows this panel only while a rent timer runs and the rented ship is on show.
    /// ShowTimeRentShip fills txtTimeRent, using hour, min and sec as scratch strings.
    /// </summary>
    [Header("Rent Gun")]
    public GameObject uiRentGun;
    public Text txtTimeRent;
    string hour, min, sec;

    /// <summary>
    /// True only during the two-second window in which WaitShowFxUpgrade keeps the upgrade effect
    /// on screen.
    /// </summary>
    public bool isUpgrade;
    // Use this for initialization
    void Start () {
        // Listeners, combat power and badges are all set up first. Preselection runs last because
        // it goes through the ordinary ship handlers, which rely on that state being in place.
        costLimit = new int[10];
        costPower = new int[10];
        // Static flag on ItemManager marking the upgrade screen as open.
        ItemManager.isInUpgrade = true;
        spaceship1.onClick.AddListener(() => {
            HandClickSpaceship1();
        });
        spaceship2.onClick.AddListener(() =>
        {
            HandClickSpaceship2();
        });
        spaceship3.onClick.AddListener(() =>
        {
            HandClickSpaceship3();
        });
        spaceship5.onClick.AddListener(() =>
        {
            HandClickSpaceship5();
        });
        spaceship4.onClick.AddListener(() =>
        {
            HandClickSpaceship4();
        });
        spaceship6.onClick.AddListener(() =>
        {
            HandClickSpaceship6();
        });
        spaceship7.onClick.AddListener(() =>
        {
            HandClickSpaceship7();
        });
        spaceship8.onClick.AddListener(() =>
        {
            HandClickSpaceship8();
        });
        spaceship9.onClick.AddListener(() =>
        {
            HandClickSpaceship9();
        });
        spaceship10.onClick.AddListener(() =>
        {
            HandClickSpaceship10();
        });
        // The next/back listeners are added once here. A second call without RemoveEvenNextBack
        // would register each listener twice, so one press would move two ships.
        AddEvenNextBack();

        btnSkin1.onClick.AddListener(() =>
        {
            ClickSkin1();
        });
        btnSkin2.onClick.AddListener(() =>
        {
            ClickSkin2();
        });
        btnSkin3.onClick.AddListener(() =>
        {
            ClickSkin3();
        });
        btnSkin5.onClick.AddListener(() =>
        {
            ClickSkin5();
        });
        btnSkin4.onClick.AddListener(() =>
        {
            ClickSkin4();
        });
        btnSkin7.onClick.AddListener(() =>
        {
            ClickSkin7();
        });
        // Next goes to ship 2 before any ship has been clicked. Back starts hidden because it has
        // no target yet.
        actionNext = HandClickSpaceship2;
        tryNow.onClick.AddListener(TryNow);
        back.gameObject.SetActive(false);
        UpdateCP();
        txtCombatPower.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_combat_power) + ":";
        SetNotiSpaceship();
        // shipTryNow holds the zero-based ship stored by TryNow, and a nonzero value reselects
        // that ship. Ship 1 is stored as 0, so returning from trying it falls through to the
        // recommend path.
        if (ItemManager.shipTryNow != 0)
        {
            SetTrynowShip(ItemManager.shipTryNow);
        }
        else
        {
            // With no recommendation set, the loop keeps the highest owned ship number, or 0 when
            // no ship is owned. Example: owning ships 1, 2 and 6 gives 6, and
            // SetRecommendSpaceship(5) then selects ship 6.
            if (ItemManager.shipRecommend == 0)
            {
                int indx = 0;
                for (int i = 1; i <= 10; i++)
                {
                    if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(i),0)==1)
                    {
                        indx = i;
                    }
                }
                ItemManager.shipRecommend = indx;
            }
            // The argument is zero-based. A shipRecommend of 0 becomes -1, which
            // SetRecommendSpaceship handles the same way as the first three ships.
            SetRecommendSpaceship(ItemManager.shipRecommend - 1);
        }
	}

    /// <summary>
    /// indexShip is zero-based into upgradeLimit and upgradePower. After that ship's coin text is
    /// refreshed, all ten badges are recomputed, because spending can change whether the other
    /// ships are still affordable.
    /// </summary>
    public void SetLayoutUpgrade(int indexShip)
    {
        upgradeLimit[indexShip].UpdateTextCoin();
        upgradePower[indexShip].UpdateTextCoin();
        SetNotiSpaceship();
    }
    public void SetNotiSpaceship()
    {
        // Owned ships get upgrade badges based on their stored step counts; unowned ships get
        // unlock badges. A missing pref counts as 0 steps bought.
        int limit = 0;
        int power = 0;
        for (int i = 1; i <= 10; i++)
        {
            if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(i), 0) == 1)
            {
                limit = PlayerPrefs.GetInt("LimitPower" + i.ToString(), 0);
                power = PlayerPrefs.GetInt("PowerUpShip" + i.ToString(), 0);
                CheckNotiUpgrade(i, limit, power);
            }
            else
            {
                CheckNotiUnlock(i);
            }
        }
    }
    /// <summary>
    /// The limit step is checked first, and the method returns as soon as that step is both
    /// level-reached and affordable. Otherwise the badge is switched off, and the power check may
    /// switch it back on. The badge therefore ends on when either kind of step is available. Level
    /// must strictly exceed the gate.
    /// </summary>
    private void CheckNotiUpgrade(int ship, int limit, int power)
    {
        // Ship 10 is priced in pieces from ItemManager.GetPiece and reads its own tables directly,
        // not through the scratch fields.
        if (ship == 10)
        {
            // limit < 3 keeps the index inside the three-entry tables; a value of 3 means every
            // limit step is bought. Example: limit 1 at Level 60 fails, since conditionLimit10[1]
            // is 70.
            if (limit < 3)
            {
                if (PlayerPrefs.GetInt("Level", 1) > conditionLimit10[limit])
                {
                    if (Singleton<ItemManager>.Instance.GetPiece() >= costLimit10[limit])
                    {
                        listNotiGun[ship - 1].SetActive(true);
                        return;
                    }
                    else
                    {
                        listNotiGun[ship - 1].SetActive(false);
                    }
                }
                else
                {
                    listNotiGun[ship - 1].SetActive(false);
                }
            }
            else
            {
                listNotiGun[ship - 1].SetActive(false);
            }
            // power < 7 keeps the index inside the seven-entry tables. Example: power 0 at Level
            // 60 passes the gate of 53, and the badge lights if at least 2 pieces are held.
            if (power < 7)
            {
                if (PlayerPrefs.GetInt("Level", 1) > conditionPower10[power])
                {
                    if (Singleton<ItemManager>.Instance.GetPiece() >= costPower10[power])
                    {
                        listNotiGun[ship - 1].SetActive(true);
                        return;
                    }
                    else
                    {
                        listNotiGun[ship - 1].SetActive(false);
                    }
                }
                else
                {
                    listNotiGun[ship - 1].SetActive(false);
                }
            }
            else
            {
                listNotiGun[ship - 1].SetActive(false);
            }
        }
        else
        {
            // Only ships 1 to 9 reach this switch. It points the scratch references at that ship's
            // gold tables before the two checks below.
            switch (ship)
            {
                case 1:
                    costLimit = costLimit1;
                    costPower = costPower1;
                    conditionLimit = conditionLimit1;
                    conditionPower = conditionPower1;
                    break;
                case 2:
                    costLimit = costLimit2;
                    costPower = costPower2;
                    conditionLimit = conditionLimit2;
                    conditionPower = conditionPower2;
                    break;
                case 3:
                    costLimit = costLimit3;
                    costPower = costPower3;
                    conditionLimit = conditionLimit3;
                    conditionPower = conditionPower3;
                    break;
                case 4:
                    costLimit = costLimit4;
                    costPower = costPower4;
                    conditionLimit = conditionLimit4;
                    conditionPower = conditionPower4;
                    break;
                case 5:
                    costLimit = costLimit5;
                    costPower = costPower5;
                    conditionLimit = conditionLimit5;
                    conditionPower = conditionPower5;
                    break;
                case 6:
                    costLimit = costLimit6;
                    costPower = costPower6;
                    conditionLimit = conditionLimit6;
                    conditionPower = conditionPower6;
                    break;
                case 7:
                    costLimit = costLimit7;
                    costPower = costPower7;
                    conditionLimit = conditionLimit7;
                    conditionPower = conditionPower7;
                    break;
                case 8:
                    costLimit = costLimit8;
                    costPower = costPower8;
                    conditionLimit = conditionLimit8;
                    conditionPower = conditionPower8;
                    break;
                case 9:
                    costLimit = costLimit9;
                    costPower = costPower9;
                    conditionLimit = conditionLimit9;
                    conditionPower = conditionPower9;
                    break;
            }
            // Same limit-then-power order as ship 10, but affordability goes through
            // GoldInapp.CheckGold. Example: ship 2 with one limit step at Level 8 passes the gate
            // of 7, and the badge lights if CheckGold(7000) succeeds.
            if (limit < 3)
            {
                if (PlayerPrefs.GetInt("Level", 1) > conditionLimit[limit])
                {
                    if (Singleton<GoldInapp>.Instance.CheckGold(costLimit[limit]))
                    {
                        listNotiGun[ship - 1].SetActive(true);
                        return;
                    }
                    else
                    {
                        listNotiGun[ship - 1].SetActive(false);
                    }
                }
                else
                {
                    listNotiGun[ship - 1].SetActive(false);
                }
            }
            else
            {
                listNotiGun[ship - 1].SetActive(false);
            }

            if (power < 7)
            {
                if (PlayerPrefs.GetInt("Level", 1) > conditionPower[power])
                {
                    if (Singleton<GoldInapp>.Instance.CheckGold(costPower[power]))
                    {
                        listNotiGun[ship - 1].SetActive(true);
                        return;
                    }
                    else
                    {
                        listNotiGun[ship - 1].SetActive(false);
                    }
                }
                else
                {
                    listNotiGun[ship - 1].SetActive(false);
                }
            }
            else
            {
                listNotiGun[ship - 1].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Both badges are always set together. Once the level gate passes, ships 1 to 3 match none of
    /// the branches, so their badges keep whatever state they already had.
    /// </summary>
    private void CheckNotiUnlock(int ship)
    {
        if (PlayerPrefs.GetInt("Level", 1) > levelUnlock[ship -1])
        {   
            // The currency split here is the same one ClickUnlock uses: gold for ships 4 to 7,
            // crystals for 8 and 9, pieces for 10.
            if (ship>=4 && ship <= 7)
            {
                if (Singleton<GoldInapp>.Instance.CheckGold(listCostUnlock[ship - 1]))
                {
                    listNotiUnlock[ship - 1].SetActive(true);
                    listNotiGun[ship - 1].SetActive(true);
                }
                else
                {
                    listNotiUnlock[ship - 1].SetActive(false);
                    listNotiGun[ship - 1].SetActive(false);
                }
            }
            else if (ship == 8 || ship == 9)
            {
                if (Singleton<GoldInapp>.Instance.CheckCrystal(listCostUnlock[ship - 1]))
                {
                    listNotiUnlock[ship - 1].SetActive(true);
                    listNotiGun[ship - 1].SetActive(true);
                }
                else
                {
                    listNotiUnlock[ship - 1].SetActive(false);
                    listNotiGun[ship - 1].SetActive(false);
                }
            }
            else if (ship == 10)
            {
                // Compares against the same piece constant that ClickUnlock spends.
                if (Singleton<ItemManager>.Instance.GetPiece() >= SyncDataUtil.PIECE_UNLOCK_GUN10)
                {
                    listNotiUnlock[ship - 1].SetActive(true);
                    listNotiGun[ship - 1].SetActive(true);
                }
                else
                {
                    listNotiUnlock[ship - 1].SetActive(false);
                    listNotiGun[ship - 1].SetActive(false);
                }
            }
        }
        else
        {
            listNotiUnlock[ship-1].SetActive(false);
            listNotiGun[ship - 1].SetActive(false);
        }
    }

    //===========================================
    // Show Time rent ship
    //===========================================
    void ShowTimeRentShip()
    {
        // Formats only while the rent panel is visible in the hierarchy. Each of the three fields
        // is padded to two digits. Example: 3 hours, 5 minutes and 42 seconds show as "03:05:42".
        if (uiRentGun.activeInHierarchy)
        {
            if (Rentmanager._time_remaing.Hours < 10)
            {
                hour = "0" + Rentmanager._time_remaing.Hours.ToString();
            }
            else
            {
                hour = Rentmanager._time_remaing.Hours.ToString();
            }

            if (Rentmanager._time_remaing.Minutes < 10)
            {
                min = "0" + Rentmanager._time_remaing.Minutes.ToString();
            }
            else
            {
                min = Rentmanager._time_remaing.Minutes.ToString();
            }


            if (Rentmanager._time_remaing.Seconds < 10)
            {
                sec = "0" + Rentmanager._time_remaing.Seconds.ToString();
            }
            else
            {
                sec = Rentmanager._time_remaing.Seconds.ToString();
            }

            txtTimeRent.text = string.Format("{0}:{1}:{2}", hour, min, sec);
        }
    }
    /// <summary>
    /// shipIndex is the one-based ship number, compared with
    /// Rentmanager.instance._current_minirent.index. The panel is hidden when no rent timer runs or
    /// when a different ship is rented.
    /// </summary>
    void CheckRentShip(int shipIndex)
    {
        if (Rentmanager._is_count_time)
        {   
            if (shipIndex == Rentmanager.instance._current_minirent.index)
            {
                uiRentGun.SetActive(true);
            }
            else
            {
                uiRentGun.SetActive(false);
            }
        }
        else
        {
            uiRentGun.SetActive(false);
        }
    }

    /// <summary>
    /// Removes every listener on both buttons, not only the ones AddEvenNextBack added. Call
    /// AddEvenNextBack afterwards to restore navigation.
    /// </summary>
    public void RemoveEvenNextBack()
    {
        back.onClick.RemoveAllListeners();
        next.onClick.RemoveAllListeners();
    }
    public void AddEvenNextBack()
    {
        back.onClick.AddListener(() =>
        {
            HandlerClickBack();
        });
        next.onClick.AddListener(() =>
        {
            HandlerClickNext();
        });
    }

    /// <summary>
    /// The skin handlers only play the click sound and open their panel. They skip the
    /// CheckSkinShow guard, so a skin button still responds while another skin panel is open.
    /// </summary>
    private void ClickSkin1()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        skin1.SetActive(true);
    }
    private void ClickSkin2()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        skin2.SetActive(true);
    }
    private void ClickSkin3()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        skin3.SetActive(true);
    }
    private void ClickSkin5()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        skin5.SetActive(true);
    }
    private void ClickSkin4()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        skin4.SetActive(true);
    }
    private void ClickSkin7()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        skin7.SetActive(true);
    }
    /// <summary>
    /// Every ship handler has the same shape: skip while a skin panel is open, clear the selection,
    /// set index, update the rent panel, highlight the button, show the group, repoint the
    /// neighbours, and refresh the arrows. Ship 1 sets no back target and ship 10 sets no next
    /// target. UpdateNextBack hides those arrows while the first or tenth group is active.
    /// </summary>
    private void HandClickSpaceship1()
    {
        if (CheckSkinShow())
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        DeactiveAll();
        index = 1;
        CheckRentShip(index);
        spaceship1.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship1.SetActive(true);
        actionNext = HandClickSpaceship2;
        UpdateNextBack();
    }
    private void HandClickSpaceship2()
    {
        if (CheckSkinShow())
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // Here index and the rent panel are updated before DeactiveAll, while ship 1 updates them
        // after. DeactiveAll touches neither, so the result is the same in both orders.
        index = 2;
        CheckRentShip(index);
        DeactiveAll();
        spaceship2.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship2.SetActive(true);
        actionNext = HandClickSpaceship3;
        actionBack = HandClickSpaceship1;
        UpdateNextBack();
    }
    private void HandClickSpaceship3()
    {
        if (CheckSkinShow())
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        index = 3;
        CheckRentShip(index);
        DeactiveAll();
        spaceship3.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship3.SetActive(true);
        actionNext = HandClickSpaceship4;
        actionBack = HandClickSpaceship2;
        UpdateNextBack();
    }
    private void HandClickSpaceship5()
    {
        if (CheckSkinShow())
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // Ship 5's handler is written before ship 4's, but the chain still follows numeric order:
        // ship 4's next is 5 and ship 5's back is 4.
        index = 5;
        CheckRentShip(index);
        DeactiveAll();
        spaceship5.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship5.SetActive(true);
        actionNext = HandClickSpaceship6;
        actionBack = HandClickSpaceship4;
        UpdateNextBack();
    }
    private void HandClickSpaceship4()
    {
        if (CheckSkinShow())
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        index = 4;
        CheckRentShip(index);
        DeactiveAll();
        spaceship4.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship4.SetActive(true);
        actionNext = HandClickSpaceship5;
        actionBack = HandClickSpaceship3;
        UpdateNextBack();
    }
    private void HandClickSpaceship6()
    {
        if (CheckSkinShow())
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        index = 6;
        CheckRentShip(index);
        DeactiveAll();
        spaceship6.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship6.SetActive(true);
        actionNext = HandClickSpaceship7;
        actionBack = HandClickSpaceship5;
        UpdateNextBack();
    }
    private void HandClickSpaceship7()
    {
        if (CheckSkinShow())
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        index = 7;
        CheckRentShip(index);
        DeactiveAll();
        spaceship7.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship7.SetActive(true);
        actionNext = HandClickSpaceship8;
        actionBack = HandClickSpaceship6;
        UpdateNextBack();
    }
    private void HandClickSpaceship8()
    {
        if (CheckSkinShow())
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        index = 8;
        CheckRentShip(index);
        DeactiveAll();
        spaceship8.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship8.SetActive(true);
        actionNext = HandClickSpaceship9;
        actionBack = HandClickSpaceship7;
        UpdateNextBack();
    }
    private void HandClickSpaceship9()
    {
        if (CheckSkinShow())
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        index = 9;
        CheckRentShip(index);
        DeactiveAll();
        spaceship9.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship9.SetActive(true);
        actionBack = HandClickSpaceship8;
        actionNext = HandClickSpaceship10;
        UpdateNextBack();
    }
    private void HandClickSpaceship10()
    {
        if (CheckSkinShow())
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        index = 10;
        CheckRentShip(index);
        DeactiveAll();
        spaceship10.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship10.SetActive(true);
        actionBack = HandClickSpaceship9;
        UpdateNextBack();
    }

    /// <summary>
    /// Resets all ten buttons to image state 0 and hides all ten groups. After a handler shows its
    /// own group, exactly one group is visible.
    /// </summary>
    private void DeactiveAll()
    {
        spaceship1.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship2.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship3.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship5.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship4.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship6.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship7.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship8.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship9.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship10.GetComponent<ImageChange>().ChangeImageUI(0);
        groupSpaceship4.SetActive(false);
        groupSpaceship5.SetActive(false);
        groupSpaceship3.SetActive(false);
        groupSpaceship2.SetActive(false);
        groupSpaceship1.SetActive(false);
        groupSpaceship6.SetActive(false);
        groupSpaceship7.SetActive(false);
        groupSpaceship8.SetActive(false);
        groupSpaceship9.SetActive(false);
        groupSpaceship10.SetActive(false);
    }

    /// <summary>
    /// ItemManager recomputes combatPower before it is read. Reading the field without the update
    /// would show a stale value.
    /// </summary>
    public void UpdateCP()
    {
        Singleton<ItemManager>.Instance.UpdateCP();
        txtCP.text = ItemManager.combatPower + "";
    }

    /// <summary>
    /// Shows both arrows, then hides back on the first ship and next on the tenth. activeSelf reads
    /// each group's own flag, so the result holds even while a parent object is inactive.
    /// </summary>
    public void UpdateNextBack()
    {
        back.gameObject.SetActive(true);
        next.gameObject.SetActive(true);
        if (groupSpaceship1.activeSelf)
        {
            back.gameObject.SetActive(false);
        }
        if (groupSpaceship10.activeSelf)
        {
            next.gameObject.SetActive(false);
        }
    }

    void HandlerClickBack()
    {
        if (CheckSkinShow())
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // The stored delegate runs a ship handler, which already repoints both delegates for the
        // following press.
        actionBack();
        UpdateNextBack();
    }

    void HandlerClickNext()
    {
        if (CheckSkinShow())
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // Stops at ship 10 because that handler leaves actionNext unchanged and UpdateNextBack
        // hides the next arrow.
        actionNext();
        UpdateNextBack();
    }

    /// <summary>
    /// Stores the zero-based ship in both startShip and shipTryNow, sets levelScene to 0 and
    /// DialogItemManager.check, then loads the "Loading" scene. When this screen starts again,
    /// Start reads shipTryNow. Example: trying ship 7 stores 6, and SetTrynowShip(6) later selects
    /// ship 7.
    /// </summary>
    void TryNow()
    {
        if (CheckSkinShow())
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        GameManager.levelScene = 0;
        ItemManager.startShip = index - 1;
        ItemManager.shipTryNow = index - 1;
        DialogItemManager.check = true;
        Singleton<WaitScene>.Instance.LoadScene("Loading");
    }

    /// <summary>
    /// Uses the same skin guard and click sound as the other handlers, then asks InAppManager to
    /// restore purchases.
    /// </summary>
    void RestorePurchase()
    {
        if (CheckSkinShow())
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Singleton<InAppManager>.Instance.RestorePurchases();
    }

    /// <summary>
    /// activeInHierarchy counts a skin panel as open only when it and all its parents are active.
    /// </summary>
    public bool CheckSkinShow()
    {
        if (skin1.activeInHierarchy)
        {
            return true;
        }
        if (skin2.activeInHierarchy)
        {
            return true;
        }
        if (skin3.activeInHierarchy)
        {
            return true;
        }
        if (skin5.activeInHierarchy)
        {
            return true;
        }
        if (skin4.activeInHierarchy)
        {
            return true;
        }
        if (skin7.activeInHierarchy)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// chọn súng tốt nhất/ mạnh nhất
    /// </summary>
    private void SetRecommendSpaceship(int index)
    {
        // index is zero-based. Values below 3, meaning the first three ships or -1 when none is
        // owned, leave the scroll and selection unchanged. Otherwise the content shifts left by
        // 150 units per index: index 5 moves x by -750 and selects ship 6. shipRecommend is
        // cleared on both paths, so the next Start scans again.
        if (index < 3)
        {
            ItemManager.shipRecommend = 0;
            return;
        }
        newPos.Set(contentTrans.localPosition.x - 150 * index,
                    contentTrans.localPosition.y, contentTrans.localPosition.z);
        contentTrans.localPosition = newPos;
        switch (index)
        {
            case 3:
                HandClickSpaceship4();
                break;
            case 4:
                HandClickSpaceship5();
                break;
            case 5:
                HandClickSpaceship6();
                break;
            case 6:
                HandClickSpaceship7();
                break;
            case 7:
                HandClickSpaceship8();
                break;
            case 8:
                HandClickSpaceship9();
                break;
            case 9:
                HandClickSpaceship10();
                break;
        }
        ItemManager.shipRecommend = 0;
    }
    /// <summary>
    /// Chọn súng mà ng chơi xứ dụng try now trong
    /// </summary>
    private void SetTrynowShip(int index)
    {
        // Uses the same 150-units-per-index shift, but covers all ten ships. Example: index 2
        // moves x by -300 and selects ship 3. Clearing shipTryNow afterwards stops a later Start
        // from reselecting the same ship.
        newPos.Set(contentTrans.localPosition.x - 150 * index,
                    contentTrans.localPosition.y, contentTrans.localPosition.z);
        contentTrans.localPosition = newPos;
        switch (index)
        {
            case 0:
                HandClickSpaceship1();
                break;
            case 1:
                HandClickSpaceship2();
                break;
            case 2:
                HandClickSpaceship3();
                break;
            case 3:
                HandClickSpaceship4();
                break;
            case 4:
                HandClickSpaceship5();
                break;
            case 5:
                HandClickSpaceship6();
                break;
            case 6:
                HandClickSpaceship7();
                break;
            case 7:
                HandClickSpaceship8();
                break;
            case 8:
                HandClickSpaceship9();
                break;
            case 9:
                HandClickSpaceship10();
                break;
        }
        ItemManager.shipTryNow = 0;
    }

    /// <summary>
    /// Refreshes the countdown every frame, but only while the rent timer counts; ShowTimeRentShip
    /// additionally requires the panel to be visible.
    /// </summary>
    private void Update()
    {
        // time rent
        if (Rentmanager._is_count_time)
        {
            ShowTimeRentShip();
        }
    }

    /// <summary>
    /// A ship's price table for its limit steps, or its power steps when power is true.
    /// </summary>
    public int[] GetCost(int ship, bool power)
    {
        // Builds a fresh jagged array on each call and picks entry ship - 1, so ship outside 1 to
        // 10 throws IndexOutOfRangeException. The returned array is the field itself, so writing
        // into it changes the tables CheckNotiUpgrade reads. Example: GetCost(9, true)[2] is
        // 30000.
        if (power)
        {
            return new int[][] { costPower1, costPower2, costPower3, costPower4, costPower5, costPower6, costPower7, costPower8, costPower9, costPower10 }[ship - 1];
        }
        return new int[][] { costLimit1, costLimit2, costLimit3, costLimit4, costLimit5, costLimit6, costLimit7, costLimit8, costLimit9, costLimit10 }[ship - 1];
    }

    /// <summary>
    /// The level gates that go with GetCost's table.
    /// </summary>
    public int[] GetCondition(int ship, bool power)
    {
        // Same indexing as GetCost, and entries pair up by position. Example: GetCondition(9,
        // true)[2] is 53, so the 30000-gold step needs Level above 53.
        if (power)
        {
            return new int[][] { conditionPower1, conditionPower2, conditionPower3, conditionPower4, conditionPower5, conditionPower6, conditionPower7, conditionPower8, conditionPower9, conditionPower10 }[ship - 1];
        }
        return new int[][] { conditionLimit1, conditionLimit2, conditionLimit3, conditionLimit4, conditionLimit5, conditionLimit6, conditionLimit7, conditionLimit8, conditionLimit9, conditionLimit10 }[ship - 1];
    }

    /// <summary>
    /// Unlocks the ship on show once the player Level is above its levelUnlock, paying as the
    /// unlock badge counts: listCostUnlock in gold for ships 4..7 and in crystals for 8 and 9,
    /// SyncDataUtil.PIECE_UNLOCK_GUN10 pieces for ship 10.
    /// </summary>
    public void ClickUnlock()
    {
        // Returns silently while a skin panel is open or the ship is already owned. The level
        // check shows the required levelUnlock value in a dialog. Example: ship 5 at Level 12
        // shows 12; at Level 13 it moves on to payment.
        if (CheckSkinShow() || PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(index), 0) == 1)
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Localization.LocalizationManager text = TSingleton<Localization.LocalizationManager>.Instance;
        if (PlayerPrefs.GetInt("Level", 1) <= levelUnlock[index - 1])
        {
            SingletonPopup<DialogConfirm>.Instance.Show(text.GetLocalizedValue(LocalizationKey.msg_pass_x_lv_campaign_first, levelUnlock[index - 1]));
            return;
        }
        if (index == 10)
        {
            // Ship 10 returns without any message when the player lacks pieces.
            if (Singleton<ItemManager>.Instance.GetPiece() < SyncDataUtil.PIECE_UNLOCK_GUN10)
            {
                return;
            }
            Singleton<ItemManager>.Instance.AddPiece(-SyncDataUtil.PIECE_UNLOCK_GUN10);
        }
        else if (index >= 8)
        {
            if (!Singleton<GoldInapp>.Instance.CheckCrystal(listCostUnlock[index - 1]))
            {
                // When crystals are short, a confirm dialog appears whose action opens
                // DialogInapp; nothing is spent.
                SingletonPopup<DialogConfirm>.Instance.Show(text.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal), () => SingletonPopup<DialogInapp>.Instance.Show(3, true));
                return;
            }
            Singleton<GoldInapp>.Instance.UpdateCrystal(-listCostUnlock[index - 1], SpendCrystal.UnlockShip);
        }
        else
        {
            if (!Singleton<GoldInapp>.Instance.CheckGold(listCostUnlock[index - 1]))
            {
                // When gold is short, the same kind of dialog appears leading to DialogInapp;
                // nothing is spent.
                SingletonPopup<DialogConfirm>.Instance.Show(text.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () => SingletonPopup<DialogInapp>.Instance.Show(0, true));
                return;
            }
            Singleton<GoldInapp>.Instance.UpdateGold(-listCostUnlock[index - 1], SpendGold.UnlockShip);
        }
        // The owned flag is written only after payment goes through. It must be set before
        // SetLayoutUpgrade, so that the badge refresh treats the ship as owned and switches it to
        // upgrade badges.
        PlayerPrefs.SetInt(UpgradeWP.GetSpaceShipPrefs(index), 1);
        // Reports the unlock to analytics, with the one-based ship number cast to ShipType.
        Singleton<AnalysticManager>.Instance.ShipBuyNoCash((ShipType)index);
        SetLayoutUpgrade(index - 1);
        UpdateCP();
        ShowFxUnlock();
    }

    public void ShowFxUnlock()
    {
        StartCoroutine(WaitShowFxUnlock());
    }
    /// <summary>
    /// Keeps the unlock effect visible for one second, then hides it.
    /// </summary>
    IEnumerator WaitShowFxUnlock()
    {
        fxUnlock.SetActive(true);
        yield return new WaitForSeconds(1f);
        fxUnlock.SetActive(false);
    }

    public void ShowFxUpgrade()
    {
        StartCoroutine(WaitShowFxUpgrade());
    }
    /// <summary>
    /// isUpgrade follows the effect's visibility across its two seconds on screen.
    /// </summary>
    IEnumerator WaitShowFxUpgrade()
    {
        fxUpgrade.SetActive(true);
        isUpgrade = true;
        yield return new WaitForSeconds(2f);
        fxUpgrade.SetActive(false);
        isUpgrade = false;
    }
}
