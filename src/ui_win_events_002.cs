/*
 * One button that grants a fixed skin together with 10 potions, usable once. It is disabled as
 * soon as the player owns that skin.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_events_002 : MonoBehaviour {

    public Button button_skin;
    public data_skin_element skin_exam;

	void OnEnable()
    {
        

        Refresher.UI.AddListener(Refresh_UI);
        if (player.isLoaded)
        {
            Refresh_UI();
        }   
    }
    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    void Refresh_UI()
    {
        button_skin.interactable = !player.ins.skin.dic[skin_exam.type].Contains(skin_exam);
    }

    public void Click_Skin()
    {
        // Guards against a repeat click when the skin is already owned.
        if (player.ins.skin.dic[skin_exam.type].Contains(skin_exam)) { return; }
        // Potion room is checked before anything is granted, so the skin is never given when the
        // 10 potions would not fit.
        if (!player.ins.currency.potion.Can_Add(10))
        {
            ui.ins.alert.alert("alert_max_potion_consume", true);
            return;
        }

        player.ins.skin.Add(skin_exam, button_skin.transform.position, false);
        player.ins.currency.potion.Add(10, button_skin.transform.position, false);
        Refresher.UI.Invoke();
    }
}
