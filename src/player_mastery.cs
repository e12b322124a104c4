using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One level per data mastery, saved under json["mastery"][name]; levels run 0..lv_max.
/// </summary>
public class player_mastery : UnityEngine.MonoBehaviour
{
    public Dictionary<string, ObscuredInt> dic { get; private set; }

    private void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    public void Load()
    {
        dic = new Dictionary<string, ObscuredInt>();
        foreach (string name in data.ins.mastery.dic.Keys) dic.Add(name, player.ins.json["mastery"][name].AsInt);
    }

    public void Save()
    {
        foreach (var pair in dic) player.ins.json["mastery"][pair.Key].AsInt = pair.Value;
    }

    /// <summary>
    /// Buys the next level with mastery points at levels[lv].price.
    /// </summary>
    public void Add(data_mastery_element mastery)
    {
        int lv = dic[mastery.name];
        if (lv >= mastery.lv_max) return;
        int price = mastery.levels[lv].price;
        if (!player.ins.currency.mastery.Can_Use(price))
        {
            ui.ins.alert.alert("alert_no_currency", true);
            return;
        }
        player.ins.currency.mastery.Use(price);
        // The level just bought may come with its tutorial.
        data_tutorial_element tutorial = mastery.Get_tutorial(lv);
        if (tutorial != null) ui.ins.popup.Add_tutorial(tutorial.name);
        dic[mastery.name] = lv + 1;
        sound.ins.Play_Sfx("sfx_fx_upgrade");
        Refresher.UI.Invoke();
    }
}
