/*
 * Passes Unity lifecycle events and push and popup requests to a platform worker, and keeps the
 * push setting in PlayerPrefs. Awake reaches the worker at once, but pause events pass only after
 * Initialize, which hands the worker the stored push setting.
 */
using UnityEngine;

public class addon_igaworks : MonoBehaviour
{
    public const string POPUP_KEY = "test_adrift";
    const string PUSH_ENABLED_PRF = "addon_igaworks_push";
    bool initialized = false;
    private addon_igaworks_base Worker = new addon_igaworks_android();

    private void Awake()
    {
        Worker.Awake();
    }

    public void Initialize()
    {
        Worker.Initialize(push_enabled);

        initialized = true;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Pauses that arrive before Initialize are dropped, so the worker sees none before its
        // setup.
        if (initialized == false)
        {
            return;
        }

        Worker.OnApplicationPause(pauseStatus);
    }

    public void LiveOpsPopupGetPopupsResponded()
    {
        if (Worker is addon_igaworks_ios)
        {
            (Worker as addon_igaworks_ios).LiveOpsPopupGetPopupsResponded();
        }
    }

    public void Set_Push()
    {
        push_enabled = !push_enabled;
    }

    public bool push_enabled
    {
        get
        {
            if (!PlayerPrefs.HasKey(PUSH_ENABLED_PRF))
            {
                PlayerPrefs.SetInt(PUSH_ENABLED_PRF, 0);
                PlayerPrefs.Save();
            }

            // The value is stored inverted: 0 or a missing key means enabled, and 1 means
            // disabled.
            return PlayerPrefs.GetInt(PUSH_ENABLED_PRF) == 0 ? true : false;
        }

        set
        {
            PlayerPrefs.SetInt(PUSH_ENABLED_PRF, (value == true ? 0 : 1));
            PlayerPrefs.Save();

            // The worker hears of every change, including the flips made by Set_Push.
            Worker.Set_PushState(value);
        }
    }

    public void Popup()
    {
        Worker.Show_Popup();
    }

    public void Godmod_Popup()
    {
        Popup();
    }
}
