// Stand-in for the Google Play Games sign-in service (GooglePlayGames plugin): no network, no account.
// Authenticate succeeds at once as the user named by the settings SOCIAL_ID and SOCIAL_NICKNAME
// (environment), else the machine's user name. Achievement progress goes nowhere.
using System;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser
    {
        public string id { get; private set; } = "";
        public string userName { get; private set; } = "";

        public void Authenticate(Action<bool> callback)
        {
            id = Environment.GetEnvironmentVariable("SOCIAL_ID");
            if (string.IsNullOrEmpty(id)) id = Environment.UserName;
            userName = Environment.GetEnvironmentVariable("SOCIAL_NICKNAME");
            if (string.IsNullOrEmpty(userName)) userName = id;
            callback?.Invoke(true);
        }
    }

    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public PlayGamesLocalUser localUser { get; } = new PlayGamesLocalUser();

        public void ReportProgress(string achievementId, double progress, Action<bool> callback) { }
    }
}
