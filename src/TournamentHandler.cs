/*
 * Tracks a timed tournament for the local player. It loads a config of time slots through
 * FirebaseTournament, picks the slot to follow (ongoing first, then rewarding, coming, ended), and
 * starts countdown clocks that re-run the state check at each phase boundary. Player progress
 * (best wave, match time, total score, claim and on-top flags) is stored in PlayerPrefs.
 * Tournament detail (player count, reward pool, ranked players) is read and written through
 * asynchronous callbacks. Init must run first: it builds the player records and starts the config
 * load, and most other members use mTourConfig, mTourTimeInfo or mTourDetail, which are only set
 * inside those callbacks. Results reach the game through OnTournamentStateChange,
 * OnTournamentEvent and the three tick events.
 */
using System;
using System.Collections.Generic;
using ElbeRix;
using UnityEngine;

public class TournamentHandler : TSingleton<TournamentHandler>
{
    /// <summary>
    /// Raised with the boundary kind when a countdown clock finishes; FireEventCountDown then runs
    /// again to pick the next state.
    /// </summary>
    public OnTournamentEvent OnTournamentEvent;
    /// <summary>
    /// Receives the computed state with a UITourInfo snapshot, or Ended with null when config,
    /// detail or slot is missing or no slot qualifies.
    /// </summary>
    public OnTournamentStateChange OnTournamentStateChange;
    /// <summary>
    /// Tick events receive the string each clock passes on every tick; onEnd counts to slot end,
    /// onStart to slot start, onReward to reward time.
    /// </summary>
    public TimeTickEvent onEndTimeTickEvent;
    public TimeTickEvent onStartTimeTickEvent;
    public TimeTickEvent onRewardTimeTickEvent;

    /// <summary>
    /// All remote reads and writes go through this object and report back through callbacks, so the
    /// state fields change asynchronously.
    /// </summary>
    private FirebaseTournament mFirebaseTour = new FirebaseTournament();

    //count down event :)
    private CountDownClock onEndEventClock;
    /// <summary>
    /// Each clock is created on first need in FireEventCountDown and reused for later countdowns.
    /// </summary>
    private CountDownClock onStartEventClock;
    private CountDownClock onRewardEventClock;

    /// <summary>
    /// The local player's entry as sent to the server; CheckSetLocalPlayerInfo replaces it with the
    /// server's copy when the ids match.
    /// </summary>
    private PlayerInfo mAsynPlayerInfo;
    /// <summary>
    /// Carries the player's id, nickname and persistent total score; Claim sends it to the all-time
    /// leaderboard.
    /// </summary>
    private TopPlayerInfo mSynTopUserInfo;
    /// <summary>
    /// Current configuration get from server.
    /// </summary>
    private TournamentConfig mTourConfig;
    /// <summary>
    /// The mechanism of timer.
    /// </summary>
    private TournamentTimeInfo mTourTimeInfo;
    /// <summary>
    /// All the timer of current configuration
    /// </summary>
    private TournamentTimeInfo[] mTournamentTimeInfos;
    /// <summary>
    /// Tournament detail at the time process
    /// </summary>
    private TournamentDetail mTourDetail;
    /// <summary>
    /// Reward info of the player if he/she get top N position.
    /// </summary>
    private RewardInfo mLocalPlayerRewardInfo;
    /// <summary>
    /// One entry per ranked position, up to ten, rebuilt by UpdateRewardInfo and handed to the UI
    /// in UITourInfo.
    /// </summary>
    private List<RewardInfo> rewardInfos = new List<RewardInfo>();
    /// <summary>
    /// Cache of the all-time top list, refreshed by Claim and ReadTopAllTournamentUser.
    /// </summary>
    private List<TopPlayerInfo> mTopPlayerInfo = new List<TopPlayerInfo>();

