// Stand-in for the CrossAdPlugin cross-promotion SDK's Singleton<T> and CrossAdsManager: the
// manager lives on an object kept across scenes; Preload reads the config from
// <data>/crossads-config.json when present, else the game's defaults, and hands it back on the
// next frame; the floating ad keeps a shown flag. Changes are logged.
using System;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace CrossAdPlugin
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        /// <summary>The scene's instance, or a new one on an object kept across scenes.</summary>
        public static T Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
                return instance;
            }
        }
    }

    public class CrossAdsManager : Singleton<CrossAdsManager>
    {
        bool floatAdsShown;

        /// <summary>Null until Preload has loaded it.</summary>
        public CrossAdsConfig Config { get; private set; }

        /// <summary>The two addresses name the config on a device; here it is the data folder's file.</summary>
        public void Preload(string androidUrl, string iosUrl, Action<CrossAdsConfig> onLoaded)
        {
            Debug.Log("CrossAds: Preload " + androidUrl);
            SdkCallbacks.Next(() =>
            {
                Config = ReadConfig();
                SdkCallbacks.Call(onLoaded, Config);
            });
        }

        static CrossAdsConfig ReadConfig()
        {
            string file = Path.Combine(Application.persistentDataPath, "crossads-config.json");
            if (!File.Exists(file)) return new CrossAdsConfig();
            try
            {
                return JsonConvert.DeserializeObject<CrossAdsConfig>(File.ReadAllText(file)) ?? new CrossAdsConfig();
            }
            catch (JsonException e)
            {
                Debug.LogError("CrossAds: " + file + " is not a config: " + e.Message);
                return new CrossAdsConfig();
            }
        }

        public void ShowFloatAds()
        {
            if (floatAdsShown) return;
            floatAdsShown = true;
            Debug.Log("CrossAds: float ads shown");
        }

        public void HideFloatAds()
        {
            if (!floatAdsShown) return;
            floatAdsShown = false;
            Debug.Log("CrossAds: float ads hidden");
        }
    }
}
