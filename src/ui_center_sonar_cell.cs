/*
 * A sonar cell placed at its hidden element's offset from the ship, which beeps and flashes when
 * the sweep reaches it and then fades out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ui_center_sonar_cell : SimplePool_element<data_hidden_element>
{
    public RectTransform rectTransform;
    public Image img_icon;

    public override void Instantiate()
    {
        StartCoroutine(IE_Sonar());
    }

    private IEnumerator IE_Sonar()
    {
        // The offset is divided by sonar range and scaled to half the sonar width; e.g. 50 units
        // away with range 100 on a 200-wide sonar gives 50 pixels.
        Vector2 myPos_normalize = (Data.position - player.ins.ship.position) / player.ins.status.sonar_distance;
        rectTransform.anchoredPosition = myPos_normalize * (ui.ins.center.sonar.rectTransform.rect.width / 2);

        float distance = player.ins.hidden.Get_Distance(Data);
        // The delay grows with distance: an element at half the range beeps after 0.5 seconds.
        yield return new WaitForSeconds(distance / player.ins.status.sonar_distance);

        sound.ins.Play_Sfx("sfx_beep");
        Color color = img_icon.color;
        color.a = 0.8f;
        img_icon.color = color;
    }

    private void LateUpdate()
    {
        if (img_icon.color.a > 0)
        {
            Color color = img_icon.color;
            // Alpha eases toward zero and snaps to 0 below 0.001, so the fade finishes and the
            // check above stops running.
            color.a = Mathf.Lerp(color.a, 0, Time.deltaTime / 2);
            if (color.a <= 0.001f)
                color.a = 0;
            img_icon.color = color;
        }
    }
}
