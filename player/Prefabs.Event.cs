// Part of the prefab table (Prefabs.cs): the event levels "DataEvent/Level{n}", the world boss and
// the boss world's board.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static partial class Prefabs
{
    /// <summary>The builder for an event or boss-world prefab path, null when the path is not one.</summary>
    static Action<GameObject> EventPrefab(string path)
    {
        if (path == "WorldBoss") return WorldBoss;
        Match m = Regex.Match(path, @"^DataEvent/Level(\d+)$");
        if (m.Success) return go => EventLevel(go, Number(m, 1));
        return null;
    }

    /// <summary>
    /// Event level n: ten waves, nine of them the rows of campaign level n in turn, the last the
    /// boss of the boss level at or after n.
    /// </summary>
    static void EventLevel(GameObject go, int level)
    {
        LevelManager manager = go.AddComponent<LevelManager>();
        manager.isEvent = true;
        manager.waveLength = 10;
        int rows = Waves(level) - 1;
        manager.levelEvent = Enumerable.Range(0, 9).Select(i => level + "-" + (i % rows + 1))
            .Concat(new[] { (4 * ((level + 3) / 4)).ToString() }).ToArray();
        manager.titleWave = Scenes.TitleWave(go.transform);
    }

    /// <summary>
    /// The world boss: its health is the shared boss's (GAMESTATE.bossWorld); it comes down and
    /// swings without firing.
    /// </summary>
    static void WorldBoss(GameObject go)
    {
        Transform start = Scenes.Child<Transform>(go.transform, "startPoint");
        start.localPosition = new Vector3(0f, 2.5f, 0f);
        Enemy boss = NewEnemy(go, "boss", 0f, 1.6f);
        boss.transform.localPosition = new Vector3(0f, 7f, 0f);
        boss.boss = true;
        boss.BossWorld = true;
        boss.hpBoss = Scenes.Child<SpriteRenderer>(boss, "hpBoss").gameObject;
        boss.gameObject.AddComponent<UbhSpaceship>().explosionPrefab = Resources.Prefab("Explosion");
        BossMove move = boss.gameObject.AddComponent<BossMove>();
        move.startPoint = start;
        move.speed = 2f;
        move.coutMove = 1.2f;
        boss.gameObject.AddComponent<BossCampain>();
    }

    /// <summary>The boss world's board: 20 rows, closed until the popup shows them, each with a name and a damage.</summary>
    static UiLeadeboardEndLess LeadeboardEndLess()
    {
        UiLeadeboardEndLess board = Popup<UiLeadeboardEndLess>();
        foreach (Transform row in Scenes.Many<Transform>(board, "row", 20))
        {
            Scenes.Child<Text>(row, "name");
            Scenes.Child<Text>(row, "dame");
            row.gameObject.SetActive(false);
            board.listUser.Add(row.gameObject);
        }
        return board;
    }
}
