using GooglePlayGames;
using UnityEngine;

/// <summary>
/// The player's game-service account (Google Play Games on Android): sign-in, id, nickname and
/// achievements.
/// </summary>
public class addon_social : MonoBehaviour
{
    public string id { get { return PlayGamesPlatform.Instance.localUser.id; } }
    public string nickname { get { return PlayGamesPlatform.Instance.localUser.userName; } }

    void Awake()
    {
        PlayGamesPlatform.Instance.localUser.Authenticate(success => MyDebug.Log("social login: " + success));
    }

    /// <summary>
    /// Reports progress (0..100) of an achievement, by its id on this platform.
    /// </summary>
    public void Achievement_progress(string id_android, string id_ios, int progress)
    {
#if UNITY_IOS
        PlayGamesPlatform.Instance.ReportProgress(id_ios, progress, null);
#else
        PlayGamesPlatform.Instance.ReportProgress(id_android, progress, null);
#endif
    }
}
