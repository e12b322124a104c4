/*
 * Auto-move setup window. While enabled, it listens for UI refreshes and redraws. The
 * "mastery_move" level unlocks target toggles one by one, and the auto-sell section shows only
 * when auto-move allows it. Start checks that at least one target is picked and hands all choices
 * to game.ins.automove.Play. Extra auto-sell charges cost two potions each, sold through a
 * confirmation step.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ui_win_autoMove : ui_win_base
{
    public const int POTION_TO_AUTOSELL_NEEDNUM = 2;

    public GameObject obj_autoSell;
    public GameObject obj_autoSell_Disabled;

    public Toggle toggle_gem;
    public Toggle toggle_mastery;
    public Toggle toggle_amber;
    public Toggle toggle_boss;

    public Toggle toggle_rare;
    public Toggle toggle_near;

    public Toggle toggle_autoSell;
    public Button button_autosell_add;
    public Text text_autosell_num;

    private void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);

        // Before the player loads, the toggles keep their prefab state until the first refresh
        // broadcast.
        if (player.isLoaded)
            Refresh_UI();
    }
    private void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    void Refresh_UI()
    {
        // Unlock order by mastery_move level: 1 gem, 2 near, 3 mastery, 4 amber, 5 boss; at 0 all
        // five stay locked.
        toggle_gem.interactable = player.ins.mastery.dic["mastery_move"] >= 1;
        toggle_near.interactable = player.ins.mastery.dic["mastery_move"] >= 2;
        toggle_mastery.interactable = player.ins.mastery.dic["mastery_move"] >= 3;
        toggle_amber.interactable = player.ins.mastery.dic["mastery_move"] >= 4;
        toggle_boss.interactable = player.ins.mastery.dic["mastery_move"] >= 5;

        bool autosell_enable = game.ins.automove.canUse_autoSell;
        obj_autoSell.SetActive(autosell_enable);
        obj_autoSell_Disabled.SetActive(!autosell_enable);

        if (autosell_enable)
        {
            text_autosell_num.text = stringFormat.get_language("automove_autosell_num", player.ins.currency.autosell.toStringFormat(true));
        }
        
    }
    
    

    public void OnClick_Start()
    {
      
        // Only the four target toggles count here; rare, near and auto-sell alone cannot start a
        // run.
        if (!toggle_gem.isOn && !toggle_mastery.isOn && !toggle_amber.isOn && !toggle_boss.isOn)
        {
            ui.ins.alert.alert("alert_automove_cant", true);
            return;
        }

        // Rare and near are two alternatives, and near is used whenever rare is off.
        game_automove.State state = toggle_rare.isOn ? game_automove.State.rare : game_automove.State.near;

        game.ins.automove.Play(toggle_gem.isOn, toggle_mastery.isOn, toggle_amber.isOn, toggle_boss.isOn, toggle_autoSell.isOn, state);

        ui.ins.window.Close();
    }

    public void OnClick_Add_Autosell()
    {
       
        Action action = new Action(() =>
        {
            OnClick_Add_Autosell_fast();
        }
        );


        // The warning shows the price (2 potions) and the yield (1 auto-sell), and only a confirm
        // runs the purchase.
        ui.ins.warning.Add("warning_buy_simple", "continue", "cancel", action, data.ins.currecny.potion.toStringFormat(POTION_TO_AUTOSELL_NEEDNUM, true), data.ins.currecny.autosell.toStringFormat(1, true));
    }
    public void OnClick_Add_Autosell_fast()
    {
        if (!player.ins.currency.potion.Can_Use(POTION_TO_AUTOSELL_NEEDNUM))
        {
            ui.ins.alert.alert("alert_no_currency", true);
            return;
        }
        // Both checks run before anything is spent, so a full auto-sell stock costs no potions.
        if (!player.ins.currency.autosell.Can_Add(1))
        {
            ui.ins.alert.alert("alert_max_currency", true);
            return;
        }

        player.ins.currency.potion.Use(POTION_TO_AUTOSELL_NEEDNUM);
        // Passing the button position presumably lets the gain effect start from the button.
        player.ins.currency.autosell.Add(1, button_autosell_add.transform.position);
        Refresher.UI.Invoke();
    }
}
