/*
 * Steers the ship automatically while auto-move is on, choosing its next destination from the
 * place list. Play stores which kinds of destination are wanted and a selection mode, then raises
 * the UI refresh event. Refresh_UI is subscribed to that event in Awake, so it re-decides on every
 * refresh. When the inventory is full it heads for the nearest harbor. Otherwise an idle ship
 * tries amber, mastery, boss and gem targets in that order, stopping at the first Set_ helper that
 * reports success and calls Set_Place on the ship.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class game_automove : MonoBehaviour
{
    public bool target_gem;
    public bool target_mastery;
    public bool target_amber;
    public bool target_boss;
    public bool autoSell;
    public State state_now;

    public enum State
    {
        off, near, rare
    }

    void Awake()
    {
        Refresher.UI.AddListener(Refresh_UI);
    }

    public bool canUse_autoSell
    {
        get
        {
            // Auto-sell unlocks once mastery_chargepin reaches level 2.
            return player.ins.mastery.dic["mastery_chargepin"] >= 2;
        }
    }

    public void Play(bool gem, bool mastery, bool amber, bool boss, bool autoSell, State state)
    {
        if(state == State.off)
        {
            Stop();
            return;
        }

        // Targets and flags are replaced only when the mode changes, so a repeat call with the
        // same mode keeps the earlier flags and plays no sound or alert.
        if(state_now != state)
        {

            state_now = state;
            target_gem = gem;
            target_mastery = mastery;
            target_amber = amber;
            target_boss = boss;

            // The requested auto-sell is ignored and forced off while the mastery requirement is
            // unmet.
            if(canUse_autoSell)this.autoSell = autoSell;
            else this.autoSell = false;

            sound.ins.Play_Sfx("sfx_fx_skill");
            ui.ins.alert.alert("alert_automove_on", true);
        }
        // This runs even when nothing changed, so Refresh_UI re-evaluates the destination at once.
        Refresher.UI.Invoke();
    }

    public void Stop()
    {
        // Repeated calls are harmless: the alert and refresh fire only on the first transition to
        // off.
        if (state_now != State.off)
        {
            state_now = State.off;
            ui.ins.alert.alert("alert_automove_off", true);
            Refresher.UI.Invoke();
        }
    }



    public void Refresh_UI()
    {
        // Nothing is decided until the mastery_move skill has at least one level.
        if (player.ins.mastery.dic["mastery_move"] <= 0) return;
        if (state_now == State.off) return;

        data_place_element pos_now = player.ins.ship.place_now;
        bool success = false;
        if (player.ins.ship.moving)
        {
            // While sailing, the ship is only redirected when the bag fills and its current
            // destination is not already a harbor, which keeps it from retargeting on every
            // refresh.
            if (player.ins.inven.isFull && player.ins.ship.place.type != data_place.Type.harbor)
            {
                Set_Harbor(out success);
            }
        }
        else
        {
            if (player.ins.inven.isFull)
            {
                // At a harbor with a full bag it waits there. If no interactable harbor exists, it
                // falls through to the normal targets.
                if (!player.ins.ship.isHarbor) { Set_Harbor(out success); if (success) return; }
                else return;
            }
            // The ship stays put while the place it is at still has a ready charge.
            if (pos_now && player.ins.place.dic[pos_now.name].charge_isReady) return;
            if (target_amber) { Set_Amber(out success); if (success) return; }
            if (target_mastery) { Set_Mastery(out success); if (success) return; }
            if (target_boss) { Set_Boss(out success); if (success) return; }
            if (target_gem) { Set_Gem(out success); if (success) return; }
        }
    }



    /// <summary>
    /// Picks the interactable harbor with the smallest straight-line distance from the ship.
    /// </summary>
    void Set_Harbor(out bool success)
    {
        var result = data.ins.place.list
            .Where(place => place.type == data_place.Type.harbor && place.isInteractable)
            .OrderBy(place => Vector2.Distance(player.ins.ship.position, place.position)).FirstOrDefault();
        if (result)
        {
            player.ins.ship.Set_Place(result, true);
            success = true;
        }
        else success = false;
    }

    void Set_Amber(out bool success)
    {
        if(player.ins.place.place_legend != null)
        {
            player.ins.ship.Set_Place(player.ins.place.place_legend, true);
            success = true;
        }
        else success = false;
    }

    void Set_Boss(out bool success)
    {
        var result = data.ins.place.list
            .Where(item => item.isCurrentBoss && item.isInteractable).FirstOrDefault();
        if (result)
        {
            player.ins.ship.Set_Place(result, true);
            success = true;
        }
        else success = false;
    }

    void Set_Mastery(out bool success)
    {
        // Special places qualify only while interactable and with their charge ready.
        var sorted = data.ins.place.list.Where(item => item.isInteractable && item.type == data_place.Type.special && player.ins.place.Get_dic(item).charge_isReady);
        if (sorted.Count() > 0)
        {
            data_place_element target = null;
            // In near mode the closest place wins. In rare mode the highest rank wins, and LINQ
            // ordering is stable, so for ranks 2, 5, 5 the first 5 in list order is chosen.
            if(state_now == State.near) target = sorted.OrderBy(item => Vector2.Distance(player.ins.ship.position, item.position)).FirstOrDefault();
            else if (state_now == State.rare) target = sorted.OrderByDescending(item => (int)item.rank).FirstOrDefault();
            player.ins.ship.Set_Place(target, true);
            success = true;
        }
        else success = false;
    }

    void Set_Gem(out bool success)
    {
        // Only field places ranked strictly below the character qualify. For example, at character
        // rank 3 only ranks 0 to 2 count.
        var sorted = data.ins.place.list.Where(item => item.isInteractable && item.rank < player.ins.character.rank && item.type == data_place.Type.field && player.ins.place.Get_dic(item).charge_isReady);
        if (sorted.Count() > 0)
        {
            data_place_element target = null;
            if (state_now == State.near) target = sorted.OrderBy(item => Vector2.Distance(player.ins.ship.position, item.position)).FirstOrDefault();
            else if (state_now == State.rare) target = sorted.OrderByDescending(item => (int)item.rank).FirstOrDefault();
            player.ins.ship.Set_Place(target, true);
            success = true;
        }
        else success = false;
    }
}
