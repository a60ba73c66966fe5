/*
 * Drives a falling bonus pickup and holds the static rules that choose which bonus to drop.
 * GetRandomType and GetRandomTypeForStone read the current ship and its power level and build an
 * unlock list with GetUnlockedShips. If enough real time has passed since the last ship spawn,
 * they ask RandomBonusManager for a ship; otherwise they return 20 (random) or -1. SetType maps
 * such a value to a sprite, and Update moves the pickup down until it leaves the screen.
 * OnTriggerEnter2D applies the bonus to the player on contact and returns the pickup to the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;
using Facebook.Unity;

public class BonusController : MonoBehaviour
{
    //enum = tilte index
    public const int SHIP_1_INDEX = 0;
    public const int SHIP_2_INDEX = 1;
    public const int SHIP_3_INDEX = 2;
    public const int SHIP_4_INDEX = 3;
    public const int SHIP_5_INDEX = 4;
    public const int SHIP_6_INDEX = 5;
    public const int SHIP_7_INDEX = 6;
    public const int SHIP_8_INDEX = 7;
    public const int SHIP_9_INDEX = 8;
    public const int SHIP_10_INDEX = 9;
    public const int BULLET_ITEM_INDEX = 10;
    public const int SUPER_ITEM_INDEX = 11;


    /// <summary>
    /// This is a 0-based index into sprites, compared on pickup with PlayerController.typeBull and
    /// the *_INDEX constants.
    /// </summary>
    public int type;
    public Sprite[] sprites;
    private SpriteRenderer render;
    public float speed;
    public float minDropDuration = 4;
    public GameManager mManager = GameManager.Instance;
    private bool super;
    private int totalShip;

    private Transform mTransform;
    private PlayerController mPlayerController;
    private Player mPlayer;

    /// <summary>
    /// The references are looked up once here; FindObjectOfType returns the first instance it
    /// finds.
    /// </summary>
    private void Awake()
    {
        mTransform = transform;
        mPlayerController = FindObjectOfType<PlayerController>();
        mPlayer = FindObjectOfType<Player>();
    }

    /// <summary>
    /// Builds a list indexed by ship number minus one: three fixed 1 entries for ships 1 to 3, then
    /// one PlayerPrefs entry (default 0, locked) for each ship from 4 to 10. That makes ten
    /// entries, which are handed to RandomBonusManager.
    /// </summary>
    public static List<int> GetUnlockedShips()
    {
        var unlockStatus = new List<int>();

        unlockStatus.Add(1); //normal laser = 1 - always unlocked
        unlockStatus.Add(1); //laser
        unlockStatus.Add(1); //seeking

        // The loop runs from shipIndex 4 through BULLET_ITEM_INDEX (10) inclusive, so ship 4 lands
        // at list index 3.
        for (var shipIndex = 4; shipIndex <= BULLET_ITEM_INDEX; shipIndex++) //lock, 6=thunder
            if (Rentmanager._is_count_time && GAMESTATE.isPvP)
            {
                // During a timed rent in PvP, the rented ship's slot is marked locked, so later
                // entries keep their indexes.
                if (shipIndex != Rentmanager.instance._current_minirent.index)
                {
                    unlockStatus.Add(PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(shipIndex), 0));
                }
                else
                {
                    unlockStatus.Add(0);
                }
            }
            else
            {
                unlockStatus.Add(PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(shipIndex), 0));
            }

        return unlockStatus;
    }

    public void CheckRentGun(int _index)
    {
    }

    public static int GetRandomType(int typeBullet, int levelBullet, float duration)
    {
        var isOnMaxLevelOfLastShip = true;

        // A ship counts as maxed once its level reaches 9 plus the stored LimitPower for its
        // 1-based number. For example, LimitPower 2 gives a threshold of 11, so level 10 is not
        // maxed and level 11 is.
        if (levelBullet < 9 + PlayerPrefs.GetInt("LimitPower" + (typeBullet + 1), 0))
            isOnMaxLevelOfLastShip = false;

        // The value 20 means random ship and is mapped to a sprite by SetType; -1 means the drop
        // cooldown has not yet elapsed.
        var state = 20; // invalid = random ship

        // When levelScene is 0, the result is always 20, with no dice roll and no cooldown check.
        if (GameManager.levelScene == 0) //normal!
        {
            state = 20;
        }
        else
        {
            var randomChance = Random.Range(0, 100);

            var unlockedStatus =
                GetUnlockedShips(); //modified in real time to comply with current unlocked ships.(shop)

            // At a boss, or on a maxed ship, a ship drop is always attempted, gated only by the
            // cooldown.
            if (GameManager.Instance.bossCampaign
                || isOnMaxLevelOfLastShip
            )
            {
                var isDropBonusTimePass = IsDropBonusTimePass(duration);
                
                if (isDropBonusTimePass)
                {
                    var randomType = new RandomBonusManager(unlockedStatus);
                    // typeBullet is 0-based while RandomBonusManager works with 1-based ship
                    // numbers, so subtracting 1 turns the result back into a type index.
                    var ship = randomType.GetRandomShip(currentShip: typeBullet + 1);
                    return (int) ship - 1; // 1..BULLET_ITEM_INDEX
                }
                else{
                    state = -1;
                }

            }
            else if (randomChance > 39) //60% chance for finding a ship random vs 40% chance of 20 Random with
            {
                // This branch runs when randomChance is 40 to 99 (60 of 100 values); 0 to 39 fall
                // through to 20.
                var isDropBonusTimePass = IsDropBonusTimePass(duration);

                if (isDropBonusTimePass)
                {
                    var randomType = new RandomBonusManager(unlockedStatus);
                    var ship = randomType.GetRandomShip(currentShip: typeBullet + 1);
                    return (int) ship - 1; // 1..BULLET_ITEM_INDEX
                }
                else{
                    state = -1;
                }
            }
            else
            {
                state = 20; //random
            }
        }

        return state;
    }

    /// <summary>
    /// Makes the same decision as GetRandomType with two differences. Results are stored in state
    /// rather than returned early. The ship branch is taken when randomChance is below 39 (0 to 38,
    /// 39 of 100 values) instead of above 39.
    /// </summary>
    public static int GetRandomTypeForStone(int typeBullet, int levelBullet, float duration)
    {
        var isOnMaxLevelOfLastShip = true;

        if (levelBullet < 9 + PlayerPrefs.GetInt("LimitPower" + (typeBullet + 1), 0))
            isOnMaxLevelOfLastShip = false;

        var state = 20; // invalid = random ship

        if (GameManager.levelScene == 0) //normal!
        {
            state = 20;
        }
        else
        {
            var unlockedStatus =
                GetUnlockedShips(); //modified in real time to comply with current unlocked ships.(shop)

            if (GameManager.Instance.bossCampaign || isOnMaxLevelOfLastShip)
            {
                var isDropBonusTimePass = IsDropBonusTimePass(duration);
                if (isDropBonusTimePass)
                {
                    var randomType = new RandomBonusManager(unlockedStatus);
                    var ship = randomType.GetRandomShip(currentShip: typeBullet + 1);
                    state = (int) ship - 1; // 1..BULLET_ITEM_INDEX
                }
                else
                {
                    state = -1;
                }
            }
            else
            {
                var randomChance = Random.Range(0, 100);

                if (randomChance < 39)
                {
                    var isDropBonusTimePass = IsDropBonusTimePass(duration);
                    if (isDropBonusTimePass)
                    {
                        var randomType = new RandomBonusManager(unlockedStatus);
                        var ship = randomType.GetRandomShip(currentShip: typeBullet + 1);
                        state = (int) ship - 1; // 1..BULLET_ITEM_INDEX
                    }
                    else
                    {
                        state = -1;
                    }
                }
                else
                {
                    state = 20; //random
                }
            }
        }

        return state;
    }

    /// <summary>
    /// This only reads lastSpawShipTime and never updates it. For example, a last spawn at 100 s, a
    /// current time of 103.5 s and a duration of 4 give 3.5 &lt; 4, so it returns false.
    /// </summary>
    public static bool IsDropBonusTimePass(float duration)
    {
        var currentTime = Time.realtimeSinceStartup;
        var lastSpawnTime = TSingleton<GameContext>.Instance.lastSpawShipTime;
        var diff = currentTime - lastSpawnTime;

        if (diff >= duration)
        {
            return true;
        }

        return false;
    }

    void Update()
    {
        // Moves down by speed units per second; once y reaches -10, the pickup returns to the pool
        // instead of being destroyed.
        mTransform.Translate(Vector3.down * Time.deltaTime * speed);
        if (mTransform.position.y <= -10) PoolUtils.Despawn(mTransform, 0);
    }

    public void SetType(int typeBonus)
    {
        type = typeBonus;
        // Values of 20 or more count back from the end of the sprite array; with 13 sprites, 21
        // gives 13 - 3 = 10.
        if (typeBonus >= 20) type = sprites.Length - (typeBonus - 18); //13 - (20-18) = 11 == eg.ship 8, 12=ship 10, 13=ship 9 <- this is boss

        render = GetComponent<SpriteRenderer>();

        render.sprite = sprites[type];
    }

    public void SuperPower()
    {
        super = true;
        // Values 51 to 99 (49 of 100) give the super item; 0 to 50 give the bullet item.
        var random = Random.Range(0, 100);
        if (random > 50)
            type = SUPER_ITEM_INDEX; //permit laser 5s
        else
            type = BULLET_ITEM_INDEX; //Buc thung

        render = GetComponent<SpriteRenderer>();
        render.sprite = sprites[type];
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            var bossBonus = BULLET_ITEM_INDEX;

            // Picking up the ship already in use, or the bullet item, raises the bullet level by
            // one instead of switching ships.
            if (mPlayerController.typeBull == type || type == bossBonus) //give randomly? upgrade something.
                mPlayerController.LevelBullUp(1);
            else if (type != SUPER_ITEM_INDEX)
            {
                // Any other non-super type switches both the weapon level data and the ship to
                // that type.
                mPlayerController.UpdateLevelBull(type);
                mPlayer.ChangePlayer(type);

                if (GameManager.Instance.fourPvP || GameManager.Instance.multiPlayer)
                {
                    // In PvP modes, the new ship (stored 1-based) and its skill are sent out
                    // through a GameDataChange event.
                    PvPGameManager.playerData.ownedShip = mPlayerController.typeBull + 1;
                    PvPGameManager.playerData.shipSkill = RoomManager.GetSkillSpaceShip(mPlayerController.typeBull);
                    TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.GameDataChange,
                        PvPGameManager.playerData);
                }
            }

            if (type == SUPER_ITEM_INDEX)
                mPlayer.SuperPower(); //10s invincibility with diamond image attached to the boat

            // This runs for every pickup type, after the type-specific effect.
            if (SingletonGame<PowerController>.Instance != null) SingletonGame<PowerController>.Instance.UpdateText();

            Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_COIN);
            mPlayer.SpawEffectTakeBonus();
            // Sound, effect and despawn follow every player contact, so each pickup is consumed by
            // one touch.
            PoolUtils.Despawn(mTransform, 0);
        }
    }
}
