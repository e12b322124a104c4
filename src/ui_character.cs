/*
 * Shows the character's level, experience percent, elapsed play time and whether the haste skill
 * is on. Refresh sets a target fill and the texts on each Refresher.UI event. Update eases the
 * experience bar toward that target every frame and updates the time and the haste icon.
 */
using UnityEngine;
using UnityEngine.UI;
using Candlelight.UI;

public class ui_character : MonoBehaviour
{
    public Image bar_exp;

    public HyperText text_lv;
    public HyperText text_exp;
    public HyperText text_time;

    public GameObject icon_up;

    float exp_target;



    void OnEnable () {
        Refresher.UI.AddListener(Refresh);

        if (player.isLoaded) Refresh ();
    }
    void OnDisable () {
        Refresher.UI.RemoveListener(Refresh);
    }

    void Refresh () {
        // At or above the current level cap, the bar is filled and reads "Max".
        if (player.ins.character.lv >= player.ins.status.overLv_max_now()) {
            exp_target = 1;
            text_exp.text = "Max";
        } else {
            // Experience as a clamped fraction of exp_need; for example, 250 of 1000 gives 0.25
            // and "25.0 %".
            exp_target = Mathf.Clamp01 ((float)(player.ins.character.exp) / player.ins.character.exp_need);
            text_exp.text = string.Format ("{0:f1} %", exp_target * 100);
        }


        text_lv.text = player.ins.character.lv.ToString ();
    }

    void Update () {
        if (!player.isLoaded) return;


        if (bar_exp.fillAmount != exp_target) {
            // At 60 frames per second the factor is about 0.17, so each frame covers roughly a
            // sixth of the remaining gap in ever smaller steps.
            bar_exp.fillAmount = Mathf.Lerp (bar_exp.fillAmount, exp_target, Time.deltaTime * 10);
        }

        text_time.text = ((int)player.ins.time.passed).sec_toTime (false);


        icon_up.SetActive (player.ins.skill.dic[data.ins.skill.haste].isOn);
    }
}
