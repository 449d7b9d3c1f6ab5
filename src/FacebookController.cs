/*
 * Wraps the Facebook SDK. Awake starts initialization, and once the SDK is ready a logged-in
 * session has its profile fetched automatically. Login either reuses an existing session, waits on
 * the init event, or asks for read permissions. HandleResult filters the login result, and on
 * success FetchMyInfo fills MyInfo from the Graph API and the access token. The callbacks for a
 * login attempt are kept in fields that the next attempt overwrites.
 */
using Facebook.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class FacebookController : BaseController
{

    public UserInfoEntity.Param MyInfo;
    public UserInfoEntity FriendsInfo;
    private static readonly List<string> READ_PERMISSIONS = new List<string>()
    {
        "public_profile",
    };

    /// <summary>
    /// Fired from the FB.Init callback. InitCallback is added in Awake before any listener that
    /// Login queues, so the SDK is activated before a queued login runs.
    /// </summary>
    private UnityEvent onFacebookInit;
    /// <summary>
    /// Set for each login attempt by CallLoginAfterCheckInit and read by HandleResult. A second
    /// attempt replaces them, so only the latest caller's callbacks are reached.
    /// </summary>
    private Action<string> onFacebookLoginSuccess;
    private Action<string> onFacebookLoginFailed;

    public bool LoginAndGetInfoSuccess
    {
        get
        {
            // True only once FetchMyInfo has stored a non-empty UserId. MyInfo is created empty in
            // Awake, so before that this reads false.
            return MyInfo != null && !string.IsNullOrEmpty(MyInfo.UserId);
        }
    }

    public override void Awake() {
        base.Awake();
        
        FriendsInfo = new UserInfoEntity();
        MyInfo = new UserInfoEntity.Param();

        onFacebookInit = new UnityEvent();
        onFacebookInit.AddListener(InitCallback);

        InitFB();
    }

    private void InitFB() {
        // When the SDK is already up, Init is skipped and the session is checked at once instead
        // of through InitCallback.
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
            CheckAutoLogin();
        }
        else
        {
            // Initialize the Facebook SDK
            FB.Init(() => InvokeAction(onFacebookInit), OnHideUnity);
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        // The SDK calls this when its UI covers or uncovers the game. A time scale of 0 freezes
        // time-scaled updates until the game is shown again.
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    public void CheckAutoLogin(Action onLoginSuccess = null, Action<string> onLoginFailed = null)
    {
        // With no logged-in session, neither callback is invoked.
        if (IsLoggedIn())
        {
            // A non-null UserId means the profile was already fetched, so success is reported
            // without another Graph request.
            if (MyInfo.UserId != null)
                InvokeAction(onLoginSuccess);
            else
                FetchMyInfo(onLoginSuccess, onLoginFailed);
        }
    }

    public void Login(Action onLoginSuccess = null, Action<string> onLoginFailed = null)
    {
        if (IsLoggedIn())
        {
            CheckAutoLogin(onLoginSuccess, onLoginFailed);
            return;
        }

        // Before init finishes, the login is queued on the init event and runs right after
        // InitCallback.
        if (!FB.IsInitialized)
        {
            onFacebookInit.AddListener(() => CallLoginAfterCheckInit(onLoginSuccess, onLoginFailed));
        }
        else
        {
            CallLoginAfterCheckInit(onLoginSuccess, onLoginFailed);
        }
    }

    private void CallLoginAfterCheckInit(Action onLoginSuccess, Action<string> onLoginFailed)
    {
        onFacebookLoginFailed = (string message) => InvokeAction(onLoginFailed, message);

        onFacebookLoginSuccess = (string result) =>
        {
            print("Login Facebook Success: " + result);
            FetchMyInfo(onLoginSuccess, onLoginFailed);
        };

        FB.LogInWithReadPermissions(READ_PERMISSIONS, HandleResult);
    }

    private void HandleResult(ILoginResult result) {
        // Checks run in order: null result, error text, cancel, empty raw result. Only a result
        // that passes all four reaches the success callback, which then fetches the profile.
        if (result == null)
        {
            InvokeAction(onFacebookLoginFailed, "Null Response");
            return;
        }
        if (!string.IsNullOrEmpty(result.Error)) {
            InvokeAction(onFacebookLoginFailed, result.Error);
            return;
        }
        if (result.Cancelled) {
            InvokeAction(onFacebookLoginFailed, "Cancelled");
            return;
        }
        if (string.IsNullOrEmpty(result.RawResult)) {
            InvokeAction(onFacebookLoginFailed, "Empty Response");
            return;
        }
        InvokeAction(onFacebookLoginSuccess, result.RawResult);
    }

    private void FetchMyInfo(Action onGetInfoSuccess = null, Action<string> onGetInfoFailed = null)
    {
        // Only name and first_name come from the response. The id and avatar URL are taken from
        // the current access token.
        FB.API("/me?fields=name,first_name", HttpMethod.GET, (IGraphResult result) =>
        {
            if (result.Error != null)
            {
                print("Get My Info Failed: " + result.Error);
                InvokeAction(onGetInfoFailed, result.Error);
                return;
            }

            print("Get My Info Success!!");

            MyInfo.UserId = getMyID();
            MyInfo.UrlAvatar = getMyAvatar();
            MyInfo.IsMe = true;
            MyInfo.Name = result.ResultDictionary["name"].ToString();
            MyInfo.FirstName = result.ResultDictionary["first_name"].ToString();
            // Falls back to the full name when the first name is empty.
            if (string.IsNullOrEmpty(MyInfo.FirstName)) MyInfo.FirstName = MyInfo.Name;

            print(SerializeObject(result.ResultDictionary));
            InvokeAction(onGetInfoSuccess);
        });
    }

    public static bool IsLoggedIn()
    {
        return FB.IsLoggedIn;
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();

            // Fetches the profile with no callbacks, so MyInfo is filled for a session restored at
            // startup.
            if(IsLoggedIn())
                FetchMyInfo();
        }
        else
        {
            Debug.Log("Failed to initialize the Facebook SDK");
        }
    }

    private static string getMyAvatar()
    {
        return getAvatarUrl(getMyID());
    }

    private static string getMyID()
    {
        // Any exception while reading the current token, such as when none exists, makes this
        // return null.
        try
        {
            return AccessToken.CurrentAccessToken.UserId;
        }
        catch { }

        return null;
    }

    private static string getAvatarUrl(string userID)
    {
        // Builds the large profile picture URL from the id. A null id leaves the id segment empty.
        return "https://graph.facebook.com/" + userID + "/picture?type=large";
    }

}
