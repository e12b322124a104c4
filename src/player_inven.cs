/*
 * Keeps the player's bag as a list of slots. A slot's stack counts copies beyond the first, so
 * stack 0 means one copy. Load and Save move slots to and from the player's JSON. Selling one copy
 * either feeds the craft at the ship's current place, if that craft needs the item, or pays the
 * item's currency reward. Selling everything always pays rewards.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON_Ex;

/// <summary>
/// Caught items, one slot each; a stackable item adds copies to its last slot. Selling pays the
/// item's reward, or feeds the craft of the ship's place when that craft still needs the item.
/// </summary>
public class player_inven : MonoBehaviour
{
    public const int SIZE_BASE = 30;

    public List<player_inven_element> item_list { get; private set; }

    private void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    public void Load()
    {
        item_list = new List<player_inven_element>();
        JSONNode items = player.ins.json["inven"]["item"];
        for (int i = 0; i < items.Count; i++)
        {
            data_item_element element = data.ins.item.Get_element(items[i]["e"].Value, false);
            // Records whose item the data no longer has are skipped, so the next save drops them.
            if (element != null) item_list.Add(new player_inven_element(element, items[i]["l"].AsBool, items[i]["s"].AsInt));
        }
    }

    public void Save()
    {
        JSONArray items = new JSONArray();
        foreach (player_inven_element item in item_list) items.Add(item.toJson());
        player.ins.json["inven"]["item"] = items;
    }

    // Inven skins widen the bag by their stat share.
    public int size_max { get { return (int)(SIZE_BASE * (1f + player.ins.skin.Get_Stat(data_skin.Type.inven).multSum)); } }
    /// <summary>
    /// Counts slots, not copies: a stack of five fills one slot. With a multSum of 0.25, size_max
    /// is (int)(30 × 1.25) = 37, because the cast drops the .5.
    /// </summary>
    public bool isFull { get { return item_list.Count >= size_max; } }
    public List<data_item_element> item_list_itemOnly { get { return item_list.Select(item => item.element).ToList(); } }

    public player_inven_element Get_Last(data_item_element element)
    {
        // The newest slot holding that item, or null if there is none.
        return item_list.LastOrDefault(item => item.element == element);
    }

    /// <summary>
    /// A full bag refuses the item; a stackable one joins its slot without taking a new one.
    /// </summary>
    public bool Add(data_item_element element, Vector3? effect_pos, bool isWorldPos)
    {
        player_inven_element last = Get_Last(element);
        // A stackable item with an existing slot is added even when the bag is full. Its first
        // copy, or any non-stackable item, needs a free slot.
        if (element.stackable && last != null) last.stack++;
        else if (isFull) return false;
        else item_list.Add(new player_inven_element(element, false, 0));
        if (effect_pos.HasValue) ui.Effect(element, effect_pos.Value, isWorldPos);
        Refresher.UI.Invoke();
        return true;
    }

    private void Remove_one(player_inven_element item)
    {
        // Stack 3 drops to 2, while stack 0 removes the whole slot.
        if (item.stack > 0) item.stack--;
        else item_list.Remove(item);
    }

    public void Sell(player_inven_element item, Vector3? effect_pos, bool isWorldPos = false)
    {
        if (item.locked)
        {
            ui.ins.alert.alert("alert_inven_locked", true);
            return;
        }
        data_place_element place = player.ins.ship.place_now;
        // Any missing link here, whether no place, no craft at it or no craft record, means the
        // item is sold for its reward.
        data_craft_element craft = place == null ? null : player.ins.place.Get_dic(place).craft;
        player_craft_element at_craft = craft == null ? null : player.ins.craft.Get_element(craft);
        if (at_craft != null && at_craft.Need_item(item.element))
        {
            at_craft.Add_item(item.element);
        }
        else
        {
            // If the currency cannot take the reward, the item is kept and nothing changes.
            if (!player.ins.currency.Can_Adds(item.element.reward))
            {
                ui.ins.alert.alert("alert_max", true);
                return;
            }
            player.ins.currency.Adds(item.element.reward, effect_pos, isWorldPos);
        }
        // Exactly one copy is used, whichever branch was taken.
        Remove_one(item);
        sound.ins.Play_Sfx("sfx_pop_pos");
        Refresher.UI.Invoke();
    }

    public bool Can_SellAnyItems()
    {
        return item_list.Any(item => !item.locked);
    }

    /// <summary>
    /// Sells every unlocked item with all its copies.
    /// </summary>
    public void Sell_All_Autosell(Vector3 effect_pos, bool isWorldPos)
    {
        // The unlocked slots are copied first, because the loop removes entries from item_list.
        foreach (player_inven_element item in item_list.Where(item => !item.locked).ToList())
        {
            // Runs stack + 1 times, once per copy: stack 2 pays the reward three times. This path
            // neither feeds a craft nor checks Can_Adds.
            for (int i = 0; i <= item.stack; i++) player.ins.currency.Adds(item.element.reward, effect_pos, isWorldPos);
            item_list.Remove(item);
        }
        Refresher.UI.Invoke();
    }

    public int Get_num(data_item_element element)
    {
        // Slots with stack 0 and 4 give 1 + 5 = 6 copies.
        return item_list.Where(item => item.element == element).Sum(item => item.stack + 1);
    }

    public bool Can_Consume(ItemNumPair pair)
    {
        return Get_num(pair.element) >= pair.num;
    }

    public void Consume(ItemNumPair pair)
    {
        // Takes one copy at a time from the newest slot. Callers check Can_Consume first, because
        // with too few copies Get_Last returns null and Remove_one reads from it.
        for (int i = 0; i < pair.num; i++) Remove_one(Get_Last(pair.element));
    }
}
