/*
 * Lets the player pick one of nine bonus spaceships to start with, paid for with a stored count, a
 * VIP allowance or gold. The static ItemManager.startShip holds the choice as button index plus
 * one, with 0 meaning none. Each ship's count lives in PlayerPrefs under "NumSpaceship" followed
 * by button index plus two. Each button handler either gives back the ship already chosen or
 * selects it, and opens a purchase dialog when there is no count and no VIP allowance. A selection
 * goes through SetStartSpaceShip and UpdateValue, which change UICustomItem's ship image, refresh
 * the labels in UpdateItem and hide the popup.
 */
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class UIChooseSpaceship : SingletonPopup<UIChooseSpaceship>
{
    /// <summary>
    /// Start wires nine of these, index 0 through 8. Button i maps to the startShip value i + 1 and
    /// to the PlayerPrefs key "NumSpaceship" + (i + 2), so button 0 uses key NumSpaceship2.
    /// </summary>
    public Button[] btnSpaceship;
    /// <summary>
    /// Count labels matched to btnSpaceship by index. UpdateItem indexes this array with the button
    /// loop counter, so it needs at least as many entries as btnSpaceship.
    /// </summary>
    public Text[] txtCountSpaceship;
    public Button btnOk;

    /// <summary>
    /// Wires the nine ship buttons and the OK button. It then clears any start ship left in
    /// ItemManager.startShip: it adds that ship's unit back to its stored count, then resets the
    /// choice to 0, the image to the default and the labels.
    /// </summary>
    private void Start()
    {
        // Each listener calls its own handler. The handler's number is the key suffix, which is
        // one more than the button index.
        btnSpaceship[0].onClick.AddListener(() => { HandlerClickSpaceship2(); });
        btnSpaceship[1].onClick.AddListener(() => { HandlerClickSpaceship3(); });
        btnSpaceship[2].onClick.AddListener(() => { HandlerClickSpaceship4(); });
        btnSpaceship[3].onClick.AddListener(() => { HandlerClickSpaceship5(); });
        btnSpaceship[4].onClick.AddListener(() => { HandlerClickSpaceship6(); });
        btnSpaceship[5].onClick.AddListener(() => { HandlerClickSpaceship7(); });
        btnSpaceship[6].onClick.AddListener(() => { HandlerClickSpaceship8(); });
        btnSpaceship[7].onClick.AddListener(() => { HandlerClickSpaceship9(); });
        btnSpaceship[8].onClick.AddListener(() => { HandlerClickSpaceship10(); });
        btnOk.onClick.AddListener(() => { ClickClose(); });

        // Adds the chosen ship's unit back to its count. The key suffix is startShip + 1, so with
        // startShip 3 (button 2) the key is NumSpaceship4 and its count rises by one. This must
        // run before the next line clears startShip.
        PlayerPrefs.SetInt("NumSpaceship" + (ItemManager.startShip + 1), PlayerPrefs.GetInt("NumSpaceship" + (ItemManager.startShip + 1)) + 1);
        ItemManager.startShip = 0;
        // Shows image 0 with false. The deselect branches and ClickClose make the same call to
        // show that no ship is chosen.
        UICustomItem.Instance.ChangeImageSpaceship(0, false);
        UpdateItem();
    }
    /// <summary>
    /// Public entry point that opens the popup. Unity calls Start once per component instance, so
    /// the refund and reset in Start do not repeat on each Show unless the instance is recreated.
    /// </summary>
    public void Show()
    {
        Show(true, false, false);
    }
    /// <summary>
    /// Rebuilds every count label from the VIP level and PlayerPrefs. It only reads state and
    /// changes no counts.
    /// </summary>
    void UpdateItem()
    {
        for (int i = 0; i < btnSpaceship.Length; i++)
        {
            // A VIP level above 2 makes buttons 0 and 1 unlimited. Above 5, the next branch widens
            // this to every index below vip - 3, so vip 7 covers buttons 0 to 3 (ships 2 to 5).
            // These thresholds line up with the vip checks in the handlers.
            if (ItemManager.vip > 2 && i < 2)
            {
                txtCountSpaceship[i].text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("title_unlimit");
            }
            else if (ItemManager.vip > 5 && i < ItemManager.vip - 3)
            {
                txtCountSpaceship[i].text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("title_unlimit");
            }
            else
            {
                // Otherwise shows the stored count, for example "x3"; an unset key reads as 0. A
                // VIP handler can push a count below zero, and that number only appears here once
                // the slot is no longer marked unlimited.
                txtCountSpaceship[i].text = string.Format("x{0}", PlayerPrefs.GetInt("NumSpaceship" + (i + 2), 0));
            }
            // At vip 10, indexes Length - 2 and Length - 3 (7 and 6 with nine buttons) are also
            // marked unlimited, so button 7 joins them while button 8 keeps its count. This
            // matches handler 10, which has no vip bypass. The block sits inside the loop, so it
            // is rewritten on each pass, and it needs at least three buttons.
            if (ItemManager.vip == 10)
            {
                txtCountSpaceship[btnSpaceship.Length - 2].text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("title_unlimit");
                txtCountSpaceship[btnSpaceship.Length - 3].text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("title_unlimit");
            }
        }
    }
    /// <summary>
    /// Shows the chosen ship's image as index + 1, the same numbering as startShip, then refreshes
    /// the labels before hiding.
    /// </summary>
    void UpdateValue(int index)
    {
        UICustomItem.Instance.ChangeImageSpaceship(index + 1, true);
        UpdateItem();
        Hide();
    }
    /// <summary>
    /// Records the choice as index + 1 so that 0 stays free to mean none. Any previous choice is
    /// simply overwritten; only Start and the deselect branches add a unit back.
    /// </summary>
    void SetStartSpaceShip(int index)
    {
        ItemManager.startShip = index + 1;
        UpdateValue(index);
        Hide();
    }
    /// <summary>
    /// Handler for button 0 (key NumSpaceship2, startShip 1). The eight handlers below repeat its
    /// pattern with a different startShip value, key, VIP threshold, dialog id and prices.
    /// </summary>
    void HandlerClickSpaceship2()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        // Clicking the ship that is already chosen undoes the choice: its unit returns to the
        // count, startShip goes back to 0 and the image resets. The popup stays open.
        if (ItemManager.startShip == 1)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship2", PlayerPrefs.GetInt("NumSpaceship2", 0) + 1);
            UpdateItem();
            UICustomItem.Instance.ChangeImageSpaceship(0, false);
        }
        else
        {
            // A positive count, or vip above 2, lets the ship be used without buying it.
            if (PlayerPrefs.GetInt("NumSpaceship2", 0) > 0 || ItemManager.vip > 2)
            {
                // Decrements even under the VIP bypass, so a VIP player with a count of 0 stores
                // -1 here. UpdateItem shows the unlimited text for this slot instead of the
                // number.
                PlayerPrefs.SetInt("NumSpaceship2", PlayerPrefs.GetInt("NumSpaceship2", 0) - 1);

                SetStartSpaceShip(0);
            }
            else
            {
                // With no count and no allowance, opens the purchase dialog with id 5 at 500 gold.
                // The lambda is passed as the confirm action and null as the other action.
                UIDialogBuyItem.Instance.Show(5, 500, () =>
                {
                    // Gold is checked when the dialog is confirmed, not when it opens. A bought
                    // ship is selected without changing its stored count.
                    if (GoldInapp.Instance.CheckGold(500))
                    {
                        // A negative amount spends gold and tags the spend as
                        // SpendGold.ItemInGame.
                        GoldInapp.Instance.UpdateGold(-500, SpendGold.ItemInGame);
                        SetStartSpaceShip(0);
                    }
                    else
                    {
                        // If there is not enough gold, a confirm dialog opens whose yes action
                        // shows DialogInapp with 0 and true.
                        ShowDialog(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), delegate
                        {
                            DialogInapp.Instance.Show(0, true);
                        });
                    }
                }, null);


            }
        }
    }
    /// <summary>
    /// Button 1, key NumSpaceship3, startShip 2. It has the same vip above 2 bypass as button 0,
    /// and its dialog uses id 6 at 500 gold.
    /// </summary>
    void HandlerClickSpaceship3()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        if (ItemManager.startShip == 2)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship3", PlayerPrefs.GetInt("NumSpaceship3", 0) + 1);
            UpdateItem();
            UICustomItem.Instance.ChangeImageSpaceship(0, false);
        }
        else
        {
            if (PlayerPrefs.GetInt("NumSpaceship3", 0) > 0 || ItemManager.vip > 2)
            {
                PlayerPrefs.SetInt("NumSpaceship3", PlayerPrefs.GetInt("NumSpaceship3", 0) - 1);
                SetStartSpaceShip(1);
            }
            else
            {
                UIDialogBuyItem.Instance.Show(6, 500, () =>
                {
                    if (GoldInapp.Instance.CheckGold(500))
                    {
                        GoldInapp.Instance.UpdateGold(-500, SpendGold.ItemInGame);
                        SetStartSpaceShip(1);
                    }
                    else
                    {
                        ShowDialog(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), delegate
                        {
                            DialogInapp.Instance.Show(0, true);
                        });
                    }
                }, null);

            }
        }
    }
    /// <summary>
    /// Button 2, key NumSpaceship4, startShip 3. From this handler on, the VIP threshold rises,
    /// each purchase is reported to AnalysticManager, and the price depends on a second PlayerPrefs
    /// flag.
    /// </summary>
    void HandlerClickSpaceship4()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        if (ItemManager.startShip == 3)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) + 1);
            UpdateItem();
            UICustomItem.Instance.ChangeImageSpaceship(0, false);
        }
        else
        {
            // The bypass needs vip above 5. This matches UpdateItem, where vip 6 gives i < 3 and
            // so covers this button.
            if (PlayerPrefs.GetInt("NumSpaceship4", 0) > 0 || ItemManager.vip > 5)
            {
                PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) - 1);
                SetStartSpaceShip(2);
            }
            else
            {
                // When the key returned by UpgradeWP.GetSpaceShipPrefs(4) holds 1, the dialog asks
                // 1500 gold; otherwise it asks 2000. Both branches log, spend and select in the
                // same way.
                if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(4), 0) == 1)
                {
                    UIDialogBuyItem.Instance.Show(7, 1500, () =>
                    {
                        if (GoldInapp.Instance.CheckGold(1500))
                        {
                            // Only ships 4 to 10 report a purchase to analytics, by ship name, and
                            // they do so before spending the gold.
                            AnalysticManager.Instance.CustomItem("Spaceship4");
                            GoldInapp.Instance.UpdateGold(-1500, SpendGold.ItemInGame);
                            SetStartSpaceShip(2);
                        }
                        else
                        {
                            ShowDialog(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), delegate
                            {
                                DialogInapp.Instance.Show(0, true);
                            });
                        }
                    }, null);

                }
                else
                {
                    UIDialogBuyItem.Instance.Show(7, 2000, () =>
                    {
                        if (GoldInapp.Instance.CheckGold(2000))
                        {
                            AnalysticManager.Instance.CustomItem("Spaceship4");
                            GoldInapp.Instance.UpdateGold(-2000, SpendGold.ItemInGame);
                            SetStartSpaceShip(2);
                        }
                        else
                        {
                            ShowDialog(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), delegate
                            {
                                DialogInapp.Instance.Show(0, true);
                            });
                        }

                    }, null);
                }
            }
        }
    }
    /// <summary>
    /// Button 3, key NumSpaceship5, startShip 4. The bypass needs vip above 6, and UpdateItem with
    /// vip 7 gives i &lt; 4. The dialog uses id 8 at 2000 or 3000 gold, depending on the
    /// GetSpaceShipPrefs(5) flag.
    /// </summary>
    void HandlerClickSpaceship5()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        if (ItemManager.startShip == 4)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) + 1);
            UpdateItem();
            UICustomItem.Instance.ChangeImageSpaceship(0, false);
        }
        else
        {
            if (PlayerPrefs.GetInt("NumSpaceship5", 0) > 0 || ItemManager.vip > 6)
            {
                PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) - 1);
                SetStartSpaceShip(3);
            }
            else
            {
                if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(5), 0) == 1)
                {
                    UIDialogBuyItem.Instance.Show(8, 2000, () =>
                    {
                        if (GoldInapp.Instance.CheckGold(2000))
                        {
                            AnalysticManager.Instance.CustomItem("Spaceship5");
                            GoldInapp.Instance.UpdateGold(-2000, SpendGold.ItemInGame);
                            SetStartSpaceShip(3);
                        }
                        else
                        {
                            ShowDialog(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), delegate
                            {
                                DialogInapp.Instance.Show(0, true);
                            });
                        }
                    }, null);
                }
                else
                {
                    UIDialogBuyItem.Instance.Show(8, 3000, () =>
                    {
                        if (GoldInapp.Instance.CheckGold(3000))
                        {
                            AnalysticManager.Instance.CustomItem("Spaceship5");
                            GoldInapp.Instance.UpdateGold(-3000, SpendGold.ItemInGame);
                            SetStartSpaceShip(3);
                        }
                        else
                        {
                            ShowDialog(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), delegate
                            {
                                DialogInapp.Instance.Show(0, true);
                            });
                        }
                    }, null);
                }
            }
        }
    }
    /// <summary>
    /// Button 4, key NumSpaceship6, startShip 5. The bypass needs vip above 7, and the dialog uses
    /// id 9 at 2500 or 4000 gold, again chosen by that ship's flag.
    /// </summary>
    void HandlerClickSpaceship6()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        if (ItemManager.startShip == 5)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship6", PlayerPrefs.GetInt("NumSpaceship6", 0) + 1);
            UpdateItem();
            UICustomItem.Instance.ChangeImageSpaceship(0, false);
        }
        else
        {
            if (PlayerPrefs.GetInt("NumSpaceship6", 0) > 0 || ItemManager.vip > 7)
            {
                PlayerPrefs.SetInt("NumSpaceship6", PlayerPrefs.GetInt("NumSpaceship6", 0) - 1);
                SetStartSpaceShip(4);
            }
            else
            {
                if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(6), 0) == 1)
                {
                    UIDialogBuyItem.Instance.Show(9, 2500, () =>
                    {
                        if (GoldInapp.Instance.CheckGold(2500))
                        {
                            AnalysticManager.Instance.CustomItem("Spaceship6");
                            GoldInapp.Instance.UpdateGold(-2500, SpendGold.ItemInGame);
                            SetStartSpaceShip(4);
                        }
                        else
                        {
                            ShowDialog(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), delegate
                            {
                                DialogInapp.Instance.Show(0, true);
                            });
                        }
                    }, null);
                }
                else
                {
                    UIDialogBuyItem.Instance.Show(9, 4000, () =>
                    {
                        if (GoldInapp.Instance.CheckGold(4000))
                        {
                            AnalysticManager.Instance.CustomItem("Spaceship6");
                            GoldInapp.Instance.UpdateGold(-4000, SpendGold.ItemInGame);
                            SetStartSpaceShip(4);
                        }
                        else
                        {
                            ShowDialog(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), delegate
                            {
                                DialogInapp.Instance.Show(0, true);
                            });
                        }
                    }, null);
                }
            }
        }
    }
    /// <summary>
    /// Button 5, key NumSpaceship7, startShip 6. The bypass needs vip above 8, and the dialog uses
    /// id 10 at 3000 or 5000 gold.
    /// </summary>
    void HandlerClickSpaceship7()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        if (ItemManager.startShip == 6)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship7", PlayerPrefs.GetInt("NumSpaceship7", 0) + 1);
            UpdateItem();
            UICustomItem.Instance.ChangeImageSpaceship(0, false);
        }
        else
        {
            if (PlayerPrefs.GetInt("NumSpaceship7", 0) > 0 || ItemManager.vip > 8)
            {
                PlayerPrefs.SetInt("NumSpaceship7", PlayerPrefs.GetInt("NumSpaceship7", 0) - 1);
                SetStartSpaceShip(5);
            }
            else
            {
                if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(7), 0) == 1)
                {
                    UIDialogBuyItem.Instance.Show(10, 3000, () =>
                    {
                        if (GoldInapp.Instance.CheckGold(3000))
                        {
                            AnalysticManager.Instance.CustomItem("Spaceship7");
                            GoldInapp.Instance.UpdateGold(-3000, SpendGold.ItemInGame);
                            SetStartSpaceShip(5);
                        }
                        else
                        {
                            ShowDialog(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), delegate
                            {
                                DialogInapp.Instance.Show(0, true);
                            });
                        }
                    }, null);

                }
                else
                {
                    UIDialogBuyItem.Instance.Show(10, 5000, () =>
                    {
                        if (GoldInapp.Instance.CheckGold(5000))
                        {
                            AnalysticManager.Instance.CustomItem("Spaceship7");
                            GoldInapp.Instance.UpdateGold(-5000, SpendGold.ItemInGame);
                            SetStartSpaceShip(5);
                        }
                        else
                        {
                            ShowDialog(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), delegate
                            {
                                DialogInapp.Instance.Show(0, true);
                            });
                        }
                    }, null);
                }
            }
        }
    }
    /// <summary>
    /// Button 6, key NumSpaceship8, startShip 7. The bypass needs vip above 9, which UpdateItem
    /// labels at vip 10 through i &lt; 7. The dialog uses id 11 at 3500 or 6000 gold.
    /// </summary>
    void HandlerClickSpaceship8()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        if (ItemManager.startShip == 7)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship8", PlayerPrefs.GetInt("NumSpaceship8", 0) + 1);
            UpdateItem();
            UICustomItem.Instance.ChangeImageSpaceship(0, false);
        }
        else
        {
            if (PlayerPrefs.GetInt("NumSpaceship8", 0) > 0 || ItemManager.vip > 9)
            {
                PlayerPrefs.SetInt("NumSpaceship8", PlayerPrefs.GetInt("NumSpaceship8", 0) - 1);
                SetStartSpaceShip(6);
            }
            else
            {
                if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(8), 0) == 1)
                {
                    UIDialogBuyItem.Instance.Show(11, 3500, () =>
                    {
                        if (GoldInapp.Instance.CheckGold(3500))
                        {
                            AnalysticManager.Instance.CustomItem("Spaceship8");
                            GoldInapp.Instance.UpdateGold(-3500, SpendGold.ItemInGame);
                            SetStartSpaceShip(6);
                        }
                        else
                        {
                            ShowDialog(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), delegate
                            {
                                DialogInapp.Instance.Show(0, true);
                            });
                        }
                    }, null);
                }
                else
                {
                    UIDialogBuyItem.Instance.Show(11, 6000, () =>
                    {
                        if (GoldInapp.Instance.CheckGold(6000))
                        {
                            AnalysticManager.Instance.CustomItem("Spaceship8");
                            GoldInapp.Instance.UpdateGold(-6000, SpendGold.ItemInGame);
                            SetStartSpaceShip(6);
                        }
                        else
                        {
                            ShowDialog(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), delegate
                            {
                                DialogInapp.Instance.Show(0, true);
                            });
                        }
                    }, null);
                }
            }
        }
    }
    /// <summary>
    /// Button 7, key NumSpaceship9, startShip 8. The dialog uses id 12 at 4000 or 7000 gold.
    /// </summary>
    void HandlerClickSpaceship9()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        if (ItemManager.startShip == 8)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship9", PlayerPrefs.GetInt("NumSpaceship9", 0) + 1);
            UpdateItem();
            UICustomItem.Instance.ChangeImageSpaceship(0, false);
        }
        else
        {
            // Uses the same vip above 9 bypass as button 6. In UpdateItem, this slot is marked
            // unlimited only through the vip 10 override.
            if (PlayerPrefs.GetInt("NumSpaceship9", 0) > 0 || ItemManager.vip > 9)
            {
                PlayerPrefs.SetInt("NumSpaceship9", PlayerPrefs.GetInt("NumSpaceship9", 0) - 1);
                SetStartSpaceShip(7);
            }
            else
            {
                if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(9), 0) == 1)
                {
                    UIDialogBuyItem.Instance.Show(12, 4000, () =>
                    {
                        if (GoldInapp.Instance.CheckGold(4000))
                        {
                            AnalysticManager.Instance.CustomItem("Spaceship9");
                            GoldInapp.Instance.UpdateGold(-4000, SpendGold.ItemInGame);
                            SetStartSpaceShip(7);
                        }
                        else
                        {
                            ShowDialog(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), delegate
                            {
                                DialogInapp.Instance.Show(0, true);
                            });
                        }
                    }, null);
                }
                else
                {
                    UIDialogBuyItem.Instance.Show(12, 7000, () =>
                    {
                        if (GoldInapp.Instance.CheckGold(7000))
                        {
                            AnalysticManager.Instance.CustomItem("Spaceship9");
                            GoldInapp.Instance.UpdateGold(-7000, SpendGold.ItemInGame);
                            SetStartSpaceShip(7);
                        }
                        else
                        {
                            ShowDialog(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), delegate
                            {
                                DialogInapp.Instance.Show(0, true);
                            });
                        }
                    }, null);

                }
            }
        }
    }
    /// <summary>
    /// Button 8, key NumSpaceship10, startShip 9. The dialog uses id 13 at 5000 or 10000 gold.
    /// </summary>
    void HandlerClickSpaceship10()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        if (ItemManager.startShip == 9)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship10", PlayerPrefs.GetInt("NumSpaceship10", 0) + 1);
            UpdateItem();
            UICustomItem.Instance.ChangeImageSpaceship(0, false);
        }
        else
        {
            // The only handler with no VIP bypass, so this ship needs a stored count or a
            // purchase. UpdateItem's vip 10 override leaves this slot's number showing.
            if (PlayerPrefs.GetInt("NumSpaceship10", 0) > 0)
            {
                PlayerPrefs.SetInt("NumSpaceship10", PlayerPrefs.GetInt("NumSpaceship10", 0) - 1);
                SetStartSpaceShip(8);
            }
            else
            {
                if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(10), 0) == 1)
                {
                    UIDialogBuyItem.Instance.Show(13, 5000, () =>
                    {
                        if (GoldInapp.Instance.CheckGold(5000))
                        {
                            AnalysticManager.Instance.CustomItem("Spaceship10");
                            GoldInapp.Instance.UpdateGold(-5000, SpendGold.ItemInGame);
                            SetStartSpaceShip(8);
                        }
                        else
                        {
                            ShowDialog(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), delegate
                            {
                                DialogInapp.Instance.Show(0, true);
                            });
                        }
                    }, null);
                }
                else
                {
                    UIDialogBuyItem.Instance.Show(13, 10000, () =>
                    {
                        if (GoldInapp.Instance.CheckGold(10000))
                        {
                            AnalysticManager.Instance.CustomItem("Spaceship10");
                            GoldInapp.Instance.UpdateGold(-10000, SpendGold.ItemInGame);
                            SetStartSpaceShip(8);
                        }
                        else
                        {
                            ShowDialog(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), delegate
                            {
                                DialogInapp.Instance.Show(0, true);
                            });
                        }
                    }, null);
                }
            }
        }
    }
    /// <summary>
    /// Closes the popup without choosing. It resets the image to the default but leaves
    /// ItemManager.startShip unchanged, so a ship chosen earlier stays recorded.
    /// </summary>
    void ClickClose()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        UICustomItem.Instance.ChangeImageSpaceship(0, false);
        Hide();
    }
    /// <summary>
    /// Thin wrapper that hands the message and actions to DialogConfirm; NoAction defaults to null.
    /// </summary>
    public void ShowDialog(string mes, System.Action YesAction, System.Action NoAction = null)
    {
        DialogConfirm.Instance.Show(mes, YesAction, NoAction);
    }
}
