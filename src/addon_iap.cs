using System;
using Prime31;
using UnityEngine;

/// <summary>
/// In-app purchases through the Play store billing; the purchase is given only once the store
/// answers it paid.
/// </summary>
public class addon_iap : MonoBehaviour
{
    data_iap_element buying;
    Action<bool> on_done;

    void Awake()
    {
        GoogleIABManager.purchaseSucceededEvent += purchase => Done(true);
        GoogleIABManager.purchaseFailedEvent += (message, response) => { MyDebug.Log("iap: " + message); Done(false); };
        GoogleIAB.init("YOUR_GOOGLE_PLAY_LICENSE_KEY");
    }

    /// <summary>
    /// The price of a product, by its code without "iap_".
    /// </summary>
    public decimal localizedPrice(string code) { return (int)data.ins.iap.Get_element(code, false).price; }

    public string localizedPriceString(string code) { return "iap_price".get_language(localizedPrice(code)); }

    /// <summary>
    /// Buys item; on_done (may be null) is told whether it was paid. Without an item the payment
    /// page of the web shop opens instead; a one-time pack already bought is not sold again.
    /// </summary>
    public void Purchase(data_iap_element item, Action<bool> on_done = null)
    {
        if (item == null)
        {
            addon_iap_xsolla_ralvaren.ins.Open();
            return;
        }
        if (!item.isPurchasable) return;
        buying = item;
        this.on_done = on_done;
        GoogleIAB.purchaseProduct(item.name_withoutPrefix, addon.ins.social.id);
    }

    void Done(bool paid)
    {
        if (buying == null) return;
        if (paid && buying.name == "iap_removeads") player.ins.setting.Set_RemoveAD();
        if (paid) player.ins.iap.Add(buying);
        else ui.ins.alert.alert("alert_iap_fail", true);
        buying = null;
        if (on_done != null) on_done(paid);
    }
}
