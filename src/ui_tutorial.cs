/// <summary>
/// Button handler that asks the popup manager to show this tutorial, passing its name.
/// </summary>
public class ui_tutorial : UnityEngine.MonoBehaviour {
    public data_tutorial_element tutorial;
    public void OnClick() {
        ui.ins.popup.Add_tutorial(this.tutorial.name);
    }
}
