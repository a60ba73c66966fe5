// Part of the prefab table (Prefabs.cs): the boss waves of the tournament's (and PvP's) runs,
// "DataBossMulti/LevelBoss{n}-{d}", the campaign's boss wave for level n on difficulty d.
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public static partial class Prefabs
{
    static Action<GameObject> BossMulti(string path)
    {
        Match m = Regex.Match(path, @"^DataBossMulti/LevelBoss(\d+)-(\d+)$");
        if (m.Success) return go => BossWave(go, 150f * Number(m, 1) * Number(m, 2), true);
        return null;
    }
}
