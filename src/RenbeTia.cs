/*
 * Keeps PvP leaderboards in Firebase Realtime Database under one root node, with a global board
 * and one board per badge tier, and caches each board's users and lowest score in memory.
 * ReadPvPLeaderboard either returns the cached board or fetches, parses and sorts the node, and
 * then submits the player's own entry through AddOrUpdatePvPLeaderBoard. The submit step skips the
 * server when the cached minimum shows the score cannot place. Otherwise it runs a transaction
 * that trims the board, updates or inserts the player, or evicts the lowest entry. Results reach
 * callers only through delegate callbacks raised from task continuations.
 */
using UnityEngine;
using System.Collections.Generic;
using Firebase.Database;
using System;
/// <summary>
/// Callers get a board sorted by pvpPoint from highest to lowest; minPvpPoint is the lowest score
/// of that board, or 0 when nothing could be read or written.
/// </summary>
public delegate void OnReceivedLeaderBoardUserEvent(PvPRankUser[] datum, int minPvpPoint);
public delegate void OnReceivedUserInfoEvent(PvPRankUser account);
public class RenbeTia : TSingleton <RenbeTia>
{
	/// <summary>
	/// Each board keeps at most this many entries; the transaction only trims once a board holds
	/// more than this plus ten.
	/// </summary>
	public const int MAX_GLOBAL_PVP_TOP_USER = 50;
	public const int MAX_TOUR_TOP_BADGE_USER = 50;
	public const int SEND_DURATION_IN_DAY = 1;
	//node
	public const string NODE_PVP_LEADERBOARD = "PvPLeaderboard_V8";

	public const string NODE_PVP_GLOBAL_LEADERBOARD = "PvPGlobalLeaderboard";
	public const string NODE_PVP_GLOBAL_LEADERBOARD_SORTED = "PvPGlobalLeaderboard";

	//keys
	const string KEY_PVP_POINT = "pvpPoint";
	const string KEY_ID = "id";
	const string KEY_USERID = "userId";
	const string KEY_NICKNAME = "nickname";
	const string KEY_BADGE = "badge";
	const string KEY_STARS = "stars";
	const string KEY_RANK = "rank";

	/// <summary>
	/// Bronze players are stored under the copper node, and any badge outside the five listed falls
	/// back to the copper cache when read.
	/// </summary>
	public const string NODE_PVP_GOLD_LEADERBOARD = "PvPGoldLeaderboard";
	public const string NODE_PVP_SILVER_LEADERBOARD = "PvPSilverLeaderboard";
	public const string NODE_PVP_COPPER_LEADERBOARD = "PvPCopperLeaderboard";
	public const string NODE_PVP_PLATIUM_LEADERBOARD = "PvPPlatiumLeaderboard";
	public const string NODE_PVP_DIAMOND_LEADERBOARD = "PvPDiamondLeaderboard";

	/// <summary>
	/// In-memory copies of the last sorted board per table; Awake sets them to empty arrays so a
	/// cache check never meets null before the first fetch.
	/// </summary>
	PvPRankUser[] mPvPGlobalRankUsers;
	PvPRankUser[] mPvPGoldRankUsers;
	PvPRankUser[] mPvPSilverRankUsers;
	PvPRankUser[] mPvPCopperRankUsers;
	PvPRankUser[] mPvPPlatiumRankUsers;
	PvPRankUser[] mPvPDiamondRankUsers;

	/// <summary>
	/// Lowest score last seen on each board; AddOrUpdatePvPLeaderBoard compares against it to skip
	/// server writes. All start at 0, which lets any score through.
	/// </summary>
	int minGlobalTopPvpPoint;
	int minGoldTopPvpPoint;
	int minSilverTopPvpPoint;
	int minCopperTopPvpPoint;
	int minPlatiumTopPvpPoint;
	int minDiamondTopPvpPoint;

	float minDayUntilNextPrompInMilisecond;

