// Stand-in for the Firebase SDK's Firebase.RemoteConfig (the static API): values are the game's
// defaults, overridden by <data>/remote-config.json (a flat JSON object, key to value) once a fetch
// has read it and ActivateFetched has made it active.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus
    {
        Success,
        Failure,
        Pending
    }

    public enum FetchFailureReason
    {
        Error,
        Throttled
    }

    public class ConfigInfo
    {
        public DateTime FetchTime { get; internal set; }
        public LastFetchStatus LastFetchStatus { get; internal set; }
        public FetchFailureReason LastFetchFailureReason { get; internal set; }
        public DateTime ThrottledEndTime { get; internal set; }
    }

    public class ConfigValue
    {
        readonly string text;

        internal ConfigValue(string text)
        {
            this.text = text;
        }

        public string StringValue
        {
            get { return text; }
        }

        public long LongValue
        {
            get { return text == "" ? 0 : (long)double.Parse(text, CultureInfo.InvariantCulture); }
        }

        public bool BooleanValue
        {
            get
            {
                string t = text.ToLowerInvariant();
                return t == "true" || t == "1" || t == "yes" || t == "on" || t == "t" || t == "y";
            }
        }
    }

    public static class FirebaseRemoteConfig
    {
        static readonly Dictionary<string, string> defaults = new Dictionary<string, string>();
        static Dictionary<string, string> active = new Dictionary<string, string>();
        static Dictionary<string, string> fetched;

        public static ConfigInfo Info { get; } = new ConfigInfo { LastFetchStatus = LastFetchStatus.Pending };

        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "remote-config.json"); }
        }

        public static void SetDefaults(IDictionary<string, object> values)
        {
            defaults.Clear();
            foreach (var pair in values)
                defaults[pair.Key] = ToText(pair.Value);
        }

        /// <summary>Reads the remote values from the data folder's file (none when it is absent); already completed.</summary>
        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            // The cacheExpiration argument is ignored, so every call rereads the file. Firebase
            // instead reuses values fetched within that span rather than fetching again, and it
            // can fail a fetch as Throttled, which this stub never does.
            Info.FetchTime = DateTime.Now;
            try
            {
                Dictionary<string, string> values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var pair in JsonConvert.DeserializeObject<JObject>(File.ReadAllText(FilePath), Settings))
                        values[pair.Key] = pair.Value.Type == JTokenType.String ? (string)pair.Value : pair.Value.ToString(Formatting.None);
                fetched = values;
                Info.LastFetchStatus = LastFetchStatus.Success;
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                Debug.LogError("Remote Config: cannot read " + FilePath + ": " + e.Message);
                Info.LastFetchStatus = LastFetchStatus.Failure;
                Info.LastFetchFailureReason = FetchFailureReason.Error;
                return Task.FromException(e);
            }
        }

        /// <summary>Makes the last fetched values active; false when there was nothing new to activate.</summary>
        public static bool ActivateFetched()
        {
            if (fetched == null) return false;
            active = fetched;
            fetched = null;
            return true;
        }

        public static ConfigValue GetValue(string key)
        {
            string text;
            if (active.TryGetValue(key, out text) || defaults.TryGetValue(key, out text)) return new ConfigValue(text);
            return new ConfigValue("");
        }

        static string ToText(object value)
        {
            if (value is bool b) return b ? "true" : "false";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
