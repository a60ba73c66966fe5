// The scene table: for each scene name the game loads, the objects with their game components and
// the field values a Unity scene would have set, and nothing more. The engine stand-in gives every
// field left empty here what Unity's serializer gives (see stubs/UnityEngine/Serializer.cs).
using System;
using System.Collections.Generic;
using Localization;
using UnityEngine;

public static class Scenes
{
    static readonly Dictionary<string, Action> table = new Dictionary<string, Action>
    {
        { "Startup", Startup },
    };

    public static Action Get(string name)
    {
        Action build;
        return table.TryGetValue(name, out build) ? build : null;
    }

    static GameObject Camera()
    {
        GameObject go = new GameObject("Main Camera");
        go.tag = "MainCamera";
        go.AddComponent<Camera>().orthographicSize = 5f;
        go.transform.position = new Vector3(0f, 0f, -10f);
        return go;
    }

    /// <summary>A new object holding one component of type T.</summary>
    static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    static void Startup()
    {
        Camera();
        Add<StartupLanguageLoader>("StartupLanguageLoader");
        // Switched on by StartupLanguageLoader once the language table is ready.
        Add<AchivermentManager>("AchivermentManager").enabled = false;
        Add<ItemManager>("ItemManager").enabled = false;
        Add<DailyQuestManager>("DailyQuestManager").enabled = false;
        Add<Rentmanager>("Rentmanager");
        Add<LoadDataJson>("LoadDataJson");
        Add<SoundManager>("SoundManager");
        Add<AdmobManager>("AdmobManager");
        Add<IronSourceManager>("IronSourceManager");
    }
}
