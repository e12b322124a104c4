/// <summary>
/// Every call is an empty default, so a platform worker overrides only the calls it needs.
/// </summary>
public class addon_igaworks_base
{
    public virtual void Awake() { }
    public virtual void Initialize(bool push_enabled) { }
    public virtual void OnApplicationPause(bool pauseStatus) { }
    public virtual void Set_PushState(bool push_enabled) { }
    public virtual void Show_Popup() { }
}
