/// <summary>
/// Enables its Image only while the player's dimension state is Parallel, re-checked on every
/// Refresher.UI event.
/// </summary>
public class ui_isParallel : UnityEngine.MonoBehaviour {
    UnityEngine.UI.Image _img_parallel;
    /// <summary>
    /// Looks up the Image on the same object once; if there is none, the getter returns null and
    /// Refresh_UI skips its update.
    /// </summary>
    UnityEngine.UI.Image img_parallel {
        get {
            if (this._img_parallel == null) {
                this._img_parallel = base.GetComponent<UnityEngine.UI.Image>();
            }
            return this._img_parallel;
        }
    }
    void OnEnable() {
        Refresher.UI.AddListener(new UnityEngine.Events.UnityAction(this.Refresh_UI));
        if (player.isLoaded) {
            // Raises the shared event instead of calling Refresh_UI directly, so every listener
            // refreshes, including this one, which was just added.
            Refresher.UI.Invoke();
        }
    }
    void OnDisable() {
        Refresher.UI.RemoveListener(new UnityEngine.Events.UnityAction(this.Refresh_UI));
    }
    void Refresh_UI() {
        if (this.img_parallel != null) {
            this.img_parallel.enabled = (player.ins.dimension.dimension_state == player_dimension.Dimension_State.Parallel);
        }
    }
}
