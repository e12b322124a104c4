/*
 * Level-up popup showing the new level and the base DPS change into it. For example, level 5 shows
 * Get_dps_base(4) → Get_dps_base(5), both formatted as big numbers.
 */
using UnityEngine;
using UnityEngine.UI;
using Candlelight.UI;

public class ui_popup_lv : MonoBehaviour
{
    public HyperText text_lv;
    public HyperText text_dmg;

    public void Open(int lv)
    {
        gameObject.SetActive(true);

        text_lv.text = lv.ToString();
        text_dmg.text = string.Format("{0} → {1}", stringFormat.bigNum_toString(data.ins.setting.Get_dps_base(lv - 1)), stringFormat.bigNum_toString(data.ins.setting.Get_dps_base(lv)));
    }
}