    //Reward
    float[] rewardPercentage = new float[] { 25f, 12f, 10f, 10f, 9f, 8f, 8f, 7f, 6f, 5f };
    /// <summary>
    /// Score granted per rank, indexed by rank minus one. UpdateRewardInfo bounds its loop by this
    /// array's length, so rewardPercentage, rewardChess and rewardChessType must have at least as
    /// many entries.
    /// </summary>
    readonly float[] rewardScore = new float[] { 100f, 30, 20, 15, 14, 13, 12, 11, 10, 9 };
    /// <summary>
    /// Number of chests per rank, in the same order as rewardScore.
    /// </summary>
    readonly int[] rewardChess = new int[] { 3, 2, 1, 2, 2, 2, 1, 1, 1, 1 };
    /// <summary>
    /// Chest type per rank: ranks 1 to 3 get Epic, the rest Normal.
    /// </summary>
    readonly ChessType[] rewardChessType = new ChessType[] {
        ChessType.Epic,ChessType.Epic,ChessType.Epic, //3
        ChessType.Normal, ChessType.Normal, ChessType.Normal, ChessType.Normal, ChessType.Normal, //5
        ChessType.Normal, ChessType.Normal};//2
    /// <summary>
    /// Applied once to every rewardPercentage entry in the first Init call.
    /// </summary>
    public const float DEGREASE_REWARD_PERCENTAGE = 0.5f;

    //States
    private bool IsTournamentDetailUpdated = false;
    /// <summary>
    /// Guards the one-time percentage scaling, time sync and Firebase init, so a repeated Init does
    /// not scale the percentages again.
    /// </summary>
    private bool isInited = false;
    /// <summary>
    /// Together with isRequestingConfig, decides whether Init loads the config or re-fires the
    /// cached state; NeedReloadTournamentState clears both.
    /// </summary>
    private bool isConfigRequestCompleted = false;
    private bool isRequestingConfig = false;
    /// <summary>
    /// Toggled on every OnApplicationPause call rather than set from a parameter.
    /// </summary>
    private bool isPause = false;
    private bool isRewarding = false;
    /// <summary>
    /// Lowest wave on the tournament top list as last reported by the server; starting at 0 lets
    /// the first result always be submitted.
    /// </summary>
    private int minBestWave = 0;
    /// <summary>
    /// Lowest total on the all-time board, loaded from PlayerPrefs in Init and updated by Claim.
    /// </summary>
    private int minBestScore = 0;
    public bool checkUpdate = false;

    public void Init(string FIREBASE_URL, string id, string nickname, bool createDatabase = false)
    {
        // Without an id, nothing is set up and no state event fires.
        if (string.IsNullOrEmpty(id))
        {
            Debug.LogError(string.Format("Invalid id. id must not be null or empty!!!"));
            return;
        }

        minBestScore = GetLocalMinBestScore();

        // Built from the saved best wave and match time, so a restart keeps the stored result.
        mAsynPlayerInfo = new PlayerInfo(id, nickname, GetLocalSaveWave(), GetLocalSaveMatchTime());
        mSynTopUserInfo = ParseLeaderUser(mAsynPlayerInfo);

        if (!isInited)
        {
            isInited = true;
            // Halves and rounds each share with Mathf.Round, which rounds halves to even: 25→12,
            // 12→6, 10→5, 9→4.5→4, 8→4, 7→3.5→4, 6→3, 5→2.5→2.
            for (int i = 0; i < rewardPercentage.Length; i++)
            {
                rewardPercentage[i] = rewardPercentage[i] * DEGREASE_REWARD_PERCENTAGE;
                rewardPercentage[i] = Mathf.Round(rewardPercentage[i]);
            }
            //Init and Sync Time always
            AsynDateTime.Instance.AsynInternetTime();
            // Connects to the given URL once per run.
            mFirebaseTour.init(FIREBASE_URL);
        }
        //No matter what, only request when deactive...
        if (!isRequestingConfig && !isConfigRequestCompleted)
        {
            // Create data if needed
            if (createDatabase)
            {
                // Creating the config replaces loading it, so no state event fires from this call.
                mFirebaseTour.CreateTournamentConfig();
            }
            else
                LoadCurrentScate();
        }
        else
        {
            // The config is already loaded or loading, so the state event fires from cached data.
            // While a load is still in flight, this sends Ended with null if detail is not yet
            // set.
            FireTournamentStateLoadedEvent();
        }
    }

    /// <summary>
    /// Clearing the flag makes the next UpdateOnlyTournamentDetail or SendUserMatchInfo count a
    /// fresh entry.
    /// </summary>
    public void JoinTournament()
    {
        IsTournamentDetailUpdated = false;
    }

