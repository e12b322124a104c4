/*
 * Event asset with a yearly date window, quest, currency, skin price and tutorial. Its button and
 * UI prefabs are loaded from Resources folders under the asset's own name. Its skins are found by
 * scanning the global skin list for skins whose events field points back to this asset.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class data_events_element : ScriptableObject
{
    /// <summary>
    /// Each access calls Resources.Load again, so callers that need a prefab repeatedly should keep
    /// the result.
    /// </summary>
    public GameObject prefab_button { get { return Resources.Load(string.Format("{0}{1}", "Prefab/events/button/", name), typeof(GameObject)) as GameObject; } }
    public GameObject prefab_ui { get { return Resources.Load(string.Format("{0}{1}", "Prefab/events/ui/", name), typeof(GameObject)) as GameObject; } }
    public string name_withoutPrefix { get { return name.Replace("events_", string.Empty); } }

    public string discription;

    public bool prevent_load;
    public MonthDatePair date_start;
    public MonthDatePair date_end;
    public data_quest_element quest;

    public data_currency_element currency;
    public ObscuredDouble skin_price = 2000;
    
    private List<data_skin_element> _skins;
    public List<data_skin_element> skins
    {
        get
        {
            // Clearing _skins here means the list is rebuilt from data.ins.skin.list and sorted by
            // skin type on every get.
            _skins = null;
            if (_skins == null || _skins.Count <= 0)
            {
                _skins = data.ins.skin.list.Where(skin => skin.events == this)
                .OrderBy(skin => skin.type)
                .ToList();
            }
            return _skins;
        }
    }

    /// <summary>
    /// true is return this ivent is active 
    /// </summary>
    public bool isOn(System.DateTime date)
    {
        // Both dates are built in the year of the given date, with the start inclusive and the end
        // exclusive, so the event is off at exactly date_end.
        return (date_start.Get_DateTime(date.Year) <= date && date_end.Get_DateTime(date.Year) > date);
    }

    public data_tutorial_element tutorial;
}