	void Awake(){
		this.gameObject.name = "[RenbeTia]";
		mPvPGlobalRankUsers = new PvPRankUser[0];
		mPvPGoldRankUsers = new PvPRankUser[0];
		mPvPSilverRankUsers = new PvPRankUser[0];
		mPvPCopperRankUsers = new PvPRankUser[0];
		mPvPPlatiumRankUsers = new PvPRankUser[0];
		mPvPDiamondRankUsers = new PvPRankUser[0];
	}
	public void Init(){

	}
	/// <summary>
	/// Orders players by pvpPoint, highest first, without changing the input array. Scores are
	/// sorted ascending and walked from the end, and each score takes the first remaining player
	/// with that score, who is then removed so ties are not picked twice. Example: A=30, B=10, C=30
	/// gives sorted scores 10,30,30, and the walk yields A, then C, then B. Players with equal
	/// scores keep their input order.
	/// </summary>
	private PvPRankUser[] SortTopUser(PvPRankUser[] players)
	{
		List<PvPRankUser> playersList = Util.ArrayToList(players);
		int[] scoreList = new int[playersList.Count];
		for (int i = 0; i < playersList.Count; i++)
		{
			scoreList[i] = playersList[i].pvpPoint;
		}
		Array.Sort(scoreList);
		List<PvPRankUser> result = new List<PvPRankUser>();
		for (int i = 0; i < scoreList.Length; i++)
		{
			for (int j = 0; j < playersList.Count; j++)
			{
				if (scoreList[scoreList.Length - i - 1] == playersList[j].pvpPoint)
				{
					result.Add(playersList[j]);
					playersList.RemoveAt(j);
					break;
				}
			}
		}
		return Util.ListToArrays(result);
	}

	/// <summary>
	/// Rebuilds the board in place from its top entries, keyed by each entry's id field rather than
	/// its old key. Dictionary.Add throws on a repeated key, so the ids on the board must be
	/// distinct.
	/// </summary>
	void SortAndCutTopUser(ref Dictionary<string, object> userList){
		PvPRankUser[] pvpRankUsers = SortTopUser(ParsePvPRankUserList(userList));
		userList.Clear();
		for (int i = 0; i < pvpRankUsers.Length; i++) {
			if (i < MAX_GLOBAL_PVP_TOP_USER) {
				userList.Add(pvpRankUsers[i].id, ToDictionaryPvPRankUser(pvpRankUsers[i]));
			}
		}
	}
	/// <summary>
	/// Produces the shape stored in the database. The badge is written as its enum name so
	/// ParseRankUser can turn it back into a PvPBadge.
	/// </summary>
	Dictionary<string, object> ToDictionaryPvPRankUser(PvPRankUser user){
		return new Dictionary<string, object>{

			{KEY_ID, user.id},
			{KEY_NICKNAME, user.nickname},
			{KEY_USERID, user.userId},
			{KEY_BADGE, user.badge.ToString()},
			{KEY_STARS, user.stars},
			{KEY_PVP_POINT, user.pvpPoint},
			{KEY_RANK, user.rank},
		};
	}
	/// <summary>
	/// Returns one PvPRankUser per child in dictionary enumeration order, which is unsorted;
	/// callers pass the result to SortTopUser.
	/// </summary>
	PvPRankUser[] ParsePvPRankUserList(Dictionary<string, object> userList){
		PvPRankUser[] pvpRankUsers = new PvPRankUser[userList.Count];
		int index = 0;
		foreach (KeyValuePair<string, object> kpv in userList) {
			pvpRankUsers [index] = new PvPRankUser ();
			Dictionary<string, object> dict = kpv.Value as Dictionary<string, object>;
			pvpRankUsers [index] = ParseRankUser (dict);
			index++;
		}
		return pvpRankUsers;
	}

