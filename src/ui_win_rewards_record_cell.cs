/*
 * Shows one record's name, level, progress toward its next reward goal and that reward, and claims
 * the reward when its button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_rewards_record_cell : MonoBehaviour
{
    public Text text_todo;

    public Text text_reward;
    public ui_button button_reward;

    public Image bar_numRate;

    player_record_element record;

    public void Refresh(player_record_element record)
    {
        this.record = record;


        // reward에 넘버 계산 및 표시
        var next_goal = record.element.reward_need_now((int)record.rank);
        // A negative goal takes the other branch, which shows only the name and the raw count,
        // with the reward text set to Max.
        if (next_goal >= 0)
        {
            // The displayed level is the record's rank plus one, so rank 0 reads Lv.1.
            text_todo.text = string.Format("{0} <leafgreen><size=10>Lv.{1}</size></leafgreen> ({2} / {3})",
                stringFormat.get_language(record.element.name),
                (int)record.rank + 1,
                stringFormat.bigNum_toString(record.num),
                stringFormat.bigNum_toString(next_goal));

            text_reward.text = record.element.reward_now((int)record.rank).toStringFormat(true);
        }
        else
        {
            text_todo.text = string.Format("{0} ({1})", stringFormat.get_language(record.element.name), stringFormat.bigNum_toString(record.num));
            text_reward.text = "Max";
        }

        // The bar fill and the button state come from the record itself, so both are updated on
        // every refresh.
        bar_numRate.fillAmount = record.Get_reward_progress;
        button_reward.interactable = record.Can_reward;
    }



    /// <summary>
    /// 일일퀘에서 누르면 호출 됨
    /// </summary>
    public void Add_Reward()
    {
        // The reward button's position is passed along with the claim.
        record.Add_reward(button_reward.transform.position);
    }
}
