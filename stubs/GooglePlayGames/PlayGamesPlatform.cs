// Stand-in for the Google Play Games sign-in service (GooglePlayGames plugin): no network, no account.
// Authenticate succeeds at once as the user named by the settings SOCIAL_ID and SOCIAL_NICKNAME
// (environment), else the machine's user name; achievement progress is kept in memory.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser
    {
        public string id { get; private set; } = "";
        public string userName { get; private set; } = "";
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            id = Environment.GetEnvironmentVariable("SOCIAL_ID");
            if (string.IsNullOrEmpty(id)) id = Environment.UserName;
            userName = Environment.GetEnvironmentVariable("SOCIAL_NICKNAME");
            if (string.IsNullOrEmpty(userName)) userName = id;
            authenticated = true;
            callback?.Invoke(true);
        }
    }

    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public PlayGamesLocalUser localUser { get; } = new PlayGamesLocalUser();

        /// <summary>Progress (0..100) reported per achievement id; only a signed-in user may report.</summary>
        public Dictionary<string, double> achievements { get; } = new Dictionary<string, double>();

        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            if (localUser.authenticated) achievements[achievementId] = Math.Max(progress, achievements.GetValueOrDefault(achievementId));
            callback?.Invoke(localUser.authenticated);
        }
    }
}