    private PvPRankUser ParseRankUser(Dictionary<string, object> userDict)
    {
        return new PvPRankUser()
        {
            id = Util.TryGetDictString(userDict, KEY_ID),
            nickname = Util.TryGetDictString(userDict, KEY_NICKNAME),
            userId = Util.TryGetDictString(userDict, KEY_USERID),
            pvpPoint = Util.TryGetDictInt(userDict, KEY_PVP_POINT),
            stars = Util.TryGetDictInt(userDict, KEY_STARS),
            rank = Util.TryGetDictInt(userDict, KEY_RANK),
            badge = PvPBadgeInfo.ToPvPBadgeEnum(Util.TryGetDictString(userDict, KEY_BADGE))
        };
    }
    /// <summary>
    /// The global flag takes priority over the badge; an unknown badge returns the copper cache.
    /// </summary>
    private PvPRankUser[] GetLeaderboardRankUser(bool globalTable, PvPBadge badge){
		if (globalTable) {
			return mPvPGlobalRankUsers;
		}else{
			switch (badge) {
			case PvPBadge.Gold:
				return mPvPGoldRankUsers;
			case PvPBadge.Bronze:
				return mPvPCopperRankUsers;
			case PvPBadge.Diamond:
				return mPvPDiamondRankUsers;
			case PvPBadge.Platinum:
				return mPvPPlatiumRankUsers;
			case PvPBadge.Silver:
				return mPvPSilverRankUsers;
			default:
				return mPvPCopperRankUsers;
			}
		}
	}
	/// <summary>
	/// Unlike the getter, this has no default case, so a badge outside the five listed leaves every
	/// cache unchanged.
	/// </summary>
	void SaveLocalLeaderboardUsers(bool globalTable, PvPBadge badge, PvPRankUser[] userLists){
		if (globalTable) {
			mPvPGlobalRankUsers = userLists;
		}else{
			switch (badge) {
			case PvPBadge.Gold:
				 mPvPGoldRankUsers = userLists;
				break;
			case PvPBadge.Bronze:
				mPvPCopperRankUsers = userLists;
				break;
			case PvPBadge.Diamond:
				mPvPDiamondRankUsers = userLists;
				break;
			case PvPBadge.Platinum:
				mPvPPlatiumRankUsers = userLists;
				break;
			case PvPBadge.Silver:
				mPvPSilverRankUsers = userLists;
				break;
			}
		}
	}

	/// <summary>
	/// Serves the cache only when reloadFromServer is false and the cache is non-empty. Its last
	/// element is the lowest score because the cache is stored sorted.
	/// </summary>
	public void ReadPvPLeaderboard(PvPRankUser pvpRankUser, bool globalTable,bool reloadFromServer = true, OnReceivedLeaderBoardUserEvent callback = null)
	{
		PvPRankUser[] listLeaderUsers = GetLeaderboardRankUser(globalTable, pvpRankUser.badge);		
		if (!reloadFromServer && listLeaderUsers != null &&  listLeaderUsers.Length > 0) {
			if (callback != null) {
				callback(listLeaderUsers, listLeaderUsers [listLeaderUsers.Length - 1].pvpPoint);
			}
			return;
		}
		// The node read is the whole board, not a query, so ordering happens on the client in
		// SortTopUser.
		DatabaseReference leaderboardRef = GetPreference(pvpRankUser.badge,globalTable);
		leaderboardRef.GetValueAsync().ContinueWith(task =>
			{
				if (task.IsFaulted)
				{
				}
				else if (task.IsCompleted)
				{
					var snapshot = task.Result;
					Dictionary<string, object>  data = snapshot.Value as Dictionary<string, object>;
					if (data != null)
					{
						if(callback != null){
							// The fetched board, its lowest score and the player's submission are
							// handled only when a callback is given. A board fetched without a
							// callback is neither cached nor submitted to.
							PvPRankUser[] pvpRankUsers = ParsePvPRankUserList(data);
							listLeaderUsers = SortTopUser(pvpRankUsers);
							callback(listLeaderUsers, listLeaderUsers[listLeaderUsers.Length-1].pvpPoint);
							SaveLocalLeaderboardUsers(globalTable, pvpRankUser.badge, listLeaderUsers);							
							SaveLocalLeaderboardMinScore(globalTable, pvpRankUser.badge, listLeaderUsers[listLeaderUsers.Length-1].pvpPoint);
							// The cached minimum is saved first, so the submit that follows can
							// skip the transaction when the player's score is below this board's
							// lowest.
							AddOrUpdatePvPLeaderBoard(pvpRankUser, globalTable);
							return;
						}
					}
					else
					{
						// An empty node is seeded with the player's entry, while the callback
						// below still receives the older cache with a minimum of 0.
						AddOrUpdatePvPLeaderBoard(pvpRankUser, globalTable);
					}
				}
				// Reached on a faulted read or an empty node. The callback receives whatever was
				// cached before the fetch.
				if(callback != null){
					callback(listLeaderUsers, 0);
				}
			});
	}

