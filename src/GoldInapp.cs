/*
 * Keeps the top-bar gold and crystal balances. The static gold and crystal fields mirror the Gold
 * and TotalCrystal PlayerPrefs keys. UpdateGold, ShowGoldUp and UpdateCrystal each reload from
 * prefs, add the delta, clamp at zero and write the result back; the Update variants also refresh
 * the label and report to AnalysticManager. OnEnable refreshes the labels, rebinds the buttons and
 * resets the sale visuals. Update slides the bar with the animator as GameManager.state enters or
 * leaves Playing. CheckGold and CheckCrystal compare against the static fields without rereading
 * prefs.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Localization;

public class GoldInapp : Singleton<GoldInapp>
{
	public Text txtGold;
	public Text txtCrystal;
	/// <summary>
	/// Static, so every instance shares one cached balance. It is only as current as the last call
	/// that read PlayerPrefs.
	/// </summary>
	public static int gold;
	public static int crystal;
	public bool inGame;
	/// <summary>
	/// Set when TopBarDown is played and cleared when TopBarUp is played, so each animation starts
	/// once per state change rather than every frame.
	/// </summary>
	private bool move;
	public bool notUpdate;
	public Button btnCrystal;
	public Button btnGold;
	public Animator anim;
	public Sprite sprGold;
	public Sprite sprGoldSale;
	public Sprite sprCrystal;
	public Sprite sprCrystalSale;
	public GameObject labelGoldSale;
	public GameObject labelCrystalSale;
	private string strAnimUp = "TopBarUp";
	private string strAnimDown = "TopBarDown";
	/// <summary>
	/// Dialog index passed to DialogInapp by the gold button; it defaults to 0, while the crystal
	/// button uses 3.
	/// </summary>
	private int idShowGold;
	private int idShowCrystal = 3;
	private void OnEnable()
	{
		if (!this.notUpdate)
		{
			this.UpdateTxtGold(false, 0);
			// An amount of 0 only reloads and shows the stored crystal total, but it still sends a
			// zero-amount collect event to AnalysticManager.
			this.UpdateCrystal(0, CollectCrystal.Achievement);
		}
		if (this.btnGold != null)
		{
			// The listener is removed before it is added on every enable, so repeated enables call
			// ClickGold once per click.
			this.btnGold.onClick.RemoveListener(this.ClickGold);
			this.btnGold.onClick.AddListener(this.ClickGold);
		}
		if (this.btnCrystal != null)
		{
			this.btnCrystal.onClick.RemoveListener(this.ClickCrystal);
			this.btnCrystal.onClick.AddListener(this.ClickCrystal);
		}
		if (this.inGame)
		{
			this.anim.enabled = true;
		}
		// Sprites and sale labels are first reset to their regular state, so ActiveSpriteSale only
		// has to switch on one sale look.
		if (this.btnGold != null)
		{
			this.btnGold.GetComponent<Image>().sprite = this.sprGold;
		}
		if (this.btnCrystal != null)
		{
			this.btnCrystal.GetComponent<Image>().sprite = this.sprCrystal;
		}
		if (this.labelGoldSale != null)
		{
			this.labelGoldSale.SetActive(false);
		}
		if (this.labelCrystalSale != null)
		{
			this.labelCrystalSale.SetActive(false);
		}
		if (this.btnGold != null)
		{
			this.ActiveSpriteSale();
		}
	}
	public void ActiveSpriteSale()
	{
		// A stored ItemSale of 11 gives the gold button its sale look and 13 gives it to the
		// crystal button. Any other value leaves the regular state from OnEnable.
		if (PlayerPrefs.GetInt("ItemSale") == 11)
		{
			this.btnGold.GetComponent<Image>().sprite = this.sprGoldSale;
			this.btnCrystal.GetComponent<Image>().sprite = this.sprCrystal;
			this.labelGoldSale.SetActive(true);
			this.labelCrystalSale.SetActive(false);
		}
		else if (PlayerPrefs.GetInt("ItemSale") == 13)
		{
			this.btnCrystal.GetComponent<Image>().sprite = this.sprCrystalSale;
			this.btnGold.GetComponent<Image>().sprite = this.sprGold;
			this.labelCrystalSale.SetActive(true);
			this.labelGoldSale.SetActive(false);
		}
	}
	public void ReceiveGoldLogin()
	{
		// The 1000 gold is paid only once, guarded by the FirstLoginFB flag. The dialog depends
		// only on ItemManager.isLoginFBInvite, so it can appear without a payment.
		if (PlayerPrefs.GetInt("FirstLoginFB", 0) == 0)
		{
			PlayerPrefs.SetInt("FirstLoginFB", 1);
			this.UpdateGold(1000, CollectGold.LoginFB);
		}
		if (ItemManager.isLoginFBInvite)
		{
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_get_gold_in_game, 1000, null), null, null);
		}
	}
	private void ClickGold()
	{
		if (ItemManager.isHome)
		{
			Singleton<HomeController>.Instance.CheckShowAvatar(false);
		}
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		SingletonPopup<DialogInapp>.Instance.Show(this.idShowGold, true);
	}
	private void ClickCrystal()
	{
		if (ItemManager.isHome)
		{
			Singleton<HomeController>.Instance.CheckShowAvatar(false);
		}
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		SingletonPopup<DialogInapp>.Instance.Show(this.idShowCrystal, true);
	}
	private void Update()
	{
		// Only in-game instances outside the tutorial and outside scene level 0 move the bar.
		// StartGame is excluded from the down case, so the bar stays up while a game starts.
		if (this.inGame && GameManager.levelScene != 0 && !TSingleton<GameContext>.Instance.isTutorial)
		{
			if (GameManager.state != GameManager.State.Playing && !this.move && GameManager.state != GameManager.State.StartGame)
			{
				this.move = true;
				this.anim.Play(this.strAnimDown);
			}
			if (GameManager.state == GameManager.State.Playing && this.move)
			{
				this.move = false;
				this.anim.Play(this.strAnimUp);
			}
		}
	}
	public void UpdateTxtGold(bool roll = false, int up = 0)
	{
		GoldInapp.gold = PlayerPrefs.GetInt("Gold", 0);
		if (this.txtGold != null)
		{
			this.txtGold.text = GoldInapp.gold + string.Empty;
		}
	}
	public void UpdateGold(int up, SpendGold spendGold)
	{
		GoldInapp.gold = PlayerPrefs.GetInt("Gold", 0);
		GoldInapp.gold += up;
		// Spends pass a negative up. With 200 stored and up -300, the sum -100 is clamped to 0,
		// and analytics receives 300: the requested amount, not the amount taken.
		if (GoldInapp.gold <= 0)
		{
			GoldInapp.gold = 0;
		}
		PlayerPrefs.SetInt("Gold", GoldInapp.gold);
		// UpdateTxtGold rereads prefs, so the label matches the value just saved; it ignores its
		// roll and up arguments.
		this.UpdateTxtGold(true, up);
		Singleton<AnalysticManager>.Instance.SpendGold(spendGold, -up);
	}
	public void UpdateGold(int up, CollectGold collectGold)
	{
		GoldInapp.gold = PlayerPrefs.GetInt("Gold", 0);
		GoldInapp.gold += up;
		if (GoldInapp.gold <= 0)
		{
			GoldInapp.gold = 0;
		}
		PlayerPrefs.SetInt("Gold", GoldInapp.gold);
		this.UpdateTxtGold(true, up);
		Singleton<AnalysticManager>.Instance.CollectGold(collectGold, up);
	}
	public void ShowGoldUp(int up)
	{
		// Uses the same reload, add and clamp as UpdateGold but leaves the label and analytics
		// alone. The text stays stale until UpdateTxtGold runs.
		GoldInapp.gold = PlayerPrefs.GetInt("Gold", 0);
		GoldInapp.gold += up;
		if (GoldInapp.gold <= 0)
		{
			GoldInapp.gold = 0;
		}
		PlayerPrefs.SetInt("Gold", GoldInapp.gold);
	}
	public bool CheckGold(int coutCheck)
	{
		bool result;
		if (GoldInapp.gold >= coutCheck)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}
	public void UpdateCrystal(int up, SpendCrystal spendCrystal)
	{
		GoldInapp.crystal = PlayerPrefs.GetInt("TotalCrystal", 0);
		GoldInapp.crystal += up;
		if (GoldInapp.crystal < 0)
		{
			GoldInapp.crystal = 0;
		}
		PlayerPrefs.SetInt("TotalCrystal", GoldInapp.crystal);
		if (this.txtCrystal != null)
		{
			this.txtCrystal.text = GoldInapp.crystal + string.Empty;
		}
		// Negating up reports a spend passed as a negative amount as a positive figure.
		Singleton<AnalysticManager>.Instance.SpendCrystal(spendCrystal, -up);
	}
	public void UpdateCrystal(int up, CollectCrystal collectCrystal)
	{
		GoldInapp.crystal = PlayerPrefs.GetInt("TotalCrystal", 0);
		GoldInapp.crystal += up;
		if (GoldInapp.crystal < 0)
		{
			GoldInapp.crystal = 0;
		}
		PlayerPrefs.SetInt("TotalCrystal", GoldInapp.crystal);
		if (this.txtCrystal != null)
		{
			this.txtCrystal.text = GoldInapp.crystal + string.Empty;
		}
		Singleton<AnalysticManager>.Instance.CollectCrystal(collectCrystal, up);
	}
	public bool CheckCrystal(int coutCheck)
	{
		bool result;
		if (GoldInapp.crystal >= coutCheck)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}
}
