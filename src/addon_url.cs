using UnityEngine;
using UnityEngine.UI;
 
public class addon_url : MonoBehaviour {
    public void Open(string url)
    {
        Application.OpenURL(url);
    }

    public void Open(string url_android, string url_ios)
    {
#if UNITY_STANDALONE_OSX || UNITY_IOS
        Application.OpenURL(url_ios);
#elif UNITY_STANDALONE_WIN || UNITY_ANDROID
        Application.OpenURL(url_android);
#endif
    }

    public void Open_Ralvaren()
    {
        string android = "https://link.example/developer";
        string ios = "https://apps.example/developer/studio/id000000000";

        Open(android, ios);
    }

    public void Open_Market()
    {
        string android = "market://details?id=com.example.fishinggame";
        string ios = "http://apps.example/app/id0000000000";

        Open(android, ios);
    }
}