	/// <summary>
	/// Builds root/PvPLeaderboard_V8/&lt;board&gt;. A badge outside the five listed leaves the
	/// reference null.
	/// </summary>
	private DatabaseReference GetPreference(PvPBadge badge, bool globalTable){
		DatabaseReference leaderboardRef = null;
		if (globalTable) {
			leaderboardRef = FirebaseDatabase.DefaultInstance.RootReference.Child (NODE_PVP_LEADERBOARD).Child (NODE_PVP_GLOBAL_LEADERBOARD);
		} else {
			switch (badge) {
			case PvPBadge.Bronze:
				leaderboardRef = FirebaseDatabase.DefaultInstance.RootReference.Child (NODE_PVP_LEADERBOARD).Child (NODE_PVP_COPPER_LEADERBOARD);
				break;
			case PvPBadge.Diamond:
				leaderboardRef = FirebaseDatabase.DefaultInstance.RootReference.Child (NODE_PVP_LEADERBOARD).Child (NODE_PVP_DIAMOND_LEADERBOARD);
				break;
			case PvPBadge.Gold:
				leaderboardRef = FirebaseDatabase.DefaultInstance.RootReference.Child (NODE_PVP_LEADERBOARD).Child (NODE_PVP_GOLD_LEADERBOARD);
				break;
			case PvPBadge.Platinum:
				leaderboardRef = FirebaseDatabase.DefaultInstance.RootReference.Child (NODE_PVP_LEADERBOARD).Child (NODE_PVP_PLATIUM_LEADERBOARD);
				break;
			case PvPBadge.Silver:
				leaderboardRef = FirebaseDatabase.DefaultInstance.RootReference.Child (NODE_PVP_LEADERBOARD).Child (NODE_PVP_SILVER_LEADERBOARD);
				break;
			}
		}
		return leaderboardRef;
	}

	/// <summary>
	/// Builds the same references as GetPreference for each case.
	/// </summary>
	private DatabaseReference GetSortedPreference(PvPBadge badge, bool globalTable){
		DatabaseReference leaderboardRef = null;
		if (globalTable) {
			leaderboardRef = FirebaseDatabase.DefaultInstance.RootReference.Child (NODE_PVP_LEADERBOARD).Child (NODE_PVP_GLOBAL_LEADERBOARD);
		} else {
			switch (badge) {
			case PvPBadge.Bronze:
				leaderboardRef = FirebaseDatabase.DefaultInstance.RootReference.Child (NODE_PVP_LEADERBOARD).Child (NODE_PVP_COPPER_LEADERBOARD);
				break;
			case PvPBadge.Diamond:
				leaderboardRef = FirebaseDatabase.DefaultInstance.RootReference.Child (NODE_PVP_LEADERBOARD).Child (NODE_PVP_DIAMOND_LEADERBOARD);
				break;
			case PvPBadge.Gold:
				leaderboardRef = FirebaseDatabase.DefaultInstance.RootReference.Child (NODE_PVP_LEADERBOARD).Child (NODE_PVP_GOLD_LEADERBOARD);
				break;
			case PvPBadge.Platinum:
				leaderboardRef = FirebaseDatabase.DefaultInstance.RootReference.Child (NODE_PVP_LEADERBOARD).Child (NODE_PVP_PLATIUM_LEADERBOARD);
				break;
			case PvPBadge.Silver:
				leaderboardRef = FirebaseDatabase.DefaultInstance.RootReference.Child (NODE_PVP_LEADERBOARD).Child (NODE_PVP_SILVER_LEADERBOARD);
				break;
			}
		}
		return leaderboardRef;
	}

