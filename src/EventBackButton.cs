/*
 * Handles the Android/desktop back action: each frame a released Escape key calls HandlerClick,
 * which buttons can also call directly. HandlerClick plays the click sound, ignores the press
 * while certain global animations or reward panels are up, then branches on the inspector-set type
 * to decide what "back" means for the current screen. Most branches first try to close the topmost
 * overlay (skin panels, reward list, popups via SequenceHideAllPopup) and only when nothing was
 * closed do they load another scene, leave a PvP room or ask to quit. A single press therefore
 * peels off one layer at a time.
 */
using UnityEngine;
using System;

public class EventBackButton : Singleton<EventBackButton>
{

	/// <summary>
	/// Selects which branch of HandlerClick runs; values 0 to 13 are handled, and any other value
	/// only plays the click sound.
	/// </summary>
	[Header ("--------------------")]
	public int type;
	public GameObject[] listObj;
	
	/// <summary>
	/// Read only by types 3 and 11; on type 3 a false value sends the press to the save-me dialog
	/// instead of leaving the scene.
	/// </summary>
	public bool endGameSuccess;

	public SoundFollow sound;

    private void Update()
    {
        // GetKeyUp is true only on the frame the key is released, so holding Escape triggers one
        // call, not one per frame.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            HandlerClick();
        }
    }

    /// <summary>
    /// Hides only the first active object in list order and reports true, so each call closes at
    /// most one entry and earlier entries take priority.
    /// </summary>
    private bool CloseObjInList()
    {
		for (int i = 0; i < listObj.Length; i++) {
			if (listObj [i].activeSelf) {
				listObj [i].SetActive (false);
                return true;
            }

		}
        return false;
    }

    public void HandlerClick()
	{
        Debug.Log("+++ EventBackButton.HandlerClick() : Void");
        // The sound plays before every guard, so presses that are then ignored still click.
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        // While any of these global states or reward panels is active the press is swallowed
        // entirely, whatever the type.
        if (ItemManager.isAnimGoldReceive)
        {
            return;
        }
        if (ItemManager.isShowDailyGift)
        {
            return;
        }
        if (UIRewardAll.instance.uiReward.activeInHierarchy || UIRewardAll.instance.uiRewardResult.activeInHierarchy)
        {
            return;
        }

        if (type == 0)//back Open Scene
        {
            // nếu đang thực hiện phần thưởng ngày => return
            if (HomeController.Instance.isSpinning)
            {
                return;
            }

            //> nếu đang mở rương
            if (HomeController.Instance.isOpenChest)
            {
                return;
            }
            // A true result means the press was spent on popups; only when it returns false does
            // the quit confirmation appear. The same pattern gates the scene loads in the later
            // branches.
            if (PopupManager.Instance.SequenceHideAllPopup())
            {
                return;
            }
            // Application.Quit runs only inside the confirm delegate, so showing the dialog alone
            // never exits.
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.popup_quit_game), delegate
                {
                    Application.Quit();		
                }, null);
                // Requested right after the dialog is shown, before and regardless of the player's
                // answer; "13" is passed through unchanged.
                AdVedioCallBack.Instance.ShowDelayFullScreen("13");

        }
        else if (type == 1 || type == 4)//back playing
        {
            // Only when a recommendation is pending and the level-choice UI exists is the
            // recommend popup closed; otherwise the press falls through to popups and then Home.
            if (ItemManager.shipRecommend != 0 && UIChooseLevel.instance != null)
            {
                SingletonPopup<UIRecommnedGun>.Instance.ClickClose();
                return;
            }
            if (PopupManager.Instance.SequenceHideAllPopup())
            {
                return;
            }
            WaitScene.Instance.LoadScene("Home");

        }
        //back selectGun
        else if (type == 2)
        {
            // Skin panels are checked in the fixed order 1, 2, 3, 5, 4, 7 and only the first
            // active one is hidden, so several open panels need several presses.
            if (IconPickUpgrade.Instance.skin1.activeInHierarchy)
            {
                IconPickUpgrade.Instance.skin1.SetActive(false);
                return;
            }
            if (IconPickUpgrade.Instance.skin2.activeInHierarchy)
            {
                IconPickUpgrade.Instance.skin2.SetActive(false);
                return;
            }
            if (IconPickUpgrade.Instance.skin3.activeInHierarchy)
            {
                IconPickUpgrade.Instance.skin3.SetActive(false);
                return;
            }
            if (IconPickUpgrade.Instance.skin5.activeInHierarchy)
            {
                IconPickUpgrade.Instance.skin5.SetActive(false);
                return;
            }
            if (IconPickUpgrade.Instance.skin4.activeInHierarchy)
            {
                IconPickUpgrade.Instance.skin4.SetActive(false);
                return;
            }
            if (IconPickUpgrade.Instance.skin7.activeInHierarchy)
            {
                IconPickUpgrade.Instance.skin7.SetActive(false);
                return;
            }
            if (PopupManager.Instance.SequenceHideAllPopup())
            {
                return;
            }

            // The flag picks the return scene: the level chooser when set, Home otherwise.
            if (ItemManager.isBackSelectLV)
            {
                WaitScene.Instance.LoadScene("ChoseLevel");
            }
            else
            {
                WaitScene.Instance.LoadScene("Home");
            }

            // Cleared in the same call, after the load has been requested.
            ItemManager.isInUpgrade = false;
        }
        else if (type == 3)//back campaignsuccess
        {
            // During the tutorial the press does nothing beyond the click.
            if (TSingleton<GameContext>.Instance.isTutorial)
            {
                return;
            }
            // While the game is still Playing this branch does nothing.
            if (GameManager.state != GameManager.State.Playing)
            {
                if (endGameSuccess)
                {
                    CrossAdPlugin.Singleton<CrossAdPlugin.CrossAdsManager>.Instance.HideFloatAds();

                    if (PopupManager.Instance.SequenceHideAllPopup())
                    {
                        return;
                    }
                    // In multiplayer the scene load sits inside the LeaveRoom callback, so it
                    // happens only when LeaveRoom invokes it.
                    if (GameManager.Instance.multiPlayer || GameManager.Instance.fourPvP)
                    {
                        PvPGameFlowHandler.Instance.LeaveRoom(delegate ()
                        {
                            WaitScene.Instance.LoadScene("EndLessChose");
                        });

                    }
                    else
                    {
                        WaitScene.Instance.LoadScene("Home");
                    }
                }
                else
                {
                    // After a loss, back acts only while the save-me dialog is open: it hides the
                    // top popup (Peek leaves it on the stack) if any exists and resumes the
                    // countdown.
                    if (UIGameplay.instance.dialogSaveMe.activeInHierarchy)
                    {
                        if (PopupManager.Instance.popupStacks.Count > 0)
                        {
                            PopupManager.Instance.popupStacks.Peek().Hide();
                        }
                        UISaveMe.instance.ResumeCountDown();
                    }
                }
            }
        }
        else if (type == 5)//mutil play
        {
            // When leaving is not allowed the press only clicks.
            if (RoomManager.isCanLeaveRoom)
            {
                PvPGameFlowHandler.Instance.LeaveRoom(delegate ()
                {
                    WaitScene.Instance.LoadScene("EndLessChose");
                });
            }
        }
        //backChoseMultiplayer
        else if (type == 6)
        {
            // Leaving is blocked only when there is no saved name and no Facebook login; either
            // one lets the press proceed.
            if (PlayerPrefs.GetString("NameUser", string.Empty) == string.Empty)
            {
                if (!SingletonGame<FBManager>.Instance.isLogin)
                {
                    return;
                }
            }
            if (PopupManager.Instance.SequenceHideAllPopup())
            {
                return;
            }
            WaitScene.Instance.LoadScene("Home");
        }
        //back Tournament
        else if (type == 7)
        {
            if (PopupManager.Instance.SequenceHideAllPopup())
            {
                return;
            }
            WaitScene.Instance.LoadScene("Tournament");
        }
        //back endlees
        else if (type == 8)
        {
            if (PopupManager.Instance.SequenceHideAllPopup())
            {
                return;
            }
            WaitScene.Instance.LoadScene("EndLessChose");
        }
        //back Campaign
        else if (type == 9)
        {
            if (PopupManager.Instance.SequenceHideAllPopup())
            {
                return;
            }
            WaitScene.Instance.LoadScene("ChoseLevel");
        }
        else if (type == 10)
        {
            // When Manager.Instance is null nothing else happens.
            if (Manager.Instance != null)
            {
                Manager.Instance.Back();
                return;
            }

        }
        //endlessport
        else if (type == 11)
        {
            // Unlike type 3, popups are closed before the game state is checked.
            if (PopupManager.Instance.SequenceHideAllPopup())
            {
                return;
            }
            if (GameManager.state != GameManager.State.Playing)
            {
                if (endGameSuccess)
                {
                    CrossAdPlugin.Singleton<CrossAdPlugin.CrossAdsManager>.Instance.HideFloatAds();
                    WaitScene.Instance.LoadScene("Event");

                }
            }
        }
        //cucumber land
        else if (type == 12)
        {
            // The reward list closes first, then popups, before the scene is left.
            if (GameManagerBossWord.instance.listReward.activeInHierarchy)
            {
                GameManagerBossWord.instance.listReward.SetActive(false);
                return;
            }
            if (PopupManager.Instance.SequenceHideAllPopup())
            {
                return;
            }

            // Removes this user's active record, then loads Home directly through SceneManager
            // rather than WaitScene.
            FirebaseManager.Instance.DelDataUserActive(GAMESTATE.user_id);
            UnityEngine.SceneManagement.SceneManager.LoadScene("Home");
        }
        //mini game
        else if (type == 13)
        {
            // Ignored during play; otherwise the per-turn damage total is reset to 0 before the
            // loop scene loads.
            if (GameManager.state == GameManager.State.Playing)
            {
                return;
            }
            if (PopupManager.Instance.SequenceHideAllPopup())
            {
                return;
            }
            ItemManager.totalDameInTurn = 0;
            WaitScene.Instance.LoadScene("BossWorldLoopy");

        }
    }
}
