/// <summary>
/// Sets a HyperText's text to the localized string for code. This happens on enable once the player
/// is loaded, and again on every Refresher.UI event. RequireComponent makes sure the HyperText that
/// the cached lookup fetches is present.
/// </summary>
[UnityEngine.RequireComponent(typeof(Candlelight.UI.HyperText))]
public class ui_language_text : UnityEngine.MonoBehaviour {
    public string code;
    Candlelight.UI.HyperText _text;
    Candlelight.UI.HyperText text {
        get {
            if (this._text == null) {
                this._text = this.GetComponent<Candlelight.UI.HyperText>();
            }
            return this._text;
        }
    }
    void OnEnable() {
        Refresher.UI.AddListener(new UnityEngine.Events.UnityAction(this.Refresh_UI));
        if (player.isLoaded) {
            this.Refresh_UI();
        }
    }
    void OnDisable() {
        Refresher.UI.RemoveListener(new UnityEngine.Events.UnityAction(this.Refresh_UI));
    }
    void Refresh_UI() {
        this.text.text = stringFormat.get_language(this.code);
    }
}
