/*
 * Tracks one timed pack rental and keeps it across sessions through PlayerPrefs. Action_Rent
 * stores the expiry time, the pack as JSON and a rental flag, and sets the pack's power keys.
 * Start restores these when the flag is 2, and Update then recounts the time left each frame. Once
 * that time goes negative, Update calls Out_date, which clears those keys and the current pack.
 * Handle_MiniRentPack and HandleLiveOps only set GAMESTATE flags and remember an offer when its
 * PlayerPrefs keys allow it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Rentmanager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake to the latest instance; its object survives scene loads.
    /// </summary>
    public static Rentmanager instance = null;
    /// <summary>
    /// Static, so the time left can be read without an instance.
    /// </summary>
    public static TimeSpan _time_remaing;
    public DateTime _S_time_remaing;
    public static bool _is_count_time = false;
    /// <summary>
    /// Whole seconds left, taken each frame before the recount.
    /// </summary>
    public int a;
    public Mini_RentPack _current_minirent = new Mini_RentPack();
    public LiveOps currentLiveOps = new LiveOps();
    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Start()
    {
        if (PlayerPrefs.GetInt("IS_RENT") == 2)
        {
            // With no stored timestamp, the expiry defaults to the current time, so the restored
            // rental ends within the next frames.
            _S_time_remaing = ReadTimestamp("TimeForRent", UnbiasedTime.Instance.Now().AddSeconds(0));
            Debug.Log("day s_time" + _S_time_remaing);
            Debug.Log("day s_now" + UnbiasedTime.Instance.Now());
            _time_remaing = (_S_time_remaing) - UnbiasedTime.Instance.Now();
            Debug.Log((UnbiasedTime.Instance.Now() - UnbiasedTime.Instance.Now().AddSeconds(60)).TotalSeconds);
            // Restores the pack saved by Action_Rent, so that Out_date can reset its keys.
            _current_minirent = JsonUtility.FromJson<Mini_RentPack>(PlayerPrefs.GetString("INFOR_RENT_PACK"));
            _is_count_time = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        a = (int)_time_remaing.TotalSeconds;
        if (_is_count_time == true)
        {
            // The check uses the value from the previous frame, so Out_date runs one frame after
            // the time left turns negative.
            if (_time_remaing.TotalSeconds >= 0)
            {
                _time_remaing = (_S_time_remaing) - UnbiasedTime.Instance.Now();
            }
            else
            {
                Out_date();
            }
        }
    }


    public void Handle_MiniRentPack(Mini_RentPack _minirentpack)
    {
        // Ignores packs with an empty reference, and packs whose reference key is 1, which
        // Action_Rent sets when renting.
        if (_minirentpack._reference != string.Empty)
        {
            if (PlayerPrefs.GetInt(_minirentpack._reference) != 1)
            {
                GAMESTATE._has_rentpack = 1;
                _current_minirent = _minirentpack;
            }
        }
    }
    public void Action_Rent(int TimeForRent)
    {
        Debug.Log("rent");
        _S_time_remaing = UnbiasedTime.Instance.Now().AddSeconds(TimeForRent);
        WriteTimestamp("TimeForRent", _S_time_remaing);
        _time_remaing = (_S_time_remaing) - UnbiasedTime.Instance.Now();
        string _currentminirent = JsonUtility.ToJson(_current_minirent);

        PlayerPrefs.SetString("INFOR_RENT_PACK", _currentminirent);
        PlayerPrefs.SetInt("IS_RENT", 2);
        // Marks this pack as rented, so Handle_MiniRentPack will not offer it again until Out_date
        // sets the key back to 0.
        PlayerPrefs.SetInt(_current_minirent._reference, 1);

        // Both keys end in the pack index; Out_date resets the same two keys to 0.
        PlayerPrefs.SetInt("LimitPower" + _current_minirent.index, 3);
        PlayerPrefs.SetInt("PowerUpShip" + _current_minirent.index, 7);
        _is_count_time = true;
        GAMESTATE._has_rentpack = 0;
    }
    public void Out_date()
    {
        Debug.Log("Out_Date");
        PlayerPrefs.SetInt(_current_minirent._reference, 0);
        PlayerPrefs.SetInt("LimitPower" + _current_minirent.index, 0);
        PlayerPrefs.SetInt("PowerUpShip" + _current_minirent.index, 0);
        _is_count_time = false;
        PlayerPrefs.SetInt("IS_RENT", 0);
        // After this, _current_minirent stays null until Handle_MiniRentPack assigns a new pack.
        _current_minirent = null;
        if (ItemManager.isInUpgrade)
        {
            Singleton<IconPickUpgrade>.Instance.uiRentGun.SetActive(false);
        }
    }

    private DateTime ReadTimestamp(string key, DateTime defaultValue)
    {
        // A missing key reads as "0", and 0 is treated as unset, so the default is returned.
        long longTime = System.Convert.ToInt64(PlayerPrefs.GetString(key, "0"));
        if (longTime == 0)
        {
            return defaultValue;
        }
        return DateTime.FromBinary(longTime);
    }

    // 在 key 下寫入一個 timestamp
    private void WriteTimestamp(string key, DateTime time)
    {
        // Stores the DateTime.ToBinary value as decimal text, which ReadTimestamp turns back with
        // FromBinary.
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }

    public void HandleLiveOps(LiveOps liveops)
    {
        // Skips the offer when the key named by referenceShip is 0 or the key named by reference
        // is 1.
        if(PlayerPrefs.GetInt(liveops.referenceShip) == 0 || PlayerPrefs.GetInt(liveops.reference) == 1)
        {
            return;
        }else
        {
            GAMESTATE.hasLiveOps = 1;
            currentLiveOps = liveops;
        }
    }
}
