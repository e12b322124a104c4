/*
 * Collapsible quest panel with on and off icons. The state lives in On, and each UI refresh
 * reapplies it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_side_left : MonoBehaviour
{
	public GameObject panel_quest;
	public GameObject icon_isOn;
	public GameObject icon_isOff;

	void Start()
	{
        Refresher.UI.AddListener(Refresh_UI);
        // The panel starts expanded.
        On = true;
	}

	private void Refresh_UI()
	{
		if(!player.isLoaded) return;

		// With no quests in progress, the panel and both icons hide regardless of On.
		if(player.ins.quest.doing.Count > 0)
		{
			panel_quest.SetActive(On);

            icon_isOn.SetActive(On);
            icon_isOff.SetActive(!On);
		}
		else // hide
		{
			panel_quest.SetActive(false);

            icon_isOn.SetActive(false);
            icon_isOff.SetActive(false);
		}
	}

    public bool On { get; private set; }

	public void OnOff()
    {
        On = !On;

		// Raises the shared refresh so this listener and every other one redraw with the new
		// state.
		Refresher.UI.Invoke();
    }
}
