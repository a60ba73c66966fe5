// Part of the Facebook sign-in stand-in: the profile in <data>/facebook.json ({"id", "first_name",
// "last_name", "friends": [{"id", "name"}]}) and the Graph API calls the game makes, answered from
// that profile and the scores posted, kept in <data>/facebook-scores.json (user id to score):
// "/me?fields=...", "/me/friends", "/me/scores" (POST score), "/app/scores" (GET, DELETE), and
// "/{id}/picture?width=&height=" as a blank texture.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Facebook.Unity
{
    class FacebookFriend
    {
        [JsonProperty("id")] public string Id;
        [JsonProperty("name")] public string Name;
    }

    class FacebookProfile
    {
        [JsonProperty("id")] public string Id;
        [JsonProperty("first_name")] public string FirstName;
        [JsonProperty("last_name")] public string LastName;
        [JsonProperty("friends")] public List<FacebookFriend> Friends = new List<FacebookFriend>();

        public static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "facebook.json"); }
        }

        public string Name
        {
            get { return (FirstName + " " + LastName).Trim(); }
        }

        /// <summary>The profile in the data folder; null when there is none.</summary>
        public static FacebookProfile Load()
        {
            if (!File.Exists(FilePath)) return null;
            FacebookProfile profile = JsonConvert.DeserializeObject<FacebookProfile>(File.ReadAllText(FilePath));
            if (profile.Friends == null) profile.Friends = new List<FacebookFriend>();
            return profile;
        }
    }

    static class Graph
    {
        /// <summary>The profile of the last login.</summary>
        public static FacebookProfile Profile;

        static string ScoresPath
        {
            get { return Path.Combine(Application.persistentDataPath, "facebook-scores.json"); }
        }

        public static Result Answer(string query, HttpMethod method, IDictionary<string, string> formData)
        {
            int q = query.IndexOf('?');
            string[] path = (q < 0 ? query : query.Substring(0, q)).Trim('/').Split('/');
            Dictionary<string, string> args = new Dictionary<string, string>();
            if (q >= 0)
                foreach (string arg in query.Substring(q + 1).Split('&'))
                {
                    int eq = arg.IndexOf('=');
                    if (eq > 0) args[arg.Substring(0, eq)] = System.Uri.UnescapeDataString(arg.Substring(eq + 1));
                }
            if (method == HttpMethod.GET && path.Length == 2 && path[1] == "picture") return Picture(args);
            if (AccessToken.CurrentAccessToken == null || Profile == null)
                return Result.Failure("An active access token must be used to query information about the current user.");
            switch (method + " " + string.Join("/", path))
            {
                case "GET me":
                    return Me(args);
                case "GET me/friends":
                    // Every friend in the profile is listed here, while the Graph API lists only
                    // friends who also use the app and gives the count of all friends only in
                    // total_count.
                    return Result.Reply(Friends(int.MaxValue));
                case "POST me/scores":
                    string score;
                    long value;
                    if (formData == null || !formData.TryGetValue("score", out score) || !long.TryParse(score, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                        return Result.Failure("(#100) The score parameter is required and must be a number.");
                    // No permission is checked before a score is stored, while the Graph API needs
                    // the publish_actions permission to post a score.
                    Dictionary<string, long> scores = LoadScores();
                    scores[Profile.Id] = value;
                    SaveScores(scores);
                    return Result.Reply(new Dictionary<string, object> { { "success", true } });
                case "GET app/scores":
                    return Result.Reply(new Dictionary<string, object> { { "data", Scores() } });
                case "DELETE app/scores":
                    SaveScores(new Dictionary<string, long>());
                    return Result.Reply(new Dictionary<string, object> { { "success", true } });
            }
            return Result.Failure("Unsupported request: " + method + " " + query);
        }

        static Result Picture(Dictionary<string, string> args)
        {
            string text;
            int width = args.TryGetValue("width", out text) ? int.Parse(text, CultureInfo.InvariantCulture) : 50;
            int height = args.TryGetValue("height", out text) ? int.Parse(text, CultureInfo.InvariantCulture) : 50;
            return Result.Picture(new Texture2D(width, height));
        }

        /// <summary>"/me" with the fields asked for, e.g. "id,first_name,last_name,friends.limit(100)"; id and name without fields.</summary>
        static Result Me(Dictionary<string, string> args)
        {
            string fields;
            if (!args.TryGetValue("fields", out fields)) fields = "id,name";
            Dictionary<string, object> me = new Dictionary<string, object>();
            foreach (string field in fields.Split(','))
            {
                string name = field.Split('.', '{')[0];
                switch (name)
                {
                    case "id":
                        me["id"] = Profile.Id;
                        break;
                    case "name":
                        me["name"] = Profile.Name;
                        break;
                    case "first_name":
                        me["first_name"] = Profile.FirstName;
                        break;
                    case "last_name":
                        me["last_name"] = Profile.LastName;
                        break;
                    case "friends":
                        int limit = int.MaxValue;
                        int at = field.IndexOf(".limit(");
                        if (at >= 0) limit = int.Parse(field.Substring(at + 7).TrimEnd(')'), CultureInfo.InvariantCulture);
                        me["friends"] = Friends(limit);
                        break;
                    default:
                        return Result.Failure("(#100) Tried accessing nonexisting field (" + name + ") on node type (User)");
                }
            }
            return Result.Reply(me);
        }

        static Dictionary<string, object> Friends(int limit)
        {
            List<object> data = Profile.Friends.Take(limit)
                .Select(f => (object)new Dictionary<string, object> { { "id", f.Id }, { "name", f.Name } }).ToList();
            return new Dictionary<string, object>
            {
                { "data", data },
                { "summary", new Dictionary<string, object> { { "total_count", Profile.Friends.Count } } }
            };
        }

        /// <summary>The scores of the user and the user's friends, highest first.</summary>
        static List<object> Scores()
        {
            Dictionary<string, long> scores = LoadScores();
            Dictionary<string, string> names = Profile.Friends.ToDictionary(f => f.Id, f => f.Name);
            names[Profile.Id] = Profile.Name;
            return scores.Where(s => names.ContainsKey(s.Key)).OrderByDescending(s => s.Value)
                .Select(s => (object)new Dictionary<string, object>
                {
                    { "score", s.Value },
                    { "user", new Dictionary<string, object> { { "id", s.Key }, { "name", names[s.Key] } } }
                }).ToList();
        }

        static Dictionary<string, long> LoadScores()
        {
            if (!File.Exists(ScoresPath)) return new Dictionary<string, long>();
            return JsonConvert.DeserializeObject<Dictionary<string, long>>(File.ReadAllText(ScoresPath)) ?? new Dictionary<string, long>();
        }

        static void SaveScores(Dictionary<string, long> scores)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(ScoresPath, JsonConvert.SerializeObject(scores, Formatting.Indented));
        }
    }
}
