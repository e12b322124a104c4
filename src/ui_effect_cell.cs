/// <summary>
/// One pooled flying icon. Play sets the sprite and restarts IE_Play. IE_Play pops the icon to a
/// random point within one unit of the start, pauses, flies it to the end point, then hands the
/// cell back to ui.ins.effect for pooling.
/// </summary>
public class ui_effect_cell : UnityEngine.MonoBehaviour {
    public UnityEngine.UI.Image myImg;
    public UnityEngine.Animator myAnim;
    System.Collections.IEnumerator cor;
    public void Play(UnityEngine.Sprite icon, UnityEngine.Vector3 pos_start, UnityEngine.Vector3 pos_end) {
        this.myImg.sprite = icon;
        this.Play(pos_start, pos_end);
    }
    void Play(UnityEngine.Vector3 pos_start, UnityEngine.Vector3 pos_end) {
        // Stops a run still in progress so a reused cell never has two motions driving its
        // position.
        if (this.cor != null) {
            base.StopCoroutine(this.cor);
        }
        this.cor = this.IE_Play(pos_start, pos_end);
        base.StartCoroutine(this.cor);
    }
    private System.Collections.IEnumerator IE_Play(UnityEngine.Vector3 pos_start, UnityEngine.Vector3 pos_end) {
        UnityEngine.Vector3 pos_target = pos_start;
        this.transform.position = pos_target;
        this.myAnim.SetBool("activated", true);
        // A random 0–0.3 s delay spreads out icons spawned in the same burst.
        yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(0f, 0.3f));
        sound.ins.Play_Sfx("sfx_pop_pos");
        pos_target += this.randomInCircle;
        // Each frame covers 8×deltaTime of the remaining distance, and the loop stops within 0.01
        // units. At 60 fps that is about 13% of the gap per frame.
        while (UnityEngine.Vector3.Magnitude(pos_target - this.transform.position) > 0.01f) {
            this.transform.position = UnityEngine.Vector3.Lerp(this.transform.position, pos_target, UnityEngine.Time.deltaTime * 8f);
            yield return null;
        }
        yield return new UnityEngine.WaitForSeconds(0.2f);
        sound.ins.Play_Sfx("sfx_swing_high");
        pos_target = pos_end;
        while (UnityEngine.Vector3.Magnitude(pos_target - this.transform.position) > 0.01f) {
            this.transform.position = UnityEngine.Vector3.Lerp(this.transform.position, pos_target, UnityEngine.Time.deltaTime * 8f);
            yield return null;
        }
        this.myAnim.SetBool("activated", false);
        // Waits 0.3 s after clearing the animator flag before the cell is hidden and returned.
        yield return new UnityEngine.WaitForSeconds(0.3f);
        ui.ins.effect.Set_using_to_pool(this);
        yield break;
    }
    /// <summary>
    /// A random point in the unit circle, with z set to 0 so the pop stays in the UI plane.
    /// </summary>
    UnityEngine.Vector3 randomInCircle {
        get {
            UnityEngine.Vector2 vector = UnityEngine.Random.insideUnitCircle;
            return new UnityEngine.Vector3(vector.x, vector.y, 0f);
        }
    }
}
