/*
 * Defines shared PvP constants: a version string, four whole-number timing values and two groups
 * of one-letter keys, where the second group repeats most values of the first, so eventCode and
 * KEY_EVENT_CODE are both "c".
 */
using UnityEngine;

public class PvPConst {
    /// <summary>
    /// Unlike the other members, version is a mutable static field rather than a const, so any code
    /// can change it at runtime.
    /// </summary>
    public static string version = "1.18";
    public const int COUNT_DOWN_ON_DEATH = 60;
    public const int OPPONENT_WAIT_LOADING_TIME_OUT = 15;
    public const int OPPONENT_WAIT_REPLAY_TIME_OUT = 30;
    public const int DELAY_BEFORE_START_LOADING_GAME = 3;

    public const string KEY_ROOM_FILTER = "a";
    public const string KEY_ROOM_PASSWORD = "b";
    public const string KEY_EVENT_CODE = "c";
    public const string KEY_LOAD_COMPLETED = "d";
    public const string KEY_PLAYER_DEATH = "f";
    public const string KEY_PLAYER_DATA = "g";
    /// <summary>
    /// Shares the value "g" with KEY_PLAYER_DATA and gameFlowData, so a table keyed by these holds
    /// a single entry for all of them.
    /// </summary>
    public const string KEY_DEATH_PLAYER_DATA = "g";
    public const string KEY_HIGHEST_DEATH_PLAYER_DATA = "h";
    public const string KEY_REPLAY_REQUEST = "i";
    public const string KEY_ROOM_PLAYING = "j";
    public const string KEY_START_COUNTDOWN = "k";
    public const string KEY_STOP_COUNTDOWN = "l";
    public const string KEY_WIN_PLAYER_DATA = "m";

    /// <summary>
    /// Keys of the player properties PvPPlayerEventHandler publishes. eventCode is the "c" that
    /// PvPPhotonEventHandler.ParseEventCode reads.
    /// </summary>
    public const string eventCode = "c";
    public const string isLoadDone = "d";
    public const string eventData = "e";
    public const string isDead = "f";
    public const string gameFlowData = "g";
    public const string isReplayRequested = "i";
    public const string startCountDown = "k";
    public const string stopCountDown = "l";
    public const string winResultData = "m";

}
