/// <summary>
/// The IGAWorks worker for iOS. The IGAWorks SDK is not part of this build: the live-ops popup is
/// logged once its list has arrived.
/// </summary>
public class addon_igaworks_ios : addon_igaworks_base
{
    public override void Show_Popup()
    {
        MyDebug.Log("igaworks popup: " + addon_igaworks.POPUP_KEY);
    }

    public void LiveOpsPopupGetPopupsResponded()
    {
        Show_Popup();
    }
}
