// Stand-in for the Facebook SDK (Facebook.Unity): no network. FB.Init initialises and calls back;
// a login succeeds only for the account a test sets in FB.Account, and otherwise comes back
// cancelled (or with the error a test sets in FB.LoginError); FB.API("/me...") answers the
// logged-in account's id, name and first name.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result);

    public enum HttpMethod
    {
        GET
    }

    public interface ILoginResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface IGraphResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    class Result : ILoginResult, IGraphResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; internal set; }

        internal Dictionary<string, object> m_Account;
    }

    public static class FB
    {
        /// <summary>The account that logs in, as the Graph API answers it ("id", "name", "first_name"); a test sets it.</summary>
        public static Dictionary<string, object> Account;

        /// <summary>The error that logins answer while it is set; a test sets it.</summary>
        public static string LoginError;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            Debug.Log("Facebook: initialized");
            onInitComplete();
        }

        public static void ActivateApp() => Debug.Log("Facebook: app activated");

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            var result = new Result { Error = LoginError, Cancelled = LoginError == null && Account == null, RawResult = "" };
            if (LoginError == null && Account != null && Account.TryGetValue("id", out object id))
            {
                AccessToken.CurrentAccessToken = new AccessToken { UserId = id.ToString(), m_Account = new Dictionary<string, object>(Account) };
                result.RawResult = "{\"user_id\":\"" + id + "\",\"permissions\":\"" + string.Join(",", permissions) + "\"}";
            }
            callback(result);
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            var result = new Result();
            if (!IsLoggedIn || !query.StartsWith("/me")) result.Error = "Unsupported request: " + query;
            else result.ResultDictionary = new Dictionary<string, object>(AccessToken.CurrentAccessToken.m_Account);
            callback(result);
        }
    }
}
