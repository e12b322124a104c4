/*
 * Potion-spending window. Open receives the callback to run and a reward calculator, caps the
 * slider at the smaller of the potions owned and 50, and resets it to 0. Each slider change
 * enables Play only above zero and previews the reward for that amount. Play asks for confirmation
 * before the callback runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ui_win_alchemy : ui_win_base
{
    public Slider slider_potion;
    public Button button_play;

    public Text text_num;

    public Image img_reward;
    public Text text_reward;

    public data_tutorial_element tutorial;
    
    public void Open(Action<int> action, Func<int, List<CurNumPair>> reward_calculator)
    {
        this.gameObject.SetActive(true);

        this.action = action;
        this.reward_calculator = reward_calculator;

        // The potion count is truncated to an int before the cap; holding 3.9 potions allows 3.
        slider_potion.maxValue = Mathf.Min((int)player.ins.currency.potion.num, potion_max);
        slider_potion.value = 0;
        OnSlider_potion();
    }

    Action<int> action;
    Func<int,List<CurNumPair>> reward_calculator;

    int potion_max = 50;

    public void OnSlider_potion()
    {
        button_play.interactable = slider_potion.value > 0;
        text_num.text = slider_potion.value.ToString();
        // reward_calculator is set only by Open, so the slider must not fire before Open is
        // called.
        var reward = reward_calculator((int)slider_potion.value);
        set_reward_text(reward);
    }

    void set_reward_text(List<CurNumPair> reward)
    {
        // Only the first reward entry is shown, so the calculator must return at least one; its
        // amount is floored for display.
        img_reward.sprite = reward[0].currency.icon;
        text_reward.text = stringFormat.get_language("alert_currency_get", Math.Floor(reward[0].num));
    }

    public void OnClick_play()
    {
        if(action != null)
        {
            // The amount is captured now, so later slider moves don't change what the confirmation
            // spends.
            int num = (int)slider_potion.value;
            ui.ins.warning.Add("warning_place_special_alchemy", "continue", "cancel",
                () =>
                {
                    action.Invoke(num);
                }, num, (int)player.ins.currency.potion.num);

            // All windows close right away, and the callback runs only if the warning is
            // confirmed.
            ui.ins.window.CloseAll();
        }
    }

    public void OnClick_Tutorial()
    {
        ui.ins.popup.Add_tutorial(tutorial.name);
    }

    
}
