// Stand-in for the Facebook SDK's Facebook.Unity.FB, a sign-in stand-in: a login succeeds as the
// profile in <data>/facebook.json when that file exists, else it is cancelled as a user closing the
// dialog. Graph calls answer from that profile and the scores posted (see Graph); invites and shares
// report success with no one reached; app events are logged. Callbacks run on the main loop after
// the call returns, as the SDK's do.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        static int requests;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        /// <summary>No Facebook settings ship with this build, so the app has no id.</summary>
        public static string AppId
        {
            get { return ""; }
        }

        /// <summary>
        /// This stub never calls onHideUnity, while the SDK calls it when its UI hides or shows the
        /// game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            // IsInitialized turns true at once here, before onInitComplete runs, while the SDK
            // sets it only when its asynchronous setup has finished.
            IsInitialized = true;
            Debug.Log("Facebook: initialized");
            if (onInitComplete != null) Later(() => onInitComplete());
        }

        public static void ActivateApp()
        {
            Debug.Log("Facebook: app activated");
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Debug.Log("Facebook app event: " + logEvent + (valueToSum == null ? "" : " " + valueToSum.Value.ToString(CultureInfo.InvariantCulture)) + Describe(parameters));
        }

        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
        {
            Debug.Log("Facebook purchase event: " + logPurchase.ToString(CultureInfo.InvariantCulture) + " " + currency + Describe(parameters));
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            // Nothing here checks IsInitialized, so this works before Init, while the SDK throws
            // when such a call comes before FB.Init.
            Result result = Graph.Answer(query, method, formData);
            Deliver(callback, result);
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null,
            int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            requests++;
            Debug.Log("Facebook: app request \"" + title + "\": " + message + " (sent to no one)");
            Deliver(callback, Result.Reply(new Dictionary<string, object> { { "request", requests.ToString(CultureInfo.InvariantCulture) }, { "to", new List<object>() } }));
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("Facebook: shared " + contentURL + " (seen by no one)");
            Deliver(callback, Result.Reply(new Dictionary<string, object> { { "posted", true } }));
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
            {
                Debug.Log("Facebook: app invite " + appLinkUrl + " (sent to no one)");
                Deliver(callback, Result.Reply(new Dictionary<string, object> { { "didComplete", true } }));
            }
        }

        static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            FacebookProfile profile = FacebookProfile.Load();
            if (profile == null)
            {
                Debug.Log("Facebook: login cancelled (no " + FacebookProfile.FilePath + ")");
                Deliver(callback, Result.Cancel());
                return;
            }
            AccessToken old = AccessToken.CurrentAccessToken;
            List<string> granted = old != null && old.UserId == profile.Id ? old.Permissions.ToList() : new List<string>();
            granted.AddRange((permissions ?? new string[0]).Where(p => !granted.Contains(p)));
            AccessToken token = new AccessToken(Guid.NewGuid().ToString("N"), profile.Id, granted);
            AccessToken.CurrentAccessToken = token;
            Graph.Profile = profile;
            Debug.Log("Facebook: logged in as " + profile.FirstName + " " + profile.LastName + " (" + profile.Id + ")");
            Deliver(callback, Result.Reply(new Dictionary<string, object>
            {
                { "access_token", token.TokenString },
                { "user_id", token.UserId },
                { "permissions", string.Join(",", granted) },
                { "granted_permissions", string.Join(",", granted) },
                { "declined_permissions", "" }
            }, token));
        }

        static string Describe(Dictionary<string, object> parameters)
        {
            if (parameters == null || parameters.Count == 0) return "";
            return " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture))) + "}";
        }

        static void Deliver<T>(FacebookDelegate<T> callback, T result) where T : IResult
        {
            if (callback != null) Later(() => callback(result));
        }

        /// <summary>Runs the action on the main loop after the current call returns; an exception
        /// it throws is logged, as Unity logs one thrown by a callback.</summary>
        static void Later(Action action)
        {
            Task.CompletedTask.ContinueWith(t =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }, EngineLoop.MainThreadScheduler);
        }
    }
}
