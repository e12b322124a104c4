/// <summary>
/// The fish of the current cast (game.ins.fish): which fish, its level, life and fight time, and
/// where it came from. Never null; fish is null between casts.
/// </summary>
public class game_fish
{
    public data_fish_element fish;
    public int lv;
    public double life;
    public float time;
    // The rank's boss: catching it raises the rank.
    public bool rank_add;
    // A field's ready charge brought it; catching it uses the charge.
    public bool charge;
    public data_hidden_element hidden;
    public data_place_element now_place;
    // Seconds left to double the legend's amber by an ad; counted down by game.
    public float time_legend_bonus;

    public void Set(data_fish_element fish, int lv, data_place_element place)
    {
        this.fish = fish;
        this.lv = lv;
        now_place = place;
        rank_add = charge = false;
        hidden = null;
        time = (float)fish.time;
        // The base table gives the damage per second a fish of that level takes to beat.
        life = data.ins.setting.Get_fish_life_base(lv) * time;
    }

    /// <summary>
    /// Only a fish already caught at this level or higher is caught without a fight, and only once
    /// the auto mastery is learnt; bosses, legends and infinite fish always need one.
    /// </summary>
    public bool canAuto
    {
        get
        {
            if (fish == null || rank_add || fish.type == data_fish.Type.legend || fish.type == data_fish.Type.infinite) return false;
            return player.ins.mastery.dic["mastery_auto"] >= 1 && player.ins.fish.dic[fish] >= lv;
        }
    }
}
