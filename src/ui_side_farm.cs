/*
 * Enables the farm button only while sonar is enabled and one of two things holds. Either the ship
 * is at the farm place and the rank is high enough, or the current place is a special place that
 * has upgrade crafts.
 */
using UnityEngine;

public class ui_side_farm : MonoBehaviour
{
	public ui_button button;
	public data_place_element place_farm;

	private void Awake()
	{
		Refresher.UI.AddListener(Refresh_UI);
	}

	private void Refresh_UI()
	{
		if(player.ins.status.sonar_enabled)
			button.interactable = is_farm() || is_upgradable_place() ;
		else
			button.interactable = false;
	}

    private bool is_farm()
    {
        // Example: base rank 15 at the farm place still returns false, and rank 16 returns true.
        return  player.ins.character.base_rank >= 16 && // 5턴 이상 돌고나서야 농장 이벤트가 나타납니다 (데일리 퀘스트 튜토피알 중에 출현하는 것을 방지용)
		        player.ins.ship.isPlace(place_farm);
    }

    private bool is_upgradable_place()
    {
        // Any place that is not a data_place_element_special returns false.
        if (player.ins.ship.place_now != null && player.ins.ship.place_now is data_place_element_special)
        {
            data_place_element_special place_current = player.ins.ship.place_now as data_place_element_special;
            return
                player.ins.ship.place_now != null &&
                place_current.crafts_for_upgrade != null;
        }
        return false;
    }
}