    /// <summary>
    /// Counts one entry: it reads the detail, adds a player and the entry fee, and writes both
    /// back. It needs the config and current slot already loaded.
    /// </summary>
    public void UpdateOnlyTournamentDetail()
    {
        if (!IsTournamentDetailUpdated)
        {
            mFirebaseTour.ReadTournamentDetail(mTourConfig.date, mTourTimeInfo.start, (TournamentDetail tourDetail) =>
            {
                this.mTourDetail = tourDetail;
                // A null detail leaves the flag false, so a later call retries.
                if (mTourDetail == null) return;
                mTourDetail.players++;
                // For example, 4 players and a pool of 400 with req 100 become 5 and 500.
                mTourDetail.rewards += mTourConfig.req;

                // The flag is set only after the write is confirmed, so a failed write lets the
                // entry be counted again.
                mFirebaseTour.UpdateTournamentDetail(this.mTourDetail.players, this.mTourDetail.rewards, this.mTourTimeInfo.start, this.mTourConfig.date, () =>
                {
                    IsTournamentDetailUpdated = true;
                });
            });
        }
    }

    /// <summary>
    /// Send user match info.
    /// </summary>
    /// <param name="wave">Wave.</param>
    /// <param name="time">100s</param>
    /// <param name="callback">Callback.</param>
    public void SendUserMatchInfo(int wave, string time, Action callback)
    {
        // If the entry was already counted, the result is submitted at once; otherwise the entry
        // is counted first and the result is submitted after that write.
        if (IsTournamentDetailUpdated)
        {
            SendEndGameInfo(wave, time, callback);
        }
        else
        {
            mFirebaseTour.ReadTournamentDetail(mTourConfig.date, mTourTimeInfo.start, (TournamentDetail tourDetail) =>
            {
                this.mTourDetail = tourDetail;
                // When the read returns null, nothing further runs, including the callback.
                if (this.mTourDetail != null)
                {
                    //I have to update reward here because tournament might be end during player's playing and after player win, we need reward too.
                    UpdateRewardInfo(mTourDetail.playerInfos, mTourDetail.rewards);
                    mTourDetail.players++;
                    mTourDetail.rewards += mTourConfig.req;
                    mFirebaseTour.UpdateTournamentDetail(this.mTourDetail.players, this.mTourDetail.rewards, this.mTourTimeInfo.start, this.mTourConfig.date, () =>
                    {
                        SendEndGameInfo(wave, time, callback);
                    });
                }
            });
        }
    }

    /// <summary>
    /// Reads the top all tournament user.
    /// </summary>
    public void ReadTopAllTournamentUser(Action<List<TopPlayerInfo>> callback, bool reloadFromServer)
    {
        // Serves the cached list unless a reload is asked for or the cache is empty.
        if (!reloadFromServer && mTopPlayerInfo != null && mTopPlayerInfo.Count > 0)
        {
            if (callback != null) callback(mTopPlayerInfo);
            return;
        }
        mFirebaseTour.ReadTopAllTournamentInfo((List<TopPlayerInfo> topPlayer) =>
        {
            mTopPlayerInfo = topPlayer;
            if (callback != null) callback(mTopPlayerInfo);
        });
    }

    /// <summary>
    /// Determines whether this instance is show claim button in the end of game in Matching scene.
    /// </summary>
    /// <returns><c>true</c> if this instance is show claim button; otherwise, <c>false</c>.</returns>
    public bool IsShowClaimButton()
    {
        // On-top needs both the saved flag and a reward record computed this session.
        bool onTop = GetPlayerGetOnTop();
        // The claim flag is reset to 0 only by ResetAllPlayerState.
        bool claimIt = PlayerPrefs.GetInt("claim", 0) == 1;
        return onTop && !claimIt;
    }

    /// <summary>
    /// Player claim if he/she on top N.
    /// </summary>
    public void Claim()
    {
        // Marked as claimed before the on-top check, so a call while not on top still hides the
        // claim button.
        PlayerPrefs.SetInt("claim", 1);
        if (GetPlayerGetOnTop())
        {
            // Adds the rank's score to the saved total; rank 2 adds 30, so a total of 70 becomes
            // 100.
            int newScore = SaveLocalTotalScore(mLocalPlayerRewardInfo.rewardScore);
            mSynTopUserInfo.score = newScore;
            // The total is pushed to the all-time board only if it reaches the lowest stored best;
            // the server then returns the new minimum and the list.
            if (newScore >= minBestScore)
            {
                mFirebaseTour.AddOrUpdateTopAllTournamentUser(mSynTopUserInfo, (int newestMinBestScore, List<TopPlayerInfo> topUser) =>
                {
                    minBestScore = newestMinBestScore;
                    SaveLocalMinBestScore(newestMinBestScore);
                    mTopPlayerInfo = topUser;
                });
            }
        }
    }

