/*
 * A pooled map marker for a hidden element. Its icon starts transparent. While enabled it listens
 * for sonar refreshes. Each refresh, if the element is within sonar range, waits distance/range
 * seconds and then shows the icon fully, and LateUpdate fades it back out.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class prefab_map_hidden : SimplePool_element<data_hidden_element> {
    public Image img_icon;

    void OnEnable() {
        game_sonar.Refresh_Sonar += Refresh_Sonar;
    }
    void OnDisable() {
        game_sonar.Refresh_Sonar -= Refresh_Sonar;
    }
    public override void Instantiate() {
        name = Data.name;
        transform.localPosition = Data.position;

        Color color = img_icon.color;
        color.a = 0;
        img_icon.color = color;
    }

    public void Refresh_Sonar() {
        // Skips refreshes before the player is loaded or before data is assigned.
        if (!player.isLoaded || Data == null)
            return;

        this.StartCoroutine(IE_Sonar());
    }

    void LateUpdate() {
        if (img_icon.color.a > 0) {
            Color color = img_icon.color;
            // At 60 fps alpha loses under 1% per frame, then snaps to zero below 0.001.
            color.a = Mathf.Lerp(color.a, 0, Time.deltaTime / 2);
            if(color.a <= 0.001f) {
                color.a = 0;
            }
            img_icon.color = color;
        }
    }

    System.Collections.IEnumerator IE_Sonar() {
        float distance = player.ins.hidden.Get_Distance(Data);
        if (distance <= player.ins.status.sonar_distance) {
            // Example: distance 30 with range 60 waits 0.5 s, so nearer markers light first.
            yield return new WaitForSeconds(distance / player.ins.status.sonar_distance);

            Color color = img_icon.color;
            color.a = 1;
            img_icon.color = color;
        }
    }
}
