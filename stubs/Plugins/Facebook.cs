// Stand-in for the Facebook SDK for Unity (Facebook.Unity): sign-in and the Graph "/me" call, for the account it is set up with.
// As the SDK keeps it on the device, the sign-in is kept in Facebook.json under Application.persistentDataPath: FB.Init
// signs in again from it, FB.LogOut deletes it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }
    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { }

    class Result : ILoginResult, IGraphResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
        public static Result Fail(string error) => new Result { Error = error, RawResult = JsonSerializer.Serialize(new Dictionary<string, object> { ["error"] = new Dictionary<string, string> { ["message"] = error } }) };
    }

    public static class FB
    {
        class SignIn
        {
            public Dictionary<string, string> account { get; set; }
            public HashSet<string> granted { get; set; }
        }

        static Dictionary<string, string> account;
        static HashSet<string> granted = new HashSet<string>();

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        static string SignInFile => Path.Combine(Application.persistentDataPath, "Facebook.json");

        /// <summary>Sets the account that a sign-in signs in; a null id removes it (and signs out).</summary>
        public static void SetAccount(string id, string name, string firstName, string lastName, string email)
        {
            IsLoggedIn = false;
            account = id == null ? null : new Dictionary<string, string> { ["id"] = id, ["name"] = name, ["first_name"] = firstName, ["last_name"] = lastName, ["email"] = email };
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            IsLoggedIn = File.Exists(SignInFile);
            if (IsLoggedIn)
            {
                var kept = JsonSerializer.Deserialize<SignIn>(File.ReadAllText(SignInFile));
                account = kept.account;
                granted = kept.granted;
            }
            Debug.Log("FB: initialized");
            onInitComplete?.Invoke();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Result r;
            if (!IsInitialized) r = Result.Fail("FB.Init() has not been called");
            else if (account == null) r = Result.Fail("No account to sign in with");
            else
            {
                // No sign-in dialog is shown and the result is never Cancelled. The set account is
                // signed in at once with every permission asked for, plus public_profile.
                IsLoggedIn = true;
                granted = new HashSet<string>(permissions ?? new[] { "public_profile" }) { "public_profile" };
                File.WriteAllText(SignInFile, JsonSerializer.Serialize(new SignIn { account = account, granted = granted }));
                r = new Result { RawResult = JsonSerializer.Serialize(new Dictionary<string, object> { ["user_id"] = account["id"], ["granted_permissions"] = granted.ToArray() }) };
            }
            Debug.Log(r.Error == null ? "FB: signed in as " + account["name"] : "FB: sign-in failed: " + r.Error);
            callback?.Invoke(r);
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null)
        {
            Result r;
            string path = query.Split('?')[0].TrimEnd('/');
            if (!IsLoggedIn) r = Result.Fail("An active access token must be used to query information about the current user.");
            else if (method != HttpMethod.GET || path != "/me") r = Result.Fail("Unsupported request: " + method + " " + path);
            else
            {
                string fields = query.Contains("fields=") ? query.Substring(query.IndexOf("fields=") + 7).Split('&')[0] : "id,name";
                var answer = new Dictionary<string, string>();
                foreach (string f in fields.Split(',').Select(s => s.Trim()))
                    if (account.ContainsKey(f) && (f != "email" || granted.Contains("email"))) answer[f] = account[f];
                r = new Result { RawResult = JsonSerializer.Serialize(answer) };
            }
            Debug.Log("FB: API " + method + " " + query + " -> " + r.RawResult);
            callback?.Invoke(r);
        }

        public static void LogOut()
        {
            IsLoggedIn = false;
            granted.Clear();
            File.Delete(SignInFile);
            Debug.Log("FB: signed out");
        }
    }
}
