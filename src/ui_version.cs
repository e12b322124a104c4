/// <summary>
/// Writes "v" followed by the build version into the label once, at Start.
/// </summary>
public class ui_version : UnityEngine.MonoBehaviour {
    public UnityEngine.UI.Text text_version;
    void Start() {
        this.text_version.text = "v" + Main.ins.BuildOptions.Version;
    }
}
