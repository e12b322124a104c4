/// <summary>
/// Animates reward icons flying from where they were earned to their HUD counter. Awake builds
/// pool_max cells up front. Each Play overload picks an end point and starts one IE_Play coroutine
/// per icon; IE_Play moves a cell from cell_pool to cell_using and converts world start points to
/// canvas space. Cells come back through Set_using_to_pool when their own animation ends. Because
/// cells are only ever taken from the pool, at most pool_max icons are in flight at once.
/// </summary>
public class ui_effect : UnityEngine.MonoBehaviour {

    /// <summary>
    /// Caps how many icons a single currency or relic award spawns.
    /// </summary>
    public int play_max;
    /// <summary>
    /// Both the number of cells built at Awake and the largest size the free pool may reach.
    /// </summary>
    public int pool_max;
    public UnityEngine.GameObject prefab;
    public UnityEngine.RectTransform canvasRect;
    public UnityEngine.Transform pos_currency;
    public UnityEngine.Transform pos_gold;
    public UnityEngine.Transform pos_gem;
    public UnityEngine.Transform pos_mana;
    public UnityEngine.Transform pos_item;
    public UnityEngine.Transform pos_skin;
    public UnityEngine.Transform pos_mastery;
    public UnityEngine.Transform pos_amber;
    public UnityEngine.Transform pos_trace;
    public UnityEngine.Transform pos_event;
    public UnityEngine.Transform pos_shop;
    public UnityEngine.Transform pos_junk;
    public UnityEngine.Transform pos_dimension;
    public UnityEngine.Transform pos_automove;
    System.Collections.Generic.List<ui_effect_cell> cell_pool = new System.Collections.Generic.List<ui_effect_cell>();
    System.Collections.Generic.List<ui_effect_cell> cell_using = new System.Collections.Generic.List<ui_effect_cell>();
    private bool doing;
    private void Awake() {
        for (int i = 0; i < this.pool_max; i++) {
            UnityEngine.GameObject go = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(this.prefab);
            go.transform.SetParent(this.transform, false);
            this.cell_pool.Add(go.GetComponent<ui_effect_cell>());
        }
    }
    public void Play(data_currency_element currency, double num, UnityEngine.Vector3 pos_start, bool isWorldPos) {
        UnityEngine.Vector3 pos_end = this.pos_currency.position;
        // Order matters. Potion and mana go to the mana slot before the event check. Any other
        // event currency goes to pos_event before its name is tested. A name containing "junk" is
        // checked last, and anything unmatched keeps pos_currency.
        if (currency.name == "cur_potion" || currency.name == "cur_mana") {
            pos_end = this.pos_mana.position;
        } else if (currency.event_need != null) {
            pos_end = this.pos_event.position;
        } else if (currency.name == "cur_gold") {
            pos_end = this.pos_gold.position;
        } else if (currency.name == "cur_gem") {
            pos_end = this.pos_gem.position;
        } else if (currency.name == "cur_mastery") {
            pos_end = this.pos_mastery.position;
        } else if (currency.name == "cur_amber") {
            pos_end = this.pos_amber.position;
        } else if (currency.name == "cur_essence") {
            pos_end = this.pos_amber.position;
        } else if (currency.name == "cur_trace") {
            pos_end = this.pos_trace.position;
        } else if (currency.name == "cur_diamond") {
            pos_end = this.pos_shop.position;
        } else if (currency.name == "cur_dimension") {
            pos_end = this.pos_dimension.position;
        } else if (currency.name == "cur_autosell") {
            pos_end = this.pos_automove.position;
        } else if (currency.name.Contains("junk") == true) {
            pos_end = this.pos_junk.position;
        }
        // The icon count comes from the amount: fractions are dropped, gold is rescaled below, and
        // the result is capped at play_max. Zero or less spawns nothing.
        num = System.Math.Floor(num);
        if (currency == player.ins.currency.gold.element) {
            // Gold spawns one icon per tenth of the level's gold value, rounded up. If Get_gold
            // returns 50 for the current level, 123 gold gives ceil(123/50×10)=ceil(24.6)=25 icons
            // before the play_max cap.
            num = System.Math.Ceiling(num / data.ins.setting.Get_gold((int)player.ins.character.lv) * 10.0);
        }
        if (num > (double)this.play_max) {
            num = (double)this.play_max;
        }
        // Each icon is its own coroutine. When every cell is busy, it waits for a free one rather
        // than failing.
        for (int i = 0; i < num; i++) {
            base.StartCoroutine(this.IE_Play(currency.icon, pos_start, pos_end, isWorldPos));
        }
    }
    public void Play(data_item_element item, UnityEngine.Vector3 pos_start, bool isWorldPos) {
        UnityEngine.Vector3 pos_end = this.pos_item.position;
        base.StartCoroutine(this.IE_Play(item.icon, pos_start, pos_end, isWorldPos));
    }
    public void Play(data_skin_element skin, UnityEngine.Vector3 pos_start, bool isWorldPos) {
        UnityEngine.Vector3 pos_end = this.pos_skin.position;
        base.StartCoroutine(this.IE_Play(skin.icon, pos_start, pos_end, isWorldPos));
    }
    /// <summary>
    /// Relic icons fly to the gem slot.
    /// </summary>
    public void Play(data_relic_element relic, int num, UnityEngine.Vector3 pos_start, bool isWorldPos) {
        if (num > this.play_max) {
            num = this.play_max;
        }
        UnityEngine.Vector3 pos_end = this.pos_gem.position;
        for (int i = 0; i < num; i++) {
            base.StartCoroutine(this.IE_Play(relic.icon, pos_start, pos_end, isWorldPos));
        }
    }
    public void Play(UnityEngine.Sprite icon, UnityEngine.Vector3 pos_start, UnityEngine.Vector3 pos_end, bool isWorldPos) {
        base.StartCoroutine(this.IE_Play(icon, pos_start, pos_end, isWorldPos));
    }
    System.Collections.IEnumerator IE_Play(UnityEngine.Sprite icon, UnityEngine.Vector3 pos_start, UnityEngine.Vector3 pos_end, bool isWorldPos) {
        // With item_effect off the coroutine ends at once and no icon is shown.
        if (addon.ins.setting.item_effect) {
            // The doing flag lets one coroutine at a time take a cell. Together with the frame
            // yield, this staggers icons from one burst over successive frames.
            while (this.doing) {
                yield return null;
            }
            this.doing = true;
            yield return null;
            // When every cell is in use, waits until one is returned.
            while (this.cell_pool.Count == 0) {
                yield return null;
            }
            // The conversion runs after the waits, so it uses the camera as it is when the icon
            // actually starts.
            if (isWorldPos) {
                pos_start = this.Get_WorldToPos(pos_start);
            }
            this.cell_pool[0].gameObject.SetActive(true);
            this.cell_pool[0].Play(icon, pos_start, pos_end);
            this.cell_using.Add(this.cell_pool[0]);
            this.cell_pool.RemoveAt(0);
            this.doing = false;
        }
        yield break;
    }
    /// <summary>
    /// Maps a world point onto the canvas. The viewport coordinates (0–1) are multiplied by the
    /// canvas width and height and by the canvas scale, then offset by this object's position.
    /// Viewport (0.5, 0.5) on an 800×600 canvas at scale 1 gives (400, 300) plus that offset.
    /// </summary>
    private UnityEngine.Vector3 Get_WorldToPos(UnityEngine.Vector3 pos_world) {
        pos_world = UnityEngine.Camera.main.WorldToViewportPoint(pos_world);
        pos_world.x *= this.canvasRect.rect.width;
        pos_world.y *= this.canvasRect.rect.height;
        pos_world *= this.canvasRect.localScale.x;
        pos_world += this.transform.position;
        return pos_world;
    }
    public void Set_using_to_pool(ui_effect_cell cell) {
        // A returned cell is destroyed rather than pooled once the pool already holds pool_max
        // cells.
        if (this.cell_pool.Count >= this.pool_max) {
            UnityEngine.Object.Destroy(cell.gameObject);
        } else {
            cell.gameObject.SetActive(false);
            // A cell not tracked as in use is only hidden, so a repeat return cannot add it to the
            // pool twice.
            if (!this.cell_using.Contains(cell)) {
                return;
            }
            this.cell_using.Remove(cell);
            this.cell_pool.Add(cell);
        }
    }
    public enum Type {
        currency,
        item
    }
}
