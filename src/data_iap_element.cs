/*
 * In-app purchase product with currency rewards, a price and a one-time flag. Its store price
 * strings come from addon.ins.iap.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class data_iap_element : ScriptableObject
{
    public string name_withoutPrefix { get { return name.Replace("iap_", string.Empty); } }

    public List<CurNumPair> reward;
    public ObscuredBool OnlyOnce;
    public ObscuredInt price;

    /// <summary>
    /// Repeatable products are always purchasable, while one-time products stay purchasable only
    /// until player.ins.iap reports them bought.
    /// </summary>
    public bool isPurchasable { get { return !OnlyOnce || !player.ins.iap.bought_item(this); } }
    public string localizedPriceString { get { return addon.ins.iap.localizedPriceString(name_withoutPrefix); } }
    public decimal localizedPrice { get { return addon.ins.iap.localizedPrice(name_withoutPrefix); } }
}
