/*
 * Popup that lets the player type a numeric room code and join a player-versus-player room.
 * OnValueChange checks each edit through RoomCodeFactory, compares the stake the code encodes with
 * the player's crystal or gold balance, and shows the result in txtNoteCode. It stores the code in
 * codeRoomJoin only when every check passes. ClickJoin reads that field, so the join button does
 * nothing until the last edit was accepted. The join itself runs through PvPGameFlowHandler once
 * the popup has hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDialogJoin : SingletonPopup<UIDialogJoin> {

	public Button btnClose;
	public Button btnJoin;
	public InputField inputCode;
	public Text txtNoteCode;
	/// <summary>
	/// Zero means there is no accepted code. OnValueChange resets it on entry and sets it only on
	/// its two success branches.
	/// </summary>
	public int codeRoomJoin;

    private void Start()
    {
		btnClose.onClick.AddListener(delegate {
				ClickClose();
			});
		btnJoin.onClick.AddListener(delegate {
				ClickJoin();
			});
    }

	public void Show(){
		base.Show(true,false,false);
	}

	void ClickClose(){
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		Hide();
	}

	void ClickJoin(){
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		if (codeRoomJoin == 0)
			return;
		// If the saved "Level" is below 5, the player sees a localized message instead of joining.
		// The stored code is kept, so a later tap runs the check again.
		if (PlayerPrefs.GetInt("Level") < 5) {
			SingletonPopup<DialogConfirm>.Instance.Show (TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue (LocalizationKey.msg_pass_x_lv_campaign_first,4));
			return;
		}

		BetTypeAmount gameType = RoomCodeFactory.ConvertRoomCodeToBetType (codeRoomJoin);
        GameManager.difficultLevelCampaign = 0;
        DailyQuestManager.UpdateData(1, TypeDailyQuest.SOCIAL, 20);
        // The config is built and the room joined inside the Hide callback, so both happen after
        // the popup has hidden.
        Hide (delegate {
			PvPGameConfig pvpConfig = UIQuickPlay1vs1.CreateGameConfig(2, RoomCodeFactory.RoomCodeToCoin(codeRoomJoin),
				gameType == BetTypeAmount.Crystal5 ? BetType.Crystal : BetType.Gold,
				new int[] { 100 }, codeRoomJoin.ToString());

			TSingleton<PvPGameFlowHandler>.Instance.JoinRoomWithCode(pvpConfig);
		});
	}

	public void OnValueChange(){
		// Cleared first so that every early return leaves joining disabled. The note also starts
		// red and turns yellow only when the balance check passes.
		codeRoomJoin = 0;
		string guiString = inputCode.text;
		int codeInput = 0;
		txtNoteCode.color = Color.red;
		if (!int.TryParse (guiString, out codeInput)) {
			txtNoteCode.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue (LocalizationKey.msg_code_room_not_valid);
			return;
		}
		BetTypeAmount gameType = RoomCodeFactory.ConvertRoomCodeToBetType (codeInput);
		if (RoomCodeFactory.RoomCodeToCoin (codeInput) == 0) {
			txtNoteCode.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue (LocalizationKey.msg_code_room_not_valid);
			return;
		}
		int amount = RoomCodeFactory.RoomCodeToCoin (codeInput);
		if (gameType == BetTypeAmount.Crystal5) {
			if (Singleton<GoldInapp>.Instance.CheckCrystal (amount)) {
				txtNoteCode.color = Color.yellow;
				txtNoteCode.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue ("msg_bet_amount_crystal", amount);
				codeRoomJoin = codeInput;
			} else {
				txtNoteCode.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue ("msg_not_enough_x_crystal", amount);
			}
		} else {
			if (Singleton<GoldInapp>.Instance.CheckGold (amount)) {
				txtNoteCode.color = Color.yellow;
				txtNoteCode.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue ("msg_bet_amount_gold", amount);
				codeRoomJoin = codeInput;
			} else {
				txtNoteCode.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue ("msg_not_enough_x_gold", amount);
			}
		}
	}
}
