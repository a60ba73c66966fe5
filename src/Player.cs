/*
 * Drives the player's ship in a Unity scene. It chooses which ship model is shown, sizes each
 * ship's laser or flame visuals from the bullet level held by PlayerController, and turns
 * enemy-bullet hits into one of three outcomes: a shield use, a lost life with a power drop, or
 * death. Hits are ignored while any protection flag is set. safeLife is raised by ActiveSafeZone,
 * ActiveShield and Invisiable and is cleared by delayed Invoke callbacks, so protection windows
 * end on a timer. Awake caches the controller and start position, and Start then applies the
 * chosen starting ship and booster items.
 */
using System;
using UnityEngine;

public class Player : MonoBehaviour
{
	/// <summary>
	/// Cached in Awake from PlayerController.Instance; every ship type, bullet level and
	/// super-state read below goes through it.
	/// </summary>
	private PlayerController playerCtrl;

	public GameObject explo;

	/// <summary>
	/// Ship models indexed by ship type; ChangePlayer shows only the matching one, so every type
	/// used must be a valid index here.
	/// </summary>
	public GameObject[] playerType;

	public GameObject exTakeBonus;

	[Header("Ship5")]
	public LineRenderer[] lazeMain;

	public LineRenderer[] lazeVien;

	/// <summary>
	/// Laser skin variants indexed by ItemManager.indexSkinSpaceship5; SetLevelLaze and
	/// SetLevelLaze10 leave only that one active.
	/// </summary>
	public GameObject[] laserSkills;

	[Header("Ship9")]
	public Transform ship9MainFire;

	public Transform ship9HeadFire;

	[Header("Ship10")]
	public Ship10Controller ship10Controller;

	public LineRenderer lazeMainLeft10;

	public LineRenderer lazeMainRight10;

	public LineRenderer lazeVienLeft10;

	public LineRenderer lazeVienRight10;

	/// <summary>
	/// Counts down in Update while fade is true; Relife resets it to 2 seconds.
	/// </summary>
	private float fadeTime = 2f;

	/// <summary>
	/// Set when a hit kills the player and cleared by Relife; while set, further hits are ignored.
	/// </summary>
	private bool isDie;

	/// <summary>
	/// True for the post-respawn window; DeactiveSafeZone uses it to decide whether the safe zone
	/// stays visible.
	/// </summary>
	private bool fade;

	/// <summary>
	/// Local position captured in Start and restored by Relife.
	/// </summary>
	private Vector3 savePosition;

	public GameObject safeZone;

	public GameObject safeSpaceShip8;

	private bool endless;

	/// <summary>
	/// Cooldown guard for ActiveShield, cleared only by Check after a random delay.
	/// </summary>
	private bool checkActive;

	/// <summary>
	/// Main hit-immunity flag read by OnTriggerEnter2D and exposed through SafeLife.
	/// </summary>
	private bool safeLife;

	/// <summary>
	/// Separate immunity flag set from outside through ActiveShieldBomb; ChangePlayer clears it for
	/// every ship type except 8.
	/// </summary>
	private bool safeLifeShieldBomb;

	/// <summary>
	/// World position from Awake; tutorial respawns return here, while Relife uses savePosition
	/// instead.
	/// </summary>
	private Vector3 startPos;

	private static Player mInstance;

	private Transform mTransform;