	/// <summary>
	/// For an unknown badge the ref argument keeps the value the caller passed in.
	/// </summary>
	private void GetMinTopPvPPoint(bool globalTable, PvPBadge badge,ref int currentMinTopPvpPoint){
		if (globalTable) {
			currentMinTopPvpPoint = minGlobalTopPvpPoint;
		}else{
			switch (badge) {
			case PvPBadge.Bronze:
				currentMinTopPvpPoint = minCopperTopPvpPoint;
				break;
			case PvPBadge.Diamond:
				currentMinTopPvpPoint = minDiamondTopPvpPoint;
				break;
			case PvPBadge.Gold:
				currentMinTopPvpPoint = minGoldTopPvpPoint;
				break;
			case PvPBadge.Platinum:
				currentMinTopPvpPoint = minPlatiumTopPvpPoint;
				break;
			case PvPBadge.Silver:
				currentMinTopPvpPoint = minSilverTopPvpPoint;
				break;
			default:
				break;
			}
		}
	}
	/// <summary>
	/// Gives the device one persistent id: the first call stores a 32-hex-digit GUID ("N" format)
	/// in PlayerPrefs, and later calls read the same value back.
	/// </summary>
	public static void GetOrRandomUserId(ref string id){
		id = PlayerPrefs.GetString (KEY_ID, string.Empty);
		if (string.IsNullOrEmpty (id)) {
			id = Guid.NewGuid().ToString("N");
			PlayerPrefs.SetString (KEY_ID, id);
		}
	}
	bool MinDayUtilNextPrompPassed(PvPBadge badge,bool global){
		return true;
	}
	/// <summary>
	/// Example: a Gold badge outside the global table gives "lastSendGold".
	/// </summary>
	string LeaderBoardPrefKey(PvPBadge badge, bool global){
		return global ? "lastSendGlobal" : "lastSend" + badge.ToString ();
	}
	/// <summary>
	/// Reads only the child keyed by the player's id. The callback gets the parsed entry, or null
	/// when the read faults or the child is missing.
	/// </summary>
	public void ReadOwnerInfo(PvPRankUser mPvPBadgeRankUser, bool globalTable, OnReceivedUserInfoEvent callback = null){
		DatabaseReference leaderboardRef =  GetPreference (mPvPBadgeRankUser.badge, globalTable);
		leaderboardRef.Child (mPvPBadgeRankUser.id).GetValueAsync().ContinueWith(task =>
			{
				if (task.IsFaulted)
				{
				}
				else if (task.IsCompleted)
				{
					var snapshot = task.Result;
					Dictionary<string, object>  data = snapshot.Value as Dictionary<string, object>;
					if (data != null)
					{
						var dict = ParseRankUser(data);
                        
						if(callback != null){
							callback(dict);
							return;
                        }
					}
				}
				if(callback != null){
					callback(null);
				}
			});
	}
	/// <summary>
	/// The player's id is first replaced with the device id, so each device holds at most one entry
	/// per board.
	/// </summary>
	public void AddOrUpdatePvPLeaderBoard(PvPRankUser mPvPBadgeRankUser, bool globalTable, OnReceivedLeaderBoardUserEvent callback = null){
		if (!MinDayUtilNextPrompPassed (mPvPBadgeRankUser.badge, globalTable)) {
			return;
		}
		int tempCurrMinTopPvpPoint = 0;
		int tempMinBestPvPPoint = int.MaxValue;
		GetOrRandomUserId (ref mPvPBadgeRankUser.id);		
		DatabaseReference leaderboardRef = GetPreference (mPvPBadgeRankUser.badge, globalTable);
		GetMinTopPvPPoint (globalTable, mPvPBadgeRankUser.badge, ref tempCurrMinTopPvpPoint);
		// Skips the server when the score is below the cached minimum. Example: a cached minimum
		// of 120 and a score of 100 return an empty board at once.
		if (mPvPBadgeRankUser.pvpPoint < tempCurrMinTopPvpPoint) {
			if (callback != null) callback(new PvPRankUser[0], 0);
			return;
		}
		// The Firebase SDK may call this function again when the node changed on the server. The
		// function therefore decides everything from the mutableData it is handed each time.
		leaderboardRef.RunTransaction(mutableData =>
			{
				Dictionary<string, object> playersInfoDict = mutableData.Value as Dictionary<string, object>;				
				if (playersInfoDict == null) {
					playersInfoDict  = new Dictionary<string, object> ();
					playersInfoDict.Add (mPvPBadgeRankUser.id, ToDictionaryPvPRankUser (mPvPBadgeRankUser));
				}else{
					// Trimming only past sixty keeps the board from being re-sorted on every write
					// once it is near capacity.
					if(playersInfoDict.Count > MAX_GLOBAL_PVP_TOP_USER + 10){//cut out a little bit to be safe
						SortAndCutTopUser (ref playersInfoDict);
					}
					bool IsExistedUser = false;
					// An existing entry is matched by its id field. Returning straight after the
					// write matters, because changing the dictionary again while this foreach
					// continued would break the enumerator.
					foreach (KeyValuePair<string, object> kpv in playersInfoDict) {
						Dictionary<string, object> dict = kpv.Value as Dictionary<string, object>;
						if (Util.TryGetDictString(dict, KEY_ID).Equals(mPvPBadgeRankUser.id)) {
							IsExistedUser = true;
							dict = ToDictionaryPvPRankUser (mPvPBadgeRankUser);
							playersInfoDict[mPvPBadgeRankUser.id] = dict;
							mutableData.Value = playersInfoDict;
							return TransactionResult.Success(mutableData);
						}
					}

					// ChildrenCount counts the node as read, before any trim above, so a board
					// that was just cut still takes the eviction path.
					if (mutableData.ChildrenCount >= MAX_GLOBAL_PVP_TOP_USER) {
						if (!IsExistedUser) {
							string replacedKeyExised = string.Empty;
							foreach (KeyValuePair<string, object> kpv in playersInfoDict) {
								Dictionary<string, object> dict = kpv.Value as Dictionary<string, object>;
								int _pvpPoint = Util.TryGetDictInt(dict, KEY_PVP_POINT);
								// Finds the lowest-scoring entry. Example: with 50 entries whose
								// lowest is 120, a score of 150 evicts it, 120 also evicts it
								// because ties are not rejected, and 100 aborts.
								if (_pvpPoint < tempMinBestPvPPoint) {
									tempMinBestPvPPoint = _pvpPoint;
									replacedKeyExised = Util.TryGetDictString(dict, KEY_ID);
								}
							}
							if (tempMinBestPvPPoint > mPvPBadgeRankUser.pvpPoint) {
								return TransactionResult.Abort();
							}
							playersInfoDict.Remove (replacedKeyExised);
							playersInfoDict.Add (mPvPBadgeRankUser.id, ToDictionaryPvPRankUser (mPvPBadgeRankUser));
						}
					}else{
							playersInfoDict.Add (mPvPBadgeRankUser.id, ToDictionaryPvPRankUser (mPvPBadgeRankUser));
					}
				}			
				// Set value and report transaction success
				mutableData.Value = playersInfoDict;
				return TransactionResult.Success(mutableData);
			}).ContinueWith(task=>{
				// tempMinBestPvPPoint still holds the int.MaxValue start when no eviction scan
				// ran, which becomes 0. Otherwise it is the lowest score found before the insert,
				// not the lowest of the board returned.
				if (!task.IsFaulted && task.Exception == null && task.IsCompleted) {
				Dictionary<string, object> playersInfoDict = task.Result.Value as  Dictionary<string, object>;
				PvPRankUser[] pvpRankUsers = SortTopUser (ParsePvPRankUserList (playersInfoDict));
				if(tempMinBestPvPPoint == int.MaxValue){
					tempMinBestPvPPoint = 0;
				}
					SaveLocalLeaderboardMinScore(globalTable, mPvPBadgeRankUser.badge, tempMinBestPvPPoint);
					if (callback != null) {
						callback(pvpRankUsers, tempMinBestPvPPoint);
					}
					return;
				}
			// Failures give the callback an empty board and a minimum of 0.
			if(callback != null){
				callback(new PvPRankUser[0], 0);
			}
			});
	}
	/// <summary>
	/// As with SaveLocalLeaderboardUsers, a badge outside the five listed is ignored.
	/// </summary>
	void SaveLocalLeaderboardMinScore(bool globalTable, PvPBadge badge, int minLeaderboardPvPPoint){
		if (globalTable) {
			minGlobalTopPvpPoint = minLeaderboardPvPPoint;
		}else{
			switch (badge) {
			case PvPBadge.Bronze:
				minCopperTopPvpPoint = minLeaderboardPvPPoint;
				break;
			case PvPBadge.Diamond:
				minDiamondTopPvpPoint = minLeaderboardPvPPoint;
				break;
			case PvPBadge.Gold:
				minGoldTopPvpPoint = minLeaderboardPvPPoint;
				break;
			case PvPBadge.Platinum:
				minPlatiumTopPvpPoint = minLeaderboardPvPPoint;
				break;
			case PvPBadge.Silver:
				minSilverTopPvpPoint = minLeaderboardPvPPoint;
				break;
			}
		}
	}
}
