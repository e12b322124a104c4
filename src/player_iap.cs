/*
 * Keeps the player's purchased store items as records and writes them back to the player's JSON.
 * Load matches each record's item_code against the data's items without their prefix. Records that
 * match nothing are kept raw, so Save writes them back unchanged ahead of the known ones. Add is
 * the only path that grants a purchase's reward.
 */
using System.Linq;
using System.Collections.Generic;
using SimpleJSON_Ex;

/// <summary>
/// Purchased store items, saved as json["iap"]["purchased"][{item_code, rewarded}].
/// </summary>
public class player_iap : UnityEngine.MonoBehaviour
{
    public List<player_iap_element> purchased { get; private set; }
    // Records of products no longer sold stay in the save as they were.
    List<JSONNode> unsold;

    private void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    public void Load()
    {
        purchased = new List<player_iap_element>();
        unsold = new List<JSONNode>();
        JSONNode list = player.ins.json["iap"]["purchased"];
        for (int i = 0; i < list.Count; i++)
        {
            // The first data item whose name without prefix equals the saved code is used. A code
            // no item carries goes to unsold.
            data_iap_element element = data.ins.iap.elements.FirstOrDefault(e => e.name_withoutPrefix == list[i]["item_code"].Value);
            if (element != null) purchased.Add(new player_iap_element(element, list[i]["rewarded"].AsBool));
            else unsold.Add(list[i]);
        }
    }

    public void Save()
    {
        JSONArray list = new JSONArray();
        // Unsold records are written first, so after a save they come before every matched
        // purchase.
        foreach (JSONNode n in unsold) list.Add(n);
        foreach (player_iap_element item in purchased)
        {
            JSONNode e = new JSONClass();
            e["item_code"] = item.iap_data.name_withoutPrefix;
            e["rewarded"].AsBool = item.rewarded;
            list.Add(e);
        }
        player.ins.json["iap"]["purchased"] = list;
    }

    public bool bought_item(data_iap_element element)
    {
        // Compares data items by reference, so any record of that item counts, whether rewarded or
        // not.
        return purchased.Any(item => item.iap_data == element);
    }

    /// <summary>
    /// Records a paid purchase and grants its rewards once.
    /// </summary>
    public void Add(data_iap_element element)
    {
        player_iap_element item = new player_iap_element(element, false);
        // The item joins the list before the reward is paid, and rewarded is set before Save runs,
        // so the save always records it as rewarded.
        purchased.Add(item);
        player.ins.currency.Adds(element.reward);
        item.rewarded = true;
        player.ins.Save();
        Refresher.UI.Invoke();
    }
}
