using UnityEngine;

/// <summary>
/// The IGAWorks worker for Android. The IGAWorks SDK is not part of this build, so the worker only
/// logs what the SDK would be asked.
/// </summary>
public class addon_igaworks_android : addon_igaworks_base
{
    public override void Initialize(bool push_enabled)
    {
        Set_PushState(push_enabled);
    }

    public override void Set_PushState(bool push_enabled)
    {
        MyDebug.Log("igaworks push: " + push_enabled);
    }

    public override void Show_Popup()
    {
        MyDebug.Log("igaworks popup: " + addon_igaworks.POPUP_KEY);
    }
}
