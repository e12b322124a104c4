/*
 * One row in the infinite reward list: it shows the level the reward needs and the reward's skin
 * icon. Instantiate marks rewards at or below the popup's starting level as done, with no effects.
 * Update then watches the popup's lv_now while it counts up. The first frame it reaches this row's
 * level, the row is marked done and the sound and reward effects play.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_popup_infinite_reward_cell : SimplePool_element<data_fish_infinite_element.LvRewardPair>
{
    public Text text_lv;
    public Image img_skin;
    public Image img_done;

    public CanvasGroup canvasGroup;

    public AudioClip sfx_done;

    bool _isDone;
    public bool isDone
    {
        get
        {
            return _isDone;
        }

        // Done rows are dimmed to alpha 0.3 and show the done image; rows not done are fully
        // opaque.
        set
        {
            if (value == false)
            {
                canvasGroup.alpha = 1.0f;
                img_done.gameObject.SetActive(false);
            }
            else
            {
                canvasGroup.alpha = 0.3f;
                img_done.gameObject.SetActive(true);
            }
            _isDone = value;
        }
    }

    public override void Instantiate()
    {
        text_lv.text = Data.target_level.ToString();
        if (Data.reward != null)
            img_skin.sprite = Data.reward.icon;

        int lv_origin = ui.ins.popup.infinite.lv_origin;

        // These rewards were reached before this popup opened, so they are shown as done without
        // replaying the effects.
        if (Data.target_level <= lv_origin)
            isDone = true;
        else
            isDone = false;
    }

    void Update()
    {
        // Returning once the row is done means the effects below fire at most once per row until
        // isDone is cleared again.
        if (isDone) return;
        if (Data.target_level <= ui.ins.popup.infinite.lv_now)
        {
            isDone = true;
            sound.ins.Play_Sfx(sfx_done);
            ui.ins.effect.Play(img_skin.sprite, img_skin.transform.position, ui.ins.effect.pos_skin.position, false);

            // One currency effect plays per entry in reward_currency, each starting from the skin
            // icon's position.
            for(int i =0;i < Data.reward_currency.Count; i++)
            {
                ui.ins.effect.Play(Data.reward_currency[i].currency, Data.reward_currency[i].num, img_skin.transform.position, false);
            }
        }
    }
}