	/// <summary>
	/// Falls back to a scene search only when Awake has not yet stored the instance.
	/// </summary>
	public static Player Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = UnityEngine.Object.FindObjectOfType<Player>();
			}
			return mInstance;
		}
	}

	public bool SafeLife => safeLife;

	private void Awake()
	{
		mTransform = base.transform;
		mInstance = this;
		playerCtrl = PlayerController.Instance;
		startPos = base.transform.position;
		// Tutorial play grants one power-up and one super-power item; PassFirstToutorial is what
		// clears them again.
		if (TSingleton<GameContext>.Instance.isTutorial)
		{
			ItemManager.powerUp = true;
			ItemManager.numPower = 1;
			ItemManager.superPower = true;
			ItemManager.numSuper = 1;
		}
	}

	private void Start()
	{
		endless = GameManager.Instance.endless;
		// The starting-ship booster applies only to ordinary play, not to boss campaign,
		// multiplayer, four-player PvP or events.
		if (!GameManager.Instance.bossCampaign && !GameManager.Instance.multiPlayer && !GameManager.Instance.fourPvP && !GameManager.Instance.isEvent)
		{
			// Booster use is counted only for a non-zero ship on a non-zero level, but the ship is
			// applied either way and then reset to 0 so it does not carry over.
			if (ItemManager.startShip != 0 && GameManager.levelScene != 0)
			{
				AchivermentManager.coutBoosterUse++;
				Singleton<AchivermentManager>.Instance.UpdateData();
				DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 15);
			}
			playerCtrl.UpdateLevelBull(ItemManager.startShip);
			ChangePlayer(ItemManager.startShip);
			ItemManager.startShip = 0;
		}
		// Taken after ChangePlayer so Relife restores this placement.
		savePosition = base.transform.localPosition;
		// The life booster shows the safe zone from the start, and the first hit then consumes the
		// booster instead of a life.
		if (ItemManager.life)
		{
			safeZone.SetActive(true);
			AchivermentManager.coutBoosterUse++;
			Singleton<AchivermentManager>.Instance.UpdateData();
			DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 15);
		}
		// Card power is added after the starting ship has set the bullet level.
		playerCtrl.LevelBullUp(PlayerPrefs.GetInt("CardPower", 0));
	}

	/// <summary>
	/// Ship 8's shield gives 4 seconds of immunity, then keeps checkActive set for a random 14 to
	/// 21 seconds (the int Range excludes 22), so calls in between do nothing.
	/// </summary>
	public void ActiveShield()
	{
		if (!checkActive)
		{
			safeSpaceShip8.SetActive(value: true);
			Invoke("DeactiveShield", 4f);
			Invoke("Check", UnityEngine.Random.Range(14, 22));
			checkActive = true;
			safeLife = true;
		}
	}

	public void ActiveShieldBomb(bool safe)
	{
		safeLifeShieldBomb = safe;
	}

	/// <summary>
	/// Ends the timed window opened by ActiveShield or Invisiable by hiding the ship 8 shield and
	/// clearing safeLife.
	/// </summary>
	private void DeactiveShield()
	{
		safeSpaceShip8.SetActive(value: false);
		safeLife = false;
	}

	/// <summary>
	/// Two seconds of immunity with no visual effect, used right after a life or booster is lost.
	/// </summary>
	public void Invisiable()
	{
		safeLife = true;
		Invoke("DeactiveShield", 2f);
	}

	private void Check()
	{
		checkActive = false;
	}

	private void Update()
	{
		if (fade)
		{
			fadeTime -= Time.deltaTime;
			if (fadeTime <= 0f)
			{
				fade = false;
			}
		}
	}

	/// <summary>
	/// Applies a ship type and level directly. Types 4, 8 and 9 get their laser or flame size
	/// recomputed from the new level.
	/// </summary>
	public void SetShip(int type, int level)
	{
		playerCtrl.typeBull = type;
		playerCtrl.levelBull = level;
		playerCtrl.levelBulletSave = level;
		ChangePlayer(playerCtrl.typeBull);
		if (playerCtrl.typeBull == 4)
		{
			SetLevelLaze();
		}
		if (playerCtrl.typeBull == 9)
		{
			// A stored value of 2 is the one written when ship 10 absorbs its first endless hit,
			// so that absorbed state is restored here.
			if (PlayerPrefs.GetInt(GAMESTATE.STATE_GUN10_ENDLESS) == 2)
			{
				ship10Controller.ChangeLife();
			}
			SetLevelLaze10();
		}
		if (playerCtrl.typeBull == 8)
		{
			SetLevelLaze9();
		}
	}

	public int GetPower()
	{
		return playerCtrl.levelBull;
	}

	/// <summary>
	/// Re-fetches the controller if this is called before Awake has cached it.
	/// </summary>
	public int GetTypeShip()
	{
		if (playerCtrl != null)
		{
			return playerCtrl.typeBull;
		}
		playerCtrl = PlayerController.Instance;
		return playerCtrl.typeBull;
	}

	/// <summary>
	/// Maps ship type and skill to an image index. Each type's base is its own number (type 9 uses
	/// 18), and some skills pick higher indexes. The single-player image is the next index, so type
	/// 4 with skill 2 gives 16 for two players and 17 otherwise; unknown types give 0 or 1.
	/// </summary>
	public static int GetPvPShipImageIndex(int typeSpaceShip, int skill, bool twoPlayer)
	{
		int result = 0;
		switch (typeSpaceShip)
		{
			case 0:
				result = 0;
				if (skill == 1)
				{
					result = 17;
				}
				if (skill == 2)
				{
					result = 9;
				}
				if (skill == 3)
				{
					result = 10;
				}
				break;
			case 1:
				result = 1;
				if (skill == 1)
				{
					result = 11;
				}
				break;
			case 2:
				result = 2;
				if (skill == 1)
				{
					result = 12;
				}
				break;
			case 3:
				result = 3;
				if (skill == 1)
				{
					result = 15;
				}
				break;
			case 4:
				result = 4;
				if (skill == 1)
				{
					result = 13;
				}
				if (skill == 2)
				{
					result = 16;
				}
				break;
			case 5:
				result = 5;
				break;
			case 6:
				result = 6;
				if (skill == 1)
				{
					result = 14;
				}
				break;
			case 7:
				result = 7;
				break;
			case 8:
				result = 8;
				break;
			case 9:
				result = 18;
				break;
		}
		if (!twoPlayer)
		{
			result++;
		}
		return result;
	}

	/// <summary>
	/// Restores a dead player: it resets the position and controller, opens a 3-second safe zone
	/// and a 2-second fade, and after 2 seconds ReCheck hides the zone and requests an interstitial
	/// ad from the configured provider.
	/// </summary>
	public void Relife()
	{
		base.transform.localPosition = savePosition;
		playerCtrl.SetDefaut();
		fade = true;
		ActiveSafeZone();
		fadeTime = 2f;
		Invoke("ReCheck", 2f);
		// Hits count again from here, but the safeLife set by ActiveSafeZone still blocks them for
		// 3 seconds.
		isDie = false;
		if (SingletonGame<PowerController>.Instance != null)
		{
			SingletonGame<PowerController>.Instance.UpdateText();
		}
	}

	public void ReCheck()
	{
		if (safeZone != null)
		{
			safeZone.SetActive(value: false);
		}
		else
		{
			Debug.LogError("safeZone nullllllllllllllllll");
		}
		if (ItemManager.typeAds == ItemManager.TypeAds.IRONSOURCE)
		{
			Singleton<IronSourceManager>.Instance.LoadInterAd();
		}
		else if (ItemManager.typeAds == ItemManager.TypeAds.ADMOB)
		{
			Singleton<AdmobManager>.Instance.RequestInterstitial();
		}
	}

	public void EndLife()
	{
		Invisiable();
	}

	/// <summary>
	/// In endless mode this hides the safe zone; in every mode it re-enables the collider.
	/// </summary>
	public void EndLife2()
	{
		if (endless)
		{
			safeZone.SetActive(value: false);
		}
		GetComponent<Collider2D>().enabled = true;
	}

	/// <summary>
	/// True only while neither the tutorial-pass key nor the level key has been written.
	/// </summary>
	public static bool IsFirstToutorial()
	{
		return PlayerPrefs.GetInt("firstTutorialPass", 0) == 0 && PlayerPrefs.GetInt("Level", 0) == 0;
	}

	/// <summary>
	/// Clears the item grants made in Awake and writes both keys, so IsFirstToutorial returns false
	/// afterwards.
	/// </summary>
	public static void PassFirstToutorial()
	{
		ItemManager.powerUp = false;
		ItemManager.numPower = 0;
		ItemManager.superPower = false;
		ItemManager.numSuper = 0;
		PlayerPrefs.SetInt("Level", 1);
		PlayerPrefs.SetInt("firstTutorialPass", 1);
	}

	/// <summary>
	/// Tutorial death hides the player for 1 second and respawns at startPos with a safe zone;
	/// lives, level and game state are left unchanged.
	/// </summary>
	private void DieOnTutorial()
	{
		Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_EXPLOSE1);
		UnityEngine.Object.Instantiate(explo, base.transform.position, Quaternion.identity);
		base.gameObject.SetActive(value: false);
		Invoke("RealiveOnTutorial", 1f);
	}

	private void RealiveOnTutorial()
	{
		base.transform.position = startPos;
		base.gameObject.SetActive(value: true);
		ActiveSafeZone();
	}

	private void OnTriggerEnter2D(Collider2D c)
	{
		// Only colliders tagged "Ebull" hurt, and only while no immunity flag is set, the player
		// is alive and neither win state is active.
		if (c.gameObject.tag == "Ebull" && !safeLifeShieldBomb && GameManager.state != GameManager.State.Win && !isDie && !ItemManager.isInvi && !safeLife && GameManager.state != GameManager.State.Win4Pvp)
		{
			playerCtrl.isFireSheildStart = false;
			// Bullets that are not enemies are told they hit through HitFlore.
			if (c.GetComponent<Enemy>() == null && c.GetComponent<EBull>() != null)
			{
				c.GetComponent<EBull>().HitFlore();
			}
			// The life booster absorbs the first hit and gives 2 seconds of immunity in place of a
			// life.
			if (ItemManager.life)
			{
				if (TSingleton<GameContext>.Instance.isTutorial)
				{
					DieOnTutorial();
					return;
				}
				safeZone.SetActive(value: false);
				ItemManager.life = false;
				EndLife();
				return;
			}
			GamePlayMode gameMode = GameManager.Instance.GetGameMode();
			if (endless && (GameManager.Instance.endlessLife > 0 || (gameMode == GamePlayMode.PVP && PvPGameManager.playerData.life > 0)))
			{
				// Ship 9's first hit only switches Ship10Controller's life state and is persisted
				// as 2; later hits restart its skill and continue as a normal life loss.
				if (playerCtrl.typeBull == 9)
				{
					ship10Controller.DisableSkill();
					if (!ship10Controller.isRelife)
					{
						PlayerPrefs.SetInt(GAMESTATE.STATE_GUN10_ENDLESS, 2);
						ship10Controller.ChangeLife();
						ActiveSafeZone();
						return;
					}
					ship10Controller.StopSkill();
					ship10Controller.ReStartSkill();
				}
				if (TSingleton<GameContext>.Instance.isTutorial)
				{
					DieOnTutorial();
					return;
				}
				ActiveSafeZone();
				if (gameMode == GamePlayMode.PVP)
				{
					PvPGameManager.playerData.life--;
					TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.GameDataChange, PvPGameManager.playerData);
				}
				else
				{
					GameManager.Instance.LoseLife();
					GameManager.Instance.SaveLife();
				}
				UnityEngine.Object.Instantiate(explo, base.transform.position, Quaternion.identity);
				Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_EXPLOSE1);
				// DownBull receives (level + 1) / 2 - 1 in integer math, clamped at 0: level 7
				// gives 3, level 2 gives 0, and level 0 gives -1, which becomes 0.
				int num = (playerCtrl.levelBull + 1) / 2 - 1;
				if (num < 0)
				{
					num = 0;
				}
				playerCtrl.DownBull(num);
				if (playerCtrl.typeBull == 4)
				{
					SetLevelLaze();
				}
				EndLife();
				if (SingletonGame<PowerController>.Instance != null)
				{
					SingletonGame<PowerController>.Instance.UpdateText();
				}
				// Returns while lives remain; at zero it falls through to the death path below,
				// after setting GameOver outside multiplayer and four-player PvP.
				if (gameMode == GamePlayMode.PVP)
				{
					if (PvPGameManager.playerData.life > 0)
					{
						return;
					}
				}
				else if (GameManager.Instance.endlessLife > 0)
				{
					return;
				}
				if (!GameManager.Instance.multiPlayer && !GameManager.Instance.fourPvP)
				{
					GameManager.state = GameManager.State.GameOver;
				}
			}
			// Outside endless mode, ship 9 still gets its one absorbed hit.
			if (!endless && playerCtrl.typeBull == 9)
			{
				ship10Controller.DisableSkill();
				if (!ship10Controller.isRelife)
				{
					ship10Controller.ChangeLife();
					ActiveSafeZone();
					return;
				}
			}
			if (TSingleton<GameContext>.Instance.isTutorial)
			{
				DieOnTutorial();
				return;
			}
			// Death plays the explosion, sets isDie and disables the object; networked modes also
			// send a Death event.
			Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_EXPLOSE1);
			UnityEngine.Object.Instantiate(explo, base.transform.position, Quaternion.identity);
			isDie = true;
			base.gameObject.SetActive(value: false);
			if (GameManager.Instance.multiPlayer || GameManager.Instance.fourPvP)
			{
				TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.Death, null);
			}
			// Non-endless modes except four-player PvP end the game here; endless mode decided
			// GameOver above.
			if (!endless && !GameManager.Instance.fourPvP)
			{
				GameManager.state = GameManager.State.GameOver;
			}
		}
	}

	/// <summary>
	/// A PvP-lives version of the endless hit path that also resizes ship 9's laser, disabling the
	/// player only once those lives reach 0.
	/// </summary>
	private void DieInEndless()
	{
		if (TSingleton<GameContext>.Instance.isTutorial)
		{
			DieOnTutorial();
			return;
		}
		ActiveSafeZone();
		PvPGameManager.playerData.life--;
		GameManager.Instance.SaveLife();
		UnityEngine.Object.Instantiate(explo, base.transform.position, Quaternion.identity);
		Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_EXPLOSE1);
		int num = (playerCtrl.levelBull + 1) / 2 - 1;
		if (num < 0)
		{
			num = 0;
		}
		playerCtrl.DownBull(num);
		if (playerCtrl.typeBull == 4)
		{
			SetLevelLaze();
		}
		if (playerCtrl.typeBull == 9)
		{
			SetLevelLaze10();
		}
		EndLife();
		if (SingletonGame<PowerController>.Instance != null)
		{
			SingletonGame<PowerController>.Instance.UpdateText();
		}
		if (PvPGameManager.playerData.life > 0)
		{
			return;
		}
		isDie = true;
		base.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Opens 3 seconds of immunity with the safe zone shown, after which DeactiveSafeZone runs.
	/// </summary>
	public void ActiveSafeZone()
	{
		safeLife = true;
		if (safeZone != null)
		{
			safeZone.SetActive(value: true);
		}
		else
		{
			Debug.LogError("safeZone nullllllllllllllllll");
		}
		Invoke("DeactiveSafeZone", 3f);
	}

	public void DeactiveSafeZone()
	{
		if (safeZone != null)
		{
			// Visibility follows fade, so the zone stays shown only while the post-respawn fade is
			// still running.
			safeZone.SetActive(fade);
		}
		else
		{
			Debug.LogError("safeZone nullllllllllllllllll");
		}
		safeLife = false;
	}

	/// <summary>
	/// Parented to the player so the effect follows the ship.
	/// </summary>
	public void SpawEffectTakeBonus()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(exTakeBonus, base.transform.position, Quaternion.identity);
		gameObject.transform.parent = base.transform;
	}

	/// <summary>
	/// Ship 5 laser width is 0.3 + 0.15 × level, or 0.5 + 0.15 × level for skin 1; super forces
	/// level 13, so level 4 gives 0.9 and super gives 2.25.
	/// </summary>
	public void SetLevelLaze(bool sp = false)
	{
		for (int i = 0; i < laserSkills.Length; i++)
		{
			laserSkills[i].SetActive(value: false);
		}
		laserSkills[ItemManager.indexSkinSpaceship5].SetActive(value: true);
		int level = playerCtrl.levelBull;
		if (sp || playerCtrl.super)
		{
			level = 13;
		}
		float width = 0.3f + 0.15f * level;
		if (ItemManager.indexSkinSpaceship5 == 1)
		{
			width = 0.5f + 0.15f * level;
		}
		lazeMain[ItemManager.indexSkinSpaceship5].startWidth = width;
		lazeMain[ItemManager.indexSkinSpaceship5].endWidth = width;
		if (sp || playerCtrl.super)
		{
			// Super uses sub-list 11 and a fixed arc; otherwise the arc half-height is 0.15 + 0.02
			// × level, so level 5 gives ±0.25.
			TwoDLaserPack.LineBasedLaser componentInChildren = playerType[playerCtrl.typeBull].GetComponentInChildren<TwoDLaserPack.LineBasedLaser>();
			componentInChildren.ActiveSubList(11);
			componentInChildren.SetArcY(-0.37f, 0.37f);
		}
		else if (!playerCtrl.super)
		{
			TwoDLaserPack.LineBasedLaser componentInChildren2 = playerType[playerCtrl.typeBull].GetComponentInChildren<TwoDLaserPack.LineBasedLaser>();
			componentInChildren2.SetArcY(-0.15f - 0.02f * (float)playerCtrl.levelBull, 0.15f + 0.02f * (float)playerCtrl.levelBull);
			componentInChildren2.ActiveSubList(playerCtrl.levelBull);
		}
	}

	/// <summary>
	/// Ship 9's flame has x-scale 0.5 + 0.075 × level, but sp forces 1.4, while super without sp
	/// uses level 13 for 1.475. The head scale is that value plus 0.7 on all axes.
	/// </summary>
	public void SetLevelLaze9(bool sp = false)
	{
		int level = playerCtrl.levelBull;
		if (sp || playerCtrl.super)
		{
			level = 13;
		}
		float width = ((!sp) ? (0.5f + 0.075f * level) : 1.4f);
		ship9MainFire.localScale = new Vector3(width, ship9MainFire.localScale.y, ship9MainFire.localScale.z);
		float headScale = 0.7f + width;
		ship9HeadFire.localScale = new Vector3(headScale, headScale, headScale);
	}

	/// <summary>
	/// Ship 10's twin lasers use width 0.6 + 0.1 × level, so super level 13 gives 1.9; it shares
	/// the skin-indexed laserSkills and skips a missing LineBasedLaser.
	/// </summary>
	public void SetLevelLaze10(bool sp = false)
	{
		for (int i = 0; i < laserSkills.Length; i++)
		{
			laserSkills[i].SetActive(value: false);
		}
		laserSkills[ItemManager.indexSkinSpaceship5].SetActive(value: true);
		int level = playerCtrl.levelBull;
		if (sp || playerCtrl.super)
		{
			level = 13;
		}
		float width = 0.6f + 0.1f * level;
		lazeMainLeft10.startWidth = width;
		lazeMainLeft10.endWidth = width;
		lazeMainRight10.startWidth = width;
		lazeMainRight10.endWidth = width;
		if (sp || playerCtrl.super)
		{
			TwoDLaserPack.LineBasedLaser componentInChildren = playerType[playerCtrl.typeBull].GetComponentInChildren<TwoDLaserPack.LineBasedLaser>();
			if (componentInChildren != null)
			{
				componentInChildren.ActiveSubList(11);
				componentInChildren.SetArcY(-0.37f, 0.37f);
			}
		}
		else if (!playerCtrl.super)
		{
			TwoDLaserPack.LineBasedLaser componentInChildren2 = playerType[playerCtrl.typeBull].GetComponentInChildren<TwoDLaserPack.LineBasedLaser>();
			if (componentInChildren2 != null)
			{
				componentInChildren2.SetArcY(-0.15f - 0.02f * (float)playerCtrl.levelBull, 0.15f + 0.02f * (float)playerCtrl.levelBull);
				componentInChildren2.ActiveSubList(playerCtrl.levelBull);
			}
		}
	}

	/// <summary>
	/// Types 4, 9 and 8 resize their effects here, and every type other than 8 clears bomb-shield
	/// immunity and cancels shield preparation.
	/// </summary>
	public void ChangePlayer(int type)
	{
		for (int i = 0; i < playerType.Length; i++)
		{
			playerType[i].SetActive(value: false);
		}
		playerType[type].SetActive(value: true);
		if (type == 4)
		{
			SetLevelLaze();
		}
		if (type == 9)
		{
			SetLevelLaze10();
		}
		if (type == 8)
		{
			playerCtrl.isFireSheildStart = false;
			SetLevelLaze9();
		}
		else
		{
			ActiveShieldBomb(safe: false);
			playerCtrl.CancelPrepareSheild();
		}
	}

	/// <summary>
	/// Starts super state with its timer at 0 and turns on the first child of each ship child that
	/// has more than three children; lasers for types 4 and 9 are then sized at the super level.
	/// </summary>
	public void SuperPower()
	{
		playerCtrl.super = true;
		playerCtrl.timesuper = 0f;
		for (int i = 0; i < base.transform.childCount; i++)
		{
			if (base.transform.GetChild(i).childCount > 3)
			{
				base.transform.GetChild(i).GetChild(0).gameObject.SetActive(value: true);
			}
		}
		if (playerCtrl.typeBull == 4)
		{
			SetLevelLaze(sp: true);
		}
		if (playerCtrl.typeBull == 9)
		{
			SetLevelLaze10(sp: true);
		}
	}
}
