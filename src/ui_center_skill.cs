/*
 * Each frame mirrors one skill's player state: its waiting icon, a progress bar from rate, and a
 * boost image.
 */
using UnityEngine;
using UnityEngine.UI;
using Candlelight.UI;

//드래그 : 딜레이 체크
//fishing리스트에 띄우기
public class ui_center_skill : MonoBehaviour
{
    public GameObject icon_skill; //대기중일 때

    public Image bar_skill;

    public Image img_boost;

    public data_skill_element skill;

    private void Update()
    {
        if (!player.isLoaded)
            return;

        player_skill_element pse = player.ins.skill.dic[skill];
        icon_skill.SetActive(pse.isOn);
        bar_skill.fillAmount = pse.rate;
        img_boost.gameObject.SetActive(pse.boost_enabled);
    }
}
