/*
 * Side button for the legend place. Its fill shows trace progress toward the trace maximum. Before
 * a legend place exists it shows a percent label, and afterwards it shows new, upgrade and
 * can-upgrade icons instead. A click alerts, offers to move the ship there, or upgrades the
 * legend.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class ui_side_legend : MonoBehaviour
{
	public GameObject icon_new;
	public GameObject icon_upgrade; // arrow
	public GameObject CanUpgrade;   // Exclamation Icon

	public Image img_fill;
	public Text text_rate;

	private void OnEnable()
	{
        Refresher.UI.AddListener(Refresh_UI);
        if (player.isLoaded) Refresh_UI();
    }

	private void OnDisable()
	{
        Refresher.UI.RemoveListener(Refresh_UI);
    }

	private void Refresh_UI()
	{
		var trace = player.ins.currency.trace;

		// Clamped ratio: for example, 30 of a max of 100 gives 0.3, and any value above max stays
		// at 1.
		img_fill.fillAmount = Mathf.Clamp01((float)trace.num/(float)trace.element.max);

		if(player.ins.place.place_legend != null)
		{
			icon_new.SetActive(true);
			text_rate.gameObject.SetActive(false);
			icon_upgrade.SetActive(player.ins.place.place_legend_upgrade);

			//그곳으로 이동했는지, 숙련도가 충족되었는지 Check
			CanUpgrade.SetActive(player.ins.place.legend_canUpgrade);
		}
		else
		{
			icon_new.SetActive(false);
			icon_upgrade.SetActive(false);
			CanUpgrade.SetActive(false);
			text_rate.gameObject.SetActive(true);
			// Shows trace.num cast to int with a percent sign, not the fill ratio.
			text_rate.text = string.Format("{0}%", ((int)trace.num));
		}
	}	

	public void Click()
	{
		if(player.ins.place.place_legend == null)
		{
			ui.ins.alert.alert("alert_legend_notyet", true);
		}
		else if(player.ins.ship.place != player.ins.place.place_legend)
		{
			// Opens a warning with move and cancel keys. Its move action sets the ship's place to
			// the legend place, which is read only when the action runs.
			ui.ins.warning.Add("warning_legend", "move", "cancel",
			                   () => player.ins.ship.Set_Place(player.ins.place.place_legend, false));
		}
		else
		{
			// The ship is already at the legend place, so it upgrades directly.
			player.ins.place.Upgrade_Legend();
		}
	}
}
