/// <summary>
/// Shows a notice image on the gold button whenever the rod or any turret can be upgraded. It
/// re-checks on each Refresher.UI event while enabled, and once on enable if the player is loaded.
/// </summary>
public class ui_bottom_button_gold : UnityEngine.MonoBehaviour {

    public UnityEngine.UI.Image img_noice;

    void OnEnable() {
        Refresher.UI.AddListener(new UnityEngine.Events.UnityAction(this.Refresh));
        if (player.isLoaded) {
            this.Refresh();
        }
    }

    void OnDisable() {
        Refresher.UI.RemoveListener(new UnityEngine.Events.UnityAction(this.Refresh));
    }

    void Refresh() {
        // Returns on the first upgradable entry, so the image is hidden only after the rod and
        // every turret have been checked and none can upgrade.
        if (player.ins.character.rod_canUpgrade) {
            this.img_noice.gameObject.SetActive(true);
            return;
        }
        for (int i = 0, leth = player.ins.turret.Length; i < leth; i++) {
            if (player.ins.turret[i].canUpgrade) {
                this.img_noice.gameObject.SetActive(true);
                return;
            }
        }
        this.img_noice.gameObject.SetActive(false);
    }
}
