/*
 * Gathers tournament settings together with the key and node names used to store and read
 * tournament data, leaderboards and player entries. The class has no methods, so callers read
 * these values directly.
 */
using UnityEngine;
using System;
using ElbeRix;

public class TourConst
{
    /*/* Timer config in firebase database */
    public const int TOUR_CONFIG_START_HOURS = 1;
    public const int TOUR_CONFIG_START_MINUTES = 0; // 00
    public const int TOUR_CONFIG_MAX_DATE = 360; // day
    public const int TOUR_CONFIG_NUMBER_TOUR_PER_DAY = 10; // Number tour per day
    public const int TOUR_CONFIG_TOUR_DURATION = 60; // Minute
    public const int TOUR_CONFIG_TOUR_REWARD_DURATION = 15; // Minute
    public const int TOUR_CONFIG_NEXT_TOUR_WAIT_DURATION = 105; // Minute
    public const int TOUR_CONFIG_REQUIRED_GOLD = 1000;
    public const int TOUR_CONFIG_REQUIRED_CRYSTAL = 2;
    public const int MAX_TOUR_TOP_USER = 10;
    public const int MAX_TOUR_TOP_ALL_USER = 30;

    public const string KEY_SCORE = "score";
    public const string KEY_TOTAL_MATCHS = "totalMatchs";
    /*Tournament leader board global*/
    public const string NODE_TOURNAMENT_TOP_ALL = "AllTournamentLeaderboard";

    //=======================
    // Tournament Config
    //=======================
    //Key
    public const string NODE_TOURNAMENT_INFO = "TournamentInfo";
    /// <summary>
    /// KEY_ values are short field names, while NODE_ values name whole nodes, such as
    /// TournamentDetail beside TournamentInfo.
    /// </summary>
    public const string NODE_TOURNAMENT_DETAIL = "TournamentDetail";
    public const string KEY_DATE = "date";
    public const string KEY_LEVEL = "level";

    /// <summary>
    /// Reward percentages and reward scores are stored under separate keys.
    /// </summary>
    public const string KEY_REWARD_PERCENTAGES = "rePercent";
    public const string KEY_REWARD_SCORES = "reScore";

    public const string KEY_REQUIRE = "req";
    public const string KEY_BONUS_TYPE = "bonusType";
    /// <summary>
    /// The start time, tour count and three duration keys match the TOUR_CONFIG values declared at
    /// the top.
    /// </summary>
    public const string KEY_START_TIME = "startTime";
    public const string KEY_NUM_TOUR = "numTour";
    public const string KEY_PLAY_DURATION = "playDur";
    public const string KEY_REWARD_DURATION = "rewardDur";
    public const string KEY_WAIT_NEXT_DURATION = "waitDur";
    public const string KEY_TOTAL_PLAYERS = "players";
    public const string KEY_TOTAL_REWARDS = "rewards";
    /// <summary>
    /// KEY_PLAYER_INFOS is a field key while NODE_PLAYER_INFOS names a node, so the two differ in
    /// spelling and are not interchangeable.
    /// </summary>
    public const string KEY_PLAYER_INFOS = "playerInfos";
    public const string NODE_PLAYER_INFOS = "PlayerInfo";
    public const string KEY_ID = "id";
    public const string KEY_NICKNAME = "nickname";
    public const string KEY_WAVE = "wave";
    public const string KEY_MATCH_TIME = "maTime";
    /// <summary>
    /// DateTime cannot be a C# const, so this is a static field, and because it is not readonly any
    /// code can reassign it.
    /// </summary>
    public static DateTime TOUR_CONFIG_START_CREATE_DATA_DATE = new DateTime(2017, 10, 28); //Bắt đầu kì thi đầu tiên.
}