    /// <summary>
    /// Changes only the local record; the server sees the new name with the next submitted result.
    /// </summary>
    public void UpdateMyInfo(string name)
    {
        if (this.mAsynPlayerInfo != null)
        {
            this.mAsynPlayerInfo.nickname = name;
        }
    }

    /// <summary>
    /// Persistent all-time total under "tscore", which SaveLocalTotalScore increases.
    /// </summary>
    public int GetLocalTotalScare()
    {
        return PlayerPrefs.GetInt("tscore", 0);
    }

    public PlayerInfo AsynUserInfo
    {
        get { return mAsynPlayerInfo; }
    }

    public void SaveLocalMinBestScore(int score)
    {
        PlayerPrefs.SetInt("mbscore", score);
    }

    public int GetLocalMinBestScore()
    {
        return PlayerPrefs.GetInt("mbscore", 0);
    }

    /// <summary>
    /// Returns the 1-based rank, or -1 when the player is not on top.
    /// </summary>
    public int MyTopPosition
    {
        get
        {
            return GetPlayerGetOnTop() ? mLocalPlayerRewardInfo.topIndex : -1;
        }
    }

    /// <summary>
    /// Each claim property is gated by GetPlayerGetOnTop, which guarantees mLocalPlayerRewardInfo
    /// is set before it is read.
    /// </summary>
    public int MyClaimReward
    {
        get { return GetPlayerGetOnTop() ? mLocalPlayerRewardInfo.rewardGoldOrCrystal : 0; }
    }

    public int RequireGoldOrCrystal
    {
        // Needs the config to be loaded.
        get { return mTourConfig.req; }
    }

    public int MyClaimScore
    {
        get { return GetPlayerGetOnTop() ? mLocalPlayerRewardInfo.rewardScore : 0; }
    }

    public int MyClaimRewardChess
    {
        get { return GetPlayerGetOnTop() ? mLocalPlayerRewardInfo.rewardChess : 0; }
    }

    public ChessType MyClaimRewardChessType
    {
        get { return GetPlayerGetOnTop() ? mLocalPlayerRewardInfo.chessType : ChessType.Normal; }
    }

    public BonusType RewardBonusType
    {
        get
        {
            return ParseEnumBonusType(mTourConfig.bonusType);
        }
    }

    /// <summary>
    /// Clears the wave and match time both in PlayerPrefs and in the in-memory record.
    /// </summary>
    public void ResetMyWave()
    {
        PlayerPrefs.SetInt("wave", 0);
        PlayerPrefs.SetString("matchTime", "00:00");
        mAsynPlayerInfo.wave = 0;
        mAsynPlayerInfo.maTime = "00:00";
    }

    /// <summary>
    /// Read, add and write back; the new total is returned for the leaderboard entry.
    /// </summary>
    int SaveLocalTotalScore(int additionalScore)
    {
        int newScore = PlayerPrefs.GetInt("tscore", 0);
        newScore += additionalScore;
        PlayerPrefs.SetInt("tscore", newScore);
        return newScore;
    }

