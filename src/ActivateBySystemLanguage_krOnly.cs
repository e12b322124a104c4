using UnityEngine;

/// <summary>
/// Shows this object only when the game language is Korean, rechecking on each UI refresh.
/// </summary>
public class ActivateBySystemLanguage_krOnly : MonoBehaviour {
    void Awake()
    {
        Refresher.UI.AddListener(Refresh_UI);
        // If player data is already loaded the refresh event may have fired already, so apply once
        // now.
        if(player.isLoaded)
        {
            Refresh_UI();
        }
    }

    // The listener is added in Awake, so it works while hidden, and goes with the object.
    void OnDestroy()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    void Refresh_UI()
    {
        if(addon_setting.language == stringFormat.lang_type.kr)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
