/*
 * Shows a boss-world result screen and records the run. Start displays this turn's damage and
 * TimeController's timebonus, then adds the turn's damage to the running total. Below 150000, the
 * turn and the cumulative total are pushed to Firebase; at or above it, the total resets to 0 and
 * nothing is pushed. The total is then saved to PlayerPrefs, a timestamp 30 minutes ahead is
 * written while fewer than 3 turns are recorded, and the turn damage is zeroed. The Home button
 * fetches boss mode data and loads BossWorldLoopy whether the fetch succeeds or fails.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class UiWinBossWorld : MonoBehaviour {
    public Text txtTime, txtTotalDame;
    public GameObject Ui;
    public Button Home;
    public TimeController time; 

    private void Awake() {
        Home.onClick.AddListener(() => { HomeBossWorld(); });
    }

    void Start() {
        ShowTotalDame();
        ShowTotalTime();
        GAMESTATE.isBossWorld = false;
        ItemManager.totalDameBossWorld += ItemManager.totalDameInTurn;
        DataDame ListDateForFireBase = new DataDame((int)ItemManager.totalDameInTurn);
        int timePlay = PlayerPrefs.GetInt("TimePlayBossWorld", 0);
        // The record key is the user id plus the play count, so id "u" with count 2 gives "u2".
        string user_id = GAMESTATE.user_id + timePlay;
        // For example, a turn of 200000 resets the total to 0 with no push, while a turn of 1000
        // is pushed.
        if (ItemManager.totalDameInTurn >= 150000) {
            ItemManager.totalDameBossWorld = 0;
        } else {
            FirebaseManager.Instance.PushDataDame(ListDateForFireBase, user_id);
            // The leaderboard receives the cumulative total, not this turn's damage.
            FirebaseManager.Instance.PushDataUserleadboard(new UserDataLeadBoard(GAMESTATE.user_id, GAMESTATE.user_firts_name, ItemManager.totalDameBossWorld), GAMESTATE.user_id);
        }
        PlayerPrefs.SetFloat("DamgeInBosWolrd", ItemManager.totalDameBossWorld);
        int turn = PlayerPrefs.GetInt("TotalTurnPlayBossMode", 0);
        if (turn < 3) {
            DateTime databeforequitwin = UnbiasedTime.Instance.Now().AddMinutes(30);
            // Stored through WriteTimestamp as DateTime.ToBinary text under "IntervalTime".
            WriteTimestamp("IntervalTime", databeforequitwin);
            Debug.Log("time" + databeforequitwin);
        }
        // Zeroed last, because the display, the total and the pushes above all read it first.
        ItemManager.totalDameInTurn = 0;
    }

    public void HomeBossWorld() {
        FirebaseManager.Instance.GetDataBossMode(OnSuccessBossMode, OnFailed);
    }

    /// <summary>
    /// On success, the fetched BossWorld is stored before the load; on failure, isBossWorld is
    /// cleared instead.
    /// </summary>
    private void OnSuccessBossMode(BossWorld _BossWorld) {
        GAMESTATE.bossWorld = _BossWorld;
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        WaitScene.Instance.LoadScene("BossWorldLoopy");
    }

    private void OnFailed(string _message) {
        GAMESTATE.isBossWorld = false;
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        WaitScene.Instance.LoadScene("BossWorldLoopy");
    }

    void ShowTotalDame() {
        txtTotalDame.text = ((int)ItemManager.totalDameInTurn).ToString();
    }

    void ShowTotalTime() {
        txtTime.text = time.timebonus.ToString();
    }

    IEnumerator WaitShowUi() {
        yield return new WaitForSeconds(0.4f);
        Ui.SetActive(true);
    }

    private DateTime ReadTimestamp(string key, DateTime defaultValue) {
        // A missing key yields "0", which returns defaultValue, and a non-numeric string makes
        // Convert.ToInt64 throw. Otherwise the value is decoded with FromBinary, which mirrors
        // WriteTimestamp's ToBinary.
        long temp = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));

        // If there is no value set then return the default value
        if (temp == 0) {
            return defaultValue;
        }

        return DateTime.FromBinary(temp);
    }

    private void WriteTimestamp(string key, DateTime time) {
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }
}
