// Stand-in for the Facebook SDK (Facebook.Unity): init, login with the asked permissions, share, app events, app links, token refresh.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IAccessTokenRefreshResult : IResult { AccessToken AccessToken { get; } }
    public interface IShareResult : IResult { }
    public interface IAppLinkResult : IResult { string Url { get; } }

    class Result : ILoginResult, IAccessTokenRefreshResult, IShareResult, IAppLinkResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
        public AccessToken AccessToken { get; set; }
        public string Url { get; set; }
        public override string ToString() { return Error != null ? "error: " + Error : RawResult; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string UserId { get; internal set; }
        public IEnumerable<string> Permissions { get; internal set; }
        public DateTime LastRefresh { get; internal set; }

        public override string ToString()
        {
            return "token of " + UserId + " for " + string.Join(",", Permissions);
        }
    }

    public static class AppEventName { public const string UnlockedAchievement = "fb_mobile_achievement_unlocked"; }

    public static class AppEventParameterName { public const string Description = "fb_description"; }

    public static class Constants
    {
        public static bool IsMobile
        {
            get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
        }
    }

    public static class FB
    {
        /// <summary>
        /// AppId is fixed in this stub; the SDK reads it from the app's Facebook settings.
        /// </summary>
        public static string AppId { get; private set; } = "YOUR_FACEBOOK_APP_ID";
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            // onHideUnity is never called here, while the SDK calls it when its own interface
            // takes over the screen.
            IsInitialized = true;
            Console.WriteLine("[Facebook] initialized for app " + AppId);
            onInitComplete?.Invoke();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Result r = new Result { Error = IsInitialized ? null : "FB.Init has not been called" };
            if (IsInitialized)
            {
                // Every asked permission is granted with no login dialog here; in the SDK the
                // player may cancel or decline.
                r.AccessToken = AccessToken.CurrentAccessToken = new AccessToken { UserId = "user-of-" + AppId, LastRefresh = DateTime.UtcNow, Permissions = new List<string>(permissions ?? new string[0]) };
                r.RawResult = "logged in, " + r.AccessToken;
            }
            Console.WriteLine("[Facebook] login: " + r);
            callback?.Invoke(r);
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            string line = "shared " + contentURL + " \"" + contentTitle + "\" \"" + contentDescription + "\" " + photoURL;
            Console.WriteLine("[Facebook] " + line);
            // Sharing always succeeds with no dialog in this stub.
            callback?.Invoke(new Result { RawResult = line });
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            IEnumerable<string> pairs = (parameters ?? new Dictionary<string, object>()).Select(p => p.Key + "=" + p.Value);
            // Events are only printed here, not sent to Facebook.
            Console.WriteLine("[Facebook] app event " + logEvent + " " + valueToSum + "{" + string.Join(", ", pairs) + "}");
        }

        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            string url = "fb" + AppId + "://";
            Console.WriteLine("[Facebook] app link " + url);
            callback?.Invoke(new Result { Url = url, RawResult = "app link " + url });
        }

        internal static void Reset()
        {
            IsInitialized = false;
            AccessToken.CurrentAccessToken = null;
        }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
            {
                AccessToken old = AccessToken.CurrentAccessToken;
                Result r = new Result { Error = old == null ? "no access token to refresh" : null };
                if (old != null)
                {
                    r.AccessToken = AccessToken.CurrentAccessToken = new AccessToken { UserId = old.UserId, LastRefresh = DateTime.UtcNow, Permissions = old.Permissions };
                    r.RawResult = "refreshed " + r.AccessToken;
                }
                Console.WriteLine("[Facebook] token refresh: " + r);
                callback?.Invoke(r);
            }

            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback = null)
            {
                GetAppLink(callback);
            }
        }
    }
}