    /// <summary>
    /// Rebuilds the reward table from a list already in rank order, taking at most ten entries, and
    /// sets the local reward record when the local id appears among them.
    /// </summary>
    private void UpdateRewardInfo(PlayerInfo[] playerInfos, int totalRewards)
    {
        // A null list leaves the previous table untouched.
        if (playerInfos != null)
        {
            Debug.Log("UpdateRewardInfo ...");
            rewardInfos.Clear();
            for (int i = 0; i < playerInfos.Length; i++)
            {
                // Positions past the tenth get no table entry and no local reward.
                if (i < rewardScore.Length)
                {
                    RewardInfo rewardInfo = new RewardInfo();
                    rewardInfo.rewardScore = (int)rewardScore[i];
                    // The table rounds up; for example, a share of 12 with a pool of 130 gives
                    // 15.6, shown as 16.
                    rewardInfo.rewardGoldOrCrystal = Mathf.CeilToInt(((rewardPercentage[i] / 100f) * totalRewards));
                    rewardInfo.rewardChess = rewardChess[i];
                    rewardInfo.chessType = rewardChessType[i];
                    rewardInfos.Add(rewardInfo);
                    // A match stores the player's rank as index plus one.
                    if (playerInfos[i].id.Equals(mAsynPlayerInfo.id))
                    {
                        mLocalPlayerRewardInfo = new RewardInfo();
                        mLocalPlayerRewardInfo.topIndex = i + 1;
                        // The local amount is cast to int, so a share of 12 with a pool of 130
                        // gives 15.
                        mLocalPlayerRewardInfo.rewardGoldOrCrystal = (int)((rewardPercentage[i] / 100f) * totalRewards);
                        mLocalPlayerRewardInfo.rewardScore = (int)rewardScore[i];
                        mLocalPlayerRewardInfo.rewardType = ParseEnumBonusType(mTourConfig.bonusType);
                        mLocalPlayerRewardInfo.chessType = rewardChessType[i];
                        mLocalPlayerRewardInfo.rewardChess = rewardChess[i];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only an exact "Gold" match gives Gold; any other string maps to Crystal.
    /// </summary>
    BonusType ParseEnumBonusType(string bonusType)
    {
        if (bonusType.Equals(BonusType.Gold.ToString()))
        {
            return BonusType.Gold;
        }
        return BonusType.Crystal;
    }

    /// <summary>
    /// Copies each entry into a new PlayerInfo, so the UI list does not share instances with
    /// mTourDetail.
    /// </summary>
    private List<PlayerInfo> ParsePlayers(PlayerInfo[] player)
    {
        List<PlayerInfo> playerInfos = new List<PlayerInfo>();
        for (int i = 0; i < player.Length; i++)
        {
            PlayerInfo playInfo = new PlayerInfo(player[i].id, player[i].nickname, player[i].wave, player[i].maTime);
            playerInfos.Add(playInfo);
        }
        return playerInfos;
    }

    /// <summary>
    /// Runs when a new ongoing slot starts or the chosen slot is Coming or Ended. It clears the
    /// claim flag, the reward record, the on-top flag, the reward table and the saved wave.
    /// </summary>
    private void ResetAllPlayerState()
    {
        PlayerPrefs.SetInt("claim", 0);
        mLocalPlayerRewardInfo = null;
        SavePlayerGetOnTop(false);
        rewardInfos.Clear();
        ResetMyWave();
    }

    private void SavePlayerGetOnTop(bool yes)
    {
        PlayerPrefs.SetInt("playerOnTop", yes ? 1 : 0);
    }

    public bool GetPlayerGetOnTop()
    {
        // The flag outlasts a restart; the reward itself is known only once the tour's top list is read.
        return PlayerPrefs.GetInt("playerOnTop", 0) == 1 && mLocalPlayerRewardInfo != null;
    }


    /// <summary>
    /// Builds the three boundaries from the config date and the slot times. Before start gives
    /// Coming; from start through reward, inclusive, gives OnGoing; after reward through end gives
    /// OnRewarding; after end gives Ended. With times of 10:00, 11:00 and 12:00, 11:00 exactly is
    /// OnGoing and 11:30 is OnRewarding.
    /// </summary>
    private EventState GetEventState(TournamentConfig tournamentConfig, TournamentTimeInfo tourTime)
    {
        DateTime now = AsynDateTime.Now;
        DateTime start = DateTimeUtils.ConvertToFullDateTime(tournamentConfig.date, tourTime.start);
        DateTime reward = DateTimeUtils.ConvertToFullDateTime(tournamentConfig.date, tourTime.reward);
        DateTime end = DateTimeUtils.ConvertToFullDateTime(tournamentConfig.date, tourTime.end);

        if (DateTime.Compare(now, start) < 0)
        {
            return EventState.Coming;
        }
        else if (DateTime.Compare(now, end) > 0)
        {
            return EventState.Ended;
        }
        else if (DateTime.Compare(now, start) >= 0 && DateTime.Compare(now, reward) <= 0)
        {
            return EventState.OnGoing;
        }
        else if (DateTime.Compare(now, reward) >= 0 && DateTime.Compare(now, end) <= 0)
        {
            return EventState.OnRewarding;
        }
        return EventState.Ended;
    }

    private void OnApplicationPause()
    {
        // Each call flips the flag, so only every other call is treated as a pause.
        isPause = !isPause;
        if (isPause)
        {
            // Clearing the flags makes the next Init load the config again instead of re-firing
            // cached state.
            NeedReloadTournamentState();
        }
    }

    void NeedReloadTournamentState()
    {
        this.isRequestingConfig = false;
        this.isConfigRequestCompleted = false;
    }

    void FireEventCountDown()
    {
        // Picks the first slot in array order by priority: ongoing, then rewarding, coming and
        // ended.
        mTourTimeInfo = FindTourByState(mTournamentTimeInfos, EventState.OnGoing);
        //Last tour and new tour is different, we have to reset player state of new tournament.
        string oldTourId = PlayerPrefs.GetString("currentTourId", string.Empty);
        // The stored tour id is the ongoing slot's start value; on the first run it is empty, so
        // no reset happens.
        if (!string.IsNullOrEmpty(oldTourId) && this.mTourTimeInfo != null)
        {
            if (!this.mTourTimeInfo.start.Equals(oldTourId))
            {
                ResetAllPlayerState();
            }
        }
        if (this.mTourTimeInfo != null)
        {
            // Only an ongoing slot is recorded, because the later fallbacks come after this point.
            PlayerPrefs.SetString("currentTourId", this.mTourTimeInfo.start);
        }
        if (this.mTourTimeInfo == null)
        {
            this.mTourTimeInfo = FindTourByState(mTournamentTimeInfos, EventState.OnRewarding);
        }
        if (this.mTourTimeInfo == null)
        {
            this.mTourTimeInfo = FindTourByState(mTournamentTimeInfos, EventState.Coming);
        }
        if (this.mTourTimeInfo == null)
        {
            this.mTourTimeInfo = FindTourByState(mTournamentTimeInfos, EventState.Ended);
        }
        if (this.mTourTimeInfo != null)
        {
            // Captured before the asynchronous read, so remaining times are measured from this
            // moment.
            DateTime now = AsynDateTime.Now;
            EventState state = GetEventState(this.mTourConfig, this.mTourTimeInfo);
            // A coming or ended slot starts from a clean player state.
            if (state == EventState.Coming || state == EventState.Ended)
            {
                ResetAllPlayerState();
            }

            // Only Ended skips the detail read and reports Ended straight away.
            if (state == EventState.OnGoing || state == EventState.OnRewarding || state == EventState.Coming)
            {
                mFirebaseTour.ReadTournamentDetail(this.mTourConfig.date, mTourTimeInfo.start, delegate (TournamentDetail tourDetail)
                {
                    this.mTourDetail = tourDetail;
                    if (mTourDetail != null)
                    {
                        // The local record is refreshed before rewards are computed, which lets
                        // the id match in UpdateRewardInfo use the server's copy.
                        CheckSetLocalPlayerInfo(mTourDetail.playerInfos);
                        UpdateRewardInfo(mTourDetail.playerInfos, mTourDetail.rewards);
                    }

                    if (state == EventState.OnGoing)
                    {
                        // Each branch fires the state event, then counts down to the next
                        // boundary. The clock's finish handler calls this method again, so the
                        // chain runs start, reward, end, then the next slot.
                        FireTournamentStateLoadedEvent();
                        if (onRewardEventClock == null)
                        {
                            onRewardEventClock = CountDownClock.CreateClockInstance(true);
                        }
                        DateTime dateTime = DateTimeUtils.ConvertToFullDateTime(mTourConfig.date, this.mTourTimeInfo.reward);
                        // The three values returned are passed as the first three countdown
                        // arguments.
                        int[] remainTime = DateTimeUtils.CalculateRemainTime(now, dateTime);
                        onRewardEventClock.StartCountdown(remainTime[0], remainTime[1], remainTime[2], onRewardTimeTickEventFire, OnRewardEventFire);
                    }
                    else if (state == EventState.OnRewarding)
                    {
                        FireTournamentStateLoadedEvent();
                        if (onEndEventClock == null)
                        {
                            onEndEventClock = CountDownClock.CreateClockInstance(true);
                        }
                        DateTime dateTime = DateTimeUtils.ConvertToFullDateTime(mTourConfig.date, mTourTimeInfo.end);
                        int[] remainTime = DateTimeUtils.CalculateRemainTime(now, dateTime);
                        onEndEventClock.StartCountdown(remainTime[0], remainTime[1], remainTime[2], onEndTimeTickEventFire, OnEndEventFire);
                    }
                    else if (state == EventState.Coming)
                    {
                        FireTournamentStateLoadedEvent();
                        if (onStartEventClock == null)
                        {
                            onStartEventClock = CountDownClock.CreateClockInstance(true);
                        }
                        DateTime dateTime = DateTimeUtils.ConvertToFullDateTime(mTourConfig.date, mTourTimeInfo.start);
                        int[] remainTime = DateTimeUtils.CalculateRemainTime(now, dateTime);
                        onStartEventClock.StartCountdown(remainTime[0], remainTime[1], remainTime[2], onStartTimeTickEventFire, OnStartEventFire);
                    }
                });
            }
            else
            {
                if (OnTournamentStateChange != null)
                    OnTournamentStateChange(EventState.Ended, null);
            }
        }
        else
        {
            if (OnTournamentStateChange != null)
                OnTournamentStateChange(EventState.Ended, null);
        }
    }

    /// <summary>
    /// Returns the first slot whose state matches, or null for a null or unmatched list.
    /// </summary>
    TournamentTimeInfo FindTourByState(TournamentTimeInfo[] tournamentTimeList, EventState state)
    {
        if (tournamentTimeList == null) return null;
        for (int i = 0; i < tournamentTimeList.Length; i++)
        {
            EventState tourState = GetEventState(mTourConfig, tournamentTimeList[i]);
            if (tourState == state)
            {
                return tournamentTimeList[i];
            }
        }
        return null;
    }

    #region Public properties
    #endregion

    #region Private functions
    void LoadCurrentScate()
    {
        // Set before the request, so an Init call made meanwhile re-fires cached state instead of
        // starting a second load.
        this.isRequestingConfig = true;
        mFirebaseTour.ReadTournamentConfig((TournamentConfig tournamentConfig) =>
        {
            //Parse date and state, then raise event to game

            mTourConfig = tournamentConfig;
            // Slots are parsed only when numTour is above zero; otherwise mTournamentTimeInfos
            // keeps any earlier array.
            if (this.mTourConfig != null && this.mTourConfig.numTour > 0)
                mTournamentTimeInfos = TournamentTimeInfo.ParseList(mTourConfig);
            this.isRequestingConfig = false;
            this.isConfigRequestCompleted = true;

            //load thanh cong se khoi tao game -> neu ko co du lieu game se ko bat duoc su kien vi khong co timer nao.
            if (mTourConfig != null)
            {
                // With no slots, no clock starts, so listeners are told Ended.
                if (mTourConfig.numTour > 0)
                {
                    FireEventCountDown();
                }
                else if (OnTournamentStateChange != null)
                    OnTournamentStateChange(EventState.Ended, null);
            }
            else if (OnTournamentStateChange != null)
                OnTournamentStateChange(EventState.Ended, null);
        });
    }

    /// <summary>
    /// Passes the clock's tick string on to listeners when any are attached.
    /// </summary>
    private void onRewardTimeTickEventFire(string data)
    {
        if (onRewardTimeTickEvent != null)
        {
            onRewardTimeTickEvent(data);
        }
    }

    private void onStartTimeTickEventFire(string data)
    {
        if (onStartTimeTickEvent != null)
        {
            onStartTimeTickEvent(data);
        }
    }

    private void onEndTimeTickEventFire(string data)
    {
        if (onEndTimeTickEvent != null)
        {
            onEndTimeTickEvent(data);
        }
    }

    /// <summary>
    /// Each boundary handler raises its event and then re-runs slot selection, which starts the
    /// next countdown.
    /// </summary>
    void OnStartEventFire()
    {
        if (OnTournamentEvent != null)
        {
            OnTournamentEvent(EventFireState.StartTournament);
        }
        FireEventCountDown();

    }

    void OnEndEventFire()
    {
        if (OnTournamentEvent != null)
        {
            OnTournamentEvent(EventFireState.EndTournament);
        }
        FireEventCountDown();

    }

    void OnRewardEventFire()
    {
        if (OnTournamentEvent != null)
        {
            OnTournamentEvent(EventFireState.StartReward);
        }
        FireEventCountDown();

    }

    /// <summary>
    /// Clears the join flag so the next match counts a new entry, saves the best wave, then submits
    /// only when the wave reaches the list's minimum.
    /// </summary>
    void SendEndGameInfo(int wave, string time, Action callback)
    {
        IsTournamentDetailUpdated = false;
        SaveLocalBestWave(wave, time);
        // For example, with minBestWave 12 a wave of 10 is not submitted; rewards are only rebuilt
        // from the cached detail.
        if (wave >= minBestWave)
        {
            if (!isRewarding)
            {
                mFirebaseTour.AddOrUpdateTopTournamentUser(mAsynPlayerInfo, this.mTourConfig, this.mTourTimeInfo, (PlayerInfo[] playerInfos, int newestMinTopWave) =>
                {
                    if (playerInfos != null)
                    {
                        // The returned list is sorted here before it is used as the ranking.
                        this.mTourDetail.playerInfos = ListUtils.SortTopUser(playerInfos);
                        CheckSetLocalPlayerInfo(mTourDetail.playerInfos);
                        UpdateRewardInfo(mTourDetail.playerInfos, mTourDetail.rewards);
                    }
                    // The on-top flag is set from the returned minimum even when the list is null.
                    if (wave >= newestMinTopWave)
                    {
                        SavePlayerGetOnTop(true);
                    }
                    this.minBestWave = newestMinTopWave;
                    if (callback != null) callback();
                });
            }
            else
            {
                UpdateRewardInfo(mTourDetail.playerInfos, mTourDetail.rewards);
                if (callback != null) callback();
            }
        }
        else
        {
            UpdateRewardInfo(mTourDetail.playerInfos, mTourDetail.rewards);
            if (callback != null) callback();
        }
    }

    /// <summary>
    /// Replaces the local record with the server's entry that has the same id; if several match,
    /// the last one wins.
    /// </summary>
    void CheckSetLocalPlayerInfo(PlayerInfo[] playerInfos)
    {
        if (playerInfos == null) return;
        foreach (PlayerInfo info in playerInfos)
        {
            if (info.id.Equals(mAsynPlayerInfo.id))
            {
                mAsynPlayerInfo = info;
            }
        }
    }

    void FireTournamentStateLoadedEvent()
    {
        if (OnTournamentStateChange != null)
        {
            // All three parts are needed to build the snapshot; otherwise listeners get Ended with
            // null.
            if (mTourConfig != null && mTourDetail != null && mTourTimeInfo != null)
            {
                EventState state = GetEventState(mTourConfig, mTourTimeInfo);
                List<PlayerInfo> playerInfos = null;
                if (mTourDetail.playerInfos != null)
                {
                    playerInfos = ParsePlayers(mTourDetail.playerInfos);
                }
                OnTournamentStateChange(state, new UITourInfo(mTourDetail.players, mTourDetail.rewards, mTourConfig.req, ParseEnumBonusType(mTourConfig.bonusType), mTourConfig.level, playerInfos, rewardInfos));
            }
            else
            {
                OnTournamentStateChange(EventState.Ended, null);
            }
        }
    }

    /// <summary>
    /// The wave only grows, but the match time is always replaced: with a saved wave of 8, a new
    /// wave of 6 keeps 8 and stores the new time.
    /// </summary>
    void SaveLocalBestWave(int newWave, string matchTime)
    {
        int currentWave = PlayerPrefs.GetInt("wave", 0);
        if (newWave > currentWave)
        {
            mAsynPlayerInfo.wave = newWave;
            PlayerPrefs.SetInt("wave", newWave);
        }

        mAsynPlayerInfo.maTime = matchTime;
        PlayerPrefs.SetString("matchTime", matchTime);
    }

    int GetLocalSaveWave()
    {
        return PlayerPrefs.GetInt("wave", 0);
    }

    string GetLocalSaveMatchTime()
    {
        return PlayerPrefs.GetString("matchTime", "00:00");
    }

    TopPlayerInfo ParseLeaderUser(PlayerInfo userInfo)
    {
        // The leaderboard entry's score comes from the persistent total, not from the current
        // wave.
        return new TopPlayerInfo(userInfo.id, userInfo.nickname) { score = GetLocalTotalScare() };
    }
    #endregion
}
