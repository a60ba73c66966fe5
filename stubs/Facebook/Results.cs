// Stand-in for the Facebook SDK's result types (Facebook.Unity IResult, ILoginResult, IGraphResult,
// IAppRequestResult, IShareResult, IAppInviteResult), the callback delegates, HttpMethod and
// AppEventName. One result class answers every call: the reply as JSON text and as a dictionary, an
// error message or a cancel, and the texture of a picture.
using System.Collections.Generic;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public static class AppEventName
    {
        public const string ActivatedApp = "fb_mobile_activate_app";
        public const string UnlockedAchievement = "fb_mobile_achievement_unlocked";
        public const string SpentCredits = "fb_mobile_spent_credits";
    }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface IAppRequestResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    public interface IAppInviteResult : IResult
    {
    }

    class Result : ILoginResult, IGraphResult, IAppRequestResult, IShareResult, IAppInviteResult
    {
        public string Error { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
        public string RawResult { get; private set; }
        public bool Cancelled { get; private set; }
        public AccessToken AccessToken { get; private set; }
        public Texture2D Texture { get; private set; }

        /// <summary>A reply: the JSON of reply, read back as the game reads it.</summary>
        public static Result Reply(Dictionary<string, object> reply, AccessToken token = null)
        {
            string raw = Json.Serialize(reply);
            return new Result { RawResult = raw, ResultDictionary = (IDictionary<string, object>)Json.Deserialize(raw), AccessToken = token };
        }

        public static Result Failure(string message)
        {
            Result r = Reply(new Dictionary<string, object> { { "error", new Dictionary<string, object> { { "message", message } } } });
            r.Error = message;
            return r;
        }

        public static Result Cancel()
        {
            Result r = Reply(new Dictionary<string, object> { { "cancelled", true } });
            r.Cancelled = true;
            return r;
        }

        public static Result Picture(Texture2D texture)
        {
            return new Result { RawResult = "", ResultDictionary = new Dictionary<string, object>(), Texture = texture };
        }
    }
}
