// The prefab table: for each prefab path that Resources.Load or a pool asks for, what the prefab
// holds (its components and the field values a Unity prefab would have set).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Prefabs
{
    static readonly Dictionary<string, Action<GameObject>> table = new Dictionary<string, Action<GameObject>>
    {
    };

    public static Action<GameObject> Get(string path)
    {
        Action<GameObject> build;
        return table.TryGetValue(path, out build) ? build : null;
    }
}
