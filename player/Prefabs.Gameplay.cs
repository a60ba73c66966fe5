// Part of the prefab table (Prefabs.cs): level waves, bosses and the gameplay pools' prefabs.
using System;
using UnityEngine;

public static partial class Prefabs
{
    /// <summary>The builder for a gameplay prefab path, null when the path is not one.</summary>
    static Action<GameObject> Gameplay(string path)
    {
        return null;
    }
}
