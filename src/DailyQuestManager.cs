/*
 * Tracks six daily quest slots (campaign, boss, endless, PvP, other, social), each as a quest id
 * plus a progress count held in static fields and mirrored to PlayerPrefs under slot keys 1 to 6.
 * On Start it compares the stored Day and Year with the local clock: a first or later day draws
 * fresh ids through StartNew, and the same day restores them through GetCurrentValue. UpdateData
 * adds progress to a slot whose id matches and sets its claim flag once the quest's require is
 * met. GetNotifiCation reads those flags to decide on an alert.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class DailyQuestManager : MonoBehaviour
{ 
    /// <summary>
    /// Slot 1 quest id, drawn from 1 to 4. It stays 0 until StartNew or GetCurrentValue runs. Each
    /// _Value field is the matching slot's progress.
    /// </summary>
    public static int campain_Quest = 0;
    public static int campain_Value;

    /// <summary>
    /// Slot 2, ids 5 to 8.
    /// </summary>
    public static int boss_Quest;
    public static int boss_Value;

    /// <summary>
    /// Slot 3, ids 9 to 11.
    /// </summary>
    public static int endless_Quest;
    public static int endless_Value;

    /// <summary>
    /// Slot 4, ids 12 to 14.
    /// </summary>
    public static int pvp_Quest;
    public static int pvp_Value;

    /// <summary>
    /// Slot 5, ids 15 to 17.
    /// </summary>
    public static int other_Quest;
    public static int other_Value;
   
    /// <summary>
    /// Slot 6, ids 18 to 22.
    /// </summary>
    public static int social_Quest;
    public static int social_Value;
  
    public static bool isGoSpin;
    public static bool isGoBoss;
    public static bool isGoEndless;
    public static bool isGoInvite;
    public static bool isGoVideo;

    public static int countPVPWin;
      
    /// <summary>
    /// Set only by GetInternetTime; StartCheck reads System.DateTime.Now instead.
    /// </summary>
    System.DateTime UtcNow;
   
    void Awake(){
        // Keeps this object alive across scene loads; the quest state itself lives in static
        // fields.
        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {
        // A stored Day of 0 means no day is recorded (first run, or cleared by the year rollover
        // in StartCheck), so a fresh set is drawn.
        if (PlayerPrefs.GetInt("Day", 0) != 0)
        {
            StartCheck();
        }
        else
        {
            StartNew();
        }
    }
    /// <summary>
    /// Reads the current time from the Date header of an HTTP response and stores it in UtcNow.
    /// Without a header it falls back to the same stored-day check that Start performs.
    /// </summary>
    public IEnumerator GetInternetTime()
    {
        UnityWebRequest myHttpWebRequest = UnityWebRequest.Get("https://www.google.com");
        yield return myHttpWebRequest.Send();
        // The header has the fixed layout "Ddd, DD Mon YYYY HH:MM:SS GMT", so day starts at offset
        // 5, month name at 8, year at 12, hour at 17 and minute at 20.
        string netTime = myHttpWebRequest.GetResponseHeader("date");
        if (netTime != null)
        {
            int day;
            // A field that fails to parse stays 0, and the DateTime constructor throws for a zero
            // year or day; month is never 0 because setMonth never returns it.
            int.TryParse(netTime.Substring(5, 2), out day);
            int month = setMonth(netTime.Substring(8, 3));
            int year;
            int.TryParse(netTime.Substring(12, 4), out year);
            int hours;
            int.TryParse(netTime.Substring(17, 2), out hours);
            int minutes;
            int.TryParse(netTime.Substring(20, 2), out minutes);
            // Seconds are dropped. The kind is Unspecified, which ToLocalTime below treats as UTC,
            // matching the GMT header.
            System.DateTime timeDownloaded = new System.DateTime(year, month, day, hours, minutes, 0);
            UtcNow = timeDownloaded;
            Debug.Log(UtcNow);
            Debug.Log(UtcNow.ToLocalTime());
        }
        else
        {
            if (PlayerPrefs.GetInt("Day", 0) != 0)
            {
                StartCheck();
            }
            else
            {
                StartNew();
            }
        }
    }
    /// <summary>
    /// Maps a three-letter English month name, as found in the Date header, to 1 through 12; any
    /// other text yields 10.
    /// </summary>
    public int setMonth(string month)
    {
        switch (month)
        {
            case "Jan":
                return 1;
            case "Feb":
                return 2;
            case "Mar":
                return 3;
            case "Apr":
                return 4;
            case "May":
                return 5;
            case "Jun":
                return 6;
            case "Jul":
                return 7;
            case "Aug":
                return 8;
            case "Sep":
                return 9;
            case "Oct":
                return 10;
            case "Nov":
                return 11;
            case "Dec":
                return 12;
            default:
                return 10;
        }
    }
    /// <summary>
    /// Compares the local date with the stored Year and Day. A later day of the same year redraws;
    /// the same day restores only when IsNewDailyQuest is set and otherwise redraws; a later year
    /// clears Day, stores the new year and redraws. An earlier day or year matches no branch, so
    /// the slots keep their zero defaults.
    /// </summary>
    private void StartCheck()
    {
        if(System.DateTime.Now.Year == PlayerPrefs.GetInt("Year", 0))
        {
            if (System.DateTime.Now.DayOfYear > PlayerPrefs.GetInt("Day", 0))
            {
                StartNew();
            }
            // The two ifs never both run: StartNew leaves the stored Day unchanged, so after a
            // later-day redraw DayOfYear still differs from it.
            if (System.DateTime.Now.DayOfYear == PlayerPrefs.GetInt("Day", 0))
            {
                if (PlayerPrefs.GetInt("IsNewDailyQuest", 0) == 0)
                {
                    StartNew();
                }
                else
                {
                    GetCurrentValue();
                }
            }
        }   
        else if(System.DateTime.Now.Year > PlayerPrefs.GetInt("Year", 0))
        {
            // While Day stays 0, each later Start goes straight to StartNew.
            PlayerPrefs.SetInt("Day", 0);
            PlayerPrefs.SetInt("Year", System.DateTime.Now.Year);
            StartNew();
        }                    
    }
    /// <summary>
    /// Clears all six slots and their claim flags, then draws one quest per mode and saves the ids
    /// for GetCurrentValue to restore.
    /// </summary>
    private void StartNew()
    {

        Debug.Log("B");
        // In-memory progress is zeroed here and its PlayerPrefs copy in the loop below, so both
        // agree before the redraw.
        campain_Quest = 0;
        campain_Value = 0;

        boss_Quest = 0;
        boss_Value = 0;

        endless_Quest = 0;
        endless_Value = 0;

        pvp_Quest = 0;
        pvp_Value = 0;

        other_Quest = 0;
        other_Value = 0;


        social_Quest = 0;
        social_Value = 0;      

        // Milestone keys 1, 3 and 5 match the completed-slot counts that GetNotifiCation checks.
        PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 1.ToString(), 0);
        PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 3.ToString(), 0);
        PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 5.ToString(), 0);

        for (int i = 1; i <= 6; i++)
        {
            PlayerPrefs.SetInt(GAMESTATE.PREF_ITEM_QUEST_PROGRESS + i.ToString(), 0);
            // Clearing a claim flag lets UpdateData accept progress for that slot again.
            PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + i.ToString(), 0);
        }       

        // Random.Range with ints excludes the upper bound, giving 1-4, 5-8, 9-11, 12-14, 15-17 and
        // 18-22. These never overlap and span ids 1 to 22, so listDailyQuest needs at least 22
        // rows for UpdateData's id-minus-one lookup.
        campain_Quest = Random.Range(1, 5);
        boss_Quest = Random.Range(5 , 9);
        endless_Quest = Random.Range(9, 12);
        pvp_Quest = Random.Range(12, 15);
        other_Quest = Random.Range(15, 18);
        social_Quest = Random.Range(18 , 23);
       
        // With the flag set, a later same-day StartCheck restores these ids instead of drawing
        // again.
        if (PlayerPrefs.GetInt("IsNewDailyQuest", 0) == 0)
        {
            PlayerPrefs.SetInt("IsNewDailyQuest", 1);
        }
        SavePrefCurrent();
    }
    /// <summary>
    /// Slot numbers 1 to 6 follow the same order in GetCurrentValue and UpdateData; progress is
    /// saved by UpdateData instead.
    /// </summary>
    public static void SavePrefCurrent()
    {
        PlayerPrefs.SetInt(GAMESTATE.PREF_ITEM_QUEST_ID + 1.ToString(), campain_Quest);
        PlayerPrefs.SetInt(GAMESTATE.PREF_ITEM_QUEST_ID + 2.ToString(), boss_Quest);
        PlayerPrefs.SetInt(GAMESTATE.PREF_ITEM_QUEST_ID + 3.ToString(), endless_Quest);
        PlayerPrefs.SetInt(GAMESTATE.PREF_ITEM_QUEST_ID + 4.ToString(), pvp_Quest);
        PlayerPrefs.SetInt(GAMESTATE.PREF_ITEM_QUEST_ID + 5.ToString(), other_Quest);
        PlayerPrefs.SetInt(GAMESTATE.PREF_ITEM_QUEST_ID + 6.ToString(), social_Quest);
    }

    /// <summary>
    /// Reloads ids and progress from the keys written by SavePrefCurrent and UpdateData; a missing
    /// key reads as 0.
    /// </summary>
    public static void GetCurrentValue()
    {
        campain_Quest = PlayerPrefs.GetInt(GAMESTATE.PREF_ITEM_QUEST_ID + 1.ToString(), 0);
        campain_Value = PlayerPrefs.GetInt(GAMESTATE.PREF_ITEM_QUEST_PROGRESS + 1.ToString(), 0);
        boss_Quest = PlayerPrefs.GetInt(GAMESTATE.PREF_ITEM_QUEST_ID + 2.ToString(), 0);
        boss_Value = PlayerPrefs.GetInt(GAMESTATE.PREF_ITEM_QUEST_PROGRESS + 2.ToString(), 0);
        endless_Quest = PlayerPrefs.GetInt(GAMESTATE.PREF_ITEM_QUEST_ID + 3.ToString(), 0);
        endless_Value = PlayerPrefs.GetInt(GAMESTATE.PREF_ITEM_QUEST_PROGRESS + 3.ToString(), 0);
        pvp_Quest = PlayerPrefs.GetInt(GAMESTATE.PREF_ITEM_QUEST_ID + 4.ToString(), 0);
        pvp_Value = PlayerPrefs.GetInt(GAMESTATE.PREF_ITEM_QUEST_PROGRESS + 4.ToString(), 0);
        other_Quest = PlayerPrefs.GetInt(GAMESTATE.PREF_ITEM_QUEST_ID + 5.ToString(), 0);
        other_Value = PlayerPrefs.GetInt(GAMESTATE.PREF_ITEM_QUEST_PROGRESS + 5.ToString(), 0);
        social_Quest = PlayerPrefs.GetInt(GAMESTATE.PREF_ITEM_QUEST_ID + 6.ToString(), 0);
        social_Value = PlayerPrefs.GetInt(GAMESTATE.PREF_ITEM_QUEST_PROGRESS + 6.ToString(), 0);
    }

    /// <summary>
    /// Adds valueComplete to the typeQuest slot only when idQuest is that slot's current quest, so
    /// callers can report every event and only the active quest counts. A claim flag of 1 or more
    /// ends the call unchanged. Example: require 3, progress 2, a call with 1 reaches 3, sets the
    /// flag to 1 and stores 3; later calls return early.
    /// </summary>
    public static void UpdateData(int valueComplete, TypeDailyQuest typeQuest, int idQuest)
    {
        switch (typeQuest)
        {
            case TypeDailyQuest.CAMPAIN:
                if (idQuest == campain_Quest)
                {
                    if (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + 1.ToString(), 0) >= 1) return;
                    campain_Value += valueComplete;
                    // Ids start at 1, so quest 7 reads listDailyQuest[6].
                    if (campain_Value >= LoadDataJson.instance.listDailyQuest[campain_Quest - 1].require)
                    {
                        PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + 1.ToString(), 1);   
                        Debug.Log("Str:" + GAMESTATE.PREF_CLAIM_ITEM_QUEST + 1.ToString());
                        Debug.Log("Done Quest :" + campain_Value);
                    }
                    // Progress is stored only for non-zero increments, though a zero call can
                    // still set the flag when progress already meets require.
                    if(valueComplete != 0)
                    PlayerPrefs.SetInt(GAMESTATE.PREF_ITEM_QUEST_PROGRESS + 1.ToString(), campain_Value);
                }
                break;
            case TypeDailyQuest.BOSS:
                if (idQuest == boss_Quest)
                {
                    if (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + 2.ToString(), 0) >= 1) return;
                    boss_Value += valueComplete;
                    if (boss_Value >= LoadDataJson.instance.listDailyQuest[boss_Quest - 1].require)
                    {
                        PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + 2.ToString(), 1);
                        Debug.Log("Str:" + GAMESTATE.PREF_CLAIM_ITEM_QUEST + 2.ToString());
                        Debug.Log("Done Quest :" + boss_Value);
                    }
                    if (valueComplete != 0)
                        PlayerPrefs.SetInt(GAMESTATE.PREF_ITEM_QUEST_PROGRESS + 2.ToString(), boss_Value);

                    Debug.Log(boss_Value);
                }
                break;
            case TypeDailyQuest.ENDLESS:
                if (idQuest == endless_Quest)
                {
                    if (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + 3.ToString(), 0) >= 1) return;
                    endless_Value += valueComplete;
                    if (endless_Value >= LoadDataJson.instance.listDailyQuest[endless_Quest - 1].require)
                    {
                        PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + 3.ToString(), 1);
                        Debug.Log("Str:" + GAMESTATE.PREF_CLAIM_ITEM_QUEST + 3.ToString());
                        Debug.Log("Done Quest :" + endless_Value);
                    }
                    if (valueComplete != 0)
                        PlayerPrefs.SetInt(GAMESTATE.PREF_ITEM_QUEST_PROGRESS + 3.ToString(), endless_Value);

                    Debug.Log(endless_Value);
                }
                break;
            case TypeDailyQuest.PVP:
                if (idQuest == pvp_Quest)
                {
                    if (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + 4.ToString(), 0) >= 1) return;
                    pvp_Value += valueComplete;
                    if (pvp_Value >= LoadDataJson.instance.listDailyQuest[pvp_Quest - 1].require)
                    {
                        PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + 4.ToString(), 1);
                        Debug.Log("Str:" + GAMESTATE.PREF_CLAIM_ITEM_QUEST + 4.ToString());
                        Debug.Log("Done Quest :" + pvp_Value);
                    }
                    if (valueComplete != 0)
                        PlayerPrefs.SetInt(GAMESTATE.PREF_ITEM_QUEST_PROGRESS + 4.ToString(), pvp_Value);

                    Debug.Log(pvp_Value);
                }
                break;
            case TypeDailyQuest.OTHER:
                if (idQuest == other_Quest)
                {
                    if (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + 5.ToString(), 0) >= 1) return;
                    other_Value += valueComplete;
                    if (other_Value >= LoadDataJson.instance.listDailyQuest[other_Quest - 1].require)
                    {
                        PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + 5.ToString(), 1);
                        Debug.Log("Str:" + GAMESTATE.PREF_CLAIM_ITEM_QUEST + 5.ToString());
                        Debug.Log("Done Quest :" + other_Value);

                        // Only the other slot refreshes the home alert, and only when
                        // EventBackButton's type is 0.
                        if (Singleton<EventBackButton>.Instance.type == 0)
                        {
                            Singleton<HomeController>.Instance.CheckNotifiQuest();
                        }
                    }
                    if (valueComplete != 0)
                        PlayerPrefs.SetInt(GAMESTATE.PREF_ITEM_QUEST_PROGRESS + 5.ToString(), other_Value);

                    Debug.Log(other_Value);
                }
                break;
            case TypeDailyQuest.SOCIAL:
                if (idQuest == social_Quest)
                {
                    if (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + 6.ToString(), 0) >= 1) return;
                    social_Value += valueComplete;
                    if (social_Value >= LoadDataJson.instance.listDailyQuest[social_Quest - 1].require)
                    {
                        PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + 6.ToString(), 1);
                        Debug.Log("Str:" + GAMESTATE.PREF_CLAIM_ITEM_QUEST + 6.ToString());
                        Debug.Log("Done Quest :" + social_Value);
                        // The social slot refreshes the daily quest panel directly, when one
                        // exists.
                        if (UIDailyQuest.instance != null)
                        {
                            UIDailyQuest.instance.LoadDataToUI();
                        }
                    }
                    if (valueComplete != 0)
                        PlayerPrefs.SetInt(GAMESTATE.PREF_ITEM_QUEST_PROGRESS + 6.ToString(), social_Value);
                }
                break;
        }
    }

    /// <summary>
    /// Returns true when any slot flag equals 1, or when the count of slots with a flag above 1
    /// reaches 1, 3 or 5 while the matching milestone key is still 0.
    /// </summary>
    public static bool GetNotifiCation()
    {
        for(int i = 1; i <= 6; i++)
        {
            if(PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + i.ToString()) == 1)
            {              
                return true;
            }
        }

        // Flags of exactly 1 already returned above, so dem counts only values above 1. Example:
        // flags 2, 2, 2, 0, 0, 0 give dem 3; with milestone 1 non-zero and milestone 3 at 0, the
        // result is true.
        int dem = 0;
        for (int i = 1; i <= 6; i++)
        {
            if (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + i.ToString()) > 1)
            {
                dem++;
            }
        }

        if (dem >= 1)
        {
            if (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 1.ToString()) == 0)
            {
                return true;
            }
        }

        if (dem >= 3)
        {
            if (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 3.ToString()) == 0)
            {
               return true;
            }
        }

        if (dem >= 5)
        {
            if (PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 5.ToString()) == 0)
            {               
                return true;
            }
        }

        return false;
        
    }
}
