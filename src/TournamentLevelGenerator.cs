/*
 * Generates an endless tournament run one level at a time. GetNextLevelInfo returns a random
 * campaign wave with rising enemy HP, except every fifth pick after the first, which is a random
 * boss mode with rising boss HP. Levels come from campaign levels 5 to 79: normal picks use levels
 * not divisible by 4, and boss picks use levels that are. Lists of names already played keep
 * repeats out until they are cleared. The first three picks are limited to levels 5 to 30 with
 * waves 1, 2 and 3.
 */
using System.Collections;
using UnityEngine;
public class TourLevelInfo
{
	public string levelName;
	public float enemyHP;
	public float bossHP;
	public TourLevelInfo(string levelName, float enemyHP = 0, float bossHP = 0)
	{
		this.levelName = levelName;
		this.enemyHP = enemyHP;
		this.bossHP = bossHP;
	}
}

public class TournamentLevelGenerator : MonoBehaviour
{
	static int MIN_CAMPAIGN_LEVEL = 5;
	static int FIRST_WAVE_RANDOM_LEVEL = 30;
	static int MAX_CAMPAIGN_LEVEL = 79;
	static int MIN_RANDOM_WAVE = 1;
	static int MAX_RANDOM_WAVE = 9;
	static int MIN_RANDOM_BOSS_MODE = 1;
	static int MAX_RANDOM_BOSS_MODE = 3;
	static int TOUR_BOSS_DURATION = 5;
	static int CAMPAIGN_BOSS_DURATION = 4;

	const float MIN_ENEMY_HP = 10;
	const float MAX_ENEMY_HP = 50;
	const float MIN_BOSS_HP = 1000;
	const float MAX_BOSS_HP = 36000;
	int normalWaveIndex = 0, bossWaveIndex = 0;
	int allIndex = 0;

	bool isReachMaxUniqueWave = false, isReachMaxUniqueBoss = false;

	float enemyHPDelta;
	float bossHPDelta;
	float maxUniqueBoss;
	float maxUniqueWave;

	ArrayList playedWaves = new ArrayList();
	ArrayList playedBosses = new ArrayList();

	int[] bossIgnoreLevels = {80, 104, 108};

	int invalideBossWaveCount = 1;
	private static TournamentLevelGenerator mInstance;
	void Awake()
	{
		mInstance = this;
		// Integer math: 79 / 4 = 19, and 19 × 3 = 57 unique boss picks, so bossHPDelta is 35000 /
		// 57 ≈ 614.04.
		maxUniqueBoss = MAX_CAMPAIGN_LEVEL / CAMPAIGN_BOSS_DURATION * MAX_RANDOM_BOSS_MODE;
		bossHPDelta = ((MAX_BOSS_HP - MIN_BOSS_HP) / maxUniqueBoss);
		// 78 × 9 = 702 draws are allowed in one call before the played-wave list is cleared;
		// enemyHPDelta is 40 / 79 ≈ 0.506.
		maxUniqueWave = ((MAX_CAMPAIGN_LEVEL - 1) * MAX_RANDOM_WAVE);
		enemyHPDelta = ((MAX_ENEMY_HP - MIN_ENEMY_HP) / MAX_CAMPAIGN_LEVEL);
	}

	public static TournamentLevelGenerator Instance{
		get{ return mInstance; }
	}

	public TourLevelInfo GetNextLevelInfo()
	{
		// allIndex counts every pick so far: picks 0 to 4 are normal, 5 is a boss, 6 to 9 are
		// normal, 10 is a boss, and so on.
		if (allIndex % TOUR_BOSS_DURATION == 0 && allIndex != 0)
		{
			// Arguments are evaluated left to right, so the pick raises bossWaveIndex before
			// GetNextBossHP reads it: the first boss gets 1000 HP and the second about 1614.04.
			return new TourLevelInfo(GetRandomBossWave(), 0, GetNextBossHP());
		}
		else
		{
			// By the same order, the first wave gets 10 HP and the second about 10.51.
			return new TourLevelInfo(GetRandomNormalWave(), GetNextEnemyHP(), 0);				
		}
	}

	// 随机wave关卡
	string GetRandomNormalWave()
	{
		string levelStr = string.Empty;
		int count = 0;
		// levelStr starts empty, so at least one draw happens; draws repeat while the name was
		// already played, is empty, or belongs to level 72.
		while (IsLevelPlayed(levelStr, false) || string.IsNullOrEmpty(levelStr) || IsIgnoreLevel(levelStr))
		{
			count ++;
			levelStr = GetNextLevelName(false);
			// count is local, so the list is cleared only when a single call needs 702 draws.
			if (count >= maxUniqueWave)
			{
				ResetPlayedWaves();
			}
		}

		// Checked before this pick is added. Once the list holds 79 names, the flag stays set and
		// enemy HP stops rising, even after the list is cleared.
		if (playedWaves.Count >= MAX_CAMPAIGN_LEVEL)
		{
			isReachMaxUniqueWave = true;
		}
		if (isReachMaxUniqueWave == false)
		{
			normalWaveIndex++;
		}
		allIndex++;
		playedWaves.Add(levelStr);
		return levelStr;
	}
		
