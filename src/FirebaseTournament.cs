/*
 * Reads and writes tournament data on the Firebase Realtime Database through one root reference,
 * which init must set before any other call. Each public method starts an asynchronous read,
 * update or transaction and reports through a callback from the task's continuation, so results
 * arrive later, never on return. CreateTournamentConfig fills in missing day configs, which
 * ReadTournamentConfig turns into a TournamentConfig. That config's date and a tour's start pick
 * the detail node shared by the detail read, the totals update and the tour board transaction.
 * Both boards are kept trimmed by rewriting them, sorted, inside a transaction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Firebase;
using Firebase.Database;
using Firebase.Unity.Editor;

/// <summary>
/// The tournament's data on the Realtime Database:
/// TournamentInfo/{date} a day's config, TournamentDetail/{date}/{start} a tour's totals and its top
/// players (playerInfos/{id}), AllTournamentLeaderboard/{id} the all-time top players.
/// </summary>
public class FirebaseTournament
{
    /// <summary>
    /// Root of the database. It is null until init runs, and every other method dereferences it.
    /// </summary>
    DatabaseReference mDatabaseRef;

    public void init(string url)
    {
        // The editor's database URL is set before the root reference is taken from the default
        // instance.
        FirebaseApp.DefaultInstance.SetEditorDatabaseUrl(url);
        mDatabaseRef = FirebaseDatabase.DefaultInstance.RootReference;
    }

    /// <summary>
    /// Writes a config for each of TOUR_CONFIG_MAX_DATE days, from today (not before the first
    /// tournament date), for the days that have none: TOUR_CONFIG_NUMBER_TOUR_PER_DAY tours with
    /// TourConst's timer, the fee in gold and in crystal on alternate days.
    /// </summary>
    public void CreateTournamentConfig()
    {
        // The whole info node is read so each day's presence can be checked in one snapshot.
        DatabaseReference configRef = mDatabaseRef.Child(TourConst.NODE_TOURNAMENT_INFO);
        configRef.GetValueAsync().ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
                // A failed read writes nothing, so no day config is created or touched.
                return;
            }
            DataSnapshot snapshot = task.Result;
            DateTime firstDate = AsynDateTime.Now.Date;
            // No day before the first tournament date is ever created. Before that date, the
            // window starts at it instead of today.
            if (firstDate < TourConst.TOUR_CONFIG_START_CREATE_DATA_DATE)
            {
                firstDate = TourConst.TOUR_CONFIG_START_CREATE_DATA_DATE;
            }
            Dictionary<string, object> configs = new Dictionary<string, object>();
            for (int i = 0; i < TourConst.TOUR_CONFIG_MAX_DATE; i++)
            {
                DateTime date = firstDate.AddDays(i);
                string dateKey = ToDateString(date);
                // Days already present are skipped, so running this again only adds days newly in
                // the window and never changes an existing config.
                if (snapshot.HasChild(dateKey))
                {
                    continue;
                }
                // Parity counts from the first tournament date, not from today, so a day's fee
                // type does not depend on when this runs. For example, the first date plus 4 days
                // gives 4 % 2 == 0, which is gold, and plus 5 days gives crystal.
                bool gold = (date - TourConst.TOUR_CONFIG_START_CREATE_DATA_DATE).Days % 2 == 0;
                configs[dateKey] = new Dictionary<string, object>
                {
                    {TourConst.KEY_DATE, dateKey},
                    {TourConst.KEY_REQUIRE, gold ? TourConst.TOUR_CONFIG_REQUIRED_GOLD : TourConst.TOUR_CONFIG_REQUIRED_CRYSTAL},
                    {TourConst.KEY_BONUS_TYPE, gold ? BonusType.Gold.ToString() : BonusType.Crystal.ToString()},
                    {TourConst.KEY_NUM_TOUR, TourConst.TOUR_CONFIG_NUMBER_TOUR_PER_DAY},
                    {TourConst.KEY_START_TIME, string.Format("{0:00}:{1:00}", TourConst.TOUR_CONFIG_START_HOURS, TourConst.TOUR_CONFIG_START_MINUTES)},
                    {TourConst.KEY_PLAY_DURATION, TourConst.TOUR_CONFIG_TOUR_DURATION},
                    {TourConst.KEY_REWARD_DURATION, TourConst.TOUR_CONFIG_TOUR_REWARD_DURATION},
                    {TourConst.KEY_WAIT_NEXT_DURATION, TourConst.TOUR_CONFIG_NEXT_TOUR_WAIT_DURATION},
                };
            }
            // Only the new day keys are merged into the node. When every day already exists, the
            // dictionary is empty, and the write's result is not awaited.
            configRef.UpdateChildrenAsync(configs);
        });
    }

    /// <summary>
    /// Today's config; a config with no tours when the day has none.
    /// </summary>
    public void ReadTournamentConfig(Action<TournamentConfig> callback)
    {
        mDatabaseRef.Child(TourConst.NODE_TOURNAMENT_INFO).Child(ToDateString(AsynDateTime.Now)).GetValueAsync().ContinueWith(task =>
        {
            Dictionary<string, object> data = null;
            if (!task.IsFaulted)
            {
                // A missing day gives a null Value, and a failed read leaves data null. Both
                // produce the same default config, so callers cannot tell them apart.
                data = task.Result.Value as Dictionary<string, object>;
            }
            TournamentConfig config = new TournamentConfig();
            if (data != null)
            {
                config.date = TourUtil.TryGetDictString(data, TourConst.KEY_DATE);
                config.req = TourUtil.TryGetDictInt(data, TourConst.KEY_REQUIRE);
                config.bonusType = TourUtil.TryGetDictString(data, TourConst.KEY_BONUS_TYPE);
                // KEY_LEVEL is not among the keys CreateTournamentConfig writes, so configs made
                // there leave level to TryGetDictBytes's missing-key result.
                config.level = TourUtil.TryGetDictBytes(data, TourConst.KEY_LEVEL);
                config.numTour = TourUtil.TryGetDictInt(data, TourConst.KEY_NUM_TOUR);
                config.startTime = TourUtil.TryGetDictString(data, TourConst.KEY_START_TIME);
                config.playDur = TourUtil.TryGetDictInt(data, TourConst.KEY_PLAY_DURATION);
                config.rewardDur = TourUtil.TryGetDictInt(data, TourConst.KEY_REWARD_DURATION);
                config.waitDur = TourUtil.TryGetDictInt(data, TourConst.KEY_WAIT_NEXT_DURATION);
            }
            if (callback != null) callback(config);
        });
    }

    /// <summary>
    /// The tour's detail, its players best first; no one and nothing paid in while the tour has no
    /// data. null when the read fails.
    /// </summary>
    public void ReadTournamentDetail(string date, string start, Action<TournamentDetail> callback)
    {
        GetDetailReference(date, start).GetValueAsync().ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
                // A failed read gives null, while a missing node gives an empty detail, so callers
                // can tell the two apart.
                if (callback != null) callback(null);
                return;
            }
            Dictionary<string, object> data = task.Result.Value as Dictionary<string, object>;
            TournamentDetail detail = new TournamentDetail();
            // This is set before parsing, so a tour with no data or no playerInfos key still
            // returns an empty array, never null.
            detail.playerInfos = new PlayerInfo[0];
            if (data != null)
            {
                detail.players = TourUtil.TryGetDictInt(data, TourConst.KEY_TOTAL_PLAYERS);
                detail.rewards = TourUtil.TryGetDictInt(data, TourConst.KEY_TOTAL_REWARDS);
                if (data.ContainsKey(TourConst.KEY_PLAYER_INFOS))
                {
                    detail.playerInfos = ParsePlayerInfos(TourUtil.TryGetDictByDict(data, TourConst.KEY_PLAYER_INFOS));
                }
            }
            if (callback != null) callback(detail);
        });
    }

    /// <summary>
    /// Parameters come as start then date, the reverse of GetDetailReference's order.
    /// </summary>
    public void UpdateTournamentDetail(int players, int rewards, string start, string date, Action callback)
    {
        Dictionary<string, object> update = new Dictionary<string, object>
        {
            {TourConst.KEY_TOTAL_PLAYERS, players},
            {TourConst.KEY_TOTAL_REWARDS, rewards},
        };
        // Only the two totals are replaced with the given values, leaving playerInfos under the
        // same node untouched. They are set, not added to, so callers pass the new totals. On
        // failure the callback is never called.
        GetDetailReference(date, start).UpdateChildrenAsync(update).ContinueWith(task =>
        {
            if (!task.IsFaulted && callback != null) callback();
        });
    }

    /// <summary>
    /// The all-time top players, best first; null when the read fails.
    /// </summary>
    public void ReadTopAllTournamentInfo(Action<List<TopPlayerInfo>> callback)
    {
        mDatabaseRef.Child(TourConst.NODE_TOURNAMENT_TOP_ALL).GetValueAsync().ContinueWith(task =>
        {
            List<TopPlayerInfo> topUsers = null;
            if (!task.IsFaulted)
            {
                // A missing node parses to an empty list, so only a failed read yields null.
                topUsers = ParseTopPlayerInfos(task.Result.Value as Dictionary<string, object>);
            }
            if (callback != null) callback(topUsers);
        });
    }

    /// <summary>
    /// Puts the user's score on the all-time board, which keeps the best MAX_TOUR_TOP_ALL_USER. The
    /// callback gets the lowest score on the board (0 while it has room) and the board, best
    /// first; 0 and null when the write fails.
    /// </summary>
    public void AddOrUpdateTopAllTournamentUser(TopPlayerInfo user, Action<int, List<TopPlayerInfo>> callback)
    {
        // Firebase may run this function more than once, at first with a cached or null value, so
        // it rebuilds the board from whatever value it gets.
        mDatabaseRef.Child(TourConst.NODE_TOURNAMENT_TOP_ALL).RunTransaction(mutableData =>
        {
            Dictionary<string, object> usersDict = mutableData.Value as Dictionary<string, object>;
            if (usersDict == null)
            {
                usersDict = new Dictionary<string, object>();
            }
            // An existing entry with the same id is replaced by the new score, even a lower one.
            usersDict[user.id] = ToDictionaryTopPlayerInfo(user);
            List<TopPlayerInfo> topUsers = ParseTopPlayerInfos(usersDict);
            // The board is cleared and refilled from the sorted list, so only the best entries
            // remain. For example, with a limit of 3, scores 50, 40 and 30 plus a new 35 keep 50,
            // 40 and 35.
            usersDict.Clear();
            for (int i = 0; i < topUsers.Count && i < TourConst.MAX_TOUR_TOP_ALL_USER; i++)
            {
                usersDict.Add(topUsers[i].id, ToDictionaryTopPlayerInfo(topUsers[i]));
            }
            mutableData.Value = usersDict;
            return TransactionResult.Success(mutableData);
        }).ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
                if (callback != null) callback(0, null);
                return;
            }
            // task.Result is the snapshot the transaction committed, so the returned board is the
            // trimmed one.
            List<TopPlayerInfo> topUsers = ParseTopPlayerInfos(task.Result.Value as Dictionary<string, object>);
            int minScore = 0;
            // Only a full board has a lowest score to beat. While it has room, any score gets on,
            // hence 0.
            if (topUsers.Count >= TourConst.MAX_TOUR_TOP_ALL_USER)
            {
                minScore = topUsers[topUsers.Count - 1].score;
            }
            if (callback != null) callback(minScore, topUsers);
        });
    }

    /// <summary>
    /// Puts the player's result on the tour's board, which keeps the best MAX_TOUR_TOP_USER. The
    /// callback gets the board, best first, and its lowest wave (0 while it has room); null and 0
    /// when the write fails.
    /// </summary>
    public void AddOrUpdateTopTournamentUser(PlayerInfo player, TournamentConfig config, TournamentTimeInfo tourTime, Action<PlayerInfo[], int> callback)
    {
        // This trims by rewriting, like the all-time board, but on the tour's playerInfos child,
        // ranked by ListUtils.SortTopUser instead of by score.
        GetDetailReference(config.date, tourTime.start).Child(TourConst.KEY_PLAYER_INFOS).RunTransaction(mutableData =>
        {
            Dictionary<string, object> playersDict = mutableData.Value as Dictionary<string, object>;
            if (playersDict == null)
            {
                playersDict = new Dictionary<string, object>();
            }
            playersDict[player.id] = ToDictionaryPlayerInfo(player);
            PlayerInfo[] players = ParsePlayerInfos(playersDict);
            playersDict.Clear();
            for (int i = 0; i < players.Length && i < TourConst.MAX_TOUR_TOP_USER; i++)
            {
                playersDict.Add(players[i].id, ToDictionaryPlayerInfo(players[i]));
            }
            mutableData.Value = playersDict;
            return TransactionResult.Success(mutableData);
        }).ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
                if (callback != null) callback(null, 0);
                return;
            }
            PlayerInfo[] players = ParsePlayerInfos(task.Result.Value as Dictionary<string, object>);
            int minWave = 0;
            // Only a full board has a lowest wave to beat, so 0 is returned while it has room.
            if (players.Length >= TourConst.MAX_TOUR_TOP_USER)
            {
                minWave = players[players.Length - 1].wave;
            }
            if (callback != null) callback(players, minWave);
        });
    }

    DatabaseReference GetDetailReference(string date, string start)
    {
        // Date and start are raw path segments, so they must match the stored keys exactly, such
        // as the yyyy-MM-dd dates from ToDateString.
        return mDatabaseRef.Child(TourConst.NODE_TOURNAMENT_DETAIL).Child(date).Child(start);
    }

    static string ToDateString(DateTime date)
    {
        // Invariant culture keeps the key in the Gregorian yyyy-MM-dd form whatever the device's
        // locale, so every client uses the same node names.
        return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    Dictionary<string, object> ToDictionaryPlayerInfo(PlayerInfo player)
    {
        return new Dictionary<string, object>
        {
            {TourConst.KEY_ID, player.id},
            {TourConst.KEY_NICKNAME, player.nickname},
            {TourConst.KEY_WAVE, player.wave},
            {TourConst.KEY_MATCH_TIME, player.maTime},
        };
    }

    Dictionary<string, object> ToDictionaryTopPlayerInfo(TopPlayerInfo user)
    {
        return new Dictionary<string, object>
        {
            {TourConst.KEY_ID, user.id},
            {TourConst.KEY_NICKNAME, user.nickname},
            {TourConst.KEY_SCORE, user.score},
        };
    }

    /// <summary>
    /// The players of a board, best first (ListUtils.SortTopUser); empty for no board.
    /// </summary>
    PlayerInfo[] ParsePlayerInfos(Dictionary<string, object> playersDict)
    {
        List<PlayerInfo> players = new List<PlayerInfo>();
        if (playersDict != null)
        {
            foreach (KeyValuePair<string, object> kpv in playersDict)
            {
                // Children that are not dictionaries are skipped. The child key itself is ignored,
                // and the id comes from the stored KEY_ID field.
                Dictionary<string, object> dict = kpv.Value as Dictionary<string, object>;
                if (dict == null) continue;
                players.Add(new PlayerInfo(TourUtil.TryGetDictString(dict, TourConst.KEY_ID), TourUtil.TryGetDictString(dict, TourConst.KEY_NICKNAME),
                    TourUtil.TryGetDictInt(dict, TourConst.KEY_WAVE), TourUtil.TryGetDictString(dict, TourConst.KEY_MATCH_TIME)));
            }
        }
        return ListUtils.SortTopUser(players.ToArray());
    }

    /// <summary>
    /// The users of the all-time board, the highest score first; empty for no board.
    /// </summary>
    List<TopPlayerInfo> ParseTopPlayerInfos(Dictionary<string, object> usersDict)
    {
        List<TopPlayerInfo> users = new List<TopPlayerInfo>();
        if (usersDict != null)
        {
            foreach (KeyValuePair<string, object> kpv in usersDict)
            {
                Dictionary<string, object> dict = kpv.Value as Dictionary<string, object>;
                if (dict == null) continue;
                TopPlayerInfo user = new TopPlayerInfo(TourUtil.TryGetDictString(dict, TourConst.KEY_ID), TourUtil.TryGetDictString(dict, TourConst.KEY_NICKNAME));
                user.score = TourUtil.TryGetDictInt(dict, TourConst.KEY_SCORE);
                users.Add(user);
            }
        }
        // Highest score comes first. List.Sort is not stable, so users with equal scores have no
        // fixed order, and which one is trimmed at the limit is not fixed.
        users.Sort((a, b) => b.score.CompareTo(a.score));
        return users;
    }
}
