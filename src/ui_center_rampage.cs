/*
 * Each frame shows the rampage panel and particles while rampage_lv is above zero, with a fill for
 * the rampage time out of RAMPAGE_TIME and the level as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_center_rampage : MonoBehaviour
{
    public GameObject panel;
    public GameObject particle;

    public Image img_rampage;

    public Candlelight.UI.HyperText text_rampage;

    private void Update()
    {
        panel.SetActive(game.ins.character.rampage_lv > 0);
        particle.SetActive(game.ins.character.rampage_lv > 0);

        if (game.ins.character.rampage_lv > 0)
        {
            // The float cast makes this a float division; e.g. 3 of 10 gives 0.3.
            img_rampage.fillAmount = (float)game.ins.character.rampage_time / game_character.RAMPAGE_TIME;
            text_rampage.text = game.ins.character.rampage_lv.ToString();
        }
    }
}
