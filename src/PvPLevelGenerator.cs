/*
 * Generates and replays the 48-wave sequence of a PvP match. CreateLevelData fills one entry per
 * wave: a boss level and mode on every sixth wave, and otherwise a normal level and W value, with
 * ranges widened by the CP range. ToJsonString shares the array and ParseLevelData loads it.
 * GetNextWave hands entries out in order through an index that both loaders reset.
 */
using UnityEngine;
using JsonFx.Json;

public class PvPLevelGenerator : TSingleton<PvPLevelGenerator>
{
    public const int TARGET_MAX_WAVE = 48;
    public const int TARGET_START_LEVEL = 4;
    public const int TARGET_BOSS_WAVE_DELTA = 6;
    public const int CAMPAIN_BOSS_WAVE_DELTA = 4;

    public const int CURRENT_MAX_MULTI_BOSS = 29;
    public const int CURRENT_MAX_CAMPAIN_LEVEL = 120;

    int playingWaveIndex;
    int[] allBossLevels;
    PvPLevelData[] levelData;
    CPRange cPRange;

    /// <summary>
    /// Indexed by CP range minus one, this gives the highest boss mode allowed: ranges 1 and 2
    /// Easy, 3 and 4 Medium, 5 Crazy.
    /// </summary>
    BossMode[] maxBossModeConfigs = new BossMode[] { BossMode.Easy, BossMode.Easy, BossMode.Medium, BossMode.Medium, BossMode.Crazy };

    public PvPLevelData GetNextWave()
    {
        if (playingWaveIndex < levelData.Length)
        {
            return levelData[playingWaveIndex++];
        } else
        {
            // Past the end, this regenerates the sequence at Range_3 and returns its first entry.
            // The index stays at 0.
            CreateLevelData(CPRange.Range_3);
            return levelData[0];
        }
    }

    public bool IsLevelEnded()
    {
        // True once 48 entries have been handed out, i.e. after the 48th GetNextWave call.
        return playingWaveIndex >= TARGET_MAX_WAVE;
    }

    public void CreateLevelData(CPRange cpRange)
    {
        // Clamps to Range_1 through Range_5 so the array lookups below stay in bounds.
        ValideCPRange(ref cpRange);
        allBossLevels = GetAllBossLevels();

        levelData = new PvPLevelData[TARGET_MAX_WAVE];
        for (int wave = 1; wave <= TARGET_MAX_WAVE; wave++)
        {
            if (IsBossWave(wave))
            {
                levelData[wave - 1] = GetRandomBossWave(cpRange, wave);
            } else
            {
                levelData[wave - 1] = GetRandomNormalWave(cpRange, wave);
            }
        }
        playingWaveIndex = 0;
    }

    public void ParseLevelData(string jsonLevelData)
    {
        playingWaveIndex = 0;
        if (!string.IsNullOrEmpty(jsonLevelData))
            levelData = JsonReader.Deserialize<PvPLevelData[]>(jsonLevelData);
    }

    public string ToJsonString()
    {
        return JsonWriter.Serialize(levelData);
    }

    int[] GetAllBossLevels()
    {
        int[] allBossLevels = new int[CURRENT_MAX_MULTI_BOSS];
        for (int levelIndex = 0; levelIndex < allBossLevels.Length; levelIndex++)
        {
            // Boss levels are multiples of 4: 4, 8, ..., 116 for the 29 entries.
            allBossLevels[levelIndex] = (levelIndex + 1) * CAMPAIN_BOSS_WAVE_DELTA;
        }
        return allBossLevels;
    }

    PvPLevelData GetRandomBossWave(CPRange cpRange, int wave)
    {
        PvPLevelData bossWave = new PvPLevelData();
        bossWave.B = true;
        bossWave.L = GetRandomBossLevelByCP(cpRange, wave);
        BossMode bossMode = GetRandomBossModeByCP(cpRange);
        bossWave.W = (int)bossMode;
        return bossWave;
    }

    int GetRandomBossLevelByCP(CPRange cpRange, int wave)
    {
        int bossIndex = 0;
        int min = 0;
        int max = 0;
        switch (cpRange)
        {
            case CPRange.Range_1:
                // At wave 12 (12 / 6 = 2), Range_1 gives index 2, Range_2 and Range_3 give 3 or 4,
                // and Range_4 and Range_5 give 4 to 6.
                min = wave / TARGET_BOSS_WAVE_DELTA;
                max = min + 1;
                break;
            case CPRange.Range_2:
            case CPRange.Range_3:
                min = wave / TARGET_BOSS_WAVE_DELTA * 2 - 1;
                max = min + 2;
                break;
            case CPRange.Range_4:
            case CPRange.Range_5:
                min = wave / TARGET_BOSS_WAVE_DELTA * 3 - 2;
                max = min + 3;
                break;
        }
        // The integer Random.Range excludes max, so there are 1, 2 or 3 candidates. Wave 48 at
        // Range_5 gives indices 22 to 24, which are levels 88, 92 and 96.
        bossIndex = Random.Range(min, max);
        return allBossLevels[bossIndex - 1];
    }

    BossMode GetRandomBossModeByCP(CPRange cpRange)
    {
        int max = (int)maxBossModeConfigs[(int)cpRange - 1];
        // Picks between 1 and the cap's integer value, inclusive; the +1 offsets the exclusive
        // upper bound.
        return (BossMode)Random.Range(1, max + 1);
    }

    PvPLevelData GetRandomNormalWave(CPRange cpRange, int wave)
    {
        PvPLevelData normalWave = new PvPLevelData();
        normalWave.B = false;
        int level = GetRandomNormalLevel(cpRange, wave);
        // The first 8 waves use the wave number; later waves draw 1 to 9.
        int bg = wave <= 8 ? wave : Random.Range(1, 10);
        normalWave.L = level; ;
        normalWave.W = bg;
        return normalWave;
    }

    int GetRandomNormalLevel(CPRange cpRange, int wave)
    {
        // Starting at 72 forces at least one draw, and any draw of 72 is rerolled, so normal waves
        // never use level 72.
        int level = 72;
        while ( level == 72)
        {
            int min = wave + 4;
            // Wave 10 at Range_2 gives min 14 and max 34, so levels 14 to 33.
            int max = wave + 16 + 8 * ((int)cpRange - 1);
            level = Random.Range(min, max);
        }
        return level;
    }

    bool IsValideNormalLevel()
    {
        return true;
    }

    int GetNormalLevelRandomRangeByCP(CPRange cpRange)
    {
        return ((int)cpRange + 1) * 8;
    }

    void ValideCPRange(ref CPRange cpRange)
    {
        if (cpRange > CPRange.Range_5)
        {
            cpRange = CPRange.Range_5;
        } else if (cpRange < CPRange.Range_1)
        {
            cpRange = CPRange.Range_1;
        }
    }

    bool IsBossWave(int waveIndex)
    {
        // Waves 6, 12, ..., 48 are boss waves, eight in all.
        return waveIndex % TARGET_BOSS_WAVE_DELTA == 0;
    }
}