	bool IsIgnoreLevel(string levelName){
		return levelName.Contains ("Level72-");
	}

	// 随机Boss
	string GetRandomBossWave()
	{
		string levelStr = string.Empty;
		while (IsLevelPlayed(levelStr, true) || string.IsNullOrEmpty(levelStr))
		{
			// This counter is a field that starts at 1 and carries over between calls, unlike
			// count in GetRandomNormalWave.
			invalideBossWaveCount++;
			levelStr = GetNextLevelName(true);
			if (invalideBossWaveCount >= maxUniqueBoss)
			{
				ResetPlayedBosses();
			}
		}
		// bossWaveIndex stops at 57, which caps boss HP at about 1000 + 56 × 614.04 ≈ 35386.
		if (bossWaveIndex >= maxUniqueBoss)
		{
			isReachMaxUniqueBoss = true;
		}
		if (isReachMaxUniqueBoss == false)
		{
			bossWaveIndex++;
		}
		allIndex++;
		playedBosses.Add(levelStr);
		return levelStr;
	}

	string GetNextLevelName(bool bossLevel)
	{
		string levelName = string.Empty;
		int level = RandomLevel(bossLevel);
		int wave = RandomWave(bossLevel);
		if (bossLevel)
		{
			// E.g. level 12 with mode 2 gives DataBossMulti/LevelBoss12-2; a normal pick gives
			// names such as Level13-7.
			levelName = string.Format("DataBossMulti/LevelBoss{0}-{1}", level, wave);
		}
		else
		{
			levelName = string.Format("Level{0}-{1}", level, wave);
		}
		return levelName;
	}

	bool IsLevelPlayed(string level, bool bossLevel){
		ArrayList levels = bossLevel ? playedBosses : playedWaves;
		if (levels.Count == 0)
		{
			return false;
		}
		for (int i = 0; i < levels.Count; i++)
		{
			if (((string)levels[i]).Equals(level))
			{
				return true;
			}
		}
		return false;
	}

	int RandomLevel(bool bossLevel)
	{
		// Unity's integer Random.Range excludes its maximum, hence the + 1: levels 5 to 79, or 5
		// to 30 during the first three picks.
		int level = Random.Range(MIN_CAMPAIGN_LEVEL, MAX_CAMPAIGN_LEVEL + 1);
		if (IsFirtEasyLevels())
		{
			level = Random.Range(MIN_CAMPAIGN_LEVEL, FIRST_WAVE_RANDOM_LEVEL + 1);
		}
		// Redraws until the level matches the kind of pick: a multiple of 4 for bosses, any other
		// level for normal waves.
		while (bossLevel ? IsBossLevel(level) == false : IsBossLevel(level))
		{
			if (IsFirtEasyLevels())
			{
				level = Random.Range(MIN_CAMPAIGN_LEVEL, FIRST_WAVE_RANDOM_LEVEL + 1);
			}
			else
			{
				level = Random.Range(MIN_CAMPAIGN_LEVEL, MAX_CAMPAIGN_LEVEL + 1);
			}
		}
		return level;
	}

	bool IsBossLevel(int level)
	{
		return level % CAMPAIGN_BOSS_DURATION == 0;
	}

	bool IsBossIgnoreLevel(int level)
	{
		for (int i = 0; i < bossIgnoreLevels.Length; i++)
		{
			if (level == bossIgnoreLevels[i])
			{
				return true;
			}
		}
		return false;
	}

	int RandomWave(bool bossLevel)
	{
		if (bossLevel)
		{
			return Random.Range(MIN_RANDOM_BOSS_MODE, MAX_RANDOM_BOSS_MODE + 1);
		}
		else
		{
			if (IsFirtEasyLevels())
			{
				// allIndex is 0, 1 or 2 here, giving waves 1, 2 and 3 for the first three picks.
				return MIN_RANDOM_WAVE + allIndex;
			}
			return Random.Range(MIN_RANDOM_WAVE, MAX_RANDOM_WAVE + 1);
		}
	}

	float GetNextEnemyHP()
	{
		return MIN_ENEMY_HP + (normalWaveIndex - 1) * enemyHPDelta;
	}

	float GetNextBossHP()
	{
		return MIN_BOSS_HP + (bossWaveIndex - 1) * bossHPDelta;
	}

	void ResetPlayedBosses()
	{
		playedBosses.Clear();
	}

	void ResetPlayedWaves()
	{
		playedWaves.Clear();
	}

	bool IsFirtEasyLevels(){
		if (allIndex == 0 || allIndex == 1 || allIndex == 2) {
			return true;
		}
		return false;
	}
}
