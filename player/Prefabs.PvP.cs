// Part of the prefab table (Prefabs.cs): the boss waves "DataBossMulti/LevelBoss{n}-{d}" that
// PvPLevelGenerator and TournamentLevelGenerator name (a campaign boss level n, boss mode d), built
// as the campaign's bosses.
// Its normal waves are the campaign's "Level{n}-{w}".
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static partial class Prefabs
{
    static Action<GameObject> BossMulti(string path)
    {
        Match m = Regex.Match(path, @"^DataBossMulti/LevelBoss(\d+)-(\d+)$");
        if (m.Success) return go => BossWave(go, 150f * Number(m, 1) * Number(m, 2), true);
        return null;
    }

    /// <summary>Join by code: the code field checks each edit (UIDialogJoin.OnValueChange).</summary>
    static UIDialogJoin DialogJoin()
    {
        UIDialogJoin join = Popup<UIDialogJoin>();
        join.inputCode = Scenes.Child<InputField>(join, "inputCode");
        join.inputCode.onValueChanged.AddPersistentListener(join, "OnValueChange");
        return join;
    }
}
