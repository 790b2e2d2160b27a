// Stand-in for the Google Play Games plugin (GooglePlayGames) and the engine's Social API it backs: sign-in and leaderboards kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        public static bool Activated { get; private set; }

        internal bool authenticated;
        readonly Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();

        public static void Activate()
        {
            Activated = true;
            UnityEngine.Debug.Log("PlayGames: activated as the social platform");
        }

        internal IReadOnlyList<long> Scores(string board) => boards.TryGetValue(board ?? "", out var l) ? l.OrderByDescending(s => s).ToList() : new List<long>();

        internal void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = authenticated && !string.IsNullOrEmpty(board);
            if (ok)
            {
                if (!boards.TryGetValue(board, out var l)) boards[board] = l = new List<long>();
                l.Add(score);
            }
            UnityEngine.Debug.Log(ok ? "PlayGames: score " + score + " reported to " + board : "PlayGames: score not reported (" + (authenticated ? "no leaderboard id" : "not signed in") + ")");
            callback?.Invoke(ok);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            // This only logs the scores, best first; no leaderboard screen is shown.
            var scores = Scores(leaderboardId);
            UnityEngine.Debug.Log("PlayGames: leaderboard " + leaderboardId + (scores.Count == 0 ? ": no scores" : ": " + string.Join(", ", scores.Select((s, i) => (i + 1) + ". " + s))));
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : SocialPlatforms.ILocalUser
        {
            public bool authenticated => PlayGamesPlatform.Instance.authenticated;
            public void Authenticate(Action<bool> callback)
            {
                // Sign-in always succeeds at once with no account picker, unlike the plugin, which
                // can fail or be cancelled.
                PlayGamesPlatform.Instance.authenticated = true;
                Debug.Log("Social: local user signed in");
                callback?.Invoke(true);
            }
        }

        public static SocialPlatforms.ILocalUser localUser { get; } = new LocalUser();

        /// <summary>
        /// Scores go to Play Games here even if PlayGamesPlatform.Activate was never called; in the
        /// engine, Social uses that platform only once it has been activated.
        /// </summary>
        public static void ReportScore(long score, string board, Action<bool> callback) => PlayGamesPlatform.Instance.ReportScore(score, board, callback);
    }
}
